/*
 * Implements two families of interpreter closures for the Kablok runtime; each instance picks one
 * rule by an integer id and runs a match-then-expand step on its argument list. A Match method
 * checks the list's shape and returns a Frame of symbol bindings, or KStream.theEmptyStream when
 * the shape does not fit. On a match, apply evaluates the paired Expand method in the captured
 * environment extended by that frame. RuleClosure rules 0, 2 and 4 take a file name and an
 * expression, look up a file-opening procedure by symbol and pass it a new RuleClosure (1, 3 or
 * 5). That inner closure inherits those bindings and, once handed a port, writes or formats the
 * expression to it. QueryClosure rules return a value, force all solutions of a variable
 * assignment, build a nested file-and-function call, or produce an empty list; its rule 0 can also
 * flatmap over its match through the call callback.
 */
#pragma warning disable 109
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Flowable = Zenletia.Kablok.Runtime.evaluator.streams.Flowable;
namespace Zenletia.PHPCA.Closures
{
         #pragma warning disable 414, 3021
         /// <summary>
         /// Marked serializable so an instance, with its rule id and the environment passed to
         /// ClosureAtom, can go through .NET serialization; that only succeeds if everything
         /// reachable from the captured environment is serializable too.
         /// </summary>
         [Serializable()]
        public class RuleClosure : ClosureAtom
        {
                /// <summary>
                /// Selects which match/expand pair apply runs; the cases handle ids 0 to 5, and
                /// only the constructor sets it.
                /// </summary>
                private  int closureid  = 0;
                 /// <summary>
                 /// Stores the rule id and hands env to the base class, where the Match and Expand
                 /// calls read it as env; the globals argument is not kept.
                 /// </summary>
                 public RuleClosure
                  (int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid = cid;}

                 /// <summary>
                 /// Runs the rule named by closureid against args. On a match, the frame is
                 /// adjoined to the captured environment and the Expand result is returned. On no
                 /// match, the result depends on exp: CallXOperatorSymbol gives the empty stream,
                 /// any other SymbolAtom is returned unchanged, and anything else, null included,
                 /// throws OutOfTheLanguageException.
                 /// </summary>
                 public override Flowable apply (Compound args, Flowable exp,global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
                 {
                         #pragma warning disable 219, 168
                        // Frame of bindings from the successful Match method, later layered onto
                        // env before expanding.
                        global::Zenletia.Kablok.Runtime.evaluator.environments.Frame _2919_arglist                                                                = null;
                        // Match result, either a Frame or KStream.theEmptyStream; both the case
                        // checks and the check after the switch compare it by reference with that
                        // singleton.
                        Flowable _2919_synbindvar                                                                                     = null;
                        Flowable value                                                                                                               = null;

                        // Each case pairs one Match with one Expand; ids 1, 3 and 5 are the inner
                        // port rules that ids 0, 2 and 4 create.
                        switch(closureid){
// Rule 5, created by ExpandBinaryCall: it takes exactly one argument as the port and writes the
// outer expression to it.
case 5:

                     _2919_synbindvar                    = this.MatchUnaryArg(args,env,globals);
                    // Reference comparison with the shared empty-stream singleton is the failure
                    // test; any other value is treated as the binding frame.
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        // The frame is read back through getHead and cast to Frame before
                        // adjoining; a head of any other type would make this explicit cast throw
                        // InvalidCastException.
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         // env.adjoin layers the port binding over the captured environment. That
                         // environment already holds FileNameSymbol and ExpressionSymbol from the
                         // rule that created this closure, so ExpandUnaryCall can look up both.
                         value                    = this.ExpandUnaryCall(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 3, created by ExpandSegmentCall: it takes one port argument and formats
                    // the expression to that port with FileStrings.DisplayFormat.
                    break; case 3:

                     _2919_synbindvar                    = this.MatchSingleTail(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.ExpandSegmentTail(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 1, created by ExpandHeadCall: it takes one port argument and writes the
                    // expression to it.
                    break; case 1:

                     _2919_synbindvar                    = this.MatchSingleHead(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.ExpandSingleHead(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 4 takes a file name and an expression and opens the file through
                    // CallWithOutputFileSymbol, passing rule 5 as the port callback and
                    // FileStrings.Utf16LeEncoding as a third argument.
                    break; case 4:

                     _2919_synbindvar                    = this.MatchBinaryArgs(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.ExpandBinaryCall(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 2 has the same argument shape as rule 0, but its callback is rule 3,
                    // which formats instead of writing.
                    break; case 2:

                     _2919_synbindvar                    = this.MatchBinaryPair(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.ExpandSegmentCall(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 0 takes a file name and an expression and opens the file through
                    // CallWithAppendFileSymbol, passing rule 1 as the callback.
                    break;             case 0:

                     _2919_synbindvar                    = this.MatchBinaryHead(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.ExpandHeadCall(env.adjoin(_2919_arglist),globals);
                    }  
                    // Fallback for a failed match. For example, rule 0 called with three arguments
                    // fails the length check; if exp is a SymbolAtom other than
                    // CallXOperatorSymbol, the caller gets exp back unchanged.
                    break;                        }if((object)(_2919_synbindvar         )==(object)KStream.theEmptyStream)

                                     if((object)exp          ==(object)FileSymbols.CallXOperatorSymbol)

                                                         value                          = KStream.theEmptyStream;

                                     else if(exp          is SymbolAtom)

                                                          value                          = exp;

                                     else throw new OutOfTheLanguageException(exp);
                        return value;
                    }

                  /// <summary>
                  /// Succeeds only when exp has exactly two elements, binding the first to
                  /// FileNameSymbol and the second to ExpressionSymbol. For (f e), the frame binds
                  /// FileNameSymbol to f and ExpressionSymbol to e. Any other length, including the
                  /// empty list, returns KStream.theEmptyStream.
                  /// </summary>
                  public  Flowable
                    MatchBinaryArgs (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp.Length()                                                                                                              == 2){
                    // Bindings are added in argument order: the file name first, then the
                    // expression after stepping to cdr.
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.FileNameSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.ExpressionSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Applies the procedure bound to CallWithOutputFileSymbol, passing null for exp.
                  /// The new RuleClosure 5 captures this env, which holds FileNameSymbol and
                  /// ExpressionSymbol, so it can write the expression once it is given a port.
                  /// </summary>
                  public  Flowable
                    ExpandBinaryCall (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    // The nested crossCons calls end in Compound.nil, so the arguments form the
                    // proper list (file-name, closure, Utf16LeEncoding) in that order.
                    return env.lookupVariable(FileSymbols.CallWithOutputFileSymbol).apply(env.lookupVariable(FileSymbols.FileNameSymbol).crossCons(((Sexp)new RuleClosure(5,env,globals)).crossCons(((Sexp)FileStrings.Utf16LeEncoding).crossCons((Flowable)Compound.nil))),null,globals);
                }
                  /// <summary>
                  /// Matches a list of exactly one element, meaning non-nil with a nil cdr, and
                  /// binds that element to PortSymbol. An empty list, or a list of two or more
                  /// elements, gives KStream.theEmptyStream.
                  /// </summary>
                  public  Flowable
                    MatchUnaryArg (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    // Checking exp against Compound.nil first stops the empty list from reaching
                    // exp.cdr.
                    if(exp                                                                                                                             != Compound.nil && exp.cdr                                                                                                                   == Compound.nil){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.PortSymbol,(Flowable)exp.car));
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Applies the procedure bound to WriteSymbol to (expression port). The
                  /// expression comes from the outer rule's bindings and the port from this rule's
                  /// own frame.
                  /// </summary>
                  public  Flowable
                    ExpandUnaryCall (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.WriteSymbol).apply(env.lookupVariable(FileSymbols.ExpressionSymbol).crossCons(env.lookupVariable(FileSymbols.PortSymbol).crossCons((Flowable)Compound.nil)),null,globals);
                }
                  /// <summary>
                  /// Same two-element check and the same FileNameSymbol and ExpressionSymbol
                  /// bindings as MatchBinaryArgs, used by rule 2.
                  /// </summary>
                  public  Flowable
                    MatchBinaryPair (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp.Length()                                                                                                              == 2){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.FileNameSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.ExpressionSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Applies CallWithAppendFileSymbol's procedure to (file-name, new RuleClosure
                  /// 3). Unlike ExpandBinaryCall, it passes no encoding, so the list has two
                  /// elements.
                  /// </summary>
                  public  Flowable
                    ExpandSegmentCall (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.CallWithAppendFileSymbol).apply(env.lookupVariable(FileSymbols.FileNameSymbol).crossCons(((Sexp)new RuleClosure(3,env,globals)).crossCons((Flowable)Compound.nil)),null,globals);
                }
                  /// <summary>
                  /// One-element match for rule 3, binding the argument to PortSymbol; any other
                  /// length gives the empty stream.
                  /// </summary>
                  public  Flowable
                    MatchSingleTail (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp                                                                                                                             != Compound.nil && exp.cdr                                                                                                                   == Compound.nil){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.PortSymbol,(Flowable)exp.car));
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Applies FormatSymbol's procedure to (port, FileStrings.DisplayFormat,
                  /// expression). The port comes first here, whereas the write calls take the value
                  /// first and the port second.
                  /// </summary>
                  public  Flowable
                    ExpandSegmentTail (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.FormatSymbol).apply(env.lookupVariable(FileSymbols.PortSymbol).crossCons(((Sexp)FileStrings.DisplayFormat).crossCons(env.lookupVariable(FileSymbols.ExpressionSymbol).crossCons((Flowable)Compound.nil))),null,globals);
                }
                  /// <summary>
                  /// Two-element match for rule 0, binding FileNameSymbol and then
                  /// ExpressionSymbol.
                  /// </summary>
                  public  Flowable
                    MatchBinaryHead (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp.Length()                                                                                                              == 2){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.FileNameSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.ExpressionSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Same call as ExpandSegmentCall, except the callback is RuleClosure 1, so the
                  /// expression is written through WriteSymbol instead of being formatted.
                  /// </summary>
                  public  Flowable
                    ExpandHeadCall (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.CallWithAppendFileSymbol).apply(env.lookupVariable(FileSymbols.FileNameSymbol).crossCons(((Sexp)new RuleClosure(1,env,globals)).crossCons((Flowable)Compound.nil)),null,globals);
                }
                  /// <summary>
                  /// One-element match for rule 1, binding the sole argument to PortSymbol.
                  /// </summary>
                  public  Flowable
                    MatchSingleHead (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp                                                                                                                             != Compound.nil && exp.cdr                                                                                                                   == Compound.nil){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.PortSymbol,(Flowable)exp.car));
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Writes the expression to the port through WriteSymbol, the same call as
                  /// ExpandUnaryCall.
                  /// </summary>
                  public  Flowable
                    ExpandSingleHead (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.WriteSymbol).apply(env.lookupVariable(FileSymbols.ExpressionSymbol).crossCons(env.lookupVariable(FileSymbols.PortSymbol).crossCons((Flowable)Compound.nil)),null,globals);
                }        }
         /// <summary>
         /// Uses the same match-then-expand dispatch as RuleClosure for rule ids 0 to 3, and also
         /// overrides call so that a flatmap over a match can come back into this class.
         /// </summary>
         [Serializable()]
         public class QueryClosure : ClosureAtom
        {
                /// <summary>
                /// Rule id from 0 to 3, set once by the constructor.
                /// </summary>
                private  int closureid  = 0;
                 /// <summary>
                 /// Keeps the id and passes env to the base class; globals is not stored, which is
                 /// why call reads it from its state array instead.
                 /// </summary>
                 public QueryClosure
                  (int cid, global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) {closureid = cid;}

                 /// <summary>
                 /// Same dispatch and failure fallback as RuleClosure.apply; only rule 0 also
                 /// inspects exp after a successful match.
                 /// </summary>
                 public override Flowable apply (Compound args, Flowable exp,global::Zenletia.Kablok.Runtime.evaluator.Globals globals)
                 {
                         #pragma warning disable 219, 168
                        global::Zenletia.Kablok.Runtime.evaluator.environments.Frame _2919_arglist                                                                = null;
                        Flowable _2919_synbindvar                                                                                     = null;
                        Flowable value                                                                                                               = null;
                        // Holds the flatmapped stream that rule 0 builds when exp is
                        // CallXOperatorSymbol.
                        Flowable closure;

                        switch(closureid){
// Rule 3 takes exactly one argument and returns it as the result, so (v) yields v.
case 3:

                     _2919_synbindvar                    = this.MatchQueryHead(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.ReturnQueryHead(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 2 takes one argument as a file name, stores it into DebugFileSymbol and
                    // returns the empty list.
                    break; case 2:

                     _2919_synbindvar                    = this.MatchAssertArg(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.AssertAllSolutions(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 1 takes a port value and a function and expands them into the nested
                    // call built by BuildQueryTree.
                    break; case 1:

                     _2919_synbindvar                    = this.MatchAssertPair(args,env,globals);
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream){
                        _2919_arglist                    = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead();
                         value                    = this.BuildQueryTree(env.adjoin(_2919_arglist),globals);
                    }  
                    // Rule 0 needs at least one argument: the first becomes ModeSymbol, and the
                    // rest are wrapped as a segment under StateSymbol.
                    break;             case 0:

                     _2919_synbindvar                    = this.MatchRuleSegment(args,env,globals);
                    // The else below belongs to the inner if. A successful match with exp equal to
                    // CallXOperatorSymbol takes the flatmap branch, and any other exp gets
                    // EmptyResult directly; a failed match falls through to the check after the
                    // switch.
                    if((object)(_2919_synbindvar         ) != (object)KStream.theEmptyStream)

                                         if((object)exp          !=(object)FileSymbols.CallXOperatorSymbol)


                     value                       = this.EmptyResult(env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)_2919_synbindvar.getHead()),globals);
                                     else{
                         // flatmap is given a GenericInternalFunction carrying this closure, label
                         // 0 and globals packed into an object array; call below handles label 0
                         // and reads globals back from state[0].
                         closure                        =_2919_synbindvar
                         .flatmap(new GenericInternalFunction(this,0,new object[] { globals }));
                         value                        = (Flowable) closure;}
                    // Same fallback as RuleClosure: the empty stream for CallXOperatorSymbol, a
                    // symbol exp returned as is, and anything else thrown as
                    // OutOfTheLanguageException.
                    break;                        }if((object)(_2919_synbindvar         )==(object)KStream.theEmptyStream)

                                     if((object)exp          ==(object)FileSymbols.CallXOperatorSymbol)

                                                         value                          = KStream.theEmptyStream;

                                     else if(exp          is SymbolAtom)

                                                          value                          = exp;

                                     else throw new OutOfTheLanguageException(exp);
                        return value;
                    }

                  /// <summary>
                  /// One-element match binding the argument to ElementSymbol; other lengths give
                  /// the empty stream.
                  /// </summary>
                  public  Flowable
                    MatchQueryHead (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp                                                                                                                             != Compound.nil && exp.cdr                                                                                                                   == Compound.nil){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.ElementSymbol,(Flowable)exp.car));
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Returns the bound element without calling any procedure.
                  /// </summary>
                  public  Flowable
                    ReturnQueryHead (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.ElementSymbol);
                }
                  /// <summary>
                  /// One-element match binding the argument to FileNameSymbol.
                  /// </summary>
                  public  Flowable
                    MatchAssertArg (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp                                                                                                                             != Compound.nil && exp.cdr                                                                                                                   == Compound.nil){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.FileNameSymbol,(Flowable)exp.car));
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Assigns the bound file name to DebugFileSymbol through setVariable and calls
                  /// forceAllSolutions on what setVariable returns. That result is discarded, and
                  /// Compound.nil is returned instead.
                  /// </summary>
                  public  Flowable
                    AssertAllSolutions (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                                          env.setVariable(FileSymbols.DebugFileSymbol,env.lookupVariable(FileSymbols.FileNameSymbol)).forceAllSolutions();

                    return Compound.nil;
                }
                  /// <summary>
                  /// Two-element match binding the first argument to PortSymbol and the second to
                  /// FunSymbol; any other length gives the empty stream.
                  /// </summary>
                  public  Flowable
                    MatchAssertPair (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp.Length()                                                                                                              == 2){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.PortSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.FunSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                    return arglist;
                    }  else return KStream.theEmptyStream;
                }
                  /// <summary>
                  /// Applies WithOpenFileSymbol's procedure to two values. The first comes from
                  /// applying PortSymbol's value to (port, direction, output, if-exists, append,
                  /// if-does-not-exist, create), with each keyword looked up in env by symbol. The
                  /// second is StreamToListSymbol applied to the result of KApplySymbol applied to
                  /// (fun, (port)), where ListSymbol builds (port). C# evaluates a crossCons
                  /// receiver before its argument, so the port call runs first and the function is
                  /// applied next, both before with-open-file.
                  /// </summary>
                  public  Flowable
                    BuildQueryTree (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return env.lookupVariable(FileSymbols.WithOpenFileSymbol).apply(env.lookupVariable(FileSymbols.PortSymbol).apply(env.lookupVariable(FileSymbols.PortSymbol).crossCons(env.lookupVariable(FileSymbols.DirectionKeywordSymbol).crossCons(env.lookupVariable(FileSymbols.OutputKeywordSymbol).crossCons(env.lookupVariable(FileSymbols.IfExistsSymbol).crossCons(env.lookupVariable(FileSymbols.AppendKeywordSymbol).crossCons(env.lookupVariable(FileSymbols.IfDoesNotExistSymbol).crossCons(env.lookupVariable(FileSymbols.CreateKeywordSymbol).crossCons((Flowable)Compound.nil))))))),null,globals).crossCons(env.lookupVariable(FileSymbols.StreamToListSymbol).apply(env.lookupVariable(FileSymbols.KApplySymbol).apply(env.lookupVariable(FileSymbols.FunSymbol).crossCons(env.lookupVariable(FileSymbols.ListSymbol).apply(env.lookupVariable(FileSymbols.PortSymbol).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals).crossCons((Flowable)Compound.nil),null,globals).crossCons((Flowable)Compound.nil)),null,globals);
                }
                  /// <summary>
                  /// Needs a non-empty list: it binds the first element to ModeSymbol and passes
                  /// the rest to BindSegment. For (m a b), the frame binds ModeSymbol to m and
                  /// StateSymbol to a SegmentAtom over (a b). For (m), the segment is over the
                  /// empty list.
                  /// </summary>
                  public  Flowable
                    MatchRuleSegment (Compound exp,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    global::Zenletia.Kablok.Runtime.evaluator.environments.Frame arglist                                                        = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
                    if(exp                                                                                                                             != Compound.nil){
                    arglist                                                                                                                  = arglist.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.ModeSymbol,(Flowable)exp.car));
                    exp                                                                                                                      = exp.cdr;
                }  else return KStream.theEmptyStream;
                    return BindSegment(exp,exp,arglist,env,globals);
                }
                  /// <summary>
                  /// Adds StateSymbol, bound to a SegmentAtom built from exp and Compound.nil, to
                  /// cframe and returns the extended frame. This step cannot fail, so rule 0 fails
                  /// only on an empty argument list.
                  /// </summary>
                  public  Flowable
                    BindSegment (Compound exp,Compound iseg,global::Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe,global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                                                                                               cframe                           = cframe.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(FileSymbols.StateSymbol,(Flowable)new SegmentAtom(exp,Compound.nil)));
                    return             cframe;
                }
                  /// <summary>
                  /// Result of rule 0 on both of its paths: the empty list, whatever was bound.
                  /// </summary>
                  public  Flowable
                    EmptyResult (global::Zenletia.Kablok.Runtime.evaluator.environments.Environment env,global::Zenletia.Kablok.Runtime.evaluator.Globals globals) {
                    return Compound.nil;
                }
                 /// <summary>
                 /// Callback for the flatmap in rule 0. For label 0, it adjoins the frame read from
                 /// arg's head to the captured environment, stores that environment in
                 /// InternalFunction.addjoinresult and returns EmptyResult. Any other label returns
                 /// null.
                 /// </summary>
                 public override Flowable call (int label, object[] state, Sexp arg)
                 {
                        Flowable value                                                                                                               = null;
                        if(label == 0){
                            // addjoinresult is static, so every closure shares one value, and each
                            // call overwrites it with the most recent adjoined environment.
                            InternalFunction.addjoinresult = env.adjoin((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(object)arg.getHead());
                            // Globals comes from state[0], the object array that apply packed into
                            // the GenericInternalFunction.
                            value = this.EmptyResult(InternalFunction.addjoinresult,(global::Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
                        }
                        return value;
                 }        }
         
}
#pragma warning restore 1591 
#pragma warning restore 109
