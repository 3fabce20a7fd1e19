using System;
using System.Runtime.CompilerServices;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.exporter;
using Zenletia.Kablok.Runtime.extern_sexps;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace PHPTyper.Closures
{
	using System.Runtime.CompilerServices;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Zenletia.Kablok.Runtime.matcher;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.exporter;
	using Zenletia.Kablok.Runtime.extern_sexps;
	
	/// <summary>
	/// Serializable class whose instances are the four project-level procedures; each instance runs
	/// one of four body methods, chosen by the id passed to its constructor.
	/// </summary>
	[System.Serializable()]
	public class ProjectClosure : ClosureAtom
	{
		/// <summary>
		/// Argument pattern for the save procedure: a list of exactly one element matches and gives
		/// a frame binding Filesuffix to it, while an empty or longer list gives the empty stream,
		/// which apply treats as no match.
		/// </summary>
		public Flowable MatchSaveresults (Compound exp, Environment env, Globals globals)
		{
			Frame newFrame = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil){ newFrame = newFrame.addBinding(new Binding(TyperSymbols.Filesuffix, (Flowable) exp.car));
												return newFrame;
			} return KStream.theEmptyStream;
		}
		
		public Flowable SaveresultsBody (Environment env, Globals globals)
		{
			// Builds the output path by string-appending Source, the result-suffix constant, the
			// bound Filesuffix and the text-extension constant. It then passes that path and the
			// string from SolvedTypesToString to SaveFile and returns SaveFile's result.
			return env.lookupVariable(TyperSymbols.SaveFile).apply(env.lookupVariable(TyperSymbols.StringAppend).apply(env.lookupVariable(TyperSymbols.Source).crossCons(((Sexp)ConstantAtoms.TyperResultSuffix).crossCons(env.lookupVariable(TyperSymbols.Filesuffix).crossCons(((Sexp)ConstantAtoms.TxtExtension).crossCons(((Flowable)Compound.nil))))), (Flowable) null, globals).crossCons(env.lookupVariable(TyperSymbols.SolvedTypesToString).apply((Compound)Compound.nil, (Flowable) null, globals).crossCons(((Flowable)Compound.nil))), (Flowable) null, globals);
		}
		
		/// <summary>
		/// Argument pattern for the typing procedure: exactly two elements, bound in order to
		/// Filename and Ast; any other length gives the empty stream. The cdr steps walk the list
		/// so the second binding takes the second element.
		/// </summary>
		public Flowable MatchTotype (Compound exp, Environment env, Globals globals)
		{
			Frame newFrame = PairFrame.nil;
			if(exp.Length()==2){ newFrame = newFrame.addBinding(new Binding(TyperSymbols.Filename, (Flowable) exp.car));
				exp = exp.cdr;
				newFrame = newFrame.addBinding(new Binding(TyperSymbols.Ast, (Flowable) exp.car));
				exp = exp.cdr;
												return newFrame;
			} return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Entry point for the typing procedure; it only forwards to the body.
		/// </summary>
		public Flowable TotypeEntry (Environment env, Globals globals)
		{ return TotypeBody(env,  globals); }
		
		public Flowable TotypeBody (Environment env, Globals globals)
		{
			// Each step is followed by forceAllSolutions so its effects happen now and in this
			// order. Source is set first from the path part of Filename; Saveresults later reads
			// Source to name its output file.
			env.setVariable(TyperSymbols.Source, env.lookupVariable(TyperSymbols.GetOnlyPath).apply(env.lookupVariable(TyperSymbols.Filename).crossCons((Flowable) Compound.nil), (Flowable) null, globals)).forceAllSolutions();
			env.lookupVariable(TyperSymbols.Importsymboltable).apply(env.lookupVariable(TyperSymbols.StValue).crossCons((Flowable) Compound.nil), (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(TyperSymbols.TyperProjectScopeAddBinding).apply((Compound)Compound.nil, (Flowable) null, globals).forceAllSolutions();
			// The AST bound by MatchTotype is processed only after the symbol table import and the
			// project scope binding above have run.
			env.lookupVariable(TyperSymbols.Processast).apply(env.lookupVariable(TyperSymbols.Ast).crossCons((Flowable) Compound.nil), (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(TyperSymbols.TyperProjectRecordLocal).apply((Compound)Compound.nil, (Flowable) null, globals).forceAllSolutions();
			// This last call is not forced: the result of the symbol table correction goes back to
			// the caller as is.
			return env.lookupVariable(TyperSymbols.Tocorrectsymboltable).apply((Compound)Compound.nil, (Flowable) null, globals);
		}
		
		/// <summary>
		/// Reapplies the project name and both scopes from the current Project, then sends Reset to
		/// the solved-types value; unlike InitBody it leaves Project unchanged.
		/// </summary>
		public Flowable ResetBody (Environment env, Globals globals)
		{
			env.lookupVariable(TyperSymbols.SetTyperProjectName).apply(env.lookupVariable(TyperSymbols.Project).crossCons((Flowable) Compound.nil), (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(TyperSymbols.SetTyperLibraryScope).apply((Compound)Compound.nil, (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(TyperSymbols.SetTyperProjectScope).apply((Compound)Compound.nil, (Flowable) null, globals).forceAllSolutions();
			// the_sexecuting with the Reset symbol and SolvedTypesValue gives a callable that is
			// applied with no arguments, and its result is returned unforced.
			return MUtils.the_sexecuting( TyperSymbols.Reset, env.lookupVariable(TyperSymbols.SolvedTypesValue)).apply((Compound)Compound.nil, (Flowable) null, globals);
		}
		
		/// <summary>
		/// Init pattern: a single argument, bound to Projectname; any other length gives the empty
		/// stream.
		/// </summary>
		public Flowable MatchInit (Compound exp, Environment env, Globals globals)
		{
			Frame newFrame = PairFrame.nil;
			if(exp != Compound.nil && exp.cdr == Compound.nil){ newFrame = newFrame.addBinding(new Binding(TyperSymbols.Projectname, (Flowable) exp.car));
												return newFrame;
			} return KStream.theEmptyStream;
		}
		
		public Flowable InitBody (Environment env, Globals globals)
		{
			
			// Project is set from the argument before SetTyperProjectName reads it on the next
			// line.
			env.setVariable(TyperSymbols.Project, env.lookupVariable(TyperSymbols.Projectname)).forceAllSolutions();
			env.lookupVariable(TyperSymbols.SetTyperProjectName).apply(env.lookupVariable(TyperSymbols.Project).crossCons((Flowable) Compound.nil), (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(TyperSymbols.SetTyperLibraryScope).apply((Compound)Compound.nil, (Flowable) null, globals).forceAllSolutions();
			env.lookupVariable(TyperSymbols.SetTyperProjectScope).apply((Compound)Compound.nil, (Flowable) null, globals).forceAllSolutions();
			// Finishes by sending Init to the primitives symbol table, with StValue as the single
			// argument.
			return MUtils.the_sexecuting( TyperSymbols.Init, env.lookupVariable(TyperSymbols.PrimitivesSymboltable)).apply(env.lookupVariable(TyperSymbols.StValue).crossCons((Flowable) Compound.nil), (Flowable) null, globals);
		}
		/// <summary>
		/// Selects the body apply runs: 0 Init, 1 Reset, 2 Totype, 3 Saveresults, as assigned in
		/// GlobalStep.execbody.
		/// </summary>
		private int closureid = 0;
		public ProjectClosure (int cid, Environment env, Globals globals) : base(env)
		{ closureid = cid; }
		/// <summary>
		/// Matches args with the pattern for closureid and, on a match, runs the body in env
		/// extended with the matched frame. For an id outside 0 to 3, eval stays null, no fallback
		/// below applies, and null is returned.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			
			Flowable result = null;
			Flowable eval = null;
			switch (this.closureid)
			{ 
				case 3:
					eval = (Flowable)MatchSaveresults (args, env, globals);
				if(eval != KStream.theEmptyStream) result = (Flowable) this.SaveresultsBody(env.adjoin((Frame)eval.getHead()), globals); break;
				case 2:
					eval = (Flowable)MatchTotype (args, env, globals);
				if(eval != KStream.theEmptyStream) result = (Flowable) this.TotypeEntry(env.adjoin((Frame)eval.getHead()), globals); break;
				case 1:
					// Reset takes no arguments, so an empty list matches directly with an empty
					// frame instead of going through a match method; any argument gives the empty
					// stream.
					if (args == Compound.nil){ eval = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				result = (Flowable) this.ResetBody(env.adjoin((Frame)eval.getHead()), globals); break;
					} else {
						eval = KStream.theEmptyStream; break;
					}
				case 0:
					eval = (Flowable)MatchInit (args, env, globals);
				if(eval != KStream.theEmptyStream) result = (Flowable) this.InitBody(env.adjoin((Frame)eval.getHead()), globals); break;
				}
				// When the pattern failed: if exp is the Callxoperator symbol the result is the
				// empty stream, any other symbol is returned as the result itself, and anything
				// else raises OutOfTheLanguageException.
				if (eval == KStream.theEmptyStream) if ( exp == TyperSymbols.Callxoperator ) result = KStream.theEmptyStream; else if (exp is SymbolAtom) result = (Flowable) exp; else throw new OutOfTheLanguageException(exp);
				return result;
		}
	}
	
	/// <summary>
	/// Global step of the typer: when executed it defines the project variables and binds the
	/// project, rule, query, evaluation and relation closures in its environment.
	/// </summary>
	[System.Serializable()]
	public class GlobalStep : TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new GlobalStep; the constructor also registers that instance under
		/// Typerapi.
		/// </summary>
		public static Flowable Define(SymbolAtom functor, Environment env, Globals globals)
		{ return env.defineVariable(functor, (Flowable) new GlobalStep(env, globals)); }
		public override void execbody (Environment env, Globals globals)
		{
			// Project, Tmpdir and Source start as empty text; Init later overwrites Project and
			// Totype overwrites Source.
			env.defineVariable(TyperSymbols.Project, (Flowable) ConstantAtoms.EmptyText);
			// Sourcefiles holds the result of calling Segment with no arguments, computed when
			// this body runs.
			env.defineVariable(TyperSymbols.Sourcefiles, env.lookupVariable(TyperSymbols.Segment).apply((Compound)Compound.nil, (Flowable) null, globals));
			env.defineVariable(TyperSymbols.Tmpdir, (Flowable) ConstantAtoms.EmptyText);
			env.defineVariable(TyperSymbols.Source, (Flowable) ConstantAtoms.EmptyText);
			// The ids 0 to 3 passed here decide which body each ProjectClosure.apply runs.
			env.defineVariable(TyperSymbols.Init, (Flowable) new ProjectClosure(0, env, globals));
			env.defineVariable(TyperSymbols.Reset, (Flowable) new ProjectClosure(1, env, globals));
			env.defineVariable(TyperSymbols.Totype, (Flowable) new ProjectClosure(2, env, globals));
			env.defineVariable(TyperSymbols.Saveresults, (Flowable) new ProjectClosure(3, env, globals));
			env.defineVariable(TyperSymbols.HashtableObjSegment, (Flowable) new SchemeRuleClosure(0, env, globals));
			env.defineVariable(TyperSymbols.CambieMultiples, (Flowable) new SchemeRuleClosure(2, env, globals));
			env.defineVariable(TyperSymbols.CambieMultiples, (Flowable) new SchemeRuleClosure(3, env, globals));
			env.defineVariable(TyperSymbols.ImportOneSymbol, (Flowable) new QueryClosure(0, env, globals));
			env.defineVariable(TyperSymbols.ImportOneSymbol, (Flowable) new QueryClosure(1, env, globals));
			env.defineVariable(TyperSymbols.ImportOneSymbol, (Flowable) new QueryClosure(2, env, globals));
			env.defineVariable(TyperSymbols.ImportOneSymbol, (Flowable) new QueryClosure(3, env, globals));
			env.defineVariable(TyperSymbols.ImportOneSymbol, (Flowable) new EvaluationClosure(0, env, globals));
			env.defineVariable(TyperSymbols.ImportOneSymbol, (Flowable) new EvaluationClosure(1, env, globals));
			env.defineVariable(TyperSymbols.Importsymboltablefile, (Flowable) new EvaluationClosure(2, env, globals));
			env.defineVariable(TyperSymbols.Importsymboltable, (Flowable) new EvaluationClosure(4, env, globals));
			env.defineVariable(TyperSymbols.Importfile, (Flowable) new RuleClosure(0, env, globals));
			env.defineVariable(TyperSymbols.ImportTypeDefs, (Flowable) new RuleClosure(1, env, globals));
			env.defineVariable(TyperSymbols.Processfile, (Flowable) new RuleClosure(5, env, globals));
			env.defineVariable(TyperSymbols.Processast, (Flowable) new RelationClosure(0, env, globals));
			env.defineVariable(TyperSymbols.GetModuleName, (Flowable) new RelationClosure(1, env, globals));
			env.defineVariable(TyperSymbols.GetModuleName, (Flowable) new RelationClosure(2, env, globals));
		}
		
		/// <summary>
		/// Matches only an empty argument list, returning an empty frame; anything else gives the
		/// empty stream.
		/// </summary>
		public override Flowable match (Compound exp, Environment env, Globals globals)
		{
			Frame newFrame = PairFrame.nil;
			if(exp==Compound.nil) return newFrame; else return KStream.theEmptyStream;
		} 		
		
		/// <summary>
		/// Stores env and globals, sets type to Typerapi and defines Typerapi as this instance in
		/// the given environment, so constructing a GlobalStep has that side effect on e.
		/// </summary>
		public GlobalStep (Environment e, Globals g) : base (TyperSymbols.AmpersandTyper)
		{ env = e; globals = g; type = TyperSymbols.Typerapi;  e.defineVariable(TyperSymbols.Typerapi, (Flowable) this); }
	} 
}
