// Stand-in for the NaughtyAttributes and XNode namespaces: src/ names them only in `using` lines, so each needs one type to exist.
namespace NaughtyAttributes
{
    internal static class NamespacePlaceholder { }
}

namespace XNode
{
    internal static class NamespacePlaceholder { }
}
