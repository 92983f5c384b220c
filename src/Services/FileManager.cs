/*
 * Declares an internal FileManager class here; it has no members.
 */
namespace ObraLio.Services;

internal class FileManager
{
}
