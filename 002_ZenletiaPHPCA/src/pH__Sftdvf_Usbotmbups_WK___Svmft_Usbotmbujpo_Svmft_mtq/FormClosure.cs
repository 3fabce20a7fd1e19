/*
 * Implements a family of closures in the Kablok runtime, selected by closureid, that resolve a
 * name against a symbol table and give it back either unchanged or with RenamedSuffix appended,
 * plus ones that apply WriteDebug to arguments. apply binds the argument list into a fresh frame,
 * adjoins it to the captured environment and runs the body method for that id; when binding fails
 * it falls back on exp. Bodies build lazy streams by chaining flatmap with ifinternalfunction
 * objects, whose two labels route back into ifmethod. EvaluateGuarded and call label 1 catch a
 * NotFound throw on the first element and on each later stream tail, handing it to closure 4,
 * which returns Name.
 */
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft_mtq {
/// <summary>
/// ClosureAtom whose behaviour is fixed by closureid: 0 writes each argument, 1 writes one value, 2
/// and 3 resolve a name, 4 returns Name from the captured environment.
/// </summary>
[System.SerializableAttribute()]
	public class FormClosure: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		
		/// <summary>
		/// Branch bodies for the ifinternalfunction continuations: each ifinternalfunction names
		/// two labels here, and an unlisted label yields null. Most labels turn a check into
		/// Globals.TRUE or FALSE; the others compute the next test or the final name.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals){
			Flowable result = null;
			switch (label){
				// Reached from ProveWithDefinition's second pair: runs the function lookup with
				// the NotFound throw guarded.
				case 2335:{
					result = EvaluateGuarded(env, globals);  
				}
				break;
				// Other branch of that pair: Name with RenamedSuffix appended through
				// StringAppend.
				case 2336:{
					result = env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Name).crossCons((Sexp)AtomTable.RenamedSuffix.crossCons(Compound.nil)), (Flowable)null, globals);  
				}
				break;
				case 2333:{
					result = Globals.TRUE;  
				}
				break;
				case 2334:{
					result = Globals.FALSE;  
				}
				break;
				case 2331:{
					// Branch from EvaluateConditional: asks the symbol table whether Name with
					// MethodName is builtin, then chains a function lookup and a final choice
					// between Name (2321) and the suffixed name (2322).
					result =  MUtils.the_sexecuting(RuleSymbols.IsBuiltin, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.Name).crossCons(env.lookupVariable(RuleSymbols.MethodName).crossCons(Compound.nil)), (Flowable)null, globals)
						.flatmap((InternalFunction)new ifinternalfunction(2318,2317, this, env, globals))
						.flatmap((InternalFunction)new ifinternalfunction(2320,2319, this, env, globals))
						.flatmap((InternalFunction)new ifinternalfunction(2322,2321, this, env, globals));  
				}
				break;
				case 2332:{
					result = env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Name).crossCons((Sexp)AtomTable.RenamedSuffix.crossCons(Compound.nil)), (Flowable)null, globals);  
				}
				break;
				case 2329:{
					result = Globals.FALSE;  
				}
				break;
				case 2330:{
					// Null-checks the renaming-table entry keyed by the pair of downcased Name and
					// TypeName; the next pair then compares that entry with Name.
					result = env.lookupVariable(RuleSymbols.NullCheck).apply(env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.StringDowncase).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals)
						.flatmap((InternalFunction)new ifinternalfunction(2324,2323, this, env, globals))
						.flatmap((InternalFunction)new ifinternalfunction(2326,2325, this, env, globals));  
				}
				break;
				case 2327:{
					result = Globals.TRUE;  
				}
				break;
				case 2328:{
					result = Globals.FALSE;  
				}
				break;
				case 2325:{
					result = Globals.FALSE;  
				}
				break;
				case 2326:{
					// Compares the renaming-table entry for (downcased Name, TypeName) with Name
					// through StringEqualCheck; the lookup is rebuilt here rather than taken from
					// case 2330.
					result = env.lookupVariable(RuleSymbols.StringEqualCheck).apply(env.lookupVariable(RuleSymbols.GetHash).apply(env.lookupVariable(RuleSymbols.Epair).apply(env.lookupVariable(RuleSymbols.StringDowncase).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil), (Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.TypeName).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.RenamingTable).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil)), (Flowable)null, globals);  
				}
				break;
				case 2323:{
					result = Globals.TRUE;  
				}
				break;
				case 2324:{
					result = Globals.FALSE;  
				}
				break;
				case 2321:{
					result = env.lookupVariable(RuleSymbols.Name);  
				}
				break;
				case 2322:{
					result = env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Name).crossCons((Sexp)AtomTable.RenamedSuffix.crossCons(Compound.nil)), (Flowable)null, globals);  
				}
				break;
				case 2319:{
					result = Globals.FALSE;  
				}
				break;
				case 2320:{
					// Null-checks the symbol table's function entry for Name, mapped to a boolean
					// by the 2316/2315 pair.
					result = env.lookupVariable(RuleSymbols.NullCheck).apply(MUtils.the_sexecuting(RuleSymbols.GetFunction, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil), (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals)
						.flatmap((InternalFunction)new ifinternalfunction(2316,2315, this, env, globals));  
				}
				break;
				case 2317:{
					result = Globals.TRUE;  
				}
				break;
				case 2318:{
					result = Globals.FALSE;  
				}
				break;
				case 2315:{
					result = Globals.TRUE;  
				}
				break;
				case 2316:{
					result = Globals.FALSE;  
				}
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Binds Name and CompleteName from a list of exactly two elements, e.g. (foo bar) gives
		/// Name=foo, CompleteName=bar; any other length yields the empty stream, which apply treats
		/// as a failed match.
		/// </summary>
		public Flowable BindPairArgs(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (exp.Length() == 2){
				cframe = cframe.addBinding(new Binding(RuleSymbols.Name, exp.car));
				exp = exp.cdr;
				cframe = cframe.addBinding(new Binding(RuleSymbols.CompleteName, exp.car));
				exp = exp.cdr;
				return cframe;
			}else return KStream.theEmptyStream;
		}
		
		public Flowable ProveWithDefinition(Environment env, Globals globals){
			// TmpName holds GetLeftSide of CompleteName and must be defined before
			// GetMethodInClass below and RunSetup (via label 2335) read it.
			env.defineVariable(RuleSymbols.TmpName, env.lookupVariable(RuleSymbols.GetLeftSide).apply(env.lookupVariable(RuleSymbols.CompleteName).crossCons(Compound.nil), (Flowable)null, globals)).forceAllSolutions();
			// Null-checks the class-method lookup for (TmpName, Name); the first pair maps that to
			// TRUE or FALSE and the second picks between the guarded lookup (2335) and the
			// suffixed name (2336).
			return env.lookupVariable(RuleSymbols.NullCheck).apply(MUtils.the_sexecuting(RuleSymbols.GetMethodInClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil)), (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals)
				.flatmap((InternalFunction)new ifinternalfunction(2334,2333, this, env, globals))
				.flatmap((InternalFunction)new ifinternalfunction(2336,2335, this, env, globals));
		}
		
		public Flowable HandleThrown(UserThrownKablokException c, Environment env, Globals globals){
			// Only a throw whose type equals the quoted NotFound atom is caught; any other is
			// rethrown. A caught one goes through KCatchInternalFunction to closure 4, built on
			// this environment.
			if (MatchQuotedAtom(c.type, PairFrame.nil, env, globals) == KStream.theEmptyStream) throw c; else return new FormClosure(4, env, globals).flatmap((InternalFunction)new KCatchInternalFunction(c, globals));
		}
		
		public Flowable BindSingleArg(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			// Accepts exactly one argument: nil and lists of two or more give the empty stream.
			if (exp != Compound.nil && exp.cdr == Compound.nil){
				cframe = cframe.addBinding(new Binding(RuleSymbols.SymbolE, exp.car));
				return cframe;
			}else return KStream.theEmptyStream;
		}
		
		public Flowable ReturnFirstArg(Environment env, Globals globals){
			// Name comes from the environment captured when closure 4 was made in HandleThrown,
			// not from the caught value bound to SymbolE.
			return env.lookupVariable(RuleSymbols.Name);
		}
		
		public Flowable InterleaveRemaining(Flowable result, Environment env, Globals globals){
			// Empty and one-element results are returned as they are; otherwise the head is
			// interleaved with a promise for call label 1, which takes the tail under the same
			// NotFound guard, so a throw while producing later elements is caught too.
			if (result == KStream.theEmptyStream || result.isSingletonStream()) return result; else return result.getHead().interleave((Forzable)new GenericPromise(this, 1, new object[] { result, env, globals }));
		}
		
		/// <summary>
		/// errorOut stays null when RunSetup returns normally, and the output then goes through
		/// InterleaveRemaining to extend the guard over its tail.
		/// </summary>
		public Flowable EvaluateGuarded(Environment env, Globals globals){
			Flowable output = null; Flowable errorOut = null;
			try {
				output = RunSetup(env, globals);
			}catch (UserThrownKablokException thrown){
				errorOut = HandleThrown(thrown, env, globals);
			}
			if (errorOut == null) errorOut = InterleaveRemaining(output, env, globals);
			return errorOut;
		}
		
		public Flowable MatchQuotedAtom(Sexp exp, Frame cframe, Environment env, Globals globals){
			Flowable exist = null;
			// Matches only a value equal to the quoted NotFound symbol, returning the given frame;
			// anything else returns the empty stream.
			if (!exp.equalp(new QuotedAtom((Sexp)RuleSymbols.NotFound)))
				return KStream.theEmptyStream;
			else {
				exist = cframe;
				return exist;
			}
		}
		
		public Flowable RunSetup(Environment env, Globals globals){
			// LookupFunction is forced first so a NotFound throw it raises happens inside
			// EvaluateGuarded's try; its result is discarded.
			MUtils.the_sexecuting(RuleSymbols.LookupFunction, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.TmpName).crossCons(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil)), (Flowable)null, globals).forceAllSolutions();
			// Reached only if the lookup did not throw.
			return env.lookupVariable(RuleSymbols.StringAppend).apply(env.lookupVariable(RuleSymbols.Name).crossCons((Sexp)AtomTable.RenamedSuffix.crossCons(Compound.nil)), (Flowable)null, globals);
		}
		
		public Flowable BindOneArg(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil){
				cframe = cframe.addBinding(new Binding(RuleSymbols.Name, exp.car));
				return cframe;
			}else return KStream.theEmptyStream;
		}
		
		public Flowable EvaluateConditional(Environment env, Globals globals){
			return env.lookupVariable(RuleSymbols.NullCheck).apply(MUtils.the_sexecuting(RuleSymbols.GetClass, env.lookupVariable(RuleSymbols.SymbolTableVar)).apply(env.lookupVariable(RuleSymbols.Name).crossCons(Compound.nil), (Flowable)null, globals).crossCons(Compound.nil), (Flowable)null, globals)
				.flatmap((InternalFunction)new ifinternalfunction(2328,2327, this, env, globals))
				.flatmap((InternalFunction)new ifinternalfunction(2330,2329, this, env, globals))
				.flatmap((InternalFunction)new ifinternalfunction(2332,2331, this, env, globals));
		}
		
		/// <summary>
		/// Binds the whole argument list, of any length including empty, to PSymbol, so this
		/// binding never yields the empty stream.
		/// </summary>
		public Flowable BindSegment(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			return AddSegmentBinding(exp, exp, cframe, env, globals);
		}
		
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
			// The segment runs from the start of exp to Compound.nil, e.g. (a b c) binds PSymbol
			// to the segment a b c.
			return cframe = cframe.addBinding(new Binding(RuleSymbols.PSymbol, new SegmentAtom(exp, Compound.nil)));
		}
		
		public Flowable AssertFact(Environment env, Globals globals){
			// Maps closure 1 over the PSymbol segment and forces it so WriteDebug runs on each
			// element now; the caller gets nil.
			env.lookupVariable(RuleSymbols.MapSegment).apply(new FormClosure(1, env, globals).crossCons(env.lookupVariable(RuleSymbols.PSymbol).crossCons(Compound.nil)), (Flowable)null, globals).forceAllSolutions();
			return Compound.nil;
		}
		
		public Flowable BindNamedArg(Compound exp, Environment env, Globals globals){
			Frame cframe = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil){
				// Binds XSymbol, which RetrieveFacts passes to WriteDebug.
				cframe = cframe.addBinding(new Binding(RuleSymbols.XSymbol, exp.car));
				return cframe;
			}else return KStream.theEmptyStream;
		}
		
		public Flowable RetrieveFacts(Environment env, Globals globals){
			return env.lookupVariable(RuleSymbols.WriteDebug).apply(env.lookupVariable(RuleSymbols.XSymbol).crossCons(Compound.nil), (Flowable)null, globals);
		}
		
		/// <summary>
		/// Continuation bodies: label 0 finishes closure 0 when it was called with CallXOperator,
		/// with globals in state[0]; label 1 is the promise built by InterleaveRemaining, with
		/// state holding the stream, environment and globals.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg){
			Flowable result = null;
			switch (label){
				case 0:{
					// The frame from BindSegment is adjoined to this closure's captured env,
					// passed on through the shared InternalFunction.addjoinresult field.
					InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
					result = AssertFact(InternalFunction.addjoinresult, (Globals) state[0]);  
				}
				break;
				case 1:{
					Flowable argout = null; Flowable errorOut = null;
					try {
						// Forcing the tail can throw from lazily evaluated lookups; it is handled
						// as in EvaluateGuarded, and the rest of the tail is guarded again by
						// InterleaveRemaining.
						argout = ((Flowable) state[0]).tail();
					}catch (UserThrownKablokException thrown){
						errorOut = HandleThrown(thrown, (Environment) state[1], (Globals) state[2]);
					}
					if (errorOut == null) errorOut = InterleaveRemaining(argout, (Environment) state[1], (Globals) state[2]);
					result = errorOut;  
				}
				break;
			}
			return result;
		}
		/// <summary>
		/// Chooses which binder and body apply uses; set only by the constructor.
		/// </summary>
		private int closureid = 0;
		
		public FormClosure(int cid, Environment env, Globals globals):base(env){
			closureid = cid;
		}
		
		/// <summary>
		/// Each case binds args into a frame and, on success, runs its body in the captured env
		/// extended by that frame.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable cframe = null;
			switch (closureid){
				case 4:{
					cframe = BindSingleArg(args, env, globals);
					if (cframe != KStream.theEmptyStream) 
						result = ReturnFirstArg(env.adjoin((Frame)cframe.getHead()), globals);
				}
				break;
				case 1:{
					cframe = BindNamedArg(args, env, globals);
					if (cframe != KStream.theEmptyStream) 
						result = RetrieveFacts(env.adjoin((Frame)cframe.getHead()), globals);
				}
				break;
				case 3:{
					cframe = BindPairArgs(args, env, globals);
					if (cframe != KStream.theEmptyStream) 
						result = ProveWithDefinition(env.adjoin((Frame)cframe.getHead()), globals);
				}
				break;
				case 2:{
					cframe = BindOneArg(args, env, globals);
					if (cframe != KStream.theEmptyStream) 
						result = EvaluateConditional(env.adjoin((Frame)cframe.getHead()), globals);
				}
				break;
				case 0:{
					cframe = BindSegment(args, env, globals);
					if (cframe != KStream.theEmptyStream)
						if (exp != RuleSymbols.CallXOperator)
							result = AssertFact(env.adjoin((Frame)cframe.getHead()), globals);
						else result = cframe.flatmap((InternalFunction) new GenericInternalFunction(this, 0, new object[] { globals }));
				}
				break;
			}
			// Failed binding: under CallXOperator the result is the empty stream, a symbol exp is
			// returned as itself, and any other exp raises OutOfTheLanguageException.
			if (cframe == KStream.theEmptyStream) {
				if (exp == RuleSymbols.CallXOperator)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}

	}
}
