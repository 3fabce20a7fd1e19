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
namespace Zenletia.Kablok.Runtime.utils
{
    using Zenletia.Kablok.Runtime.evaluator.streams;
    using Zenletia.Kablok.Runtime.parser.sexpressions;

    // 027/Closures/PatternRuleClosure.cs compares match results (streams) with
    // KStream.theEmptyStream through SexpressionList.equals.
    public partial class SexpressionList
    {
        public static bool equals(Flowable a, Flowable b)
        {
            if (a is Sexp && b is Sexp) return equals((Sexp)a, (Sexp)b);
            return ReferenceEquals(a, b);
        }
    }
}
