/*
 * Writes formatted output to a file in two stages of one closure class. Stage 0 binds a file name,
 * a format string and the remaining arguments, then calls the environment's call-with-output-file
 * procedure with a stage 1 instance as the callback. Stage 1 binds the port it receives and calls
 * the format procedure with it. Each binder returns a Frame on a match or KStream.theEmptyStream
 * on a mismatch, and apply branches on that.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.Closures
{
	[Serializable]
	public class JoinClosure : ClosureAtom
	{
		/// <summary>
		/// Needs at least two arguments. For example, (f s a b) binds FileName=f, String=s and
		/// Params=(a b), while fewer than two yields the empty stream.
		/// </summary>
		public Flowable BindHeadPair(Compound exp,Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			if(exp!=Compound.nil)
			{
				frame = frame.addBinding(new Binding(FileSymbols.FileNameSymbol,(Flowable)(exp.car)));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			if(exp!=Compound.nil)
			{
				frame = frame.addBinding(new Binding(FileSymbols.StringSymbol,(Flowable)(exp.car)));
				exp = exp.cdr;
			}
			else
				return KStream.theEmptyStream;
			return BindSegment(exp,exp,frame,env,globals);
		}
		
		/// <summary>
		/// Wraps the leftover argument list, which may be empty, in a SegmentAtom so
		/// BuildCombinedResult can splice it back in.
		/// </summary>
		public Flowable BindSegment(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) => cframe=cframe.addBinding(new Binding(FileSymbols.ParamsSymbol,(Flowable)(new SegmentAtom(exp,Compound.nil))));
		
		/// <summary>
		/// The id 1 callback is built over env, so when it runs it can still look up the String and
		/// Params bound in this frame.
		/// </summary>
		public Flowable BuildJoinStream(Environment env,Globals globals) => env.lookupVariable(FileSymbols.CallWithOutputFileSymbol).apply(env.lookupVariable(FileSymbols.FileNameSymbol).crossCons((new JoinClosure(1,env,globals)).crossCons((Flowable)(Compound.nil))),null,globals);
		
		public Flowable BindSingleItem(Compound exp,Environment env,Globals globals)
		{
			Frame frame = PairFrame.nil;
			// Accepts exactly one argument, the port; zero or several arguments give the empty
			// stream.
			if(exp!=Compound.nil&&exp.cdr==Compound.nil)
			{
				frame = frame.addBinding(new Binding(FileSymbols.PortSymbol,(Flowable)(exp.car)));
				return frame;
			}
			else
				return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// crossAppend splices Params into the argument list, so params (a b) turn the call into
		/// (format port s a b).
		/// </summary>
		public Flowable BuildCombinedResult(Environment env,Globals globals) => env.lookupVariable(FileSymbols.FormatSymbol).apply(env.lookupVariable(FileSymbols.PortSymbol).crossCons((env.lookupVariable(FileSymbols.StringSymbol).crossCons((env.lookupVariable(FileSymbols.ParamsSymbol).crossAppend((Flowable)(Compound.nil)))))),null,globals);
		
		public override Flowable call(int label,object[] state,Sexp arg)
		{
			Flowable res = null;
			switch(label)
			{
				case 0:
				{
					// Continuation for the flatmap in apply: each frame is adjoined and stored in
					// InternalFunction.addjoinresult, and state[0] is the Globals packed by apply.
					InternalFunction.addjoinresult = env.adjoin(((Frame)(object)(arg.getHead())));
					res=BuildJoinStream(InternalFunction.addjoinresult,(Globals)state[0]);
					break;
				}
			}
			return res;
		}
		
		private int closureid=0;
		
		public JoinClosure(int cid,Environment env,Globals globals) : base(env) => closureid = cid;
		
		public override Flowable apply(Compound args,Flowable exp,Globals globals)
		{
			Flowable res = null;
			Flowable bindings = null;
			switch(closureid)
			{
				case 1:
				{
					bindings = BindSingleItem(args,env,globals);
					if(bindings!=KStream.theEmptyStream)res= BuildCombinedResult(env.adjoin(((Frame)(object)(bindings.getHead()))),globals);
					break;
				}
				case 0:
				{
					bindings = BindHeadPair(args,env,globals);
					// Under CallXOperatorSymbol every frame in the bindings stream goes through
					// call label 0; otherwise only the head frame is used.
					if(bindings!=KStream.theEmptyStream)if(exp!=FileSymbols.CallXOperatorSymbol)res=BuildJoinStream(env.adjoin(((Frame)(object)(bindings.getHead()))),globals);else res=bindings.flatmap(new GenericInternalFunction(this,0,new object[]{globals}));
					break;
				}
			}
			// On a failed match, a CallX call yields no solutions, a bare symbol evaluates to
			// itself, and anything else is rejected.
			if(bindings==KStream.theEmptyStream) if(exp==FileSymbols.CallXOperatorSymbol) res = KStream.theEmptyStream; else if(exp is SymbolAtom) res =  exp; else throw new OutOfTheLanguageException(exp);
			return res;
		}
	}
	
}
