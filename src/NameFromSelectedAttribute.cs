/// <summary>
/// Marker attribute, used on GenericAssigner's nameMatch list, that carries no data.
/// </summary>
public class NameFromSelectedAttribute : UnityEngine.PropertyAttribute
{
    public NameFromSelectedAttribute()
    {

    }
}
