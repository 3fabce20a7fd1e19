// Kablok runtime replacement, additions for part 027: namespaces that 027 names in using
// directives only (like Namespaces.cs, one marker type each so that the namespace exists).
namespace Zenletia.Kablok.Runtime.pragmas
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.loaders
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.mparser
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.mparser.compoundparsers
{
    internal sealed class KablokNamespaceMarker { }
}
