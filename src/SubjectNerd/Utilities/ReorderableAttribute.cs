/*
 * Attribute carrying list display options: a header string and two flags, HeaderZeroIndex and
 * ElementSingleLine.
 */
namespace SubjectNerd.Utilities
{
    public class ReorderableAttribute : UnityEngine.PropertyAttribute
    {
        public string ElementHeader { get; protected set; }
        public bool HeaderZeroIndex { get; protected set; }
        public bool ElementSingleLine { get; protected set; }

        public ReorderableAttribute()
        {
            ElementHeader = string.Empty;
            HeaderZeroIndex = false;
            ElementSingleLine = false;
        }
        /// <summary>
        /// The parameterless form sets HeaderZeroIndex to false, while this one defaults it to
        /// true; a bare [Reorderable] binds to the parameterless form.
        /// </summary>
        public ReorderableAttribute(string headerString = "", bool isZeroIndex = true, bool isSingleLine = false)
        {
            ElementHeader = headerString;
            HeaderZeroIndex = isZeroIndex;
            ElementSingleLine = isSingleLine;
        }
    }
}
