/*
 * Implements four compiled closures that share one apply entry point and are told apart by an
 * integer id. Ids 0 and 1 each take exactly one argument and bind it into a fresh frame. Ids 2 and
 * 3 take no arguments. Each body runs in the closure's captured environment plus that frame. Its
 * statements assign variables from lazily combined streams, branching through ifmethod by label,
 * and read what earlier bodies wrote in the order ExpandPairs, ExpandTriple, ScanRest,
 * ProcessList.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq
{
	/// <summary>
	/// A serializable closure atom whose behaviour is fixed entirely by the id passed to its
	/// constructor; the globals parameter of the constructor is not stored.
	/// </summary>
	[Serializable]
	public class ClauseClosure : ClosureAtom
	{
		/// <summary>
		/// Picks the body apply runs: 0 is ExpandPairs, 1 is ExpandTriple, 2 is ScanRest and 3 is
		/// ProcessList.
		/// </summary>
		private int closureid = 0;
		public ClauseClosure(int cid, Environment env, Globals globals) : base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// _flag holds the binding result, or the empty stream when the arguments do not fit; for
		/// any other id both locals stay null and null is returned.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable _result = null;
			Flowable _flag = null;
			switch(this.closureid)
			{
				case 3:
					// Argument-less bodies accept only the empty list, for example (), and get an
					// empty frame; any argument at all sends control to the mismatch handling
					// below.
					if (args == Compound.nil)
					{
						_flag = PairFrame.nil;
						_result = ProcessList(this.env.adjoin((Frame)_flag.getHead()), globals);
					}
					else
					{
						_flag = KStream.theEmptyStream;
					}
					
					break;
				case 2:
					if (args == Compound.nil)
					{
						_flag = PairFrame.nil;
						_result = ScanRest(this.env.adjoin((Frame)_flag.getHead()), globals);
					}
					else
					{
						_flag = KStream.theEmptyStream;
					}
					
					break;
				case 1:
					// For example, the arguments (x) bind one symbol to x, while () or (x y)
					// produce the empty stream and skip the body.
					_flag = BindSingleArgument(args, this.env, globals);
					if (_flag != KStream.theEmptyStream)
						_result = ExpandTriple(this.env.adjoin((Frame)_flag.getHead()), globals);
					break;
				case 0:
					_flag = BindFirstArgument(args, this.env, globals);
					if (_flag != KStream.theEmptyStream)
						_result = ExpandPairs(this.env.adjoin((Frame)_flag.getHead()), globals);
					break;
			}
			
			// On an argument mismatch the result depends on exp: one specific symbol yields the
			// empty stream, any other symbol is returned unchanged, and any non-symbol raises
			// OutOfTheLanguageException.
			if (_flag == KStream.theEmptyStream)
				if (exp == ClosureSymbols.m16864)
					_result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
					_result = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return _result;
		}
		
		/// <summary>
		/// Supplies branch values for the ifinternalfunction objects built in the bodies below,
		/// each of which is constructed with two adjacent labels from this switch. An unknown label
		/// yields null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable _resultcall = null;
			switch(label) 
			{
				case 1545:
					_resultcall = env.lookupVariable(ClosureSymbols.m16808);
					break;
				case 1546:
					// The nested crossCons calls build a two-element argument list, (a b), ending
					// in Compound.nil.
					_resultcall = env.lookupVariable(ClosureSymbols.m16814).apply(env.lookupVariable(ClosureSymbols.z116809).crossCons(((Sexp)ResourceStrings.m16832).crossCons(Compound.nil)), (Flowable)null, globals);
					break;
				case 1543:
					_resultcall = env.lookupVariable(ClosureSymbols.z116805);
					break;
				case 1544:
					_resultcall = env.lookupVariable(ClosureSymbols.m16814).apply(env.lookupVariable(ClosureSymbols.m16806).crossCons(((Sexp)ResourceStrings.m16832).crossCons(Compound.nil)), (Flowable)null, globals);
					break;
				case 1541:
					_resultcall = ResourceStrings.m16800;
					break;
				case 1542:
					_resultcall = env.lookupVariable(ClosureSymbols.m16846);
					break;
				case 1539:
					_resultcall = ResourceStrings.m16800;
					break;
				case 1540:
					_resultcall = env.lookupVariable(ClosureSymbols.m16816).apply(env.lookupVariable(ClosureSymbols.m16804).crossCons(env.lookupVariable(ClosureSymbols.z116805).crossCons(Compound.nil)), (Flowable)null, globals);
					break;
				case 1537:
					_resultcall = Globals.FALSE;
					break;
				case 1538:
					_resultcall = env.lookupVariable(ClosureSymbols.z116833).apply(env.lookupVariable(ClosureSymbols.m16806).crossCons(env.lookupVariable(ClosureSymbols.z116805).crossCons(Compound.nil)), (Flowable)null, globals);
					break;
				case 1535:
					_resultcall = Globals.TRUE;
					break;
				case 1536:
					_resultcall = Globals.FALSE;
					break;
				case 1533:
					_resultcall = ResourceStrings.m16800;
					break;
				case 1534:
					_resultcall = env.lookupVariable(ClosureSymbols.z116827);
					break;
				case 1531:
					_resultcall = ResourceStrings.m16800;
					break;
				case 1532:
					_resultcall = env.lookupVariable(ClosureSymbols.m16816).apply(env.lookupVariable(ClosureSymbols.z116799).crossCons(env.lookupVariable(ClosureSymbols.m16802).crossCons(Compound.nil)), (Flowable)null, globals);
					break;
				case 1529:
					_resultcall = Globals.FALSE;
					break;
				case 1530:
					_resultcall = env.lookupVariable(ClosureSymbols.z116833).apply(env.lookupVariable(ClosureSymbols.z116803).crossCons(env.lookupVariable(ClosureSymbols.m16802).crossCons(Compound.nil)), (Flowable)null, globals);
					break;
				case 1527:
					_resultcall = Globals.TRUE;
					break;
				case 1528:
					_resultcall = Globals.FALSE;
					break;
			}
			return _resultcall;
		}
		
		/// <summary>
		/// Recomputes one variable from the value ExpandTriple left in it and the one it assigned
		/// before that. It then calls a zero-argument procedure found in the environment and
		/// returns that call's result.
		/// </summary>
		public Flowable ProcessList(Environment env, Globals globals)
		{
			env.setVariable(ClosureSymbols.z116809, env.lookupVariable(ClosureSymbols.z116833).apply(env.lookupVariable(ClosureSymbols.z116809).crossCons(env.lookupVariable(ClosureSymbols.m16808).crossCons(Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(1546, 1545, this, env, globals))).forceAllSolutions();
			return env.lookupVariable(ClosureSymbols.z116811).apply(Compound.nil, (Flowable)null, globals);
		}
		
		public Flowable ScanRest(Environment env, Globals globals)
		{
			// Resets the variable before the next statement, which reads the variables ExpandPairs
			// wrote last.
			env.setVariable(ClosureSymbols.z116809, ResourceStrings.m16800).forceAllSolutions();
			env.setVariable(ClosureSymbols.m16806, env.lookupVariable(ClosureSymbols.z116833).apply(env.lookupVariable(ClosureSymbols.m16806).crossCons(env.lookupVariable(ClosureSymbols.z116805).crossCons(Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(1544, 1543, this, env, globals))).forceAllSolutions();
			return env.lookupVariable(ClosureSymbols.z116811).apply(Compound.nil, (Flowable)null, globals);
		}
		
		/// <summary>
		/// Returns the one-binding frame as a Flowable so that apply can compare it against the
		/// empty stream to detect a mismatch.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals)
		{
			Frame _frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				_frame = _frame.addBinding(new Binding(ClosureSymbols.m16846, exp.car));
				return _frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Its first stream reads variables assigned by ExpandPairs, through labels 1539 and 1540,
		/// so it depends on that body having run against the same environment. Each
		/// forceAllSolutions call drives its stream before the next statement runs.
		/// </summary>
		public Flowable ExpandTriple(Environment env, Globals globals)
		{
			env.setVariable(ClosureSymbols.z116807, env.lookupVariable(ClosureSymbols.z116817).apply(env.lookupVariable(ClosureSymbols.z116805).crossCons(((Sexp)ResourceStrings.m16800).crossCons(Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(1536, 1535, this, env, globals)).flatmap(new ifinternalfunction(1538, 1537, this, env, globals)).flatmap(new ifinternalfunction(1540, 1539, this, env, globals))).forceAllSolutions();
			env.setVariable(ClosureSymbols.m16808, env.lookupVariable(ClosureSymbols.z116833).apply(env.lookupVariable(ClosureSymbols.m16806).crossCons(env.lookupVariable(ClosureSymbols.z116805).crossCons(Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(1542, 1541, this, env, globals))).forceAllSolutions();
			// The return value is the result of this final assignment, which ProcessList later
			// reads back.
			return env.setVariable(ClosureSymbols.z116809, ResourceStrings.m16800);
		}
		
		/// <summary>
		/// Same shape as BindSingleArgument but binds a different symbol, the one label 1534 later
		/// looks up.
		/// </summary>
		public Flowable BindFirstArgument(Compound exp, Environment env, Globals globals)
		{
			Frame _frame = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				_frame = _frame.addBinding(new Binding(ClosureSymbols.z116827, exp.car));
				return _frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// The first statement's stream is passed through three label pairs in turn, and each
		/// flatmap feeds the next. The second statement yields the argument bound by
		/// BindFirstArgument, through label 1534.
		/// </summary>
		public Flowable ExpandPairs(Environment env, Globals globals)
		{
			env.setVariable(ClosureSymbols.m16804, env.lookupVariable(ClosureSymbols.z116817).apply(env.lookupVariable(ClosureSymbols.m16802).crossCons(((Sexp)ResourceStrings.m16800).crossCons(Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(1528, 1527, this, env, globals)).flatmap(new ifinternalfunction(1530, 1529, this, env, globals)).flatmap(new ifinternalfunction(1532, 1531, this, env, globals))).forceAllSolutions();
			env.setVariable(ClosureSymbols.z116805, env.lookupVariable(ClosureSymbols.z116833).apply(env.lookupVariable(ClosureSymbols.z116803).crossCons(env.lookupVariable(ClosureSymbols.m16802).crossCons(Compound.nil)), (Flowable)null, globals).flatmap(new ifinternalfunction(1534, 1533, this, env, globals))).forceAllSolutions();
			// Leaves the variable in the state that ScanRest and ExpandTriple read.
			return env.setVariable(ClosureSymbols.m16806, ResourceStrings.m16800);
		}
	}
}
