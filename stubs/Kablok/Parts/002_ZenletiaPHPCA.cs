// Kablok runtime replacement, additions for part 002: namespaces that 002 names in using
// directives only (like Namespaces.cs, one marker type each so that the namespace exists).
namespace Zenletia.Kablok.CLRInterop
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.runtime
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.transformers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.normalatoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.quantifiedatoms
{
    internal sealed class KablokNamespaceMarker { }
}
