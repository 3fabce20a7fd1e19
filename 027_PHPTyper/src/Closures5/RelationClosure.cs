/*
 * Implements four compiled relations behind one closure type, chosen by the closure id given at
 * construction. apply matches the argument list against an arity pattern, binds the pieces in a
 * frame adjoined to the captured environment, and runs the matching body. Ids 3 and 2 walk a
 * segment S element by element in a loop that applies F to each element and, depending on F's
 * answer, conses the element (id 3) or G of it (id 2) onto an Output variable. Id 1 appends its
 * first argument to the appended rest, and id 0 takes no arguments. Loop branches come back
 * through ifmethod by label, and lazy result streams resume through call.
 */
using System;

using Zenletia.Kablok.Runtime.parser.regexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;

using Zenletia.Kablok.Runtime.evaluator.streams;

using Zenletia.Kablok.Runtime.utils;

using Zenletia.Kablok.Runtime.exceptions;

using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPTyper.Closures5 {
	 [Serializable ()]
	 public class RelationClosure : ClosureAtom {
		  /// <summary>
		  /// Runs the branch chosen by an ifinternalfunction continuation. Labels 11 to 16 serve
		  /// the id-3 loop and labels 5 to 10 serve the id-2 loop. An unknown label returns null.
		  /// </summary>
		  public override Flowable ifmethod(int label, Environment env, Globals globals) {
				Flowable result=null;
				switch (label) {
				// Branch that stops the id-3 loop: it calls the Break value from the environment
				// with no arguments. Label 16 is its counterpart and takes another step.
				case 15 :
					 result=(Flowable)env.lookupVariable (TyperSymbols.Break)
						  .apply((Compound)Compound.nil, null, globals);
					 break;
				case 16 :
					 result=(Flowable)PrepareAndSolve (env, globals);
					 break;
				case 13 :
					 // Labels 13 and 14 turn the EmptySegmentP test on S into plain TRUE or FALSE
					 // for the next flatmap, which then picks label 15 or 16.
					 result=Globals.TRUE;
					 break;
				case 14 :
					 result=Globals.FALSE;
					 break;
				case 11 :
					 // Label 11 is the branch where F's answer leaves Output unchanged.
					 result=Globals.TRUE;
					 break;
				case 12 :
					 // Label 12 rebinds Output to what ConsSegment returns for the argument list
					 // (X Output), so the current element is added to the collected result.
					 result=(Flowable)env.setVariable (
																TyperSymbols.Output,env.lookupVariable (
																			 TyperSymbols.ConsSegment)
																		.apply(env.lookupVariable (
																				   TyperSymbols.XSymbol).crossCons(env.lookupVariable (
																											 TyperSymbols.Output).crossCons(Compound.nil)),null,globals));
					 break;
				case 9 :
					 // Stops the id-2 loop through Break, like label 15 does for id 3.
					 result=(Flowable)env.lookupVariable (TyperSymbols.Break)
						  .apply((Compound)Compound.nil, null, globals);
					 break;
				case 10 :
					 result=(Flowable)PrepareRetryState (env, globals);
					 break;
				case 7 :
					 result=Globals.TRUE;
					 break;
				case 8 :
					 result=Globals.FALSE;
					 break;
				case 5 :
					 result=Globals.TRUE;
					 break;
				case 6 :
					 // Like label 12, but G applied to X is what gets consed onto Output, so the
					 // id-2 relation collects mapped values rather than the elements themselves.
					 result=(Flowable)env.setVariable (
																TyperSymbols.Output,env.lookupVariable (
																			 TyperSymbols.ConsSegment)
																		.apply(env.lookupVariable (
																				   TyperSymbols.GSymbol)
																			.apply(env.lookupVariable (
																					   TyperSymbols.XSymbol)
																						 .crossCons(Compound.nil),null,globals).crossCons(env.lookupVariable (
																																		 TyperSymbols.Output)
																																	.crossCons(Compound.nil)),null,globals));
					 break;
				default:break;
				}
				return result;
		  }
		  /// <summary>
		  /// Matches the id-3 argument list: exactly two arguments bind F and S in a fresh frame,
		  /// so (f s) gives F=f and S=s. Any other length returns the empty stream, which apply
		  /// treats as no match.
		  /// </summary>
		  public Flowable BuildPairFrame (Compound exp,Environment env,Globals globals) {
				Frame cframe=PairFrame.nil;
				if (exp.Length()==2) {
					 cframe=cframe.addBinding(new Binding (
															TyperSymbols.FSymbol,(Flowable)exp.car));
					 exp=exp.cdr;
					 cframe=cframe.addBinding(new Binding (
															TyperSymbols.SSymbol,(Flowable)exp.car));
					 exp=exp.cdr;
					 return cframe;
				}
				else 
					 return KStream.theEmptyStream;
		  }
		  /// <summary>
		  /// Sets up the id-3 loop's state in the adjoined environment. Output starts as
		  /// SegmentSymbol applied to no arguments, and X starts as Fail applied to no arguments.
		  /// Each definition is forced with forceAllSolutions before the next step.
		  /// </summary>
		  public Flowable RunWithDefinitions (Environment env,Globals globals) {
				((Sexp)env.defineVariable (TyperSymbols.Output,env.lookupVariable (
																		  TyperSymbols.SegmentSymbol)
													 .apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
				((Sexp)env.defineVariable (TyperSymbols.XSymbol,env.lookupVariable (
																		  TyperSymbols.Fail)
													 .apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
				return EvaluateInNewScope ( env, globals);
		  }
		  /// <summary>
		  /// Runs the loop in a child scope and forces it fully for its effect on the variables,
		  /// then discards its value. It returns SegmentUnique applied to the final Output.
		  /// </summary>
		  public Flowable EvaluateInNewScope (Environment env,Globals globals) {
				env=new Environment (env);
				SolveWithHandler ( env, globals).forceAllSolutions();
				return env.lookupVariable (
							  TyperSymbols.SegmentUnique)
						.apply(env.lookupVariable (
								   TyperSymbols.Output).crossCons(Compound.nil),null,globals);
		  }
		  /// <summary>
		  /// Catch clause for the id-3 loop: only a throw whose type equals the quoted End symbol
		  /// is absorbed, and its contents become the loop's result. Any other throw propagates
		  /// unchanged.
		  /// </summary>
		  public Flowable HandleUserThrow (UserThrownKablokException c,Environment env,Globals globals) {
				if ((object)MatchRetryTag (
									  c.type,PairFrame.nil,env,globals)==(object)KStream.theEmptyStream)
					 throw c;
				return c.getContents();
		  }
		  /// <summary>
		  /// Wraps a result stream so that forcing its tail later goes back through call with label
		  /// 2, where the same End handling applies. An empty or one-element stream needs no
		  /// wrapping and is returned as is.
		  /// </summary>
		  public Flowable InterleaveTail (Flowable result,Environment env,Globals globals) {
				if ((object)result==(object)KStream.theEmptyStream||result.isSingletonStream())
					 return result;
				else {
					 Sexp head=(Sexp)result.getHead();
					 RelationClosure closure=this;
					 int label=2;
					 // The promise carries the stream, environment and globals in this order, and
					 // call reads them back by index.
					 object[] state=new object[3];
					 state[0]=result;
					 state[1]=env;
					 state[2]=globals;
					 return head.interleave(new GenericPromise (closure, label, state));
				}
		  }
		  /// <summary>
		  /// errresult stays null only when nothing was thrown, and that is the signal to wrap the
		  /// normal result instead.
		  /// </summary>
		  public Flowable SolveWithHandler (Environment env,Globals globals) {
				Flowable result=null;
				Flowable errresult=null;
				try {
					 result=SolveRepeatedly ( env, globals);
				}
				catch (UserThrownKablokException c) {
					 errresult=HandleUserThrow ( c, env, globals);
				}
				if (errresult==null)
					 errresult=InterleaveTail ( result, env, globals);
				return errresult;
		  }
		  /// <summary>
		  /// Returns the frame passed in when the tag matches End and the empty stream otherwise.
		  /// Callers compare the result by reference with the empty stream.
		  /// </summary>
		  public Flowable MatchRetryTag (Sexp exp,Frame cframe,Environment env,Globals globals) {
				Flowable errreturn=null;
				if (!exp.equalp((Sexp)new QuotedAtom (TyperSymbols.End)))
					 return KStream.theEmptyStream;
				else {
					 errreturn=cframe;
					 return errreturn;
				}
		  }
		  /// <summary>
		  /// Each pass tests whether S is empty, routes that answer through labels 14/13 and then
		  /// 16/15 in ifmethod, and forces the whole chain. fin is never cleared, so the loop ends
		  /// only when a pass throws, and SolveWithHandler catches that throw.
		  /// </summary>
		  public Flowable SolveRepeatedly (Environment env,Globals globals) {
				bool fin=true;
				while (fin)
					 ((Handleable)((Handleable)env.lookupVariable (
																TyperSymbols.EmptySegmentP)
														 .apply(env.lookupVariable (
																	TyperSymbols.SSymbol)
																.crossCons(Compound.nil),null,globals).flatmap(((InternalFunction)new ifinternalfunction (
																														   14,
																														   13,
																														   (Ifable)this,
																														   env,
																														   globals))))
										  .flatmap(((InternalFunction)new ifinternalfunction (
																	16,15,(Ifable)this,env,globals)))).forceAllSolutions();
				return Globals.TRUE;
		  }
		  /// <summary>
		  /// One step of the id-3 loop, in a child scope. X takes the first element of S before S
		  /// is replaced by its rest; after the second assignment S no longer holds that element. F
		  /// is then applied to X, and its answer goes through labels 12/11.
		  /// </summary>
		  public Flowable PrepareAndSolve (Environment env,Globals globals) {
				env=new Environment (env);
				env.setVariable (
					 TyperSymbols.XSymbol,env.lookupVariable (
									   TyperSymbols.SegmentFirst)
								  .apply(env.lookupVariable (
											 TyperSymbols.SSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();
				env.setVariable (
					 TyperSymbols.SSymbol,env.lookupVariable (
									   TyperSymbols.SegmentRest)
								  .apply(env.lookupVariable (
											 TyperSymbols.SSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();
				return env.lookupVariable (
							  TyperSymbols.FSymbol)
						.apply(env.lookupVariable (
								   TyperSymbols.XSymbol).crossCons(Compound.nil),null,globals).flatmap(((InternalFunction)new ifinternalfunction (
																										12,
																										11,
																										(Ifable)this,
																										env,globals)));
		  }
		  /// <summary>
		  /// Matches the id-2 argument list: exactly three arguments bind F, G and S in that order,
		  /// as in (f g s). Any other count yields the empty stream.
		  /// </summary>
		  public Flowable BuildTripleFrame (Compound exp,Environment env,Globals globals) {
				Frame cframe=PairFrame.nil;
				if (exp.Length()==3) {
					 cframe=cframe.addBinding(new Binding (
															TyperSymbols.FSymbol,(Flowable)exp.car));
					 exp=exp.cdr;
					 cframe=cframe.addBinding(new Binding (
															TyperSymbols.GSymbol,(Flowable)exp.car));
					 exp=exp.cdr;
					 cframe=cframe.addBinding(new Binding (
															TyperSymbols.SSymbol,(Flowable)exp.car));
					 exp=exp.cdr;
					 return cframe;
				}
				else 
					 return KStream.theEmptyStream;
		  }
		  /// <summary>
		  /// Same setup of Output and X as RunWithDefinitions, for the id-2 loop.
		  /// </summary>
		  public Flowable DefineAndEvaluate (Environment env,Globals globals) {
				((Sexp)env.defineVariable (TyperSymbols.Output,env.lookupVariable (
																		  TyperSymbols.SegmentSymbol)
													 .apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
				((Sexp)env.defineVariable (TyperSymbols.XSymbol,env.lookupVariable (
																		  TyperSymbols.Fail)
													 .apply((Compound)Compound.nil, null, globals))).forceAllSolutions();
				return EvaluateAndFetch ( env, globals);
		  }
		  /// <summary>
		  /// Unlike EvaluateInNewScope, returns Output as it stands, without passing it through
		  /// SegmentUnique.
		  /// </summary>
		  public Flowable EvaluateAndFetch (Environment env,Globals globals) {
				env=new Environment (env);
				SolveWithRecovery ( env, globals).forceAllSolutions();
				return env.lookupVariable (TyperSymbols.Output);
		  }
		  /// <summary>
		  /// Catch clause for the id-2 loop, with the same End-only rule as HandleUserThrow.
		  /// </summary>
		  public Flowable HandleThrowToTag (UserThrownKablokException c,Environment env,Globals globals) {
				if ((object)MatchCatchTag (
									  c.type,PairFrame.nil,env,globals)==(object)KStream.theEmptyStream)
					 throw c;
				return c.getContents();
		  }
		  /// <summary>
		  /// Counterpart of InterleaveTail for the id-2 loop: its promise resumes through call
		  /// label 1 and HandleThrowToTag.
		  /// </summary>
		  public Flowable InterleaveHead (Flowable result,Environment env,Globals globals) {
				if ((object)result==(object)KStream.theEmptyStream||result.isSingletonStream())
					 return result;
				else {
					 Sexp head=(Sexp)result.getHead();
					 RelationClosure closure=this;
					 int label=1;
					 object[] state=new object[3];
					 state[0]=result;
					 state[1]=env;
					 state[2]=globals;
					 return head.interleave(new GenericPromise (closure, label, state));
				}
		  }
		  public Flowable SolveWithRecovery (Environment env,Globals globals) {
				Flowable result=null;
				Flowable errresult=null;
				try {
					 result=RunRetryLoop ( env, globals);
				}
				catch (UserThrownKablokException c) {
					 errresult=HandleThrowToTag ( c, env, globals);
				}
				if (errresult==null)
					 errresult=InterleaveHead ( result, env, globals);
				return errresult;
		  }
		  /// <summary>
		  /// Same End test as MatchRetryTag.
		  /// </summary>
		  public Flowable MatchCatchTag (Sexp exp,Frame cframe,Environment env,Globals globals) {
				Flowable errreturn=null;
				if (!exp.equalp((Sexp)new QuotedAtom (TyperSymbols.End)))
					 return KStream.theEmptyStream;
				else {
					 errreturn=cframe;
					 return errreturn;
				}
		  }
		  /// <summary>
		  /// Same loop as SolveRepeatedly, but with labels 8/7 and 10/9, so each step goes to
		  /// PrepareRetryState.
		  /// </summary>
		  public Flowable RunRetryLoop (Environment env,Globals globals) {
				bool fin=true;
				while (fin)
					 ((Handleable)((Handleable)env.lookupVariable (
																TyperSymbols.EmptySegmentP)
														 .apply(env.lookupVariable (
																	TyperSymbols.SSymbol)
																.crossCons(Compound.nil),null,globals).flatmap(((InternalFunction)new ifinternalfunction (
																														   8,
																														   7,
																														   (Ifable)this,
																														   env,
																														   globals))))
										  .flatmap(((InternalFunction)new ifinternalfunction (
																	10,9,(Ifable)this,env,globals)))).forceAllSolutions();
				return Globals.TRUE;
		  }
		  /// <summary>
		  /// Step for id 2. It differs from PrepareAndSolve only in routing F's answer through
		  /// labels 6/5.
		  /// </summary>
		  public Flowable PrepareRetryState (Environment env,Globals globals) {
				env=new Environment (env);
				env.setVariable (
					 TyperSymbols.XSymbol,env.lookupVariable (
									   TyperSymbols.SegmentFirst)
								  .apply(env.lookupVariable (
											 TyperSymbols.SSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();
				env.setVariable (
					 TyperSymbols.SSymbol,env.lookupVariable (
									   TyperSymbols.SegmentRest)
								  .apply(env.lookupVariable (
											 TyperSymbols.SSymbol).crossCons(Compound.nil),null,globals)).forceAllSolutions();
				return env.lookupVariable (
							  TyperSymbols.FSymbol)
						.apply(env.lookupVariable (
								   TyperSymbols.XSymbol).crossCons(Compound.nil),null,globals).flatmap(((InternalFunction)new ifinternalfunction (
																										6,
																										5,(Ifable)this,
																										env,
																										globals)));
		  }
		  /// <summary>
		  /// Matches the id-1 argument list, which needs at least one argument. The first argument
		  /// binds S1, and the remaining list is wrapped in a SegmentAtom bound to S. For (a b c),
		  /// S1=a and S holds (b c); an empty list gives the empty stream.
		  /// </summary>
		  public Flowable BuildHeadFrame (Compound exp,Environment env,Globals globals) {
				Frame cframe=PairFrame.nil;
				if (exp!=(object)Compound.nil) {
					 cframe=cframe.addBinding(new Binding (
															TyperSymbols.S1Symbol,(Flowable)exp.car));
					 exp=exp.cdr;
				}
				else 
					 return KStream.theEmptyStream;
				return AddSegmentBinding ( exp, exp, cframe, env, globals);
		  }
		  public Flowable AddSegmentBinding (Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
				// Adds the S binding to the frame built so far and returns that frame.
				cframe=cframe.addBinding(new Binding (
													  TyperSymbols.SSymbol,(Flowable)new SegmentAtom (
																		   exp,Compound.nil)));
				return cframe;
		  }
		  /// <summary>
		  /// Body of id 1: calls AppendSegment with S1 and the result of SegmentAppend. The
		  /// argument list for SegmentAppend is S joined onto an empty list by crossAppend.
		  /// </summary>
		  public Flowable ApplyAppendedList (Environment env,Globals globals) {
				return env.lookupVariable (
							  TyperSymbols.AppendSegment)
						.apply(env.lookupVariable (
								   TyperSymbols.S1Symbol)
							.crossCons(env.lookupVariable (
										   TyperSymbols.SegmentAppend)
										  .apply(env.lookupVariable (
													 TyperSymbols.SSymbol)
													.crossAppend(Compound.nil),null,globals).crossCons(Compound.nil)),null,globals);
		  }
		  /// <summary>
		  /// Body of id 0: the result of calling SegmentSymbol with no arguments.
		  /// </summary>
		  public Flowable ApplyEmptyCall (Environment env,Globals globals) {
				return (Flowable)env.lookupVariable (TyperSymbols.SegmentSymbol)
						  .apply((Compound)Compound.nil, null, globals);
		  }
		  /// <summary>
		  /// Resumes deferred work by label: 0 for the frame stream of an id-1 call, and 1 and 2
		  /// for the tails of the id-2 and id-3 result streams.
		  /// </summary>
		  public override Flowable call (int label,object[] state,Sexp arg) {
				Flowable result=null;
				switch (label) {
				case 0 :
					 // Adjoins the frame at the head of arg to the closure's captured env. The
					 // combined environment passes through the static
					 // InternalFunction.addjoinresult, which every user of that class shares,
					 // before use.
					 InternalFunction.addjoinresult=env.adjoin((Frame)arg.getHead());
					 result=ApplyAppendedList ( InternalFunction.addjoinresult, (Globals)state[0]);
					 break;
				case 1 :
					 Flowable aresult=null;
					 Flowable eaction=null;
					 try {
						  // Forcing the tail may run more of the loop and throw, so it sits in the
						  // same End handler as the first pass.
						  aresult=((Flowable)state[0]).tail();
					 }
					 catch (UserThrownKablokException c) {
						  eaction=HandleThrowToTag ( c, (Environment)state[1], (Globals)state[2]);
					 }
					 if (eaction==null)
						  eaction=InterleaveHead ( aresult, (Environment)state[1], (Globals)state[2]);
					 result=eaction;
					 break;
				case 2 :
					 Flowable aresult1=null;
					 Flowable eaction1=null;
					 try {
						  aresult1=((Flowable)state[0]).tail();
					 }
					 catch (UserThrownKablokException c) {
						  eaction1=HandleUserThrow ( c, (Environment)state[1], (Globals)state[2]);
					 }
					 if (eaction1==null)
						  eaction1=InterleaveTail ( aresult1, (Environment)state[1], (Globals)state[2]);
					 result=eaction1;
					 break;
				default :
					 break;
				}
				return result;
		  }
		  private int closureid=0;
		  /// <summary>
		  /// cid selects which relation apply runs. The environment goes to the base class as env,
		  /// while globals is not stored.
		  /// </summary>
		  public RelationClosure (int cid,Environment env,Globals globals):base (env) {
				closureid=cid;
		  }
		  /// <summary>
		  /// Matches args for the relation chosen by closureid and runs its body in env extended
		  /// with the matched frame. preresult holds the empty stream when the arguments do not
		  /// fit.
		  /// </summary>
		  public override Flowable apply (Compound args,Flowable exp,Globals globals) {
				Flowable result=null;
				Flowable preresult=null;
				switch (closureid) {
				case 3 :
					 preresult=BuildPairFrame ( args, env, globals);
					 if (preresult!=(object)KStream.theEmptyStream)
						  result=RunWithDefinitions ( env.adjoin((Frame)preresult.getHead()), globals);
					 break;
				case 2 :
					 preresult=BuildTripleFrame ( args, env, globals);
					 if (preresult!=(object)KStream.theEmptyStream)
						  result=DefineAndEvaluate ( env.adjoin((Frame)preresult.getHead()), globals);
					 break;
				case 1 :
					 preresult=BuildHeadFrame ( args, env, globals);
					 if (preresult!=(object)KStream.theEmptyStream) {
						  // Under CallXOperator, the frames are consumed as a stream through call
						  // label 0 instead of only taking the head frame.
						  if (exp!=(object)TyperSymbols.CallXOperator)
								result=ApplyAppendedList ( env.adjoin((Frame)preresult.getHead()), globals);
						  else {
								Flowable frames=preresult;
								RelationClosure closure=this;
								int label=0;
								object[] state=new object[1];
								state[0]=globals;
								result=frames.flatmap(((InternalFunction)new GenericInternalFunction (
																  closure,label,state)));
						  }
					 }
					 break;
				case 0 :
					 // Id 0 accepts only an empty argument list.
					 if (args==(object)Compound.nil) {
						  preresult=PairFrame.nil;
						  result=ApplyEmptyCall ( env.adjoin((Frame)preresult.getHead()), globals);
					 }
					 else 
						  preresult=KStream.theEmptyStream;
					 break;
				default :
					 break;
				}
				// On no match, a CallXOperator call yields no solutions, a symbol exp is returned
				// itself, and anything else raises OutOfTheLanguageException. An unknown closureid
				// leaves preresult null, skips this check and returns null.
				if (preresult==(object)KStream.theEmptyStream)
					 if (exp==(object)TyperSymbols.CallXOperator)
						  result=KStream.theEmptyStream;
					 else if (exp is SymbolAtom)
						  result=exp;
					 else 
						  throw new OutOfTheLanguageException (exp);
				return result;
		  }
	 }
}
