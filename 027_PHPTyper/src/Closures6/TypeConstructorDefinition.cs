/*
 * Registers, through TypeConstructorDefinition.execbody, a set of named closures in one shared
 * environment, and defines the closure classes whose instances are bound there. Each closure class
 * picks its behaviour from the id passed to its constructor. Its apply method matches the argument
 * list against that id's pattern, adjoins the resulting frame to the captured environment and runs
 * the matching body. The CellAtom instances with ids 0, 2 and 3 write and read the variables m2644
 * and m2648, which execbody also defines, so these closures pass data through that environment
 * rather than through fields. On a failed match every apply falls back the same way: it returns
 * the empty stream when exp is z12789, returns exp itself when exp is a symbol, and otherwise
 * throws OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.translator;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using PHPTyper;

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Id 0 stores its single argument into m2644, id 1 returns false, id 2 reads m2648 and id 3
	/// stores its single argument into m2648; ids 1 and 2 accept only an empty argument list.
	/// </summary>
	[Serializable]
	public class CellAtom : ClosureAtom
	{
		/// <summary>
		/// Succeeds only for a list of exactly one element: (x) binds m2664 to x, while nil or (x
		/// y) give the empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable ParseSingleArgFrame ( Compound exp   ,  Environment env  ,  Globals globals  ) { Frame frame = PairFrame.nil ; if ( exp != Compound.nil && exp.cdr == Compound.nil ) {frame = frame .addBinding ((new  Binding ( KnownSymbols.m2664,(Flowable)exp.car))); return frame ;} else { return KStream.theEmptyStream ; } }
		/// <summary>
		/// Runs in the environment extended with the frame from ParseSingleArgFrame, so m2664
		/// resolves to the argument just bound; that value is written with setVariable to m2648,
		/// the variable ReadBinding returns.
		/// </summary>
		public Flowable AssignFromBinding (Environment env  ,  Globals globals  ) { return env .setVariable ( KnownSymbols.m2648,env .lookupVariable ( KnownSymbols.m2664)); }
		/// <summary>
		/// m2648 is first defined in execbody from z12649 and later overwritten by
		/// AssignFromBinding.
		/// </summary>
		public Flowable ReadBinding (Environment env  ,  Globals globals  ) { return env .lookupVariable ( KnownSymbols.m2648); }
		public Flowable ReturnFalseValue (Environment env  ,  Globals globals  ) { return Globals.FALSE ; }
		/// <summary>
		/// Uses the same one-argument shape check as ParseSingleArgFrame, but binds the argument to
		/// z12645.
		/// </summary>
		public Flowable ParseTargetFrame ( Compound exp   ,  Environment env  ,  Globals globals  ) { Frame frame = PairFrame.nil ; if ( exp != Compound.nil && exp.cdr == Compound.nil ) {frame = frame .addBinding ((new  Binding ( KnownSymbols.z12645,(Flowable)exp.car))); return frame ;} else { return KStream.theEmptyStream ; } }
		/// <summary>
		/// Copies the argument into m2644. Other closures, such as CachedLookupClosure id 0 and
		/// SequenceMatchClosure id 3, build their argument lists from m2644's current value, so
		/// they see whatever was stored here last.
		/// </summary>
		public Flowable AssignTargetFromBinding (Environment env  ,  Globals globals  ) { return env .setVariable ( KnownSymbols.m2644,env .lookupVariable ( KnownSymbols.z12645)); }
		/// <summary>
		/// Selects which pattern and body apply uses; execbody creates instances with ids 0 to 3.
		/// </summary>
		private int closureid=0;
		public CellAtom (int cid,Environment env,Globals globals) : base(env) { closureid=cid; }
		/// <summary>
		/// The parse result is either a frame or KStream.theEmptyStream, and only a non-empty
		/// result's head is adjoined to the captured env; zero-argument cases skip parsing and
		/// adjoin PairFrame.nil. Example: id 3 applied to (5) binds m2664 to 5 and sets m2648 to 5,
		/// while id 3 applied to () fails and goes to the fallback at the end.
		/// </summary>
		public override Flowable apply (Compound args  ,  Flowable exp  ,  Globals globals  ) { Flowable result=null; Flowable internalresult=null; switch (closureid) { case 3: { internalresult=this.ParseSingleArgFrame(args,this.env,globals); if (internalresult!=KStream.theEmptyStream) result=this.AssignFromBinding(this.env.adjoin((Frame)internalresult.getHead()),globals); break; }case 2: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ReadBinding(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }case 1: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ReturnFalseValue(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }case 0: { internalresult=this.ParseTargetFrame(args,this.env,globals); if (internalresult!=KStream.theEmptyStream) result=this.AssignTargetFromBinding(this.env.adjoin((Frame)internalresult.getHead()),globals); break; }} if (internalresult==KStream.theEmptyStream) if (exp==((object)KnownSymbols.z12789)) result=KStream.theEmptyStream; else if (exp is SymbolAtom) result=exp; else throw new OutOfTheLanguageException(exp); return result; }
	}

	/// <summary>
	/// A type constructor whose instance registers itself under z12765 when constructed, and whose
	/// execbody fills the environment with the closures of this and related classes.
	/// </summary>
	[Serializable]
	public class TypeConstructorDefinition : TypeConstructor
	{
		/// <summary>
		/// Constructing the instance already defines z12765 in env, so after this call both functor
		/// and z12765 name the same object.
		/// </summary>
		public static Flowable DefineTypeConstructor (  SymbolAtom functor  ,  Environment env  ,  Globals globals  ) { return env .defineVariable ( functor,(Flowable)new  TypeConstructorDefinition (env,globals)); }
		/// <summary>
		/// Order matters here. m2648, m2650 and m2652 copy the current values of z12649, z12651 and
		/// z12653, which must already be bound. m2644 is set by applying m2736 to no arguments, and
		/// its value is then passed through crossCons to z12737 (z16323 id 1). That call's
		/// solutions are forced at once with forceAllSolutions, so its effects happen during
		/// execbody and not lazily. z12713 is passed to defineVariable three times and m2766 five
		/// times, each time with a different closure.
		/// </summary>
		public override void execbody (  Environment env  ,  Globals globals  ) { env .defineVariable ( KnownSymbols.z12641,(Flowable)new  CellAtom (0,env,globals)); env .defineVariable ( KnownSymbols.m2648,env .lookupVariable ( KnownSymbols.z12649)); env .defineVariable ( KnownSymbols.m2650,env .lookupVariable ( KnownSymbols.z12651)); env .defineVariable ( KnownSymbols.m2652,env .lookupVariable ( KnownSymbols.z12653)); env .defineVariable ( KnownSymbols.m2654,(Flowable)new  CellAtom (1,env,globals)); env .defineVariable ( KnownSymbols.z12657,(Flowable)new  CellAtom (2,env,globals)); env .defineVariable ( KnownSymbols.m2660,(Flowable)new  CellAtom (3,env,globals)); env .defineVariable ( KnownSymbols.z12667,(Flowable)new  z16295 (0,env,globals)); env .defineVariable ( KnownSymbols.m2670,(Flowable)new  z16295 (1,env,globals)); env .defineVariable ( KnownSymbols.z12681,(Flowable)new  z16295 (2,env,globals)); env .defineVariable ( KnownSymbols.m2690,(Flowable)new  z16295 (3,env,globals)); env .defineVariable ( KnownSymbols.z12693,(Flowable)new  m6310 (0,env,globals)); env .defineVariable ( KnownSymbols.z12699,(Flowable)new  m6310 (1,env,globals)); env .defineVariable ( KnownSymbols.m2702,(Flowable)new  m6310 (2,env,globals)); env .defineVariable ( KnownSymbols.z12709,(Flowable)new  m6310 (3,env,globals)); env .defineVariable ( KnownSymbols.z12719,(Flowable)new  z16323 (0,env,globals)); env .defineVariable ( KnownSymbols.z12735,(Flowable)Globals.FALSE ); env .defineVariable ( KnownSymbols.m2644,env .lookupVariable ( KnownSymbols.m2736).apply((Compound)Compound.nil,(Flowable)null,globals)); env .defineVariable ( KnownSymbols.z12737,(Flowable)new  z16323 (1,env,globals)); env .defineVariable ( KnownSymbols.z12741,(Flowable)Globals.TRUE ); env .defineVariable ( KnownSymbols.m2742,(Flowable)new  z16323 (2,env,globals)); env .defineVariable ( KnownSymbols.m2756,(Flowable)new  z16323 (3,env,globals)); env .defineVariable ( KnownSymbols.z12819,(Flowable)new  SegmentClosureAtom (0,env,globals)); ((Flowable)env .lookupVariable ( KnownSymbols.z12737)).apply((Compound)env .lookupVariable ( KnownSymbols.m2644).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions(); env .defineVariable ( KnownSymbols.z12839,(Flowable)new  SegmentClosureAtom (1,env,globals)); env .defineVariable ( KnownSymbols.z12843,(Flowable)new  SegmentClosureAtom (2,env,globals)); env .defineVariable ( KnownSymbols.z12759,(Flowable)new  SegmentClosureAtom (3,env,globals)); env .defineVariable ( KnownSymbols.m2678,(Flowable)new  TypedBindingAtom (0,env,globals)); env .defineVariable ( KnownSymbols.z12713,(Flowable)new  TypedBindingAtom (1,env,globals)); env .defineVariable ( KnownSymbols.z12713,(Flowable)new  TypedBindingAtom (2,env,globals)); env .defineVariable ( KnownSymbols.z12713,(Flowable)new  TypedBindingAtom (3,env,globals)); env .defineVariable ( KnownSymbols.m2766,(Flowable)new  PhpTypeRuleClosure (0,env,globals)); env .defineVariable ( KnownSymbols.m2766,(Flowable)new  PhpTypeRuleClosure (1,env,globals)); env .defineVariable ( KnownSymbols.m2766,(Flowable)new  PhpTypeRuleClosure (2,env,globals)); env .defineVariable ( KnownSymbols.m2766,(Flowable)new  PhpTypeRuleClosure (3,env,globals)); env .defineVariable ( KnownSymbols.m2766,(Flowable)new  DefineClosure (0,env,globals)); env .defineVariable ( KnownSymbols.m6438,(Flowable)new  DefineClosure (1,env,globals)); env .defineVariable ( KnownSymbols.m2722,(Flowable)new  DefineClosure (2,env,globals)); env .defineVariable ( KnownSymbols.z12731,(Flowable)new  DefineClosure (3,env,globals)); }
		/// <summary>
		/// Accepts exactly one argument that AMHelper.isType recognises as type z12765, this
		/// constructor's own type, and binds it to m6284; zero arguments, several arguments or a
		/// wrong type yield the empty stream.
		/// </summary>
		public override Flowable match ( Compound exp  ,  Environment env  ,  Globals globals  ) { Frame frame=PairFrame.nil; if (exp!=Compound.nil&&exp.cdr==Compound.nil) if (AMHelper.isType(KnownSymbols.z12765,exp.car,env,globals)) frame=frame.addBinding(new Binding(KnownSymbols.m6284,(Flowable)exp.car)); else return KStream.theEmptyStream; else return KStream.theEmptyStream; return frame; }
		/// <summary>
		/// base receives z12627, and the given environment and globals are stored on the instance
		/// before it registers itself.
		/// </summary>
		public TypeConstructorDefinition (  Environment e  ,  Globals g  ) : base(KnownSymbols.z12627) {this.env=e;this.globals=g;
      		    // This is the same symbol under which the instance is defined on the next line and
      		    // the one match checks its argument against.
      		    this.type=KnownSymbols.z12765;
                            e.defineVariable(KnownSymbols.z12765,this);}
	}

	/// <summary>
	/// A closure with four ids: id 0 applies z16253 to no arguments, id 1 returns false, id 2 tests
	/// for a bare z16253 functor expression and id 3 runs a sequence through z12713.
	/// </summary>
	[Serializable]
	public class SequenceMatchClosure : ClosureAtom
	{
		/// <summary>
		/// Requires one argument of type m2864 and binds it to z12761 for ExecuteSequence.
		/// </summary>
		public Flowable ParseSequenceArgs (  Compound exp  ,  Environment env  ,  Globals globals  ) { Frame frame=PairFrame.nil; if (exp!=Compound.nil&&exp.cdr==Compound.nil) if (AMHelper.isType(KnownSymbols.m2864,exp.car,env,globals)) frame=frame.addBinding(new Binding(KnownSymbols.z12761,(Flowable)exp.car)); else return KStream.theEmptyStream; else return KStream.theEmptyStream; return frame; }
		/// <summary>
		/// Passes z12713 and the bound value to MUtils.the_sexecuting, then applies the result to
		/// the argument list built by crossCons from m2644's current value and Compound.nil.
		/// </summary>
		public Flowable ExecuteSequence (  Environment env  ,  Globals globals  ) { return MUtils.the_sexecuting ( KnownSymbols.z12713, env .lookupVariable ( KnownSymbols.z12761)).apply((Compound)env .lookupVariable ( KnownSymbols.m2644).crossCons((Flowable)Compound.nil),(Flowable)null,globals); }
		/// <summary>
		/// Takes exactly one argument and checks it as a functor expression; nothing is bound, so
		/// the frame stays PairFrame.nil.
		/// </summary>
		public Flowable ParseWrappedArgs ( Compound exp  ,  Environment env  ,  Globals globals  ) { Frame frame = PairFrame.nil ; if ( exp != Compound.nil && exp.cdr == Compound.nil ) return this .ParseFunctorArgs(exp.car,frame,env,globals); else return KStream.theEmptyStream ; }
		/// <summary>
		/// A null from wfeFunctorCheckExpression means the argument is not a z16253 functor
		/// expression; otherwise the cdr of the returned compound holds its arguments.
		/// </summary>
		public Flowable ParseFunctorArgs (  Sexp exp  ,  Frame cframe  ,  Environment env  ,  Globals globals  ) { if ((exp=WfeHelper.wfeFunctorCheckExpression(exp,KnownSymbols.z16253))!=null) return this .ReturnFrameIfEmpty(((Compound)exp).cdr,cframe,env,globals); else return KStream.theEmptyStream ; }
		/// <summary>
		/// Succeeds only when no arguments follow the functor, and then returns the frame
		/// unchanged.
		/// </summary>
		public Flowable ReturnFrameIfEmpty (  Compound exp  ,  Frame cframe  ,  Environment env  ,  Globals globals  ) { if(exp==Compound.nil) return cframe; else return KStream.theEmptyStream ; }
		public Flowable ReturnTrue (  Environment env  ,  Globals globals  ) { return Globals.TRUE ; }
		/// <summary>
		/// Despite its name, this matches exactly one argument, not an empty list, and binds
		/// nothing.
		/// </summary>
		public Flowable ParseEmptyArgList ( Compound exp  ,  Environment env  ,  Globals globals  ) { Frame frame = PairFrame.nil ; if ( exp != Compound.nil && exp.cdr == Compound.nil ) return frame; else return KStream.theEmptyStream ; }
		public Flowable ReturnFalseResult (  Environment env  ,  Globals globals  ) { return Globals.FALSE ; }
		/// <summary>
		/// Applies the value of z16253 to no arguments and returns what that call produces.
		/// </summary>
		public Flowable ApplyNilArgs (  Environment env  ,  Globals globals  ) { return ((Flowable)env .lookupVariable ( KnownSymbols.z16253)).apply((Compound)Compound.nil,(Flowable)null,globals); }
		/// <summary>
		/// Callback for the stream path of id 2: for label 0 it adjoins the head of each streamed
		/// frame and returns true, with state[0] carrying the Globals captured in apply.
		/// </summary>
		public override Flowable call (int label,object[] state,Sexp arg) {Flowable result = null;
  switch(label) {
   case 0:
     InternalFunction.addjoinresult=this.env.adjoin((Frame)(arg.getHead()));
    
    
    result=ReturnTrue(InternalFunction.addjoinresult,(Globals)state[0]);
    
    break;
  }return result;}
		private int closureid=0;
		public SequenceMatchClosure (int cid,Environment env,Globals globals) : base(env) { closureid=cid; }
		/// <summary>
		/// Case 2 returns true directly unless exp is z12789. In that case it flat-maps the match
		/// result through a GenericInternalFunction that calls back into call with label 0, so the
		/// caller receives a stream rather than a single value. Case 1 returns false for any single
		/// argument, and case 0 needs an empty argument list.
		/// </summary>
		public override Flowable apply (Compound args  ,  Flowable exp  ,  Globals globals  ) { Flowable result=null; Flowable internalresult=null; switch (closureid) { case 3: { internalresult=this.ParseSequenceArgs(args,this.env,globals); if (internalresult!=KStream.theEmptyStream) result=this.ExecuteSequence(this.env.adjoin((Frame)internalresult.getHead()),globals); break; }case 2: { internalresult=this.ParseWrappedArgs(args,this.env,globals); if (internalresult!=KStream.theEmptyStream) if (exp!=((object)KnownSymbols.z12789)) result=this.ReturnTrue(this.env.adjoin((Frame)internalresult.getHead()),globals); else result=internalresult.flatmap((InternalFunction)(new GenericInternalFunction((DelayedCallInterface)this,0,new object[] { globals }))); break; }case 1: { internalresult=this.ParseEmptyArgList(args,this.env,globals); if (internalresult!=KStream.theEmptyStream) result=this.ReturnFalseResult(this.env.adjoin((Frame)internalresult.getHead()),globals); break; }case 0: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ApplyNilArgs(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }} if (internalresult==KStream.theEmptyStream) if (exp==((object)KnownSymbols.z12789)) result=KStream.theEmptyStream; else if (exp is SymbolAtom) result=exp; else throw new OutOfTheLanguageException(exp); return result; }
	}

	/// <summary>
	/// A closure whose four ids all accept only an empty argument list and either call another
	/// bound closure or return true.
	/// </summary>
	[Serializable]
	public class CachedLookupClosure : ClosureAtom
	{
		/// <summary>
		/// The argument list, a Compound of TypeLabels.m6258 and Compound.nil, is built on the
		/// first call and kept in the static TypeLabels.z16259, so later calls from any instance
		/// reuse the same Compound; both branches then apply m2742 to it.
		/// </summary>
		public Flowable ApplyCachedArgs (  Environment env  ,  Globals globals  ) { if(TypeLabels.z16259 == null) {TypeLabels.z16259 = new Compound(TypeLabels.m6258,Compound.nil); return env .lookupVariable ( KnownSymbols.m2742).apply((Compound)TypeLabels.z16259,(Flowable)null,globals); } else return env .lookupVariable ( KnownSymbols.m2742).apply((Compound)TypeLabels.z16259,(Flowable)null,globals) ; }
		/// <summary>
		/// This is the same call as SequenceMatchClosure.ApplyNilArgs: the value of z16253 applied
		/// to no arguments.
		/// </summary>
		public Flowable ApplyNilFunctor (  Environment env  ,  Globals globals  ) { return env .lookupVariable ( KnownSymbols.z16253).apply((Compound)Compound.nil,(Flowable)null,globals); }
		public Flowable ReturnTruthValue (  Environment env  ,  Globals globals  ) { return Globals.TRUE ; }
		/// <summary>
		/// Applies m2624 to the argument list built by crossCons from m2644's value and
		/// Compound.nil, in the same way execbody calls z12737.
		/// </summary>
		public Flowable ApplyCrossConsArgs (  Environment env  ,  Globals globals  ) { return ((Flowable)env .lookupVariable ( KnownSymbols.m2624)).apply((Compound)env .lookupVariable ( KnownSymbols.m2644).crossCons((Flowable)Compound.nil),(Flowable)null,globals); }
		private int closureid=0;
		public CachedLookupClosure (int cid,Environment env,Globals globals) : base(env) { closureid=cid; }
		/// <summary>
		/// Every id requires args to be Compound.nil. For example, id 1 applied to () returns true,
		/// while id 1 applied to (x) goes to the shared fallback and returns exp or the empty
		/// stream, or throws.
		/// </summary>
		public override Flowable apply (Compound args  ,  Flowable exp  ,  Globals globals  ) { Flowable result=null; Flowable internalresult=null; switch (closureid) { case 3: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ApplyCachedArgs(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }case 2: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ApplyNilFunctor(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }case 1: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ReturnTruthValue(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }case 0: { if (args==Compound.nil) { internalresult=PairFrame.nil; result=this.ApplyCrossConsArgs(this.env.adjoin((Frame)internalresult.getHead()),globals); } else { internalresult = KStream.theEmptyStream ; } break; }} if (internalresult==KStream.theEmptyStream) if (exp==((object)KnownSymbols.z12789)) result=KStream.theEmptyStream; else if (exp is SymbolAtom) result=exp; else throw new OutOfTheLanguageException(exp); return result; }
	}
}
