/// <summary>
/// Attribute carrying an array of names, kept as the passed reference.
/// </summary>
public class NamedArrayAttribute : UnityEngine.PropertyAttribute
{
    public readonly string[] names;

    public NamedArrayAttribute(string[] names)
    {
        this.names = names;
    }
}
