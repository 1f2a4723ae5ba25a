/*
 * Marker attribute with no data of its own.
 */
namespace SubjectNerd.Utilities
{
    public class EditScriptableAttribute : UnityEngine.PropertyAttribute
    {
        public EditScriptableAttribute()
        {

        }
    }
}
