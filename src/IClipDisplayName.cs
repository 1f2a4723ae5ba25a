// Implemented by timeline clip assets that name their own clips (see SetClipDisplayNames).
public interface IClipDisplayName
{
    string GetDisplayName();
}
