/*
 * Three closure types run a small message protocol over their captured environment. Each apply
 * picks one of four behaviours by the id given to the constructor. It first matches the argument
 * list into a frame: either exactly one argument bound to a symbol, sometimes after a type check,
 * or an empty list giving an empty frame. The body then runs in the environment extended by that
 * frame, reading or assigning shared variables such as Strength, Context, Source and Self, so
 * closures built over the same environment see each other's writes. When matching fails, apply
 * returns the empty stream for CallXOperator, returns the symbol exp itself, or throws
 * OutOfTheLanguageException for anything else.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace PHPTyper.Closures7
{
	/// <summary>
	/// Id 3 stores its argument in Context and returns Self, id 2 reads Context back, id 1 merges a
	/// clone with another operand, and id 0 adds an integer to Strength.
	/// </summary>
	[Serializable]
    public class AssertionClosure : ClosureAtom
	{
		/// <summary>
		/// Succeeds only for a one-element list: (x) binds V to x, while () or (x y) yield the
		/// empty stream that apply treats as no match.
		/// </summary>
		public Flowable MatchOneArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				frame = frame.addBinding(new Binding(SymbolConstants.V, (Flowable)exp.car));
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		public Flowable ProduceOutput(Environment env, Globals globals)
		{
			// The assignment's solutions are forced before Self is looked up, so Context already
			// holds V when the caller gets Self back.
			env.setVariable(SymbolConstants.Context, env.lookupVariable(SymbolConstants.V)).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.Self);
		}

		public Flowable ReadOutput(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Context);

		/// <summary>
		/// Like MatchOneArgument, but the single argument must also pass AMHelper.isType for VbType
		/// before it is bound to Other.
		/// </summary>
		public Flowable MatchOperandType(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				if        (AMHelper.isType(SymbolConstants.VbType, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.Other, (Flowable)exp.car));
				else return KStream.theEmptyStream;
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// M is defined from a no-argument call to Clone and forced first, because every later step
		/// looks M up and would fail or act on nothing without it.
		/// </summary>
		public Flowable ExecuteOperands(Environment env, Globals globals)
		{
			((Sexp)env.defineVariable(SymbolConstants.M, env.lookupVariable(SymbolConstants.Clone).apply(Compound.nil, null, globals))).forceAllSolutions();
			// M's strength is set to this closure's Strength before the increment, so a later
			// reset cannot overwrite the added amount.
			MUtils.the_sexecuting(SymbolConstants.SetStrength, env.lookupVariable(SymbolConstants.M)).apply(env.lookupVariable(SymbolConstants.Strength).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// AdjustContext receives the two-element list (M Other).
			env   .lookupVariable(SymbolConstants.AdjustContext).apply(env.lookupVariable(SymbolConstants.M).crossCons(env.lookupVariable(SymbolConstants.Other).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			// With Strength 3 and Other reporting GetStrength 4, M ends at 3 + 4 = 7, provided the
			// IncStrength operation adds its argument.
			MUtils.the_sexecuting(SymbolConstants.IncStrength, env.lookupVariable(SymbolConstants.M)).apply(MUtils.the_sexecuting(SymbolConstants.GetStrength, env.lookupVariable(SymbolConstants.Other)).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(SymbolConstants.M);
		}

		/// <summary>
		/// Accepts one argument that passes the TInteger check and binds it to N; non-integers and
		/// other list lengths give the empty stream.
		/// </summary>
		public Flowable MatchItemType(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				if        (AMHelper.isType(SymbolConstants.TInteger, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.N, (Flowable)exp.car));
				else return KStream.theEmptyStream;
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Strength becomes the result of applying Plus to (Strength N): Strength 5 with argument 2
		/// gives 7.
		/// </summary>
		public Flowable AppendItem(Environment env, Globals globals) => env.setVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.Plus).apply(env.lookupVariable(SymbolConstants.Strength).crossCons(env.lookupVariable(SymbolConstants.N).crossCons(Compound.nil)), null, globals));


		/// <summary>
		/// Selects the case in apply; an id outside 0–3 matches no case, frame stays null, the
		/// fallback below is skipped and apply returns null.
		/// </summary>
		private int closureid = 0;

		public AssertionClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		/// <summary>
		/// frame holds either a matched Frame or KStream.theEmptyStream, and only a matched frame
		/// lets the body run, in env adjoined with the frame's head.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable cexp = null;
			Flowable frame = null;
			
			switch(closureid)
			{
				case 3:
					
					frame = MatchOneArgument(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = ProduceOutput(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
				case 2:
					
					// This case takes no arguments; it runs with an empty frame, so the body sees
					// only the closure's own environment.
					if (ReferenceEquals(args, Compound.nil))
					
					{
						frame = PairFrame.nil;
						cexp = ReadOutput(env.adjoin((Frame)frame.getHead()), globals);
					}
					else frame = KStream.theEmptyStream;
					
					break;
				case 1:
					
					frame = MatchOperandType(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = ExecuteOperands(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
				case 0:
					
					frame = MatchItemType(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = AppendItem(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
			}
			// On a failed match, a call made through CallXOperator yields the empty stream, a
			// symbol exp is returned as is, and any other exp is rejected with
			// OutOfTheLanguageException.
			if (ReferenceEquals(frame, KStream.theEmptyStream))
				
				if (ReferenceEquals(exp, SymbolConstants.CallXOperator))
					cexp = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						cexp = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return cexp;
		}
	}

	/// <summary>
	/// Id 3 reads Strength, id 2 overwrites Strength with an integer, id 1 takes an identifier and
	/// returns the result of BottomKeyword, and id 0 returns Self.
	/// </summary>
	[Serializable]
    public class QueryClosure : ClosureAtom
	{

		public Flowable ReadSolutions(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Strength);

		/// <summary>
		/// Same integer check as MatchItemType: one TInteger argument bound to N, anything else the
		/// empty stream.
		/// </summary>
		public Flowable MatchItemOperand(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				if        (AMHelper.isType(SymbolConstants.TInteger, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.N, (Flowable)exp.car));
				else return KStream.theEmptyStream;
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Replaces Strength outright instead of adding to it, so storing 2 after Strength 5 leaves
		/// 2.
		/// </summary>
		public Flowable StoreItem(Environment env, Globals globals) => env.setVariable(SymbolConstants.Strength, env.lookupVariable(SymbolConstants.N));

		/// <summary>
		/// One argument passing the Tid check is bound to Member.
		/// </summary>
		public Flowable MatchKeyValue(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				if        (AMHelper.isType(SymbolConstants.Tid, exp.car, env, globals)) frame = frame.addBinding(new Binding(SymbolConstants.Member, (Flowable)exp.car));
				else return KStream.theEmptyStream;
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Member is bound by MatchKeyValue but not read here; the result comes from calling
		/// BottomKeyword with an empty argument list.
		/// </summary>
		public Flowable GenerateKeys(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.BottomKeyword).apply(Compound.nil, null, globals);

		public Flowable ReadAnswer(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Self);
		

		private int closureid = 0;

		public QueryClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable cexp = null;
			Flowable frame = null;
			
			switch(closureid)
			{
				case 3:
					
					// Id 3 and id 0 both require an empty argument list; any argument makes the
					// match fail.
					if (ReferenceEquals(args, Compound.nil))
					
					{
						frame = PairFrame.nil;
						cexp = ReadSolutions(env.adjoin((Frame)frame.getHead()), globals);
					}
					else frame = KStream.theEmptyStream;
					
					break;
				case 2:
					
					frame = MatchItemOperand(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = StoreItem(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
				case 1:
					
					frame = MatchKeyValue(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = GenerateKeys(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
				case 0:
					
					if (ReferenceEquals(args, Compound.nil))
					
					{
						frame = PairFrame.nil;
						cexp = ReadAnswer(env.adjoin((Frame)frame.getHead()), globals);
					}
					else frame = KStream.theEmptyStream;
					
					break;
			}
			// Same failure handling as AssertionClosure.apply: empty stream for CallXOperator, the
			// symbol itself, or an exception.
			if (ReferenceEquals(frame, KStream.theEmptyStream))
				
				if (ReferenceEquals(exp, SymbolConstants.CallXOperator))
					cexp = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						cexp = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return cexp;
		}
	}
	
	/// <summary>
	/// Id 3 stores its argument in Source, id 2 reads Source, id 1 returns Globals.FALSE, and id 0
	/// stores its argument in Self.
	/// </summary>
	[Serializable]
    public class BindingClosure : ClosureAtom
	{
		/// <summary>
		/// Any single argument is accepted without a type check and bound to NewSource.
		/// </summary>
		public Flowable MatchPattern(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				frame = frame.addBinding(new Binding(SymbolConstants.NewSource, (Flowable)exp.car));
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Source is assigned, not defined, so the write goes to a binding that ReadCursorValue in
		/// a closure over the same environment then reads.
		/// </summary>
		public Flowable StoreCursor(Environment env, Globals globals) => env.setVariable(SymbolConstants.Source, env.lookupVariable(SymbolConstants.NewSource));

		public Flowable ReadCursorValue(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.Source);

		public Flowable ReturnFalse(Environment env, Globals globals) => Globals.FALSE;

		/// <summary>
		/// Binds one argument, of any type, to Me.
		/// </summary>
		public Flowable MatchLabel(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if (!ReferenceEquals(exp, Compound.nil) && ReferenceEquals(exp.cdr, Compound.nil))
			{
				frame = frame.addBinding(new Binding(SymbolConstants.Me, (Flowable)exp.car));
				return frame;
			}
			else return KStream.theEmptyStream;
		}

		/// <summary>
		/// Self set here is what AssertionClosure.ProduceOutput and QueryClosure.ReadAnswer return
		/// when they run over the same environment.
		/// </summary>
		public Flowable StoreAnswer(Environment env, Globals globals) => env.setVariable(SymbolConstants.Self, env.lookupVariable(SymbolConstants.Me));
		

		private int closureid = 0;

		public BindingClosure(int cid, Environment env, Globals globals) : base(env)
		{
			closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable cexp = null;
			Flowable frame = null;
			
			switch(closureid)
			{
				case 3:
					
					frame = MatchPattern(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = StoreCursor(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
				case 2:
					
					if (ReferenceEquals(args, Compound.nil))
					
					{
						frame = PairFrame.nil;
						cexp = ReadCursorValue(env.adjoin((Frame)frame.getHead()), globals);
					}
					else frame = KStream.theEmptyStream;
					
					break;
				case 1:
					
					// Even this constant case checks its input: any argument fails the match, so
					// (x) does not return FALSE.
					if (ReferenceEquals(args, Compound.nil))
					
					{
						frame = PairFrame.nil;
						cexp = ReturnFalse(env.adjoin((Frame)frame.getHead()), globals);
					}
					else frame = KStream.theEmptyStream;
					
					break;
				case 0:
					
					frame = MatchLabel(args, env, globals);
					
					if (!ReferenceEquals(frame, KStream.theEmptyStream))
						cexp = StoreAnswer(env.adjoin((Frame)frame.getHead()), globals);
					
					break;
			}
			// Failure handling matches the other two classes; a null frame from an unknown id
			// skips it.
			if (ReferenceEquals(frame, KStream.theEmptyStream))
				
				if (ReferenceEquals(exp, SymbolConstants.CallXOperator))
					cexp = KStream.theEmptyStream;
				else
					if (exp is SymbolAtom)
						cexp = exp;
					else
						throw new OutOfTheLanguageException(exp);
			return cexp;
		}
	}
}
