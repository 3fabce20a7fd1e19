/*
 * Compiles translator rules into one closure class: each RuleClosure instance runs one of six
 * bodies, chosen by the id it was built with. Each body binds the call's arguments into a frame
 * and evaluates against the captured environment extended by that frame. DefineRuleSet defines the
 * InitStValues closures (ids 1–3) and Count in the environment it captures. It then maps closure 4
 * over Types, and that closure reads and advances Count on each call. The InitStValues bodies
 * switch St's processing class and function and restore them from the Tmp variables. ifmethod and
 * call hold numbered branch bodies and a resumption point, reached through ifinternalfunction and
 * GenericPromise objects.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.Evaluation {
			/// <summary>
			/// A closure atom whose body is chosen by closureid, so one class can stand for several
			/// distinct rule closures that share the environment they were created in.
			/// </summary>
			[Serializable]  public class RuleClosure : ClosureAtom{	
				/// <summary>
				/// Selects the body apply runs: 0 DefineRuleSet, 1 InitializeRules, 2
				/// ExecuteSubRule, 3 RunSetup, 4 ApplyRewrite, 5 EvaluateDefinition.
				/// </summary>
				private int closureid=0;
				/// <summary>
				/// The globals argument is accepted but not stored; only env (through base) and the
				/// id are kept.
				/// </summary>
				public RuleClosure(int cid,Environment env,Globals globals):base(env)=>closureid=cid;
				/// <summary>
				/// Each case first tries to bind args into a frame. Only when binding succeeds is
				/// the body run, in env extended by that frame, so each closure sees its parameters
				/// as variables on top of its defining environment.
				/// </summary>
				public override Flowable apply(Compound args,Flowable exp,Globals globals){
						Flowable wfe=null;
						Flowable bindings=null;
						switch(closureid){
							case 4 : 
								bindings=BindSingleArgument(args,env,globals);
								if(bindings!=KStream.theEmptyStream) wfe=ApplyRewrite(env.adjoin((Frame)bindings.getHead()),globals);
							break;

							case 3 : 
								// Closure 3 takes no arguments: only an empty argument list binds
								// (to an empty frame); anything else counts as a failed binding.
								if(args==Compound.nil){
									bindings=PairFrame.nil;
									wfe=RunSetup(env.adjoin((Frame)bindings.getHead()),globals);
								}
								else bindings=KStream.theEmptyStream;
							break;

							case 2 : 
								bindings=BindSingleExpression(args,env,globals);
								if(bindings!=KStream.theEmptyStream) wfe=ExecuteSubRule(env.adjoin((Frame)bindings.getHead()),globals);
							break;

							case 1 : 
								bindings=BindTwoExpressionArguments(args,env,globals);
								if(bindings!=KStream.theEmptyStream) wfe=InitializeRules(env.adjoin((Frame)bindings.getHead()),globals);
							break;

							case 5 : 
								bindings=BindPairArguments(args,env,globals);
								if(bindings!=KStream.theEmptyStream) wfe=EvaluateDefinition(env.adjoin((Frame)bindings.getHead()),globals);
							break;

							case 0 : 
								bindings=BindFourArguments(args,env,globals);
								if(bindings!=KStream.theEmptyStream) wfe=DefineRuleSet(env.adjoin((Frame)bindings.getHead()),globals);
							break;

						}
						// Argument shape did not fit. If exp is CallXOperatorSymbol the result is
						// the empty stream, so the call yields no solutions. Any other symbol is
						// returned unchanged, and any non-symbol raises OutOfTheLanguageException.
						if(bindings==KStream.theEmptyStream){
							if(exp==TranslatorSymbols.CallXOperatorSymbol) wfe=KStream.theEmptyStream;
							else if(exp is SymbolAtom) wfe=exp;
							else throw new OutOfTheLanguageException(exp);
						}
					return wfe;
				}
				/// <summary>
				/// Resumption point for lazily produced matches: label 0 restarts MatchSegment one
				/// element past the position stored in state, reusing the original segment start
				/// and the frame from before the SourceOne binding.
				/// </summary>
				public override Flowable call(int label,object[] state,Sexp arg){
						Flowable wfe=null;
						switch(label){
							case 0 : 
								wfe = MatchSegment(((Compound)state[0]).cdr,(Compound)state[1],(Frame)state[2],(Environment)state[3],(Globals)state[4]);
							break;

						}
					return wfe;
				}
				/// <summary>
				/// Branch bodies for the conditionals built with ifinternalfunction; each
				/// ifinternalfunction names two of these labels, and the flatmapped test value
				/// selects one of them.
				/// </summary>
				public override Flowable ifmethod(int label,Environment env,Globals globals){
						Flowable wfe=null;
						switch(label){
							case 89 : 
								// Subdirectory derived by calling GetSubdir with FileName and
								// IncludedFileName.
								wfe = env.lookupVariable(TranslatorSymbols.GetSubdirSymbol).apply(env.lookupVariable(TranslatorSymbols.FileNameSymbol).crossCons(env.lookupVariable(TranslatorSymbols.IncludedFileNameSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
							break;

							case 90 : 
								wfe = LiteralAtoms.DefaultText;
							break;

							case 87 : 
								// Picks element Count-1 of Params: nthrest with Count-1 drops that
								// many elements and first takes the next. With Count 1 this is the
								// first element of Params.
								wfe = env.lookupVariable(TranslatorSymbols.SegmentFirstSymbol).apply(env.lookupVariable(TranslatorSymbols.SegmentNthRestSymbol).apply(env.lookupVariable(TranslatorSymbols.MinusSymbol).apply(env.lookupVariable(TranslatorSymbols.CountSymbol).crossCons(((Sexp)LiteralAtoms.OneValue).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(TranslatorSymbols.ParamsSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
							break;

							case 88 : 
								wfe = ExecuteTransform(env,globals);
							break;

							case 85 : 
								// Looks up Type in DefaultValueTypes. The null test of that lookup
								// selects between labels 76 and 75, and that result then selects
								// between labels 78 (the looked-up value) and 77.
								wfe = env.lookupVariable(TranslatorSymbols.NullPredicateSymbol).apply(env.lookupVariable(TranslatorSymbols.GetHashSymbol).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(env.lookupVariable(TranslatorSymbols.DefaultValueTypesSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(76,75,this,env,globals)).flatmap(new ifinternalfunction(78,77,this,env,globals));
							break;

							case 86 : 
								wfe = env.lookupVariable(TranslatorSymbols.InitSymbol);
							break;

							case 83 : 
								wfe = Globals.FALSE;
							break;

							case 84 : 
								wfe = env.lookupVariable(TranslatorSymbols.SegmentPredicateSymbol).apply(env.lookupVariable(TranslatorSymbols.InitSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(80,79,this,env,globals));
							break;

							case 81 : 
								wfe = Globals.TRUE;
							break;

							case 82 : 
								wfe = Globals.FALSE;
							break;

							case 79 : 
								wfe = Globals.TRUE;
							break;

							case 80 : 
								wfe = Globals.FALSE;
							break;

							case 77 : 
								wfe = ((Sexp)Globals.TRUE).flatmap(new ifinternalfunction(74,73,this,env,globals));
							break;

							case 78 : 
								wfe = env.lookupVariable(TranslatorSymbols.GetHashSymbol).apply(env.lookupVariable(TranslatorSymbols.TypeSymbol).crossCons(env.lookupVariable(TranslatorSymbols.DefaultValueTypesSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
							break;

							case 75 : 
								wfe = Globals.TRUE;
							break;

							case 76 : 
								wfe = Globals.FALSE;
							break;

							case 73 : 
								wfe = Globals.FALSE;
							break;

							case 74 : 
								wfe = env.lookupVariable(TranslatorSymbols.DollarNullSymbol).apply((Compound)Compound.nil,(Flowable)null,globals);
							break;

							case 71 : 
								wfe = Globals.TRUE;
							break;

							case 72 : 
								// Replaces Type with the result of calling $array with no
								// arguments.
								wfe = env.setVariable(TranslatorSymbols.TypeSymbol,env.lookupVariable(TranslatorSymbols.DollarArraySymbol).apply((Compound)Compound.nil,(Flowable)null,globals));
							break;

							case 69 : 
								wfe = Globals.TRUE;
							break;

							case 70 : 
								// Reads the name of ClassType through the_sexecuting and stores it
								// back into ClassName.
								wfe = env.setVariable(TranslatorSymbols.ClassNameSymbol,MUtils.the_sexecuting(TranslatorSymbols.NameSymbol,env.lookupVariable(TranslatorSymbols.ClassTypeSymbol)));
							break;

							case 67 : 
								wfe = env.lookupVariable(TranslatorSymbols.DollarIdSymbol).apply(env.lookupVariable(TranslatorSymbols.ClassNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
							break;

							case 68 : 
								wfe = env.lookupVariable(TranslatorSymbols.ThisSymbol).apply((Compound)Compound.nil,(Flowable)null,globals);
							break;

						}
					return wfe;
				}
				 
				/// <summary>
				/// Binds exactly two arguments as FileName then IncludedFileName; any other length
				/// fails with the empty stream.
				/// </summary>
				public Flowable BindPairArguments(Compound exp,Environment env,Globals globals)
				{
					Frame cframe=PairFrame.nil;
					if(exp.Length()==2)
					{
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.FileNameSymbol,exp.car));
						exp=exp.cdr;
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.IncludedFileNameSymbol,exp.car));
						exp=exp.cdr;
						return cframe;
					}
					return KStream.theEmptyStream;
				}
				 
				/// <summary>
				/// Body of closure 5. Its three steps run in order because each one reads the
				/// IncludedFileName left by the step before.
				/// </summary>
				public Flowable EvaluateDefinition(Environment env,Globals globals)
				{
					// Normalises IncludedFileName with FixSlash first, so the backslash match in
					// IsStringMatch runs on the normalised name.
					env.setVariable(TranslatorSymbols.IncludedFileNameSymbol,env.lookupVariable(TranslatorSymbols.FixSlashSymbol).apply(env.lookupVariable(TranslatorSymbols.IncludedFileNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals)).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.SubdirSymbol,IsStringMatch(env,globals).flatmap(new ifinternalfunction(90,89,this,env,globals)))).forceAllSolutions();
					// The final name is Subdir followed by IncludedFileName with Deldots applied;
					// the result of this set is what closure 5 returns.
					return env.setVariable(TranslatorSymbols.IncludedFileNameSymbol,env.lookupVariable(TranslatorSymbols.StringAppendSymbol).apply(env.lookupVariable(TranslatorSymbols.SubdirSymbol).crossCons(env.lookupVariable(TranslatorSymbols.DeldotsSymbol).apply(env.lookupVariable(TranslatorSymbols.IncludedFileNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals));
				}
				 
				/// <summary>
				/// Reduces the match of IncludedFileName to a truth value: TRUE if
				/// MatchStringExpression yields any frame, otherwise FALSE. The bindings themselves
				/// are discarded.
				/// </summary>
				public Flowable IsStringMatch(Environment env,Globals globals)
				{
					Sexp exp=env.lookupVariable(TranslatorSymbols.IncludedFileNameSymbol).getHead();
					Flowable wfe=null;
					Frame cframe=PairFrame.nil;
					if((wfe=MatchStringExpression(exp,cframe,env,globals))!=KStream.theEmptyStream)
						return Globals.TRUE;
					else{
						wfe=PairFrame.nil;
						return Globals.FALSE;
					}
				}
				 
				/// <summary>
				/// Only a StringAtom can match; it is turned into a list of characters and scanned.
				/// Any other value yields the empty stream.
				/// </summary>
				public Flowable MatchStringExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
				{
					if(exp is StringAtom)
						return MatchCharSequence(((StringAtom)exp).toCharList(),cframe,env,globals);
					return KStream.theEmptyStream;
				}
				 
				public Flowable MatchCharSequence(Compound exp,Frame cframe,Environment env,Globals globals)=>MatchSegment(exp,exp,cframe,env,globals);
				 
				/// <summary>
				/// Scans every start position of exp for a non-dot character followed by a
				/// backslash. SourceOne is bound to the segment from iseg up to the current
				/// position, and eseg's end moves forward with the loop.
				/// </summary>
				public Flowable MatchSegment(Compound exp, Compound iseg,Frame cframe,Environment env,Globals globals)
				{
					Frame iframe=cframe;
					Flowable wfe=null;
					// eseg is mutated by setEnd on each loop step, so the SourceOne binding added
					// to cframe always reflects the current scan position.
					SegmentAtom eseg=new SegmentAtom(iseg,exp);
					cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceOneSymbol,eseg));
					for(;exp!=Compound.nil;exp=exp.cdr,eseg.setEnd(exp))
						if((wfe=MatchKeywordPrefix(exp,cframe,env,globals))!=KStream.theEmptyStream) {
							Flowable wfe0=wfe;
							RuleClosure cl = this;
							int label = 0;
							// On the first hit, the hit is returned interleaved with a promise
							// that resumes scanning at the next position (call label 0). Further
							// matches are therefore produced only on demand.
							object[] state = new object[]{exp,iseg,iframe,env,globals};
							return wfe0.interleave(new GenericPromise(cl,label,state));
						}
					// Reached only when the loop exhausts exp; with exp empty this returns the
					// empty stream, so a string with no match yields no frames.
					return MatchKeywordPrefix(exp,cframe,env,globals);
				}
				 
				/// <summary>
				/// Succeeds at a position whose character is not a dot and is followed by a
				/// backslash. For the characters of "ab\c", position 0 fails ('b' follows 'a'),
				/// while position 1 matches with SourceOne "a" and SourceTwo "c".
				/// </summary>
				public Flowable MatchKeywordPrefix(Compound exp,Frame cframe,Environment env,Globals globals)
				{
					if(exp!=Compound.nil)
					{
						// MatchLiteralSymbol succeeds on a dot, so success here means the position
						// is rejected.
						if(MatchLiteralSymbol(exp.car,cframe,env,globals)!=KStream.theEmptyStream)
						return KStream.theEmptyStream;
						exp=exp.cdr;
					}
					else return KStream.theEmptyStream;
					if((exp!=Compound.nil)&&exp.car.equalp(LiteralAtoms.BackslashChar))
					{
						exp=exp.cdr;
					}
					else return KStream.theEmptyStream;
					// Binds SourceTwo to everything after the backslash.
					return AddSegmentBinding(exp,exp,cframe,env,globals);
				}
				 
				public Flowable AddSegmentBinding(Compound exp, Compound iseg,Frame cframe,Environment env,Globals globals)=>cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceTwoSymbol,new SegmentAtom(exp,Compound.nil)));
				 
				/// <summary>
				/// Returns the frame when exp equals DotChar, otherwise the empty stream.
				/// </summary>
				public Flowable MatchLiteralSymbol(Sexp exp,Frame cframe,Environment env,Globals globals)
				{
					if(!exp.equalp(LiteralAtoms.DotChar))
					return KStream.theEmptyStream;
					else return cframe;

				}
				 
				/// <summary>
				/// Binds exactly four arguments in order: Params, Types, ParamNames, MethodName.
				/// Any other count fails.
				/// </summary>
				public Flowable BindFourArguments(Compound exp,Environment env,Globals globals)
				{
					Frame cframe=PairFrame.nil;
					if(exp.Length()==4)
					{
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.ParamsSymbol,exp.car));
						exp=exp.cdr;
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.TypesSymbol,exp.car));
						exp=exp.cdr;
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.ParamNamesSymbol,exp.car));
						exp=exp.cdr;
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.MethodNameSymbol,exp.car));
						exp=exp.cdr;
						return cframe;
					}
					return KStream.theEmptyStream;
				}
				 
				/// <summary>
				/// Body of closure 0. It defines the Tmp name slots as nil and defines InitStValues
				/// once each with closures 1, 2 and 3, which accept two, one and no arguments
				/// respectively. It also sets Count to one before any type is processed.
				/// </summary>
				public Flowable DefineRuleSet(Environment env,Globals globals)
				{
					((Sexp)env.defineVariable(TranslatorSymbols.TmpClassNameSymbol,Compound.nil)).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.TmpMethodNameSymbol,Compound.nil)).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.InitStValuesSymbol,new RuleClosure(1,env,globals))).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.InitStValuesSymbol,new RuleClosure(2,env,globals))).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.InitStValuesSymbol,new RuleClosure(3,env,globals))).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.CountSymbol,LiteralAtoms.OneValue)).forceAllSolutions();
					// Maps closure 4 over Types; closure 4 reads and increments the shared Count,
					// so each type is paired with the parameter at its position.
					return env.lookupVariable(TranslatorSymbols.MapSegmentSymbol).apply(new RuleClosure(4,env,globals).crossCons(env.lookupVariable(TranslatorSymbols.TypesSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals);
				}
				 
				/// <summary>
				/// Binds a one-element argument list to Type; empty or longer lists fail.
				/// </summary>
				public Flowable BindSingleArgument(Compound exp,Environment env,Globals globals)
				{
					Frame cframe=PairFrame.nil;
					if((exp!=Compound.nil)&&(exp.cdr==Compound.nil))
					{
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.TypeSymbol,exp.car));
						return cframe;
					}
					return KStream.theEmptyStream;
				}
				 
				/// <summary>
				/// Body of closure 4. If Type is an $array functor call it is first replaced. Res
				/// is then chosen by comparing Count with the length of Params: one branch calls
				/// ExecuteTransform, the other takes parameter Count-1.
				/// </summary>
				public Flowable ApplyRewrite(Environment env,Globals globals)
				{
					IsFunctorMatch(env,globals).flatmap(new ifinternalfunction(72,71,this,env,globals)).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.ResSymbol,env.lookupVariable(TranslatorSymbols.GreaterThanSymbol).apply(env.lookupVariable(TranslatorSymbols.CountSymbol).crossCons(env.lookupVariable(TranslatorSymbols.SegmentLengthSymbol).apply(env.lookupVariable(TranslatorSymbols.ParamsSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(88,87,this,env,globals)))).forceAllSolutions();
					// Count advances after Res is computed, so the next mapped type uses the next
					// index.
					env.setVariable(TranslatorSymbols.CountSymbol,env.lookupVariable(TranslatorSymbols.PlusSymbol).apply(env.lookupVariable(TranslatorSymbols.CountSymbol).crossCons(((Sexp)LiteralAtoms.OneValue).crossCons((Flowable)Compound.nil)),(Flowable)null,globals)).forceAllSolutions();
					return env.lookupVariable(TranslatorSymbols.ResSymbol);
				}
				 
				/// <summary>
				/// Calls InitStValues with MethodName to switch St's processing context and reads
				/// the initial value of parameter name Count-1 into Init. It then calls
				/// InitStValues with no arguments to restore the context before testing Init.
				/// </summary>
				public Flowable ExecuteTransform(Environment env,Globals globals)
				{
					// crossAppend splices MethodName into the argument list rather than adding it
					// as one element, so the element count of MethodName decides which
					// InitStValues arity matches.
					env.lookupVariable(TranslatorSymbols.InitStValuesSymbol).apply(env.lookupVariable(TranslatorSymbols.MethodNameSymbol).crossAppend((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
					((Sexp)env.defineVariable(TranslatorSymbols.InitSymbol,env.lookupVariable(TranslatorSymbols.StGetVarInitValueSymbol).apply(env.lookupVariable(TranslatorSymbols.SegmentFirstSymbol).apply(env.lookupVariable(TranslatorSymbols.SegmentNthRestSymbol).apply(env.lookupVariable(TranslatorSymbols.MinusSymbol).apply(env.lookupVariable(TranslatorSymbols.CountSymbol).crossCons(((Sexp)LiteralAtoms.OneValue).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons(env.lookupVariable(TranslatorSymbols.ParamNamesSymbol).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
					// With no arguments this reaches closure 3, which restores the processing
					// class and function saved in the Tmp variables.
					env.lookupVariable(TranslatorSymbols.InitStValuesSymbol).apply((Compound)Compound.nil,(Flowable)null,globals).forceAllSolutions();
					// Three chained conditionals: a null test on Init (labels 82/81), then labels
					// 84/83, then labels 86/85. Label 84 tests Init with SegmentPredicate, label
					// 85 falls back to the default value for Type, and label 86 yields Init.
					return env.lookupVariable(TranslatorSymbols.NullPredicateSymbol).apply(env.lookupVariable(TranslatorSymbols.InitSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).flatmap(new ifinternalfunction(82,81,this,env,globals)).flatmap(new ifinternalfunction(84,83,this,env,globals)).flatmap(new ifinternalfunction(86,85,this,env,globals));
				}
				 
				/// <summary>
				/// TRUE if Type is a call to $array, FALSE otherwise; the argument bindings are
				/// dropped.
				/// </summary>
				public Flowable IsFunctorMatch(Environment env,Globals globals)
				{
					Sexp exp=env.lookupVariable(TranslatorSymbols.TypeSymbol).getHead();
					Flowable wfe=null;
					Frame cframe=PairFrame.nil;
					if((wfe=MatchFunctorExpression(exp,cframe,env,globals))!=KStream.theEmptyStream)
						return Globals.TRUE;
					else{
						wfe=PairFrame.nil;
						return Globals.FALSE;
					}
				}
				 
				/// <summary>
				/// wfeFunctorCheckExpression returns non-null when exp has the $array head; its
				/// arguments are then bound as a segment.
				/// </summary>
				public Flowable MatchFunctorExpression(Sexp exp,Frame cframe,Environment env,Globals globals)
				{
					if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.DollarArraySymbol))!=null)
						return MatchFunctorArguments(((Compound)exp).cdr,cframe,env,globals);
					return KStream.theEmptyStream;
				}
				 
				public Flowable MatchFunctorArguments(Compound exp,Frame cframe,Environment env,Globals globals)=>AddArgumentSegment(exp,exp,cframe,env,globals);
				 
				/// <summary>
				/// Binds Source to the whole argument list, from exp to the end.
				/// </summary>
				public Flowable AddArgumentSegment(Compound exp, Compound iseg,Frame cframe,Environment env,Globals globals)=>cframe=cframe.addBinding(new Binding(TranslatorSymbols.SourceSymbol,new SegmentAtom(exp,Compound.nil)));
				 
				/// <summary>
				/// Body of closure 3: sets St's processing class and function back to TmpClassName
				/// and TmpMethodName, in that order.
				/// </summary>
				public Flowable RunSetup(Environment env,Globals globals)
				{
					MUtils.the_sexecuting(TranslatorSymbols.SetProcessingClassSymbol,env.lookupVariable(TranslatorSymbols.StSymbol)).apply(env.lookupVariable(TranslatorSymbols.TmpClassNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
					return MUtils.the_sexecuting(TranslatorSymbols.SetProcessingFunctionSymbol,env.lookupVariable(TranslatorSymbols.StSymbol)).apply(env.lookupVariable(TranslatorSymbols.TmpMethodNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
				}
				 
				/// <summary>
				/// Binds a one-element argument list to MethodName.
				/// </summary>
				public Flowable BindSingleExpression(Compound exp,Environment env,Globals globals)
				{
					Frame cframe=PairFrame.nil;
					if((exp!=Compound.nil)&&(exp.cdr==Compound.nil))
					{
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.MethodNameSymbol,exp.car));
						return cframe;
					}
					return KStream.theEmptyStream;
				}
				 
				/// <summary>
				/// Body of closure 2: saves St's current processing function into TmpMethodName and
				/// then sets it to MethodName, so closure 3 can restore it later.
				/// </summary>
				public Flowable ExecuteSubRule(Environment env,Globals globals)
				{
					env.setVariable(TranslatorSymbols.TmpMethodNameSymbol,MUtils.the_sexecuting(TranslatorSymbols.ProcessingFunctionSymbol,env.lookupVariable(TranslatorSymbols.StSymbol))).forceAllSolutions();
					return MUtils.the_sexecuting(TranslatorSymbols.SetProcessingFunctionSymbol,env.lookupVariable(TranslatorSymbols.StSymbol)).apply(env.lookupVariable(TranslatorSymbols.MethodNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
				}
				 
				/// <summary>
				/// Binds exactly two arguments as ClassName then MethodName.
				/// </summary>
				public Flowable BindTwoExpressionArguments(Compound exp,Environment env,Globals globals)
				{
					Frame cframe=PairFrame.nil;
					if(exp.Length()==2)
					{
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.ClassNameSymbol,exp.car));
						exp=exp.cdr;
						cframe=cframe.addBinding(new Binding(TranslatorSymbols.MethodNameSymbol,exp.car));
						exp=exp.cdr;
						return cframe;
					}
					return KStream.theEmptyStream;
				}
				 
				/// <summary>
				/// Body of closure 1. The steps below read ClassType, save and switch the
				/// processing class, then delegate the method switch to InitStValues with one
				/// argument (closure 2).
				/// </summary>
				public Flowable InitializeRules(Environment env,Globals globals)
				{
					((Sexp)env.defineVariable(TranslatorSymbols.ClassTypeSymbol,env.lookupVariable(TranslatorSymbols.GetTypeSymbol).apply(env.lookupVariable(TranslatorSymbols.EqualPredicateSymbol).apply(env.lookupVariable(TranslatorSymbols.ClassNameSymbol).crossCons(((Sexp)LiteralAtoms.DollarThisText).crossCons((Flowable)Compound.nil)),(Flowable)null,globals).flatmap(new ifinternalfunction(68,67,this,env,globals)).crossCons((Flowable)Compound.nil),(Flowable)null,globals))).forceAllSolutions();
					// When ClassType is a one-argument $id form, label 70 overwrites ClassName
					// with the name read from ClassType.
					IsConditionMet(env,globals).flatmap(new ifinternalfunction(70,69,this,env,globals)).forceAllSolutions();
					// The previous processing class is saved before it is replaced, so closure 3
					// can restore it.
					env.setVariable(TranslatorSymbols.TmpClassNameSymbol,MUtils.the_sexecuting(TranslatorSymbols.ProcessingClassSymbol,env.lookupVariable(TranslatorSymbols.StSymbol))).forceAllSolutions();
					MUtils.the_sexecuting(TranslatorSymbols.SetProcessingClassSymbol,env.lookupVariable(TranslatorSymbols.StSymbol)).apply(env.lookupVariable(TranslatorSymbols.ClassNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals).forceAllSolutions();
					// One argument selects closure 2 among the InitStValues definitions, which
					// switches the processing function.
					return env.lookupVariable(TranslatorSymbols.InitStValuesSymbol).apply(env.lookupVariable(TranslatorSymbols.MethodNameSymbol).crossCons((Flowable)Compound.nil),(Flowable)null,globals);
				}
				 
				/// <summary>
				/// TRUE if ClassType is a $id form with exactly one argument, otherwise FALSE.
				/// </summary>
				public Flowable IsConditionMet(Environment env,Globals globals)
				{
					Sexp exp=env.lookupVariable(TranslatorSymbols.ClassTypeSymbol).getHead();
					Flowable wfe=null;
					Frame cframe=PairFrame.nil;
					if((wfe=CheckConditionForm(exp,cframe,env,globals))!=KStream.theEmptyStream)
						return Globals.TRUE;
					else{
						wfe=PairFrame.nil;
						return Globals.FALSE;
					}
				}
				 
				public Flowable CheckConditionForm(Sexp exp,Frame cframe,Environment env,Globals globals)
				{
					if((exp=WfeHelper.wfeFunctorCheckExpression(exp,TranslatorSymbols.DollarIdSymbol))!=null)
						return ValidateSingleArgument(((Compound)exp).cdr,cframe,env,globals);
					return KStream.theEmptyStream;
				}
				 
				/// <summary>
				/// Accepts exactly one argument; no arguments or more than one yields the empty
				/// stream.
				/// </summary>
				public Flowable ValidateSingleArgument(Compound exp,Frame cframe,Environment env,Globals globals)
				{
					if((exp!=Compound.nil)&&(exp.cdr==Compound.nil))
						return cframe;
					return KStream.theEmptyStream;
				}
				 
			}
}
