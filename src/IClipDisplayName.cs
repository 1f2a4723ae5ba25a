/// <summary>
/// Implemented by timeline clip assets that name their own clips (see SetClipDisplayNames).
/// </summary>
public interface IClipDisplayName
{
    string GetDisplayName();
}
