// Entry of the typer program, run by the translator's (load-compiled "PHPTyper:PHPTyper"): the
// program's main class was not in the sources. In the style of the other parts' mainclass: when
// load-compiled has set env and globals to the caller's, the modules are initialised there, so
// what the typer defines is visible to the translator; otherwise a fresh Kablok is started.
// It stands in PHPTyper.Entry, not in PHPTyper: a type PHPTyper.PHPTyper would hide the namespace
// PHPTyper from every module that names PHPTyper.X; load-compiled finds it by its name.
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace PHPTyper.Entry
{
	[Serializable]
	public class PHPTyper : MainBase
	{
		public override Flowable mainmethod(SegmentAtom arguments)
		{
			if (globals == null && env == null) {
				globals = new Globals(); globals.reinitializeKablok(); env = globals.THE_USER_ENVIRONMENT;
				env.addBinding(new Binding(global::PHPTyper.TyperSymbols.CommandLineArguments, arguments));
			}
			else ;
			// The modules in the order of their generated label numbers; the five without labels
			// (Pattern, Translation and the three small hidden-name modules) follow the module that
			// holds them in its file, or come before the root code.
			new global::PHPTyper.Closures5.BuiltinLoader().initialize(env, globals);
			new global::PHPTyper.Closures2.TyperRuleFile().initialize(env, globals);
			new global::PHPTyper.Closures3.ScopeFile().initialize(env, globals);
			new global::PHPTyper.Pattern.DominantTypeFile().initialize(env, globals);
			new global::PHPTyper.Closures6.Bootstrapper().initialize(env, globals);
			new global::PHPTyper.Closures7.Prelude().initialize(env, globals);
			new global::PHPTyper.Closures8.Loader().initialize(env, globals);
			new global::PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uzqft_Dpotusbjou_mtq.ModuleInitializer().initialize(env, globals);
			new global::PHPTyper.Bootstrap.Bootstrapper().initialize(env, globals);
			new global::PHPTyper.Closures4.SolvedTypesModule().initialize(env, globals);
			new global::PHPTyper.Closures.StartupLoader().initialize(env, globals);
			new global::PHPTyper.PairTypes.ProgramLoader().initialize(env, globals);
			new global::PHPTyper.Translation.Bootstrapper().initialize(env, globals);
			new global::PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Hmpcbmt_Qspgjmjoh_mtq.ReferenceInitializer().initialize(env, globals);
			new global::PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_Uppmt_UUppmtN_mtq.SegmentInitializer().initialize(env, globals);
			new global::PHPTyper.pH__Sftdvf_Usbotmbups_Uzqfs_UMboh_UJMboh_mtq.RuleSetLoader().initialize(env, globals);
			// Root code: (define tocorrectsymboltable ...) for &typer's totype, and
			// (define *typerapi* (&typer)), the object the translator sends init, totype and reset.
			// *variant*, the type a symbol takes before typing (importsymboltable sets each imported
			// symbol's type to it), is read by Closures, Closures2 and Closures8 and defined by none:
			// the (:variant) instance.
			((Sexp)(env.defineVariable(global::PHPTyper.Closures.TyperSymbols.VariantValue, env.lookupVariable(global::PHPTyper.TyperSymbols.VariantKeyword).apply(Compound.nil, null, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(global::PHPTyper.TyperSymbols.ToCorrectSymbolTable, new global::PHPTyper.FrameClosure(1, env, globals)))).forceAllSolutions();
			return env.defineVariable(global::PHPTyper.TyperSymbols.TyperApi, env.lookupVariable(global::PHPTyper.TyperSymbols.TyperMarker).apply(Compound.nil, null, globals)).forceAllSolutions();
		}
	}
}
