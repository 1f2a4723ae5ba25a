namespace SimpleJSON
{
    /// <summary>
    /// Tag byte that starts each node in SimpleJSON's binary format.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
    }
}  // end namespace SimpleJSON
