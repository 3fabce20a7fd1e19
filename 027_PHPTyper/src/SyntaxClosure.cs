/*
 * Runs the typer's type-correction pass as compiled closure code over the Kablok runtime. A
 * closure with id 5 takes a file name and loads that file's AST and skeleton from the temporary
 * directory. It corrects both against the Declarations frame read while the module name, and then
 * the module name with EventsSuffix, is added as a symbol, and saves them back. Closures with ids
 * 0 and 1 take four or five symbol fields, look the symbol up in the external table by category,
 * fill in or default its type in OrigType, and correct its function or method scope. Control moves
 * through numbered labels: apply runs bodies by closureid, ifmethod runs branch labels and call
 * runs continuations, all sharing state through environment variables.
 */
using System;
using System.Collections.Generic;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.metatypable;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.structures.tuples;

namespace PHPTyper {

	/// <summary>
	/// Closure whose behaviour is chosen by closureid when apply is called. The same instance is
	/// also the target of every ifinternalfunction, GenericInternalFunction and GenericPromise it
	/// creates, and these route back into ifmethod and call with a label. Ids 0 to 5 are handled in
	/// apply. Ids 2, 3 and 4 are only created inside this class, for the NotFound handlers and the
	/// per-parameter iteration.
	/// </summary>
	[Serializable]
	public class SyntaxClosure : ClosureAtom {

		/// <summary>
		/// Supplies the bodies for branch labels. Each ifinternalfunction built in this class names
		/// two labels, and both appear here. Many cases just return the TRUE or FALSE constant so
		/// that a test result becomes a boolean before the next step; the others run the branch
		/// work. A label with no case leaves result null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch (label) {

				// Labels 739 and 740 are the pair used after the emptiness test on the events
				// Declarations in InstallRuntimeDefinitions; 740 re-runs the skeleton and AST
				// correction.
				case 739: result = Globals.TRUE; break;
				case 740: result = RecordStatementEffect(env,globals); break;
				case 737: result = Globals.TRUE; break;
				case 738: result = Globals.FALSE; break;
				// Label 735 is the other side of the SymbCatVar test in ExpandDeclaration: it
				// tests SymbCat against SymbCatFunc and continues with labels 711 and 712.
				case 735: result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.SymbCat).crossCons(((Sexp)TyperSymbols.SymbCatFunc).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(712,711,this,env,globals)); break;
				// Label 736, the SymbCatVar side, checks CurrExternalTable under three keys: first
				// VariablePrefix plus the name, then ConstantPrefix plus the upcased name (label
				// 10, ReduceFalseBranch), then ContainerPrefix plus the name (label 9,
				// ReduceConditional). Each later check runs only when the step before it yielded
				// FALSE, so the chain acts as an OR. Its value then picks between label 733, which
				// yields TRUE, and 734, which runs RunGuardedBlock.
				case 736: result = env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.GetHash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)CachedConstants.VariablePrefix).crossCons(env.lookupVariable(TyperSymbols.SymbolNameKey).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrExternalTable).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(732,731,this,env,globals)).flatmap(new GenericInternalFunction(this,10,env,globals)).flatmap(new ifinternalfunction(734,733,this,env,globals)); break;
				case 733: result = Globals.TRUE; break;
				case 734: result = RunGuardedBlock(env,globals); break;
				case 731: result = Globals.TRUE; break;
				case 732: result = Globals.FALSE; break;
				case 729: result = Globals.TRUE; break;
				case 730: result = Globals.FALSE; break;
				case 727: result = Globals.TRUE; break;
				case 728: result = Globals.FALSE; break;
				case 725: result = Globals.TRUE; break;
				// Writes the AST type derived from TypeSymbol into OrigType as its symbol type;
				// the alternative, label 725, leaves OrigType as it is and yields TRUE.
				case 726: result = env.lookupVariable(TyperSymbols.StSetSymbolType).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons(env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals); break;
				case 723: result = Globals.FALSE; break;
				// Compares the symbol type already stored in OrigType with the unresolved type
				// name; the result of this test selects between 725 and 726.
				case 724: result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.StGetSymbolType).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons((Flowable) Compound.nil), null, globals).crossCons(env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound)Compound.nil, null, globals).crossCons((Flowable) Compound.nil)), null, globals); break;
				case 721: result = Globals.TRUE; break;
				case 722: result = Globals.FALSE; break;
				case 719: result = Globals.FALSE; break;
				// Asks ExtSymbTable whether the name taken from Symb is a defined global.
				// ReduceTruthTest reaches this only through the ContainerPrefix-equals-EmptyText
				// test paired with label 719.
				case 720: result = MUtils.the_sexecuting(TyperSymbols.IsGlobalDefined,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals); break;
				// Loads OrigType from ExtSymbTable with the key built from ContainerPrefix and the
				// name. Labels 717 and 718 are the two sides of the
				// ContainerPrefix-equals-EmptyText test in RunWithHandler.
				case 717: result = env.setVariable(TyperSymbols.OrigType,MUtils.the_sexecuting(TyperSymbols.Lookup,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals)); break;
				// The other side chooses a key prefix. IsConstant is asked about the upcased name,
				// and the result goes through labels 713 and 714; 714 tests IsNull on the GetAtom
				// result for VariablePrefix plus the name. That outcome then picks 715 or 716.
				case 718: result = MUtils.the_sexecuting(TyperSymbols.IsConstant,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(env.lookupVariable(TyperSymbols.SecureUpcase).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(714,713,this,env,globals)).flatmap(new ifinternalfunction(716,715,this,env,globals)); break;
				// Key is VariablePrefix plus the name as given.
				case 715: result = env.setVariable(TyperSymbols.OrigType,MUtils.the_sexecuting(TyperSymbols.Lookup,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(((Sexp)CachedConstants.VariablePrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals)); break;
				// Key is ConstantPrefix plus the upcased name, the same form IsConstant was asked
				// about in label 718.
				case 716: result = env.setVariable(TyperSymbols.OrigType,MUtils.the_sexecuting(TyperSymbols.Lookup,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(((Sexp)CachedConstants.ConstantPrefix).crossCons(env.lookupVariable(TyperSymbols.SecureUpcase).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals)); break;
				case 713: result = Globals.FALSE; break;
				case 714: result = env.lookupVariable(TyperSymbols.IsNull).apply(MUtils.the_sexecuting(TyperSymbols.GetAtom,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)CachedConstants.VariablePrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals); break;
				// Label 711 handles categories other than variable and function. It tests SymbCat
				// against SymbCatCons, and both outcomes end in a constant: 698 returns nil, and
				// 697 tests the TRUE constant.
				case 711: result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.SymbCat).crossCons(((Sexp)TyperSymbols.SymbCatCons).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(698,697,this,env,globals)); break;
				// Label 712, the SymbCatFunc side, checks CurrExternalTable for FunctionPrefix
				// plus the name. When that step yields FALSE, label 4 (ReduceDisjunction) checks
				// ContainerPrefix plus the name. The combined value picks between 709, which
				// yields TRUE, and 710, which runs RunLoopBody.
				case 712: result = env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.GetHash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)CachedConstants.FunctionPrefix).crossCons(env.lookupVariable(TyperSymbols.SymbolNameKey).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrExternalTable).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(708,707,this,env,globals)).flatmap(new GenericInternalFunction(this,4,env,globals)).flatmap(new ifinternalfunction(710,709,this,env,globals)); break;
				case 709: result = Globals.TRUE; break;
				case 710: result = RunLoopBody(env,globals); break;
				case 707: result = Globals.TRUE; break;
				case 708: result = Globals.FALSE; break;
				case 705: result = Globals.TRUE; break;
				case 706: result = Globals.FALSE; break;
				// Labels 703 and 704 are the two sides of the ClassSymbol-equals-EmptyText test at
				// the end of RunLoopBody.
				case 703: result = RegisterRuleAlternative(env,globals); break;
				case 704: result = ProcessMatchRule(env,globals); break;
				case 701: result = Globals.TRUE; break;
				// Stores the AST type of TypeSymbol's Obj member as the function type in OrigType;
				// label 701 is the alternative that leaves it unchanged.
				case 702: result = env.lookupVariable(TyperSymbols.StSetFunctionType).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons(env.lookupVariable(TyperSymbols.GetAstType).apply(MUtils.the_sexecuting(TyperSymbols.Obj,env.lookupVariable(TyperSymbols.TypeSymbol)).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals); break;
				// Labels 699 and 700 are the sides of RunSafeBlock's ContainerPrefix test; they
				// load OrigType under a ContainerPrefix key or a FunctionPrefix key.
				case 699: result = env.setVariable(TyperSymbols.OrigType,MUtils.the_sexecuting(TyperSymbols.Lookup,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals)); break;
				case 700: result = env.setVariable(TyperSymbols.OrigType,MUtils.the_sexecuting(TyperSymbols.Lookup,env.lookupVariable(TyperSymbols.ExtSymbTable)).apply(((Sexp)CachedConstants.FunctionPrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals)); break;
				// Tests the TRUE constant itself, so which of 695 and 696 runs does not depend on
				// the symbol.
				case 697: result = ((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(696,695,this,env,globals)); break;
				case 698: result = Compound.nil; break;
				case 695: result = Globals.FALSE; break;
				case 696: result = Compound.nil; break;
			}
			return result;
		}


		/// <summary>
		/// Pattern for closure id 5: matches an argument list of exactly one element and binds it
		/// to FAtom. A match returns a frame for apply to adjoin. Nil or a longer list returns the
		/// empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp,Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			// The two tests together mean exactly one element: the list is not nil and its cdr is
			// nil.
			if (!ReferenceEquals(exp,Compound.nil) && ReferenceEquals(exp.cdr,Compound.nil)) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.FAtom, (Flowable) exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure id 5, with the file name in FAtom. Each statement is forced before the
		/// next, so the steps run in written order: resolve the module name, evaluate a status
		/// message in ParentEnv, and load the AST and skeleton from CurrentFile plus their
		/// suffixes. Both are then corrected against Declarations, and the event pass repeats the
		/// correction with the frame for the module name plus EventsSuffix. Finally the skeleton
		/// and AST are saved to the paths they were loaded from, and the AST save is returned.
		/// </summary>
		public Flowable InstallRuntimeDefinitions(Environment env, Globals globals){
			// NewVarDecls starts each file as a fresh segment from Segment called with no
			// arguments.
			env.setVariable(TyperSymbols.NewVarDecls,env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, null, globals)).forceAllSolutions();
			// CurrentFile is TmpDir with FAtom appended; it is the base path for every load and
			// save below.
			env.setVariable(TyperSymbols.CurrentFile,env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.TmpDir).crossCons(env.lookupVariable(TyperSymbols.FAtom).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			// CurrentModuleName must be set before the status message and the AddSymbol and
			// RemoveSymbol calls that use it.
			env.setVariable(TyperSymbols.CurrentModuleName,ResolveKeywordFrame(env,globals)).forceAllSolutions();
			env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)TyperSymbols.RsUpdateStatus).apply(((Sexp)TyperSymbols.IdsUpdatingMsg).crossCons(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentModuleName).crossCons(((Sexp)CachedConstants.StatusSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable) Compound.nil)), null, globals).forceAllSolutions();
			env.setVariable(TyperSymbols.CurrentAst,env.lookupVariable(TyperSymbols.Load).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentFile).crossCons(((Sexp)CachedConstants.AstFileSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.SystemEnvironment).apply((Compound)Compound.nil, null, globals).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.CurrentSkeleton,env.lookupVariable(TyperSymbols.Load).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentFile).crossCons(((Sexp)CachedConstants.SkeletonFileSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.SystemEnvironment).apply((Compound)Compound.nil, null, globals).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			// Declarations is read with FrameOf between AddSymbol and RemoveSymbol for the module
			// name, and both corrections below use that value.
			env.lookupVariable(TyperSymbols.AddSymbol).apply(env.lookupVariable(TyperSymbols.CurrentModuleName).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.Declarations,env.lookupVariable(TyperSymbols.FrameOf).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
			// IsProcessingSkeleton is TRUE only while CorrectSkeleton runs and FALSE again before
			// CorrectAst runs.
			env.setVariable(TyperSymbols.IsProcessingSkeleton,(Flowable) Globals.TRUE).forceAllSolutions();
			env.setVariable(TyperSymbols.CurrentSkeleton,env.lookupVariable(TyperSymbols.CorrectSkeleton).apply(env.lookupVariable(TyperSymbols.CurrentSkeleton).crossCons(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.IsProcessingSkeleton,(Flowable) Globals.FALSE).forceAllSolutions();
			env.setVariable(TyperSymbols.CurrentAst,env.lookupVariable(TyperSymbols.CorrectAst).apply(env.lookupVariable(TyperSymbols.CurrentAst).crossCons(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			env.lookupVariable(TyperSymbols.RemoveSymbol).apply(env.lookupVariable(TyperSymbols.CurrentModuleName).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
			// The event pass sits between IsProcessingEvents TRUE and FALSE, and between AddSymbol
			// and RemoveSymbol of the module name with EventsSuffix appended. Declarations is
			// updated with setVariable here, reusing the binding defined above.
			env.setVariable(TyperSymbols.IsProcessingEvents,(Flowable) Globals.TRUE).forceAllSolutions();
			env.lookupVariable(TyperSymbols.AddSymbol).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentModuleName).crossCons(((Sexp)CachedConstants.EventsSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
			env.setVariable(TyperSymbols.Declarations,env.lookupVariable(TyperSymbols.FrameOf).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons((Flowable) Compound.nil), null, globals)).forceAllSolutions();
			// Whether RecordStatementEffect runs is decided by labels 737 to 740 from the
			// emptiness of the events Declarations segment, so the second correction is skipped
			// for one of the two outcomes.
			env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(738,737,this,env,globals)).flatmap(new ifinternalfunction(740,739,this,env,globals)).forceAllSolutions();
			env.lookupVariable(TyperSymbols.RemoveSymbol).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentModuleName).crossCons(((Sexp)CachedConstants.EventsSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
			env.setVariable(TyperSymbols.IsProcessingEvents,(Flowable) Globals.FALSE).forceAllSolutions();
			// The skeleton is saved first; the AST save's stream is returned unforced for the
			// caller to consume.
			env.lookupVariable(TyperSymbols.SaveFile).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentFile).crossCons(((Sexp)CachedConstants.SkeletonFileSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrentSkeleton).crossCons((Flowable) Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.SaveFile).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.CurrentFile).crossCons(((Sexp)CachedConstants.AstFileSuffix).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrentAst).crossCons((Flowable) Compound.nil)), null, globals);
		}
		/// <summary>
		/// Repeats the skeleton-then-AST correction with the current Declarations, setting
		/// IsProcessingSkeleton only around CorrectSkeleton as InstallRuntimeDefinitions does. It
		/// returns the stream of the final setVariable of CurrentAst.
		/// </summary>
		public Flowable RecordStatementEffect(Environment env, Globals globals){
			env.setVariable(TyperSymbols.IsProcessingSkeleton,(Flowable) Globals.TRUE).forceAllSolutions();
			env.setVariable(TyperSymbols.CurrentSkeleton,env.lookupVariable(TyperSymbols.CorrectSkeleton).apply(env.lookupVariable(TyperSymbols.CurrentSkeleton).crossCons(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			env.setVariable(TyperSymbols.IsProcessingSkeleton,(Flowable) Globals.FALSE).forceAllSolutions();
			return env.setVariable(TyperSymbols.CurrentAst,env.lookupVariable(TyperSymbols.CorrectAst).apply(env.lookupVariable(TyperSymbols.CurrentAst).crossCons(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil)), null, globals));
		}
		/// <summary>
		/// Finds the module name for FAtom. It evaluates FileNames in ParentEnv, looks FAtom up in
		/// it with GetHash, and takes the head. For example, a head of nil yields the File variable
		/// visible in env, while any other head is bound to XAtom and becomes CurrentModuleName.
		/// </summary>
		public Flowable ResolveKeywordFrame(Environment env, Globals globals){
			Sexp eee = env.lookupVariable(TyperSymbols.GetHash).apply(env.lookupVariable(TyperSymbols.FAtom).crossCons(env.lookupVariable(TyperSymbols.Eval).apply(((Sexp)TyperSymbols.FileNames).crossCons(env.lookupVariable(TyperSymbols.ParentEnv).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil)), null, globals).getHead();
			Flowable result = null;
			Frame cframe = PairFrame.nil;
			// CheckEmptyList succeeds only for nil and adjoins an empty frame, so File comes from
			// the enclosing bindings.
			if (!ReferenceEquals(result = CheckEmptyList(eee,PairFrame.nil,env,globals),KStream.theEmptyStream)) {
				env = env.adjoin((Frame) result.getHead());
				return env.lookupVariable(TyperSymbols.File);
			}
			else if (!ReferenceEquals(result = AddKeywordBinding(eee,PairFrame.nil,env,globals),KStream.theEmptyStream)) {
				env = env.adjoin((Frame) result.getHead());
				return env.lookupVariable(TyperSymbols.XAtom);
			}
			else return Globals.FALSE;
		}
		/// <summary>
		/// Match step that accepts any expression and adds a binding of XAtom to it onto the given
		/// frame.
		/// </summary>
		public Flowable AddKeywordBinding(Sexp expr,Frame cframe,Environment env, Globals globals){
			cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, (Flowable) expr));
			return cframe;
		}
		/// <summary>
		/// Match step that succeeds only when expr is the nil list, returning the frame unchanged;
		/// any other value gives the empty stream as a failed match.
		/// </summary>
		public Flowable CheckEmptyList(Sexp expr,Frame cframe,Environment env, Globals globals){
			if (!ReferenceEquals(expr,Compound.nil)) return KStream.theEmptyStream;
			else return cframe;
		}
		/// <summary>
		/// Pattern for closure id 1: a list of exactly five elements is bound in order to SymbCat,
		/// ContainerPrefix, Symb, TypeSymbol and ClassSymbol. Any other length returns the empty
		/// stream, and apply then falls back on exp.
		/// </summary>
		public Flowable BindFiveArguments(Compound exp,Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			// A six-element list fails here rather than binding its first five elements.
			if (exp.Length() == 5) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.SymbCat, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.ContainerPrefix, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.ClassSymbol, (Flowable) exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure id 1. It stores the name part of Symb, from TyperUtils GetRightSide, as
		/// SymbolNameKey, which every later key is built from. It then branches on SymbCat:
		/// SymbCatVar goes to label 736, and anything else goes to 735, which splits the function
		/// and SymbCatCons categories further.
		/// </summary>
		public Flowable ExpandDeclaration(Environment env, Globals globals){
			((Sexp)env.defineVariable(TyperSymbols.SymbolNameKey,MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.SymbCat).crossCons(((Sexp)TyperSymbols.SymbCatVar).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(736,735,this,env,globals));
		}
		/// <summary>
		/// Continuation at label 10 after the VariablePrefix check of label 736. A symbolic,
		/// unreduced value throws. The FALSE constant leads to the next check, ConstantPrefix plus
		/// the upcased SymbolNameKey, chained on to label 9. Any other value is passed on as it is,
		/// which skips the remaining checks.
		/// </summary>
		public Flowable ReduceFalseBranch(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.GetHash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)CachedConstants.ConstantPrefix).crossCons(env.lookupVariable(TyperSymbols.SecureUpcase).apply(env.lookupVariable(TyperSymbols.SymbolNameKey).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrExternalTable).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(730,729,this,env,globals)).flatmap(new GenericInternalFunction(this,9,env,globals));
			else return (Flowable) arg;
		}
		/// <summary>
		/// Label 9, the third check of the same chain: on FALSE it tests the ContainerPrefix plus
		/// SymbolNameKey entry and ends at label 8; otherwise it returns the value it got.
		/// </summary>
		public Flowable ReduceConditional(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.GetHash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(env.lookupVariable(TyperSymbols.SymbolNameKey).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrExternalTable).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(728,727,this,env,globals)).flatmap(new GenericInternalFunction(this,8,env,globals));
			else return (Flowable) arg;
		}
		/// <summary>
		/// Last link of an OR chain. After the symbolic check it returns its argument unchanged,
		/// FALSE included, so the chain's value is that of the final test when every earlier test
		/// gave FALSE.
		/// </summary>
		public Flowable SimplifyConditional(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return (Flowable) Globals.FALSE;
			else return (Flowable) arg;
		}
		/// <summary>
		/// Runs for a variable symbol. OrigType is defined as nil first, so the binding exists in
		/// this environment before RunWithHandler sets it. The stream then tests the car of
		/// OrigType against nil, falling back on the global-definition test through label 7. Labels
		/// 723 and 724 check whether the stored symbol type is unresolved, and labels 725 and 726
		/// decide whether the AST type of TypeSymbol is written in.
		/// </summary>
		public Flowable RunGuardedBlock(Environment env, Globals globals){
			((Sexp)env.defineVariable(TyperSymbols.OrigType,(Flowable) Compound.nil)).forceAllSolutions();
			// Forced so that OrigType holds the looked-up or default value before the tests below
			// read it.
			RunWithHandler(env,globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.Car).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons((Flowable) Compound.nil), null, globals).crossCons(((Sexp)Compound.nil).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(722,721,this,env,globals)).flatmap(new GenericInternalFunction(this,7,env,globals)).flatmap(new ifinternalfunction(724,723,this,env,globals)).flatmap(new ifinternalfunction(726,725,this,env,globals));
		}
		/// <summary>
		/// Label 7: on FALSE from the car test, checks whether ContainerPrefix equals EmptyText
		/// and, through labels 719 and 720, whether the name is a defined global; label 6 ends the
		/// chain. Any other value passes through unchanged.
		/// </summary>
		public Flowable ReduceTruthTest(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(((Sexp)CachedConstants.EmptyText).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(720,719,this,env,globals)).flatmap(new GenericInternalFunction(this,6,env,globals));
			else return (Flowable) arg;
		}
		/// <summary>
		/// Ends the truth-test chain the same way SimplifyConditional ends its chain.
		/// </summary>
		public Flowable SimplifyTruthTest(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return (Flowable) Globals.FALSE;
			else return (Flowable) arg;
		}
		/// <summary>
		/// Handler for RunWithHandler and its stream tails. Only a thrown value whose type is
		/// equalp to the quoted NotFound symbol is handled; any other exception is rethrown
		/// unchanged. The handled case builds closure id 4, whose body InitializeResultList sets a
		/// default OrigType, and passes it with the exception to KCatchInternalFunction.
		/// </summary>
		public Flowable HandleUserThrow(UserThrownKablokException c,Environment env, Globals globals){
			if (ReferenceEquals(MatchQuotedKeyword(c.type,PairFrame.nil,env,globals),KStream.theEmptyStream)) throw c;
			return new SyntaxClosure(4,env,globals).flatmap(new KCatchInternalFunction(c,globals));
		}
		/// <summary>
		/// Pattern for closure id 4: exactly one element, bound to XAtom.
		/// </summary>
		public Flowable BindKeywordArgument(Compound exp,Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (!ReferenceEquals(exp,Compound.nil) && ReferenceEquals(exp.cdr,Compound.nil)) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, (Flowable) exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Builds the default OrigType when the variable lookup threw NotFound: nil followed by a
		/// list of the unresolved type name and nil.
		/// </summary>
		public Flowable InitializeResultList(Environment env, Globals globals) => env.setVariable(TyperSymbols.OrigType,env.lookupVariable(TyperSymbols.ListStar).apply(((Sexp)Compound.nil).crossCons(env.lookupVariable(TyperSymbols.List).apply(env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound)Compound.nil, null, globals).crossCons(((Sexp)Compound.nil).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil)), null, globals));
		/// <summary>
		/// Keeps RunWithHandler's exception handling in force for a lazily produced stream. An
		/// empty or one-element stream is returned as it is. With two or more elements, the head is
		/// interleaved with a promise for label 5, which computes the tail inside the same NotFound
		/// handler and recurses, so a throw while producing any later element is caught too.
		/// </summary>
		public Flowable ForceRemainingStream(Flowable result,Environment env, Globals globals){
			if (ReferenceEquals(result,KStream.theEmptyStream) || result.isSingletonStream()) return result;
			else return result.getHead().interleave(new GenericPromise(this,5,result,env,globals));
		}
		/// <summary>
		/// Loads OrigType for a variable symbol from ExtSymbTable, choosing the key by whether
		/// ContainerPrefix equals EmptyText (labels 717 and 718). A NotFound throw gives the
		/// handler's result instead; otherwise the stream is wrapped by ForceRemainingStream.
		/// </summary>
		public Flowable RunWithHandler(Environment env, Globals globals){
			Flowable result = null;
			Flowable thrownresult = null;
			try {
				// Only throws raised while building this first stream are caught here; later
				// elements are covered by ForceRemainingStream.
				result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(((Sexp)CachedConstants.EmptyText).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(718,717,this,env,globals));
			}
			catch (UserThrownKablokException c) {
				thrownresult = HandleUserThrow(c,env,globals);
			}
			// thrownresult is still null only when nothing was thrown, so only the normal result
			// is wrapped; a handled throw returns the handler's stream without wrapping.
			if (ReferenceEquals(thrownresult,null)) thrownresult = ForceRemainingStream(result,env,globals);
			return thrownresult;
		}
		/// <summary>
		/// Succeeds, returning the frame, only when exp is equalp to a quoted NotFound atom;
		/// anything else is a failed match.
		/// </summary>
		public Flowable MatchQuotedKeyword(Sexp exp,Frame cframe,Environment env, Globals globals){
			Flowable result = null;
			if (!exp.equalp(new QuotedAtom(TyperSymbols.NotFound))) return KStream.theEmptyStream;
			else {
				result = cframe;
				return result;
			}
		}
		/// <summary>
		/// Label 4, the second check of the function-symbol chain: on FALSE it tests the
		/// ContainerPrefix plus SymbolNameKey entry and ends at label 3; other values pass through.
		/// </summary>
		public Flowable ReduceDisjunction(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return env.lookupVariable(TyperSymbols.IsNull).apply(env.lookupVariable(TyperSymbols.GetHash).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(env.lookupVariable(TyperSymbols.SymbolNameKey).crossCons((Flowable) Compound.nil)), null, globals).crossCons(env.lookupVariable(TyperSymbols.CurrExternalTable).crossCons((Flowable) Compound.nil)), null, globals).crossCons((Flowable) Compound.nil), null, globals).flatmap(new ifinternalfunction(706,705,this,env,globals)).flatmap(new GenericInternalFunction(this,3,env,globals));
			else return (Flowable) arg;
		}
		/// <summary>
		/// Ends the function-symbol chain the same way SimplifyConditional ends its chain.
		/// </summary>
		public Flowable SimplifyDisjunction(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return (Flowable) Globals.FALSE;
			else return (Flowable) arg;
		}
		/// <summary>
		/// Runs for a function symbol. OrigType is defined as nil and loaded by RunSafeBlock, and
		/// then every parameter index is visited with closure id 3. Next the function type is
		/// possibly rewritten from TypeSymbol's Obj. Finally, the ClassSymbol-equals-EmptyText test
		/// chooses between ProcessMatchRule, whose keys hold no class, and RegisterRuleAlternative,
		/// whose keys are built with ClassSymbol.
		/// </summary>
		public Flowable RunLoopBody(Environment env, Globals globals){
			((Sexp)env.defineVariable(TyperSymbols.OrigType,(Flowable) Compound.nil)).forceAllSolutions();
			// Forced so that OrigType is loaded before the parameter and type steps below read it.
			RunSafeBlock(env,globals).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.ArgsLength,env.lookupVariable(TyperSymbols.MinusOp).apply(env.lookupVariable(TyperSymbols.SegmentLength).apply(MUtils.theexecuting(new Compound(TyperSymbols.Args,new Compound(TyperSymbols.GivenArgs,Compound.nil)),env.lookupVariable(TyperSymbols.TypeSymbol)).crossCons((Flowable) Compound.nil), null, globals).crossCons(((Sexp)CachedConstants.One).crossCons((Flowable) Compound.nil)), null, globals))).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.Elem,(Flowable) Compound.nil)).forceAllSolutions();
			// ArgsLength is the segment length minus one, so three elements give SegmentIterate
			// the bounds 0 and 2. Elem was just defined in the environment that closure id 3
			// captures. The stream is forced so that every parameter type is stored before
			// FuncType is read.
			env.lookupVariable(TyperSymbols.SegmentIterate).apply(new SyntaxClosure(3,env,globals).crossCons(((Sexp)CachedConstants.Zero).crossCons(env.lookupVariable(TyperSymbols.ArgsLength).crossCons((Flowable) Compound.nil))), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.FuncType,env.lookupVariable(TyperSymbols.StGetFunctionType).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
			// FuncType is compared with the unresolved type name and, through label 2 on FALSE,
			// with the object type name; the outcome picks label 701 or 702.
			env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.FuncType).crossCons(env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound)Compound.nil, null, globals).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this,2,env,globals)).flatmap(new ifinternalfunction(702,701,this,env,globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.ClassSymbol).crossCons(((Sexp)CachedConstants.EmptyText).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(704,703,this,env,globals));
		}
		/// <summary>
		/// Corrects the function-scope table for a function with no class. The name is added with
		/// AddSymbol and Declarations is read with FrameOf while it is present. CorrectSymbolTable
		/// is keyed by FunctionScopePrefix, the name and ResultPrefix joined, and then the name is
		/// removed again. The RemoveSymbol stream is the result.
		/// </summary>
		public Flowable ProcessMatchRule(Environment env, Globals globals){
			env.lookupVariable(TyperSymbols.AddSymbol).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.Declarations,env.lookupVariable(TyperSymbols.FrameOf).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
			env.lookupVariable(TyperSymbols.CorrectSymbolTable).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)CachedConstants.FunctionScopePrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons(((Sexp)CachedConstants.ResultPrefix).crossCons((Flowable) Compound.nil))), null, globals).crossCons(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.RemoveSymbol).apply(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil), null, globals);
		}
		/// <summary>
		/// Does the same for a method. SymbolPrefix is ClassSymbol, ResultPrefix and the name
		/// joined, and it is added and removed around the FrameOf read. The table key is
		/// MethodScopePrefix, ClassSymbol, ResultPrefix, the name and ResultPrefix again.
		/// </summary>
		public Flowable RegisterRuleAlternative(Environment env, Globals globals){
			((Sexp)env.defineVariable(TyperSymbols.SymbolPrefix,env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.ClassSymbol).crossCons(((Sexp)CachedConstants.ResultPrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil))), null, globals))).forceAllSolutions();
			env.lookupVariable(TyperSymbols.AddSymbol).apply(env.lookupVariable(TyperSymbols.SymbolPrefix).crossCons((Flowable) Compound.nil), null, globals).forceAllSolutions();
			((Sexp)env.defineVariable(TyperSymbols.Declarations,env.lookupVariable(TyperSymbols.FrameOf).apply(env.lookupVariable(TyperSymbols.SymbolWord).crossCons((Flowable) Compound.nil), null, globals))).forceAllSolutions();
			env.lookupVariable(TyperSymbols.CorrectSymbolTable).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(((Sexp)CachedConstants.MethodScopePrefix).crossCons(env.lookupVariable(TyperSymbols.ClassSymbol).crossCons(((Sexp)CachedConstants.ResultPrefix).crossCons(MUtils.the_sexecuting(TyperSymbols.GetRightSide,env.lookupVariable(TyperSymbols.TyperUtils)).apply(env.lookupVariable(TyperSymbols.Symb).crossCons((Flowable) Compound.nil), null, globals).crossCons(((Sexp)CachedConstants.ResultPrefix).crossCons((Flowable) Compound.nil))))), null, globals).crossCons(env.lookupVariable(TyperSymbols.Declarations).crossCons((Flowable) Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.RemoveSymbol).apply(env.lookupVariable(TyperSymbols.SymbolPrefix).crossCons((Flowable) Compound.nil), null, globals);
		}
		/// <summary>
		/// Label 2: if FuncType was not the unresolved name (FALSE), tests it against
		/// ObjectTypeName and ends at label 1; any other value passes through.
		/// </summary>
		public Flowable ReduceLoopCondition(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.FuncType).crossCons(env.lookupVariable(TyperSymbols.ObjectTypeName).apply((Compound)Compound.nil, null, globals).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new GenericInternalFunction(this,1,env,globals));
			else return (Flowable) arg;
		}
		/// <summary>
		/// Ends the function-type chain the same way SimplifyConditional ends its chain.
		/// </summary>
		public Flowable SimplifyLoopCondition(Sexp arg,Environment env, Globals globals){
			if (arg.symbolicP()) throw new UnknownErrorException("Condition not reducible to constant");
			else if (ReferenceEquals(arg,Globals.FALSE)) return (Flowable) Globals.FALSE;
			else return (Flowable) arg;
		}
		/// <summary>
		/// Pattern for closure id 3, the SegmentIterate callback: one argument, the current index,
		/// bound to IAtom.
		/// </summary>
		public Flowable BindTemplateArgument(Compound exp,Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (!ReferenceEquals(exp,Compound.nil) && ReferenceEquals(exp.cdr,Compound.nil)) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.IAtom, (Flowable) exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		public Flowable RunTemplate(Environment env, Globals globals) => ExpandTemplate(env,globals);
		/// <summary>
		/// Runs once per index. Elem becomes the element at IAtom of TypeSymbol's given arguments
		/// segment, and its AST type is stored as parameter IAtom of OrigType with StSetParamType.
		/// Elem is overwritten on each index before it is read.
		/// </summary>
		public Flowable ExpandTemplate(Environment env, Globals globals){
			env.setVariable(TyperSymbols.Elem,env.lookupVariable(TyperSymbols.SegmentRef).apply(env.lookupVariable(TyperSymbols.IAtom).crossCons(MUtils.theexecuting(new Compound(TyperSymbols.Args,new Compound(TyperSymbols.GivenArgs,Compound.nil)),env.lookupVariable(TyperSymbols.TypeSymbol)).crossCons((Flowable) Compound.nil)), null, globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.StSetParamType).apply(env.lookupVariable(TyperSymbols.OrigType).crossCons(env.lookupVariable(TyperSymbols.IAtom).crossCons(env.lookupVariable(TyperSymbols.GetAstType).apply(env.lookupVariable(TyperSymbols.Elem).crossCons((Flowable) Compound.nil), null, globals).crossCons((Flowable) Compound.nil))), null, globals);
		}
		/// <summary>
		/// NotFound handler for RunSafeBlock. It uses the same test as HandleUserThrow, but the
		/// handled case uses closure id 2, whose BuildArgumentList sets a default OrigType for a
		/// function.
		/// </summary>
		public Flowable HandleBlockThrow(UserThrownKablokException c,Environment env, Globals globals){
			if (ReferenceEquals(MatchQuotedSymbol(c.type,PairFrame.nil,env,globals),KStream.theEmptyStream)) throw c;
			return new SyntaxClosure(2,env,globals).flatmap(new KCatchInternalFunction(c,globals));
		}
		/// <summary>
		/// Pattern for closure id 2: exactly one element, bound to XAtom.
		/// </summary>
		public Flowable BindKeywordValue(Compound exp,Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (!ReferenceEquals(exp,Compound.nil) && ReferenceEquals(exp.cdr,Compound.nil)) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.XAtom, (Flowable) exp.car));
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Default OrigType for a function not found in the table: nil followed by a list of the
		/// unresolved type name, an empty vector and three empty segments. RunLoopBody then writes
		/// parameter and function types into this value.
		/// </summary>
		public Flowable BuildArgumentList(Environment env, Globals globals) => env.setVariable(TyperSymbols.OrigType,env.lookupVariable(TyperSymbols.ListStar).apply(((Sexp)Compound.nil).crossCons(env.lookupVariable(TyperSymbols.List).apply(env.lookupVariable(TyperSymbols.UnresolvedTypeName).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Vector).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, null, globals).crossCons(env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, null, globals).crossCons((Flowable) Compound.nil))))), null, globals).crossCons((Flowable) Compound.nil)), null, globals));
		/// <summary>
		/// Counterpart of ForceRemainingStream for RunSafeBlock: label 0 computes each tail under
		/// HandleBlockThrow.
		/// </summary>
		public Flowable ForceRemainingValues(Flowable result,Environment env, Globals globals){
			if (ReferenceEquals(result,KStream.theEmptyStream) || result.isSingletonStream()) return result;
			else return result.getHead().interleave(new GenericPromise(this,0,result,env,globals));
		}
		/// <summary>
		/// Loads OrigType for a function symbol from ExtSymbTable, under a ContainerPrefix key or a
		/// FunctionPrefix key depending on whether ContainerPrefix equals EmptyText (labels 699 and
		/// 700). A NotFound throw gives the default from BuildArgumentList instead.
		/// </summary>
		public Flowable RunSafeBlock(Environment env, Globals globals){
			Flowable result = null;
			Flowable thrownresult = null;
			try {
				result = env.lookupVariable(TyperSymbols.IsEqual).apply(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(((Sexp)CachedConstants.EmptyText).crossCons((Flowable) Compound.nil)), null, globals).flatmap(new ifinternalfunction(700,699,this,env,globals));
			}
			catch (UserThrownKablokException c) {
				thrownresult = HandleBlockThrow(c,env,globals);
			}
			if (ReferenceEquals(thrownresult,null)) thrownresult = ForceRemainingValues(result,env,globals);
			return thrownresult;
		}
		/// <summary>
		/// Same NotFound match as MatchQuotedKeyword, used by HandleBlockThrow.
		/// </summary>
		public Flowable MatchQuotedSymbol(Sexp exp,Frame cframe,Environment env, Globals globals){
			Flowable result = null;
			if (!exp.equalp(new QuotedAtom(TyperSymbols.NotFound))) return KStream.theEmptyStream;
			else {
				result = cframe;
				return result;
			}
		}
		/// <summary>
		/// Pattern for closure id 0: exactly four elements, bound in order to SymbCat,
		/// ContainerPrefix, Symb and TypeSymbol; ClassSymbol is not bound.
		/// </summary>
		public Flowable BindFourArguments(Compound exp,Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (exp.Length() == 4) {
				cframe = cframe.addBinding(new Binding(TyperSymbols.SymbCat, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.ContainerPrefix, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.Symb, (Flowable) exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(TyperSymbols.TypeSymbol, (Flowable) exp.car));
				exp = exp.cdr;
				return cframe;
			}
			else return KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure id 0. It calls CorrectSymbTableElem with the four bound values plus
		/// EmptyText as a fifth, the same value RunLoopBody compares ClassSymbol with.
		/// </summary>
		public Flowable BuildPairForm(Environment env, Globals globals) => env.lookupVariable(TyperSymbols.CorrectSymbTableElem).apply(env.lookupVariable(TyperSymbols.SymbCat).crossCons(env.lookupVariable(TyperSymbols.ContainerPrefix).crossCons(env.lookupVariable(TyperSymbols.Symb).crossCons(env.lookupVariable(TyperSymbols.TypeSymbol).crossCons(((Sexp)CachedConstants.EmptyText).crossCons((Flowable) Compound.nil))))), null, globals);
		/// <summary>
		/// Continuation labels. Cases 0 and 5 read state as the stream, environment and globals
		/// passed to GenericPromise. Every other case reads the environment and globals passed to
		/// GenericInternalFunction, with arg holding the value from the previous step. Labels 1 to
		/// 4 and 6 to 10 only forward to the Reduce and Simplify methods.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg) {
			Flowable theKStream_result = null;
			switch (label) {
				// Label 0 takes the tail of the remaining stream inside the HandleBlockThrow try,
				// then wraps again through ForceRemainingValues so that each later element is
				// handled the same way.
				case 0:

					Flowable tail_result = null;
					Flowable tail_thrownresult = null;
					try {
						tail_result = ((Flowable) state[0]).tail(); 
					}
					catch (UserThrownKablokException c) {
						tail_thrownresult = HandleBlockThrow(c,(Environment)state[1],(Globals)state[2]);
					}
					if (ReferenceEquals(tail_thrownresult,null)) tail_thrownresult = ForceRemainingValues(tail_result,(Environment)state[1],(Globals)state[2]);
					theKStream_result = tail_thrownresult;
				break;
				case 1:

					theKStream_result = SimplifyLoopCondition(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 2:

					theKStream_result = ReduceLoopCondition(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 3:

					theKStream_result = SimplifyDisjunction(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 4:

					theKStream_result = ReduceDisjunction(arg,(Environment)state[0],(Globals)state[1]);
				break;
				// Label 5 does the same for RunWithHandler streams, using HandleUserThrow and
				// ForceRemainingStream.
				case 5:

					Flowable mm_result = null;
					Flowable mm_thrownresult = null;
					try {
						mm_result = ((Flowable) state[0]).tail(); 
					}
					catch (UserThrownKablokException c) {
						mm_thrownresult = HandleUserThrow(c,(Environment)state[1],(Globals)state[2]);
					}
					if (ReferenceEquals(mm_thrownresult,null)) mm_thrownresult = ForceRemainingStream(mm_result,(Environment)state[1],(Globals)state[2]);
					theKStream_result = mm_thrownresult;
				break;
				case 6:

					theKStream_result = SimplifyTruthTest(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 7:

					theKStream_result = ReduceTruthTest(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 8:

					theKStream_result = SimplifyConditional(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 9:

					theKStream_result = ReduceConditional(arg,(Environment)state[0],(Globals)state[1]);
				break;
				case 10:

					theKStream_result = ReduceFalseBranch(arg,(Environment)state[0],(Globals)state[1]);
				break;
			}
			return theKStream_result;
		}
		/// <summary>
		/// Chooses the pattern and body in apply; it is set only by the constructor.
		/// </summary>
		int closureid = 0;
		/// <summary>
		/// base(env) keeps env as the closure's environment, which apply extends with the matched
		/// frame.
		/// </summary>
		public SyntaxClosure (int cid, Environment env, Globals globals) : base(env)  {
		closureid = cid;
		}
		/// <summary>
		/// Matches args with the pattern for closureid and, on success, runs the body in env
		/// extended with the matched frame. Id 5 processes a file, ids 0 and 1 process one symbol,
		/// and ids 2 to 4 are built internally. When the pattern fails, exp decides the result.
		/// </summary>
		public override Flowable apply(Compound args,Flowable exp,Globals globals){
			Flowable result = null;
			Flowable theparsing = null;
			switch (closureid) {
				case 4: theparsing = BindKeywordArgument(args,env,globals); if (!ReferenceEquals(theparsing,KStream.theEmptyStream)) result = InitializeResultList(env.adjoin((Frame) theparsing.getHead()),globals);
				break;
				case 3: theparsing = BindTemplateArgument(args,env,globals); if (!ReferenceEquals(theparsing,KStream.theEmptyStream)) result = RunTemplate(env.adjoin((Frame) theparsing.getHead()),globals);
				break;
				case 2: theparsing = BindKeywordValue(args,env,globals); if (!ReferenceEquals(theparsing,KStream.theEmptyStream)) result = BuildArgumentList(env.adjoin((Frame) theparsing.getHead()),globals);
				break;
				case 5: theparsing = BindSingleArgument(args,env,globals); if (!ReferenceEquals(theparsing,KStream.theEmptyStream)) result = InstallRuntimeDefinitions(env.adjoin((Frame) theparsing.getHead()),globals);
				break;
				case 1: theparsing = BindFiveArguments(args,env,globals); if (!ReferenceEquals(theparsing,KStream.theEmptyStream)) result = ExpandDeclaration(env.adjoin((Frame) theparsing.getHead()),globals);
				break;
				case 0: theparsing = BindFourArguments(args,env,globals); if (!ReferenceEquals(theparsing,KStream.theEmptyStream)) result = BuildPairForm(env.adjoin((Frame) theparsing.getHead()),globals);
				break;
			}
			// The else clauses bind to the inner if, so they apply only after a failed match. The
			// CallXOperator symbol yields the empty stream, another SymbolAtom is returned as is,
			// and anything else throws OutOfTheLanguageException. For example, two arguments to id
			// 5, with exp a SymbolAtom other than CallXOperator, return exp.
			if (ReferenceEquals(theparsing,KStream.theEmptyStream)) if (ReferenceEquals(exp,TyperSymbols.CallXOperator)) result = KStream.theEmptyStream;
			else if (exp is SymbolAtom) result = exp;
			else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
