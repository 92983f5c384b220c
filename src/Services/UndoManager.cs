/*
 * Declares an internal UndoManager class here; it has no members.
 */
namespace ObraLio.Services;

internal class UndoManager
{
}
