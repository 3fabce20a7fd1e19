/*
 * Two closure classes whose apply method matches its argument list into a frame of bindings,
 * chosen by the closure id given at construction, then runs a body in the closure's env adjoined
 * with that frame. In QueryFormClosure, id 0 derives MyType for a scoped expression. It sets
 * ExpType from ToTypeCache and resets BodyType from EmptyType. It then runs ExecuteGoal, which can
 * pass a fresh id 1 closure, whose AssertBinding rewrites BodyType, to MapSegment. Last, it
 * combines ExpType with BodyType through Joint. VariableClosure reads and writes TSelf and
 * EmbeddedComments. In both classes a failed match yields the empty stream under CallXOperator,
 * echoes a symbol operator, or throws OutOfTheLanguageException.
 */
#pragma warning disable 109
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.ffi.jfi_cs;
using Zenletia.Kablok.Runtime.ffi.jfunctions;
using Zenletia.Kablok.Runtime.parser.pi;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.facts;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.storage;
using Zenletia.Kablok.Runtime.evaluator.bindings.coordstore;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.environments.var_defaults;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
	/// <summary>
	/// Ids 0 to 3 pick a branch in apply; ExecuteGoal also builds id 1 instances internally.
	/// </summary>
	[Serializable()]
	public class QueryFormClosure : ClosureAtom {
		/// <summary>
		/// Succeeds only for exactly one argument, which must pass wfeFunctorCheckExpression
		/// against DefaultToken and carry no operands, so the returned frame holds no bindings.
		/// </summary>
		public Flowable EvaluateSingleArgument(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if( exp != Compound.nil && exp.cdr == Compound.nil)
				return EvaluateFunctorArguments( exp.car, frame, env, globals );
			return KStream.theEmptyStream;
		}
		public Flowable EvaluateFunctorArguments(Sexp exp, Frame cframe, Environment env, Globals globals){
			if( (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.DefaultToken)) != null )
				return CompleteFrame( ((Compound)exp).cdr, cframe, env, globals );
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// A leftover operand fails the match; an exhausted list returns the incoming frame
		/// unchanged.
		/// </summary>
		public Flowable CompleteFrame(Compound exp, Frame cframe, Environment env, Globals globals){
			if( exp == Compound.nil )
				return cframe;
			return KStream.theEmptyStream;
		}
		public Flowable InvokeNamedProcedure(Environment env, Globals globals){
			return ( (Flowable)env.lookupVariable(TranslatorSymbols.Segment) ).apply((Compound)Compound.nil,null,globals);
		}
		/// <summary>
		/// One-argument pattern: (a) yields a frame binding X to a, while () and (a b) both give
		/// the empty stream.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if( exp != Compound.nil && exp.cdr == Compound.nil) {
				frame = frame.addBinding( new Binding(TranslatorSymbols.X, exp.car) );
				return frame;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The X binding reaches the UnresolvedToken procedure only through env, since it is called
		/// with no arguments.
		/// </summary>
		public Flowable InvokeBoundProcedure(Environment env, Globals globals){
			return ( (Flowable)env.lookupVariable(TranslatorSymbols.UnresolvedToken) ).apply((Compound)Compound.nil,null,globals);
		}
		/// <summary>
		/// A single argument that fails AMHelper.isType for Scope is rejected just like a wrong
		/// arity.
		/// </summary>
		public Flowable BindTypedArgument(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if( exp != Compound.nil && exp.cdr == Compound.nil) {
				if( AMHelper.isType(TranslatorSymbols.Scope,exp.car,env,globals) )
					frame = frame.addBinding( new Binding(TranslatorSymbols.Sco, exp.car) );
				else
					return KStream.theEmptyStream;
				return frame;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Order matters: ExpType and the reset BodyType must exist before ExecuteGoal, whose id 1
		/// closures read Sco and rewrite BodyType, and MyType reads both afterwards.
		/// </summary>
		public Flowable ExecuteQuery(Environment env, Globals globals){
			// ExpType is ToTypeCache applied to the two-item list of Expression and Sco, built by
			// crossCons onto Compound.nil.
			env.defineVariable( TranslatorSymbols.ExpType, ( (Flowable)env.lookupVariable(TranslatorSymbols.ToTypeCache) ).apply( (Flowable)env.lookupVariable(TranslatorSymbols.Expression).crossCons( (Flowable)env.lookupVariable(TranslatorSymbols.Sco).crossCons((Flowable)Compound.nil) ),null,globals) ).forceAllSolutions();
			env.defineVariable( TranslatorSymbols.BodyType, ( (Flowable)env.lookupVariable(TranslatorSymbols.EmptyType) ).apply((Compound)Compound.nil,null,globals) ).forceAllSolutions();
			// The stream ExecuteGoal returns is forced and dropped; only its effect on BodyType
			// reaches MyType.
			ExecuteGoal(env,globals).forceAllSolutions();
			env.setVariable(TranslatorSymbols.MyType,MUtils.the_sexecuting(TranslatorSymbols.Joint,env.lookupVariable(TranslatorSymbols.ExpType)).apply( (Flowable)env.lookupVariable(TranslatorSymbols.BodyType).crossCons((Flowable)Compound.nil),null,globals)).forceAllSolutions();
			return env.lookupVariable(TranslatorSymbols.MyType);
		}
		/// <summary>
		/// Looks only at the head of SwitchStatements: if it is a segment starting with a
		/// BlockToken form, S gets that form's operands and R the remaining items, and MapSegment
		/// receives an id 1 closure plus S; otherwise EmptyType is returned.
		/// </summary>
		public Flowable ExecuteGoal(Environment env, Globals globals){
			Sexp exp = env.lookupVariable(TranslatorSymbols.SwitchStatements).getHead() ;
			Flowable parentframes_incall;
			Frame frame = PairFrame.nil;
			if( ( parentframes_incall = MatchSegment( exp, frame, env, globals ) ) != KStream.theEmptyStream ) {
				env = env.adjoin( (Frame)parentframes_incall.getHead() );
				return ( (Flowable)env.lookupVariable(TranslatorSymbols.MapSegment) ).apply( new QueryFormClosure(1,env,globals).crossCons( (Flowable)env.lookupVariable(TranslatorSymbols.S).crossCons((Flowable)Compound.nil) ),null,globals);
			}
			else {
				parentframes_incall = PairFrame.nil;
				env = env.adjoin( (Frame)parentframes_incall.getHead() );
				return ( (Flowable)env.lookupVariable(TranslatorSymbols.EmptyType) ).apply((Compound)Compound.nil,null,globals);
			}
		}
		public Flowable BindHeadArgument(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if( exp != Compound.nil && exp.cdr == Compound.nil) {
				frame = frame.addBinding( new Binding(TranslatorSymbols.X, exp.car) );
				return frame;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// For the bound X, CurrentType becomes ToTypeCache of X and Sco, then BodyType is replaced
		/// by Joint with the old BodyType applied to CurrentType, so each call builds on the
		/// previous BodyType.
		/// </summary>
		public Flowable AssertBinding(Environment env, Globals globals){
			env.defineVariable( TranslatorSymbols.CurrentType, ( (Flowable)env.lookupVariable(TranslatorSymbols.ToTypeCache) ).apply( (Flowable)env.lookupVariable(TranslatorSymbols.X).crossCons( (Flowable)env.lookupVariable(TranslatorSymbols.Sco).crossCons((Flowable)Compound.nil) ),null,globals) ).forceAllSolutions();			return env.setVariable(TranslatorSymbols.BodyType,MUtils.the_sexecuting(TranslatorSymbols.Joint,env.lookupVariable(TranslatorSymbols.BodyType)).apply( (Flowable)env.lookupVariable(TranslatorSymbols.CurrentType).crossCons((Flowable)Compound.nil),null,globals) );		}
		public Flowable MatchSegment(Sexp exp, Frame cframe, Environment env, Globals globals){
			if( exp is SegmentAtom )
				return FlatMapSegment( ((SegmentAtom)exp).segmentValue(), cframe, env, globals );
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Matches the first item with ExpandFunctor, then continues each resulting frame with the
		/// tail through call case 0; an empty list fails.
		/// </summary>
		public Flowable FlatMapSegment(Compound exp, Frame cframe, Environment env, Globals globals){
			if( exp != Compound.nil) {
				Flowable exps = ExpandFunctor( exp.car, cframe, env, globals );
				// Index order must match what call case 0 reads: tail at 0, env at 1, globals at
				// 2.
				object[] state = new object[] { exp.cdr, env, globals };
				return exps.flatmap( new GenericInternalFunction(this, 0, state) );
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// For items (block b c), this binds R to a segment of (b c); an empty tail still binds R
		/// to an empty segment.
		/// </summary>
		public Flowable BuildSegmentFrame(Compound exp, Frame cframe, Environment env, Globals globals){
			return AddSegmentBinding(exp,exp,cframe,env,globals);
		}
		public Flowable AddSegmentBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
			return cframe = cframe.addBinding( new Binding(TranslatorSymbols.R,new SegmentAtom(exp,Compound.nil)) );
		}
		public Flowable ExpandFunctor(Sexp exp, Frame cframe, Environment env, Globals globals){
			if( (exp = WfeHelper.wfeFunctorCheckExpression(exp, TranslatorSymbols.BlockToken)) != null )
				return ExpandCompound( ((Compound)exp).cdr, cframe, env, globals );
			return KStream.theEmptyStream;
		}
		public Flowable ExpandCompound(Compound exp, Frame cframe, Environment env, Globals globals){
			return AddCompoundBinding(exp,exp,cframe,env,globals);
		}
		public Flowable AddCompoundBinding(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals){
			return cframe = cframe.addBinding( new Binding(TranslatorSymbols.S,new SegmentAtom(exp,Compound.nil)) );
		}

		/// <summary>
		/// Continuation entry for GenericInternalFunction; case 1 adjoins the head of arg to this
		/// closure's own env, stores it in the static InternalFunction.addjoinresult, then invokes
		/// Segment, and other labels return null.
		/// </summary>
		public override Flowable call(int label, object[] state, Sexp arg) {
			Flowable resexp = null;
			switch (label) {
			case 0:
				resexp = BuildSegmentFrame( (Compound)state[0] ,(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			case 1:
				InternalFunction.addjoinresult = env.adjoin((Frame)arg.getHead());
				resexp = InvokeNamedProcedure( InternalFunction.addjoinresult , (Globals)state[0]);
				break;
			}
			return resexp;
		}

		/// <summary>
		/// Ids outside 0 to 3 leave both locals in apply null, so apply returns null.
		/// </summary>
		private int closureid = 0;
		public QueryFormClosure(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable resexp = null;
			Flowable theprevframes = null;
			switch(closureid) {
				case 1: {
						theprevframes = BindHeadArgument(args,env,globals);
						if( theprevframes != KStream.theEmptyStream )
							resexp = AssertBinding( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					}
					break;
				// Under CallXOperator, case 3 flatmaps the matched frames through call case 1
				// instead of invoking Segment at once.
				case 3: {
						theprevframes = EvaluateSingleArgument(args,env,globals);
						if( theprevframes != KStream.theEmptyStream )
							if( exp != TranslatorSymbols.CallXOperator )
								resexp = InvokeNamedProcedure( env.adjoin((Frame)theprevframes.getHead()) ,globals);
							else
							resexp = theprevframes.flatmap( new GenericInternalFunction(this, 1, new object[] { globals }) );
					}
					break;
				case 2: {
						theprevframes = BindSingleArgument(args,env,globals);
						if( theprevframes != KStream.theEmptyStream )
							resexp = InvokeBoundProcedure( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					}
					break;
				case 0: {
						theprevframes = BindTypedArgument(args,env,globals);
						if( theprevframes != KStream.theEmptyStream )
							resexp = ExecuteQuery( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					}
					break;
			}
			// Failed match: CallXOperator gets no solutions, a symbol operator is returned as is,
			// anything else throws.
			if( theprevframes == KStream.theEmptyStream )
				if( exp == TranslatorSymbols.CallXOperator )
					resexp = KStream.theEmptyStream;
				else
				if( exp is SymbolAtom )
					resexp = exp;
				else
				throw new OutOfTheLanguageException(exp);
			return resexp;
		}
	}
	/// <summary>
	/// Ids 3 and 2 read and write TSelf; ids 1 and 0 read and write EmbeddedComments.
	/// </summary>
	[Serializable()]
	public class VariableClosure : ClosureAtom {
		public Flowable ReadValue(Environment env, Globals globals){
			return env.lookupVariable(TranslatorSymbols.TSelf);
		}
		public Flowable BindValueArgument(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if( exp != Compound.nil && exp.cdr == Compound.nil) {
				frame = frame.addBinding( new Binding(TranslatorSymbols.Me, exp.car) );
				return frame;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Returns setVariable's own result, whereas StoreValue looks the variable up again after
		/// writing.
		/// </summary>
		public Flowable WriteValue(Environment env, Globals globals){
			return env.setVariable(TranslatorSymbols.TSelf,env.lookupVariable(TranslatorSymbols.Me)) ;		}
		public Flowable ReadStoredValue(Environment env, Globals globals){
			return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
		}
		public Flowable BindStoredArgument(Compound exp, Environment env, Globals globals){
			Frame frame = PairFrame.nil;
			if( exp != Compound.nil && exp.cdr == Compound.nil) {
				frame = frame.addBinding( new Binding(TranslatorSymbols.Comments, exp.car) );
				return frame;
			}
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// Forces the write of Comments into EmbeddedComments before looking it up, so the caller
		/// sees the stored value.
		/// </summary>
		public Flowable StoreValue(Environment env, Globals globals){
			env.setVariable(TranslatorSymbols.EmbeddedComments,env.lookupVariable(TranslatorSymbols.Comments)).forceAllSolutions();			return env.lookupVariable(TranslatorSymbols.EmbeddedComments);		}
		private int closureid = 0;
		public VariableClosure(int cid, Environment env, Globals globals) : base(env) {
			this.closureid = cid;
		}

		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable resexp = null;
			Flowable theprevframes = null;
			switch(closureid) {
				// Getter ids accept only (); the frame is PairFrame.nil, adding nothing to env,
				// and any argument fails the match.
				case 3:
					if( args == Compound.nil) {
						theprevframes = PairFrame.nil;
						resexp = ReadValue( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					} else
					theprevframes = KStream.theEmptyStream;
					break;
				case 2: {
						theprevframes = BindValueArgument(args,env,globals);
						if( theprevframes != KStream.theEmptyStream )
							resexp = WriteValue( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					}
					break;
				case 1:
					if( args == Compound.nil) {
						theprevframes = PairFrame.nil;
						resexp = ReadStoredValue( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					} else
					theprevframes = KStream.theEmptyStream;
					break;
				case 0: {
						theprevframes = BindStoredArgument(args,env,globals);
						if( theprevframes != KStream.theEmptyStream )
							resexp = StoreValue( env.adjoin((Frame)theprevframes.getHead()) ,globals);
					}
					break;
			}
			if( theprevframes == KStream.theEmptyStream )
				if( exp == TranslatorSymbols.CallXOperator )
					resexp = KStream.theEmptyStream;
				else
				if( exp is SymbolAtom )
					resexp = exp;
				else
				throw new OutOfTheLanguageException(exp);
			return resexp;
		}
	}
}
