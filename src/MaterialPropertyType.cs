// Kind of value a MassPropertyBlock property holds; Alpha blends a colour's alpha only.
public enum MaterialPropertyType
{
    Float,
    Vector4,
    Color,
    Texture,
    Alpha
}
