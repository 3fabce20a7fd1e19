/*
 * Implements four argument-rewriting rules as one closure, with closureid choosing which rule
 * apply runs (called rule 0 to rule 3 below). Each rule pairs a matcher with a builder. The
 * matcher walks the argument list and returns either a Frame of bindings or
 * KStream.theEmptyStream. The builder looks the bound symbols up in this.env adjoined with that
 * frame and applies functions found in the same environment. Matching steps are chained through
 * flatmap with GenericInternalFunction continuations, which re-enter the class through call by
 * label, and the conditional inside rule 0 re-enters through ifmethod. When no rule matches, apply
 * returns the empty stream or the symbol exp, or throws, depending on exp.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq {
	
		/// <summary>
		/// Closure whose behaviour is fixed by closureid at construction. As a System.Serializable
		/// class, its fields, closureid among them, take part in serialization.
		/// </summary>
		[System.Serializable]
		public class FunctionRule: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
			
					/// <summary>
					/// Branch bodies for the conditional built in BuildFunctionResult.
					/// ifinternalfunction is given labels 1296 and 1295 and calls back here with
					/// one of them, in the environment that already holds rule 0's bindings. Any
					/// other label leaves result null.
					/// </summary>
					public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
						Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
						switch(label) {
							
									// Applies the function bound to Symbols.m12604 to an empty
									// argument list.
									case 1295:
										result= env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12604).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals); 
										break;
			// Applies the same function to a one-element list holding the value of Symbols.m13820,
			// which is the zero-argument m12570 term bound by BindSecondArgument.
			case 1296:
										result= env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12604).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13820).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals); 
										break;
						} return result;
			}
					/// <summary>
					/// Rule 3 matcher. It succeeds only when args has exactly one element and that
					/// element is an empty SegmentAtom, and then returns the empty frame
					/// PairFrame.nil, since nothing needs binding. Zero arguments, two or more
					/// arguments, or a single non-segment element give KStream.theEmptyStream. For
					/// example, a list holding one empty segment matches, while an empty list
					/// already fails the isNil test.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					if(exp.isNil() == false && exp.cdr.isNil())
						 {if(exp.car is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom && ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) exp.car).isEmpty()) return cframe; else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream; }
					else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Rule 3 result: calls the function bound to Symbols.m12604 with no arguments.
					/// The frame adjoined by apply adds no names, so only names already in the
					/// closure environment are used.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildEmptyResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					{ return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12604).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals); }
		
					/// <summary>
					/// Rule 2 matcher. It binds the whole argument list, of any length including
					/// zero, as one segment, and has no failing path.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSegmentArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					return BindArgumentSegment(exp, exp, cframe, env, globals);}
		
					/// <summary>
					/// Binds Symbols.m13882 to a SegmentAtom spanning exp up to nil, so all
					/// remaining elements belong to it. iseg is not read. The frame returned by
					/// addBinding is the one handed back.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindArgumentSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
					cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13882, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
					return cframe;}
		
					/// <summary>
					/// Rule 2 result. The elements of the m13882 segment are appended as arguments
					/// to the function bound to Symbols.m13810, and that call's result is appended
					/// as the argument list of the function bound to Symbols.z113695. With
					/// arguments a and b, this computes z113695 applied to the outcome of m13810(a,
					/// b).
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSegmentResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113695).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13810).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13882).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals); }
		
					/// <summary>
					/// Rule 1 matcher, built from three steps chained by flatmap. First,
					/// MatchFirstFunctor requires the first argument to be an m12590 term with one
					/// argument. Second, continuation label 4 runs MatchRestAfterFirst, which
					/// requires the second argument to be another such term. Third, label 3 runs
					/// MatchRestSegment, which binds whatever follows as a segment. Fewer than two
					/// arguments give the empty stream. For example, args (m12590 x) (m12590 y) z
					/// bind z113729 to x, m13730 to y and z112819 to the segment holding z.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchPairArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					if(exp.isNil() == false) {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream_result = MatchFirstFunctor(exp.car, cframe, env, globals);
							// The rest of the list, env and globals travel in the state array, and
							// call label 4 receives each frame from the first step as arg.
							return stream_result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 4,new object[]{exp.cdr, env, globals}));
						}  else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Second step of rule 1, run once per frame from the first step. An exhausted
					/// list here means only one argument was given, so the match fails.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestAfterFirst(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {
					if(exp.isNil() == false) {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream_result = MatchSecondFunctor(exp.car, cframe, env, globals);
							// Label 3 continues with MatchRestSegment on the elements after the
							// second argument, on the frame produced by MatchSecondFunctor.
							return stream_result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 3,new object[]{exp.cdr, env, globals}));
						}  else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Final step of rule 1. It binds whatever follows the two m12590 terms,
					/// possibly nothing, so it has no failing path.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { return BindRestSegment(exp, exp, cframe, env, globals);}
		
					/// <summary>
					/// Binds Symbols.z112819 to a segment of the remaining elements, on top of the
					/// frame already carrying z113729 and m13730. iseg is not read.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindRestSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
					cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112819, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
					return cframe;}
		
					/// <summary>
					/// Checks through WfeHelper.wfeFunctorCheckExpression that exp is a term headed
					/// by Symbols.m12590, where a null result means no match. On success, the
					/// term's argument list (its cdr) goes to BindSecondValue, which requires
					/// exactly one value.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { 
					if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12590))!= null) 
						{ return BindSecondValue(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); }
					else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Binds Symbols.m13730 to the single argument of the second m12590 term. Zero
					/// arguments, or two or more, fail with the empty stream.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {
					if(exp.isNil() == false && exp.cdr.isNil())
						 {cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13730, exp.car));
					return cframe;}
					else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Same functor test as MatchSecondFunctor, applied to the first argument and
					/// feeding BindFirstValue.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFirstFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { 
					if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12590))!= null) 
						{ return BindFirstValue(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); }
					else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Binds Symbols.z113729 to the single argument of the first m12590 term, under
					/// the same exactly-one-argument rule.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFirstValue(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {
					if(exp.isNil() == false && exp.cdr.isNil())
						 {cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113729, exp.car));
					return cframe;}
					else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Rule 1 result. The values z113729 and m13730 are passed to the function
					/// bound to Symbols.m13870. Its result is passed to the m12590 function, and
					/// that single value is placed first in the argument list of the m13810
					/// function, followed by the elements of the z112819 segment. Tracing the
					/// example above gives m13810 applied to m12590(m13870(x, y)), followed by z.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildPairResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13810).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12590).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13870).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113729).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13730).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z112819).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals); }
		
					/// <summary>
					/// Rule 0 matcher; it needs at least three arguments. The first must pass
					/// AMHelper.isType for Symbols.m13768 and fail it for Symbols.m13684, and is
					/// bound to z113821. The second must be an m12570 term with no arguments and is
					/// bound whole to m13820, through MatchSecondArgument and label 0. The third
					/// must be of type z113781 and is bound to m13722, and the rest becomes segment
					/// z113749, through label 1 into MatchTypedRest.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchFunctionArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {  Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					if(exp.isNil() == false)
						{
							// The type tests run before any binding, so a rejected first argument
							// returns the empty stream without building a frame.
							if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13768, exp.car, env, globals) == false) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
							// CheckExcludedType returns the frame when the element has type
							// m13684. Any result other than the empty stream therefore means the
							// excluded type matched, and the rule fails.
							if(CheckExcludedType(exp.car, cframe, env, globals) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
							// The first argument is bound directly, not as a segment, and exp then
							// moves past it.
							cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113821, exp.car));
							exp = exp.cdr;
						}  else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					// A list with only one argument fails here.
					if(exp.isNil() == false) {
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream_result = MatchSecondArgument(exp.car, cframe, env, globals);
							// Label 1 resumes with MatchTypedRest on the elements after the second
							// argument, once per frame produced for it.
							return stream_result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1,new object[]{exp.cdr, env, globals}));
						}  else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Third step of rule 0. It requires one more element, of type z113781, so two
					/// arguments alone do not match.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchTypedRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {
					if(exp.isNil() == false)
						{
							if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113781, exp.car, env, globals) == false) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
							cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13722, exp.car));
							exp = exp.cdr;
						}  else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					// Everything after the third argument, possibly nothing, becomes the body
					// segment.
					return BindBodySegment(exp, exp, cframe, env, globals);}
		
					/// <summary>
					/// Binds Symbols.z113749 to a segment of the remaining elements. iseg is not
					/// read.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBodySegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
					cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113749, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
					return cframe;}
		
					/// <summary>
					/// Matches the second argument in two stages. MatchEmptyFunctor checks its
					/// shape, then label 0 binds the element through BindSecondArgument for each
					/// frame that passed.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSecondArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe_val = null;
					cframe_val = MatchEmptyFunctor(exp, cframe, env, globals);
					
							Zenletia.Kablok.Runtime.evaluator.streams.Flowable stream_result = cframe_val;
							// exp is not reassigned in this method, so the state holds the element
							// as given, and m13820 receives the whole term rather than its empty
							// argument list.
							return stream_result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 0,new object[]{exp, env, globals}));
					}
		
					/// <summary>
					/// Binds Symbols.m13820 to the whole m12570 term, on the frame that arrives as
					/// the continuation's arg.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSecondArgument(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
					cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13820, exp));
					return cframe;
				}
		
					/// <summary>
					/// Requires exp to be headed by Symbols.m12570 and hands the term's argument
					/// list to MatchNoArguments.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchEmptyFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { 
					if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12570))!= null) 
						{ return MatchNoArguments(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); }
					else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Passes the frame through unchanged only when the argument list is empty, so
					/// an m12570 term with any argument fails.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchNoArguments(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {
					if(exp.isNil() == true) return cframe;
					else  return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					/// <summary>
					/// Inverted test: returns the frame when exp has type Symbols.m13684 and the
					/// empty stream otherwise. MatchFunctionArguments treats a frame result as a
					/// rejection.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckExcludedType(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 {
					if(Zenletia.Kablok.Runtime.matcher.AMHelper.isType(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13684, exp, env, globals) == false) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					else return cframe;
				}
		
					/// <summary>
					/// Rule 0 result, built in two phases. The first statement runs for its effect
					/// only: forceAllSolutions makes it run in full, and its value is discarded.
					/// The return statement then gives m12604 applied to the m13722 value, followed
					/// by the result of the m13810 function on the z113749 elements.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildFunctionResult(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) { 
				// Builds an m12604 call from the z113821 value, followed by the conditional's
				// outcome. That outcome comes from IsConditionMatch, flatmapped through
				// ifinternalfunction with ifmethod labels 1296 and 1295. The call is wrapped by
				// the z113723 function and passed to what the_sexecuting returns for
				// Symbols.z113721 and the m13722 value.
				Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113721, env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13722)).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113723).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12604).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113821).crossAppend(IsConditionMatch(env, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1296,1295,this, env, globals)).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals).forceAllSolutions();				return env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12604).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13722).crossCons(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13810).apply(env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113749).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null, globals).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) null,  globals); }
		
					/// <summary>
					/// Tests whether the head of the z113821 value is a term headed by
					/// Symbols.m12724, and returns Globals.TRUE or Globals.FALSE. The frame built
					/// by the match, which binds m13552, is discarded, so only success or failure
					/// matters.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable IsConditionMatch(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
				// The match starts from a fresh PairFrame.nil, independent of the rule 0 frame
				// already adjoined to env.
				Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.z113821).getHead(); Zenletia.Kablok.Runtime.evaluator.streams.Flowable cframe_val = null; Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe= Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil; 
				if((cframe_val = MatchConditionFunctor(exp, cframe, env, globals)) != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE; 
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
				}
		
					/// <summary>
					/// Any number of arguments is accepted after the m12724 head, since
					/// MatchConditionSegment has no failing path.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConditionFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { 
					if((exp =Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12724))!= null) 
						{ return MatchConditionSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) exp).cdr, cframe, env, globals); }
					else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
		
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConditionSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
					
					 { return BindConditionSegment(exp, exp, cframe, env, globals);}
		
					/// <summary>
					/// Binds Symbols.m13552 to the argument list of the m12724 term as a segment.
					/// iseg is not read.
					/// </summary>
					public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindConditionSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
					cframe =cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m13552, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
					return cframe;
				}
		 	/// <summary>
		 	/// Continuation dispatcher for GenericInternalFunction. Each flatmap above creates a
		 	/// continuation with a label and a state array, and this method runs it for one element
		 	/// of the stream. Labels 0, 1, 3 and 4 continue matching: arg is cast to the frame so
		 	/// far, and state holds the remaining expression, env and globals. Labels 2, 5 and 6
		 	/// come from apply's m12790 mode: state holds only globals, and the frame is taken from
		 	/// arg.getHead().
		 	/// </summary>
		 	public  override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
				{ Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
				switch(label)	{
			case 0 : result = BindSecondArgument((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals) (state[2])); break;
							case 1 : result = MatchTypedRest((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals) (state[2])); break;
					// Adjoins the matched frame onto the closure environment, stores that
					// environment in the static InternalFunction.addjoinresult, and builds the
					// rule 0 result in it. Labels 5 and 6 do the same for rules 1 and 2.
					case 2 : Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); result = BuildFunctionResult( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) (state[0])); break;
					case 3 : result = MatchRestSegment((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals) (state[2])); break;
						// Label 4 is the second step of rule 1, and label 3 above binds that
						// rule's trailing segment.
						case 4 : result = MatchRestAfterFirst((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) state[0], (Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg, (Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[1]), (Zenletia.Kablok.Runtime.evaluator.Globals) (state[2])); break;
			case 5 : Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); result = BuildPairResult( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) (state[0])); break;
			case 6 : Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame) arg.getHead()); result = BuildSegmentResult( Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, (Zenletia.Kablok.Runtime.evaluator.Globals) (state[0])); break;
			} return result;
			}
			/// <summary>
			/// Selects the rule apply runs, from 0 to 3. It is set only by the constructor.
			/// </summary>
			private int closureid=0;
			/// <summary>
			/// globals is accepted but not stored. env goes to the ClosureAtom base, and apply
			/// reads this.env.
			/// </summary>
			public FunctionRule(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { this.closureid = cid; }

			/// <summary>
			/// Runs the matcher chosen by closureid on args. On success, the head frame of the
			/// match stream is adjoined to this.env and the matching builder runs in it. When exp
			/// is Symbols.m12790, rules 0 to 2 instead flatmap over every frame with labels 2, 5
			/// and 6, so each alternative binding yields a result; otherwise only the first frame
			/// is used.
			/// </summary>
			public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) { Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null; Zenletia.Kablok.Runtime.evaluator.streams.Flowable cs = null; 
				// A closureid outside 0 to 3 matches no case. cs then stays null, which is not the
				// empty stream, so null is returned.
				switch(closureid){
							
					// Rule 3 calls BuildEmptyResult directly on success, even when exp is m12790,
					// since its matcher yields a single frame.
					case 3: cs=MatchEmptyArguments(args, this.env, globals);
			if(cs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result= BuildEmptyResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cs.getHead())) , globals);
							break;
						// MatchSegmentArguments returns the frame from addBinding for any args, so
						// rule 2 has no path into the failure handling below.
						case 2: cs=MatchSegmentArguments(args, this.env, globals);
			if(cs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			 { if(exp != Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12790) result= BuildSegmentResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cs.getHead())) ,globals); 
				else result=cs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 6,new object[]{globals}));
				 }
							break;
						case 1: cs=MatchPairArguments(args, this.env, globals);
			if(cs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			 { if(exp != Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12790) result= BuildPairResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cs.getHead())) ,globals); 
				else result=cs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 5,new object[]{globals}));
				 }
							break;
						case 0: cs=MatchFunctionArguments(args, this.env, globals);
			if(cs != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			 { if(exp != Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12790) result= BuildFunctionResult(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) cs.getHead())) ,globals); 
				else result=cs.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 2,new object[]{globals}));
				 }
							break;
						}if(cs == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) {
					// In m12790 mode, a failed match is reported as the empty stream.
					if(exp == Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfout1_mtq.Symbols.m12790) return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					// Otherwise, a symbol exp is returned unchanged as the result.
					if(exp is  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) return exp;
					// Any other exp raises OutOfTheLanguageException carrying it. Callers outside
					// m12790 mode must therefore pass a symbol or expect the exception when no
					// rule matches.
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp); }return result;
			}
	
		}
	
}
