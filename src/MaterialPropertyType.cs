/// <summary>
/// Kind of value a MassPropertyBlock property holds; Alpha blends a colour's alpha only.
/// </summary>
public enum MaterialPropertyType
{
    Float,
    Vector4,
    Color,
    Texture,
    Alpha
}
