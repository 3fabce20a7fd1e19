/*
 * Sets up a typer runtime inside a Kablok environment and runs a corrector against it.
 * StartupLoader.initialize first runs RunRootProcedure. It then forces one definition after
 * another, binding typer symbols to closure objects whose integer id selects their behaviour,
 * along with a primitives symbol table and two defined types. ConstantAtoms holds static atoms
 * that any code can read. FrameClosure.apply dispatches on its id. With id 0 it binds six
 * arguments into a frame and runs the corrector's Init and ToCorrect. With id 1 it takes no
 * arguments and runs Init on StVar, then ToCorrectSymbolTable.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.basics;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures {
	/// <summary>
	/// The fields are public, static and not readonly, so one set of atom instances is shared by
	/// every user and can be reassigned at run time.
	/// </summary>
	[Serializable] public class ConstantAtoms {
		public static CharacterAtom VariantChar = new CharacterAtom('v');
		public static StringAtom GlobalPrefix = new StringAtom("$g.");
		public static CharacterAtom StructChar = new CharacterAtom('s');
		public static IntegerAtom OneInt = new IntegerAtom(1L);
		public static IntegerAtom ZeroInt = new IntegerAtom(0L);
		public static StringAtom VbRunLibrary = new StringAtom("VBRUN");
		public static CharacterAtom NameChar = new CharacterAtom('n');
		public static CharacterAtom TildeChar = new CharacterAtom('~');
		public static StringAtom EllipsisText = new StringAtom("...");
		public static StringAtom EmptyText = new StringAtom("");
		public static StringAtom ClassPropTempName = new StringAtom("ClassPropTMP");
		public static IntegerAtom TwoInt = new IntegerAtom(2L);
		public static StringAtom RemTyperName = new StringAtom("RemTyper");
		public static StringAtom StdoleLibrary = new StringAtom("stdole");
		public static StringAtom VbaLibrary = new StringAtom("VBA");
		public static StringAtom TxtExtension = new StringAtom(".txt");
		public static StringAtom ClassPrefix = new StringAtom("c.");
		public static CharacterAtom BackslashChar = new CharacterAtom('\\');
		public static StringAtom TyperResultSuffix = new StringAtom("\\typerResult");
		public static CharacterAtom DollarChar = new CharacterAtom('$');
		public static StringAtom UserControlName = new StringAtom("UserControl");
		public static StringAtom ClassMethodTempName = new StringAtom("ClassMethodTMP");
		public static StringAtom EventInterfaceName = new StringAtom("EventInterface");
		public static CharacterAtom ClassChar = new CharacterAtom('c');
		public static CharacterAtom EventChar = new CharacterAtom('e');
		public static StringAtom VbPrefix = new StringAtom("VB");
		public static CharacterAtom GlobalChar = new CharacterAtom('g');
		public static StringAtom EnumKeyword = new StringAtom("enum");
		public static CharacterAtom FieldChar = new CharacterAtom('f');
		public static CharacterAtom DotChar = new CharacterAtom('.');
		public static StringAtom ConvertTypeErrorText = new StringAtom("convertTypeSeg:  Element is not recognized");
		public static StringAtom KeyPrefix = new StringAtom("k.");
		public static StringAtom FieldPrefix = new StringAtom("f.");
		public static StringAtom DotText = new StringAtom(".");
		public static CharacterAtom TypeChar = new CharacterAtom('t');
		public static CharacterAtom KeyChar = new CharacterAtom('k');
		/// <summary>
		/// These five compounds start as null, so any reader must cope with null until something
		/// assigns them.
		/// </summary>
		public static Compound SharedCompoundA = null;
		public static Compound SharedCompoundB = null;
		public static Compound SharedCompoundC = null;
		public static Compound SharedCompoundD = null;
		public static Compound SharedCompoundE = null;
	}
	[Serializable] public class StartupLoader : Zenletia.Kablok.Runtime.utils.FileBase {
		
		/// <summary>
		/// Returns 1 on every path that finishes; a failing step surfaces as an exception rather
		/// than a different return value.
		/// </summary>
		public int initialize(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Every result is forced with forceAllSolutions before the next statement, so each
			// step has taken effect before the following step looks anything up. This first call
			// also forces the procedure result that RunRootProcedure leaves unforced.
			RunRootProcedure(env, globals).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Myenvm, Compound.nil))).forceAllSolutions();
			((Sexp)(new TypeMatchProperty(env, globals))).forceAllSolutions();
			// Must run before the next statement, which looks up AmpersandPrimitivesSymboltable
			// and applies it with an empty argument list. Its result becomes the value of
			// PrimitivesSymboltable.
			TypeBuiltin.DefineType(TyperSymbols.AmpersandPrimitivesSymboltable, env, globals).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.PrimitivesSymboltable, env.lookupVariable(TyperSymbols.AmpersandPrimitivesSymboltable).apply(Compound.nil, null, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalBoundTo, new ClosureBindingAtom(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalBoundTo, new ClosureBindingAtom(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalBound, new ClosureBindingAtom(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalBound, new ClosureBindingAtom(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalGetTypeCompleteName, new SegmentMatchClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalGetTypeCompleteName, new SegmentMatchClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalGetMemberType, new SegmentMatchClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalGetAncestor, new SegmentMatchClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.ExternalIsUserClass, new ListSplitClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.GetPropDef, new ListSplitClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.GetPropDef, new ListSplitClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.GetPropDef, new ListSplitClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TypeOfClass, new VariableFlowable(0, env, globals)))).forceAllSolutions();
			// Like the type definitions at this point and further down, this is forced in place,
			// so it sits between the variable definitions rather than being deferred to the end.
			GlobalStep.Define(TyperSymbols.AmpersandTyper, env, globals).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Converttype, new VariableFlowable(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Converttypeseg, new VariableFlowable(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.CompleteNameToTypeDot, new PatternMatchClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.CompleteNameToDot, new PatternMatchClosure(1, env, globals)))).forceAllSolutions();
			// Defines AmpersandRemtyper at this point in the sequence; definitions above it are
			// already in the environment when it runs.
			TypeDefinitionAtom.Define(TyperSymbols.AmpersandRemtyper, env, globals).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAEnum, new PatternMatchClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsActivex, new PatternMatchClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.IsLibraryActivex, new RuleClosure2(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAProp, new RuleClosure2(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIdIsAProperty, new RuleClosure2(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAProplet, new RuleClosure2(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAPropGet, new SpecialFormClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAPropSet, new SpecialFormClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAEventDecl, new SpecialFormClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.TyperIsAUserControl, new SpecialFormClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Gettypeid, new PatternRuleClosure(0, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Initializeexternalstructure, new PatternRuleClosure(1, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Generateadditionaldefsformodule, new PatternRuleClosure(2, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.Getonlyfilename, new PatternRuleClosure(3, env, globals)))).forceAllSolutions();
			((Sexp)(env.defineVariable(TyperSymbols.GetOnlyPath, new SegmentMatcher(0, env, globals)))).forceAllSolutions();
			return 1;
		}
		
		/// <summary>
		/// Looks up the procedure bound to Segment and applies it with no arguments; the result is
		/// returned without being forced.
		/// </summary>
		public Flowable RunRootProcedure(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			((Sexp)(Compound.nil)).forceAllSolutions();
			// Segment must already be bound in env when initialize starts, because the lookup
			// happens before any definition in initialize.
			return env.lookupVariable(TyperSymbols.Segment).apply(Compound.nil, null, globals);
		}
	}
}namespace PHPTyper {
	/// <summary>
	/// One class serves several closures: the id fixed at construction decides which branch of
	/// apply runs.
	/// </summary>
	[Serializable] public class FrameClosure : ClosureAtom {
		/// <summary>
		/// Only ids 0 and 1 have a branch in apply; any other id leaves both locals null, so apply
		/// returns null.
		/// </summary>
		int closureid = 0;
		public FrameClosure(int cid, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// Creates a fresh corrector by applying CorrectorMarker with no arguments and stores it as
		/// TyperCorrector in env. It then calls the corrector's Init and returns its
		/// ToCorrectSymbolTable result unforced.
		/// </summary>
		public Flowable ExecuteProgram(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)(env.defineVariable(TyperSymbols.TyperCorrector, env.lookupVariable(TyperSymbols.CorrectorMarker).apply(Compound.nil, null, globals)))).forceAllSolutions();
			// Init receives a one-element list holding the value of StVar and is forced here, so
			// it completes before ToCorrectSymbolTable is requested.
			MUtils.the_sexecuting(TyperSymbols.Init, env.lookupVariable(TyperSymbols.TyperCorrector)).apply(env.lookupVariable(TyperSymbols.StVar).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return MUtils.the_sexecuting(TyperSymbols.ToCorrectSymbolTable, env.lookupVariable(TyperSymbols.TyperCorrector)).apply(Compound.nil, null, globals);
		}
		
		/// <summary>
		/// Turns a six-element argument list into a frame of named bindings, or returns the empty
		/// stream when the count differs. For example, the list (a b c d e f) binds Source=a,
		/// Project=b, TmpDir=c, SourceFiles=d, TyperEnv=e and MyEnvM=f. A list of five or seven
		/// elements yields the empty stream.
		/// </summary>
		public Flowable BuildFrame(Compound exp, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Frame frame = PairFrame.nil;
			if(exp.Length() != 6)
				return KStream.theEmptyStream;
			// This order must match the order ExecuteWithFrame uses to rebuild the argument list
			// for Init; swapping entries here would pass values under the wrong names.
			SymbolAtom[] names = { TyperSymbols.Source, TyperSymbols.Project, TyperSymbols.TmpDir, TyperSymbols.SourceFiles, TyperSymbols.TyperEnv, TyperSymbols.MyEnvM };
			foreach(SymbolAtom name in names) {
				// Each element is cast to Flowable, so an element of another type throws
				// InvalidCastException.
				frame = frame.addBinding(new Binding(name, (Flowable)exp.car));
				exp = exp.cdr;
			}
			return frame;
		}
		
		/// <summary>
		/// Runs in the environment extended by BuildFrame's frame, so the six lookups below find
		/// the values bound from the caller's arguments.
		/// </summary>
		public Flowable ExecuteWithFrame(Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			((Sexp)(env.defineVariable(TyperSymbols.TyperCorrector, env.lookupVariable(TyperSymbols.CorrectorMarker).apply(Compound.nil, null, globals)))).forceAllSolutions();
			// Rebuilds the six values as a list in the same order as BuildFrame's names, ending
			// with an empty list.
			Compound initArgs = env.lookupVariable(TyperSymbols.Source).crossCons(
				env.lookupVariable(TyperSymbols.Project).crossCons(
				env.lookupVariable(TyperSymbols.TmpDir).crossCons(
				env.lookupVariable(TyperSymbols.SourceFiles).crossCons(
				env.lookupVariable(TyperSymbols.TyperEnv).crossCons(
				env.lookupVariable(TyperSymbols.MyEnvM).crossCons(Compound.nil))))));
			// Init is forced before ToCorrect is requested, and ToCorrect's result is returned
			// unforced.
			MUtils.the_sexecuting(TyperSymbols.Init, env.lookupVariable(TyperSymbols.TyperCorrector)).apply(initArgs, null, globals).forceAllSolutions();
			return MUtils.the_sexecuting(TyperSymbols.ToCorrect, env.lookupVariable(TyperSymbols.TyperCorrector)).apply(Compound.nil, null, globals);
		}
		
		/// <summary>
		/// A local named ires marks an argument mismatch by holding the empty stream; exp then
		/// decides the fallback result.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Flowable result = null;
			Flowable ires = null;
			switch(closureid) {
			
			case 1:
				// Only an empty argument list matches. PairFrame.nil stands in as the frame, and
				// getHead takes the frame from it, as in case 0.
				if(args == Compound.nil) {
					ires = PairFrame.nil;
					result = ExecuteProgram(env.adjoin((Frame)ires.getHead()), globals);
				}
				else ires = KStream.theEmptyStream;
			break;
			
			case 0:
				// On success BuildFrame returns the filled frame itself, and getHead takes the
				// frame from it before it is adjoined to the closure's environment.
				ires = BuildFrame(args, env, globals);
				if(ires != KStream.theEmptyStream)
					result = ExecuteWithFrame(env.adjoin((Frame)ires.getHead()), globals);
			break;
			}
			// On a mismatch, CallXOperator yields the empty stream, any other symbol is returned
			// as the result, and any non-symbol throws. CallXOperator is tested first, so it never
			// falls into the symbol case.
			if(ires==KStream.theEmptyStream)
				if(exp == TyperSymbols.CallXOperator) result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp; else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
