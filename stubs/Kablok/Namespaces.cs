// Kablok runtime replacement: namespaces and types that the compiled parts name in using
// directives or aliases only. Each namespace holds one marker type so that it exists for
// the assemblies that import it; the alias-only types have no members.
namespace Kablok.Runtime
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.core.primitives.numbers.integers.integer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.core.primitives.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.evaluator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.evaluator.environments
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.evaluator.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.logic
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.logic.plugin.base_class
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.logic.plugin.mutable.recursiveResolver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.main
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.matcher
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.parser.sexpressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.parser.sexpressions.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.parser.sexpressions.compounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Kablok.Runtime.utils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace KablokPrimitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace PHPCA.Visitors.Kablok
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Abstraction.Data.Configuration
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Abstraction.Data.Configuration.Base
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Abstraction.Data.Configuration.Components
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Abstraction.Data.Configuration.Elements
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Abstraction.Utils.Base
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Abstraction.Utils.Exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Compiler.Attributes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Kernel
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Kerr
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Parsing.cfg
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Parsing.helpers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime
{
    public class Role { }
    public class RuntimeServicesSpace { }
}
namespace Zenletia.Kablok.Runtime.Builtins
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.Generator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.Help
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.IO.streamio
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.KNow
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.Library
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.Primites
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.StringUtils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.aexpressions.nodes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.annotations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.applications
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.asejemplo
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.asejemplo.antlrdriver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.aspects
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ast
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.asts
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.aterms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.attribute
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.attributes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.auxiliary
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.backtracking
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.basics
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.breakpoint
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builder
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.booleans
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.chars
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.converters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.dates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.hashtables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.lists
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.numbers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.objects
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.queues
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.strings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.structs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.symbols
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInFunctions.vectors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInTypes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtInTypes.literals.argumentLists
{
    public class IMutableList { }
}
namespace Zenletia.Kablok.Runtime.builtin
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtins
{
    public class CarBuiltin { }
    public class CdrBuiltin { }
    public class ConsBuiltin { }
}
namespace Zenletia.Kablok.Runtime.builtins.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtins.objects
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtins.objects.arrays
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtins.objects.iko.parallel
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.builtins.objects.iko.threads
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.callables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.callables.closures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.callables.closures.metadata
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.callables.functions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.callback
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.characters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.checker
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.checker.tree
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.cki
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.classType
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.cli
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.collections
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.commandline
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.commandprocessor
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.common
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.compiler
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.compiler.code
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.compiler.mixers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.compiler.nodes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.compiler.nodes.mutables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.compiler.optimizers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.containers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.core.primitives.numbers.integers.integer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.core.primitives.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.crosscutting.expressiontransformers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.crosscutting.patterns
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.data
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.database
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.datasources
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.datastructure
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.debug
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.debugger
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.delayer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.desugar.sugartypesir
{
    public class L1List { }
    public class Publicconstructor { }
    public class PublicconstructorVar { }
}
namespace Zenletia.Kablok.Runtime.dispatcher
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.drivers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.drivers.embedded
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.drivers.embedded.repl
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.drivers.thread
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.encodings.kablok
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.engine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.environment
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.errors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.etc
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator
{
    public class AnnotationAPI { }
    public class ByteCode { }
    public class Cell { }
    public class Corefuncs { }
    public class Evaluable { }
    public class Mediator { }
    public class PackageValues { }
    public class PrimitiveFunction { }
}
namespace Zenletia.Kablok.Runtime.evaluator.Procedures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.Special
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.UFO
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.actinstance
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.actions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.actions.instantiators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.activations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.algorithm
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.algorithms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.analyzer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.analyzers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.answers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.args
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.ari
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.atms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.atomevaluators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.automation
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.awk
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.backtracking
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.bindings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.bindings.coordstore
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.bool_machine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.builtin
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.builtins
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.builtins.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.bultins
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.bultins.io
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.bultins.quote
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.ccontinuation
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.chaineds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.claims
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.cloning
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.closures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.collections
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.commands
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.compounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.conditions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.connectors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.constraints
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.contexts
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.continuations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.control
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.data
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.database
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.debugging
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.defaults
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.definition
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.dispatchers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.engine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.enumerators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.enumerators.enu
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.enumerators.seq
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.environments
{
    public class Arity { }
    public class ArityVerifier { }
    public class UnknownArityException { }
    public class VerifyResult { }
}
namespace Zenletia.Kablok.Runtime.evaluator.environments.evaluator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.environments.exp
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.environments.indexes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.environments.prefixtree
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.environments.var_defaults
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.envops
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.errorhandling
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.errors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.evalInfo
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.evaluables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.evaluators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.exceptions.builder
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.exceptions.instances
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.expressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.files
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.filters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.frames
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.functors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.general
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.generators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.generic
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.generics
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.grammar
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.handlers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.handlers.terms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.influence
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.instructions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.instruments
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.interpreter
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.interpreters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.interruptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.intpretations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.introspection
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.invocations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.iterator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.iterators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.iterators.instrumentators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.iterators.maps
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.iterators.previews
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.kernel
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.laziness.thunks
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.lazyexpressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.lexical
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.lindaspaces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.literals
{
    public class Boolean { }
    public class Int { }
    public class Real { }
    public class Str { }
    public class Void { }
}
namespace Zenletia.Kablok.Runtime.evaluator.literals.solutionvariables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.machine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.macrowork
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.managers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.matcherstate
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.math
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.memory
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.meta
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.meta.attributes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.models
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.models.http
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.modules
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.modules.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.namespaces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.natives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.numeric
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.numerics
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.objcontrolhooks
{
    public class BaseObject { }
}
namespace Zenletia.Kablok.Runtime.evaluator.objects
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.objectsystem
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.operations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.operators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.operators.solver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.optimizers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.order
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.output
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.persistence
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.pointsAndSets
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.predefined
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitive
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives
{

}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.basic
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.comparators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.handlers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.numric
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.operators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.primitives.structures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.problem
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.procedures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.procedures.clogic.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.procedures.clogic.predicates.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.processors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.prologHandling.engine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.prologHandling.messages
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.prologHandling.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.promises
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.properties
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.recursion
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.reducers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.reduction
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.reference_resolution
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.register
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.relations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.require
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.results
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.rewriters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.rules
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.scapes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.searchstrategy
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.secure
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.serialization
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.signals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.simplex
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.solutions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.sources
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.specialforms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.speculation
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.sprocedures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.state
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.storage
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streamprocedures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams
{
    public class CanBeEmptyStreamInterface { }
    public class Collectable { }
    public class CollectableFlatmap { }
    public class DelayedCallStream { }
    public class DynamicFunction { }
    public class SingletonStream { }
    public class StreamCons { }
    public class StreamPromise { }
    public class StreamTail { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.Delay
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.builtin
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.concatenation
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.console
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.continuations
{
    public class Callcc { }
    public class Continuation { }
    public class Dynamicwind { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.convert
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.facts
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.frameprocessors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.frameprocessors.composers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.frameprocessors.instantiators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.functions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.indexstream
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.instructions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.internalworkings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.iterator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.lazy
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.lazytrees.enumerables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.lazytrees.iterables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.parallels
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.permutatorstream
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.primitives.fileio
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.procedures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.sources
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.state
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.tabling
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.streams.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.structures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.style
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.subject_domain
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.syntax_analysis
{
    public class LexicalAddress { }
}
namespace Zenletia.Kablok.Runtime.evaluator.tasks
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.terminal
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.thunks
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.tools
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.trace
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.tracers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.traces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.typesystem
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.unifier
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.units
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.utils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.values
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.evaluator.variables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.eventbus
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.exceptions
{

}
namespace Zenletia.Kablok.Runtime.exceptions.bundle
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.exceptions.compileerrors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.exceptions.evaluator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.exceptions.grammar
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.exceptions.notfounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.export
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.exporter
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expresser
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expressions.blocks
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expressions.constants
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expressions.generators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expressions.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.expressions.variables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.extern_sexps
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.factory
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.faststream
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.fdi
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.features
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ffi.jfi_cs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ffi.jfunctions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.filesystem
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.formatter
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.generator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.given
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.graphical
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.gui
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.handler
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.helper
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.helpers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.helpers.names
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.http
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.illformedness
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.inform
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.initializer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.initializer.rules
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.initializer.rules.base_rules
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.inspector
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.integers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interfaces
{
    public class NativeCallableInterface { }
}
namespace Zenletia.Kablok.Runtime.@internal
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interpreter
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interpreter.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interpreter.primitives.predefined
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interpreter.racket
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interpreter.refiners
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.interpreters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.io
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.iterator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.iterator.auxiliar
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.jscontrolhooks.scapes
{
    public class ScapeJSEXPBuiltin { }
}
namespace Zenletia.Kablok.Runtime.jsre
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.kablok
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.kdm
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.kenv
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.kernel
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.kni
{

}
namespace Zenletia.Kablok.Runtime.knowledge
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.krl
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ktbs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ktbs.auxiliar
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ktbs.auxiliar.evaluator_object_resolver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ktbs.auxiliar.mapper
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ktbs.auxiliar.subject_resolver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.lex
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.lexer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.libraries
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.library
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.library.io
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.library.list
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.library.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.loader
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.logic
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.logic.plugin.base_class
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.logic.plugin.mutable.recursiveResolver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.logica
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.lql
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.machine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.macro
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.main
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.manager
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.managers.builder
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.managers.value
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher
{
    public class OR { }
    public class Operator { }
    public class PredicatesMatchFunctions { }
    public class Unifier { }
}
namespace Zenletia.Kablok.Runtime.matcher.arm
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.conditions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.constraints
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.explain
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.frames
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.mcompiler
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.patchers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.pattern
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.rule
{
    public class CsRule { }
    public class CsRuleBD { }
}
namespace Zenletia.Kablok.Runtime.matcher.sensitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.sepia
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.templates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.transf
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.matcher.unification
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.math
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.mechanism
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.metadata.persistence
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.minikanren.state
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.misc
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.model
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.mtp.repl
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.notifiers
{
    public class BaseNotifier { }
    public class ConsoleNotifier { }
    public class LogNotifier { }
}
namespace Zenletia.Kablok.Runtime.numerics
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ontologies
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.ontologies.concept
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.opt
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.output.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser
{

}
namespace Zenletia.Kablok.Runtime.parser.SRC_Parser
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.SRC_Parser.Generated
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.SRC_Parser.Misc
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.adapters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.associations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.ast
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.attributes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.cfgrule
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.cfgrule.constructions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.cfgrule.lambdabuilders
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.characters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.chars
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.citizens
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.constantterms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.data.enumerators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.definitions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.engine
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.environments
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.failure
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.flow
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.grammar
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.grammar.nonterminals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.gsexpressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.helper
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.hokkaido
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.illformedness
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.lexer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.lexical
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.lexicals.tokenizer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.listutils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.matchers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.messages
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.model
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.numbers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.objects
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.operators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.other
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.patterns
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.datum
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.datum.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.datum.compounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.patterns
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.patterns.character
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.patterns.list
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.patterns.quant
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pes.substitutions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pi
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.pprinter
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.prolog
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.reader
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.regexpressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sblocks
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sblocks.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sblocks.compounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.scanner
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexplisteners
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions
{

}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.abstracts
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.analyzer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.analyzer.primites
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.arrays
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atomic
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms
{
    public class BinderAtom { }
    public class CompoundAtom { }
    public class DecimalAtom { }
    public class DumbO { }
    public class Functor { }
    public class InternalSymbolAtom { }
    public class Intrinsic { }
    public class LiteralAtom { }
    public class MacroAtom { }
    public class NativeFunctionAtom { }
    public class OperatorAtom { }
    public class PatternAtom { }
    public class PatternClosure { }
    public class StreamCarrierAtom { }
    public class ValueAtom { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.AtomTypes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.chars
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.complex
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.constants
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.evaluableatoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.exp.result
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.functionals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.generic
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.literal
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.literals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.locations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.matchers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.metatypable
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.modality
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.number
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numbers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numeric
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numerics
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.nums
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.operators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.operators.specials.easters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.primites
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.racket
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.reflection
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.stateful
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.strings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.tables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.tokens
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.types.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.util
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.atoms.values
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.base_
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.booleans
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.boolexprs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.callback
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.chars
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.clashes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.collections
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.combinations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.comments
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.composites
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds
{
    public class Cons { }
    public class EmptyList { }
    public class PairS { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.atoms.symbols
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.bindings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.clauses
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.match
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.match.goals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.nil
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.compounds.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.conses
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.constants
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.constants.numbers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.containers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.converter2
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.datatypes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.datums
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.dotnet
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.dotteds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.escape
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.exceptions.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.expressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.factory
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.facts
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.formals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.functionals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.functors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.helpers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.ids
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.implementations.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.implementations.containers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.implementations.functionals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.interfaces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.kablokrt
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.lexer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.lists
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.literals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.loneliests
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.manipulators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.molecules
{
    public class Exception { }
    public class Klass { }
    public class Stype { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.nil
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.number.units
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.numbers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.objects
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.operators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.ordinals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.pairs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.patterns
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.plugs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.precompounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.predicates
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.printer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.procedures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.procs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.quoting
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.reader
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.reflection
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.scanning
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.shells
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.smartstring
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.strings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.symbols
{
    public class KablokSymbols { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.symbols.interfaces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.sys_macros.namespaces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.terminals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.terminals.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.terminals.compounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.terminals.constants
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.terminals.constants.atoms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.terminals.signs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.tokens
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.uops
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.usageannotations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.util
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.utils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.values
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.values.@bool
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.values.exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.values.numeric
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.values.segments
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.values.strings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.variables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.vars
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.vectors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sexpressions.whitespaces
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.simple
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.simple.file
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.sources
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.storage
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.streamers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.strings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.symbol
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.terminals
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.tokenizers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.tokens
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.tokens.classification
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.typechecker
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.unparser
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.util
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.validation
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.values
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.visitors.base_structures
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.visitors.debug
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.parser.xml
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.path
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.pattern
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.compilers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.exceptions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.http
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.http.bindings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.http.cookie
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.http.io
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.http.markup
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.permit.http.thunks
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.phpparsertrees
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.pie
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.platform
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.postprocessor.ast.helpers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.preloaders
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.preprocesser
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.primitive
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.printer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.processor
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.processor.contextual
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.profiler
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.program
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.properties
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.quasiquotation.parser
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.reader
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.readers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.reification
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.relations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.relations.file
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.repl
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.resolver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.resolvers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.rewrite
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.rte
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.runner.configuration
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.runners
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.scanner
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.scripters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.search
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.search.CHRSearch
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.search.Parallel
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.search.SearchUnification
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.search.backtracking
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.search.solver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.serializer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.sexpression
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.snapshot
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.solver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.springs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.startup
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.stateful
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.stdlib.primitives
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.storage
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.storage.sexpressions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.streams
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.strings
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.structures.tuples
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.support
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.symbol
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.symboltable
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.targets
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.targets.csharp
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.terms
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.test
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.testharness
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.tokenizer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.tools
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.trace
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.transform
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.transformations
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.transformer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.transformer.environments.matcher
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.translator
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.translator.runtycs
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typecheck
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typed
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typeinference.expression
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typeinference.script
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typeinference.statement
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer.adhoc
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer.environments
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer.resolver
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer.resolver.marker
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer.resolver.specialMarkers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.typer.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.types.metatypes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.uncompiler
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.unification
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.unification.unifiers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.util
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils
{
    public class ASTNode { }
    public class EngineLookup { }
    public class ExtensibleList { }
    public class ExternalCodeBase { }
    public class FailFastGenericCombinator { }
    public class GenericCombinator { }
    public class MatchableUnparser { }
    public class Strings { }
    public class Sutils { }
}
namespace Zenletia.Kablok.Runtime.utils.AMUtils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.Type
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.builtin
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.collections
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.comparers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.conversions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.extensions
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.external
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.ifclosure
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.inout
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.internalfunctions_45257
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.java
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.lfutils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.libraries
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.menvironment
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.stringUtilities
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.utils.types
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.validation
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.containers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.containers.arrays
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.converters
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.ranges
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.references
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.references.comparators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.references.lists
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.values.references.serializers
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.variables
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.visitor
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.visitors
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.visitors.dnodes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.visitors.sexpressions.compounds
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.visitors.sexpressions.compounds.seval.evaluators
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.worldstate
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.writer
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.xml
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Runtime.xnodes
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Tools
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Util
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.Utils
{
    internal sealed class KablokNamespaceMarker { }
}
namespace Zenletia.Kablok.utils.utils
{
    internal sealed class KablokNamespaceMarker { }
}
