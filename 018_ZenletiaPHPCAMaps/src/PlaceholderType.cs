/*
 * Declares an empty serializable class with no fields, methods or constructors beyond the implicit
 * default one.
 */
using System;using Zenletia.Kablok.Runtime.evaluator.environments;using Zenletia.Kablok.Runtime.evaluator.streams;using Zenletia.Kablok.Runtime.evaluator;using Zenletia.Kablok.Runtime.parser.sexpressions;
namespace Zenletia.PHPCA.Maps {
   
    using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
    using System;
    [Serializable]
    public class PlaceholderType {
    }
}
