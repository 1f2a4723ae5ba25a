// Tag byte that starts each node in SimpleJSON's binary format.
namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1,
    }
}  // end namespace SimpleJSON
