/// <summary>
/// Marker attribute for a field; it carries no data of its own.
/// </summary>
public class CanAssignParentAttribute : UnityEngine.PropertyAttribute
{
    public CanAssignParentAttribute()
    {

    }
}
