/*
 * Names the two kinds of content block and their heading levels.
 */
namespace ObraLio.Models
{
    public enum BlockType
    {
        Text,
        Image
    }

    public enum HeadingType
    {
        None,
        H1,
        H2
    }
}
