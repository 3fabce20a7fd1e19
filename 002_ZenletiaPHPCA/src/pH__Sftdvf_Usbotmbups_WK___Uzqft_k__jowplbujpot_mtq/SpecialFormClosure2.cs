/*
 * Implements five special-form closures over s-expression argument lists, chosen by the id given
 * to the constructor. apply tries to match the arguments, producing either a binding frame or the
 * shared empty stream. On a match it adjoins the frame's head to the closure environment and
 * builds the result from variables looked up there. When the closure is applied under
 * CallXOperator the build runs through flatmap and call, keyed by an integer label. A failed match
 * gives the empty stream under CallXOperator, returns a symbol expression unchanged, and otherwise
 * throws.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
/// <summary>
/// Serializable closure atom; the behaviour of each instance is fixed by closureid, and its
/// captured environment is the env field passed to the base constructor.
/// </summary>
[Serializable] 
public class SpecialFormClosure2
	:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
{
        /// <summary>
        /// Match for id 2: returns an empty PairFrame only when args is a one-element list. For
        /// example (a) matches, while () and (a b) give the empty stream; no variable is bound
        /// either way.
        /// </summary>
        public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckEmptyTail(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			// Both tests are reference comparisons against the shared Compound.nil sentinel, not
			// structural equality.
			if((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))){
				
				return emptyFrame;
				} else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			
			}
		/// <summary>
		/// Body for id 2, run in an environment already extended by the match frame; it registers
		/// closures, runs a side-effecting call, and returns the result of the PercentCall
		/// application.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable EvaluateSequence(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// Binds AddDollar in env to a segment closure (id 3) and then to a rest closure (id
			// 4); forceAllSolutions makes each definition take effect before the next step.
			env.defineVariable(SymbolConstants.AddDollar,new SpecialFormClosure2(3,env,globals)).forceAllSolutions();
			env.defineVariable(SymbolConstants.AddDollar,new SpecialFormClosure2(4,env,globals)).forceAllSolutions();
			// Applies the statements-control value, through MUtils.the_sexecuting under
			// AddPreStats, to the warning produced for the constant-definition log; forcing it
			// runs it for its effect only.
			Zenletia.Kablok.Runtime.matcher.MUtils.the_sexecuting(SymbolConstants.AddPreStats,env.lookupVariable(SymbolConstants.StatementsControl)).apply(env.lookupVariable(SymbolConstants.PrintWarning).apply(env.lookupVariable(SymbolConstants.ConstantDefinitionLog).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).forceAllSolutions();
			// Markers.m11724 is built once on first use and cached in that static field. The final
			// argument list nests IdMarker(ConstantName) and the spliced Rest inside AddDollar,
			// then Arrow and PercentParam.
			return env.lookupVariable(SymbolConstants.PercentCall).apply(env.lookupVariable(SymbolConstants.PercentId).apply((Markers.m11724 != null?Markers.m11724:Markers.m11724=new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Markers.m11484,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(env.lookupVariable(SymbolConstants.PercentParam).apply(env.lookupVariable(SymbolConstants.Arrow).apply(env.lookupVariable(SymbolConstants.AddDollar).apply(env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.ConstantName).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolConstants.Rest).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			}
		/// <summary>
		/// Match for id 4: the first argument must pass CheckFunctor, and each resulting frame is
		/// then extended with the remaining arguments through call label 1. Nil args fail
		/// immediately.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if(!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
				
				 // Starts from an empty frame so that the only bindings are X from the head and S
				 // from the tail.
				 Zenletia.Kablok.Runtime.evaluator.streams.Flowable outerArg = CheckFunctor(exp.car,emptyFrame,env,globals);
				 SpecialFormClosure2 func = this;
				int label = 1;
				// State order (tail, env, globals) must match the casts in call case 1.
				return outerArg.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(func,label,new object[]{exp.cdr,env,globals}));
				} else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			
			}
		/// <summary>
		/// Continuation for id 4: adds the S binding for the tail to the frame that CheckFunctor
		/// produced.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable output = AddSegmentBinding(exp,exp,cframe,env,globals);
			return output;
			}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable AddSegmentBinding(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// Binds S to a segment wrapping the whole list exp with a nil tail, so later lookups
			// of S splice the list instead of nesting it. For example, the tail (b c) is bound as
			// a segment of b and c.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable output = cframe;
			return output;
			}
		/// <summary>
		/// Succeeds only when WfeHelper accepts exp as a form headed by IdMarker; the returned
		/// compound's tail then goes to BindSingleArgument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CheckFunctor(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			// exp is overwritten with the checked form, and the cast to Compound below relies on
			// that return value.
			if(!Object.ReferenceEquals(exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,SymbolConstants.IdMarker),null)){
				return BindSingleArgument(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
				} else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			}
		/// <summary>
		/// Binds X to the only element of a one-element list; any other length gives the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSingleArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			if((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && ((Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))){
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.XVariable,exp.car));
				return cframe;
				} else {
					return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				}
			
			}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildListExpression(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 // Result for id 4: AppendSegment of a segment holding IdMarker(X,
			 // StringAppend(Markers.z111793, X)) and AddDollar applied to the spliced S. X comes
			 // from the head and S from the rest of the original arguments.
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable listExpression = env.lookupVariable(SymbolConstants.AppendSegment).apply(env.lookupVariable(SymbolConstants.Segment).apply(env.lookupVariable(SymbolConstants.IdMarker).apply(env.lookupVariable(SymbolConstants.XVariable).crossCons(env.lookupVariable(SymbolConstants.StringAppend).apply(Markers.z111793.crossCons(env.lookupVariable(SymbolConstants.XVariable).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(env.lookupVariable(SymbolConstants.AddDollar).apply(env.lookupVariable(SymbolConstants.S).crossAppend(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,globals);
			return listExpression;
			}
		/// <summary>
		/// Match for id 3: binds S to every argument as one segment, starting from an empty frame;
		/// it never checks the length of args, so nil becomes an empty segment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ExpandSegment(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.environments.Frame emptyFrame = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable output = CreateSegmentFrame(exp,exp,emptyFrame,env,globals);
			return output;
			}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable CreateSegmentFrame(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolConstants.S,new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable output = cframe;
			return output;
			}
		/// <summary>
		/// Result for id 3: the segment bound to S in the adjoined environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnSegmentFrame(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable segmentValue = env.lookupVariable(SymbolConstants.S);
			return segmentValue;
			}
		/// <summary>
		/// Result for id 1: Segment applied to an empty argument list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnEmptyList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable emptyList = env.lookupVariable(SymbolConstants.Segment).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
			return emptyList;
			}
		/// <summary>
		/// Result for id 0: BooleanType applied to an empty argument list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable ReturnNilList(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals){
			 Zenletia.Kablok.Runtime.evaluator.streams.Flowable nilList = env.lookupVariable(SymbolConstants.BooleanType).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil,null,globals);
			return nilList;
			}
		/// <summary>
		/// Continuation entry for flatmap, where arg is one frame from the match stream and state
		/// holds what the label needs. Labels outside 0–2 return null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call(int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg){
			switch(label){
						case 0:   
						 // Label 0: the adjoined environment goes through the static
						 // InternalFunction.addjoinresult before use, and state holds only
						 // globals.
						 Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead());
						return ReturnSegmentFrame(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,((Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
			case 1:   
			// Label 1: arg is a frame from CheckFunctor, and state carries the tail, environment
			// and globals stored by ExpandRest.
			return BindSegment(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0]),((Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg),((Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1]),((Zenletia.Kablok.Runtime.evaluator.Globals)state[2]));
			case 2:   
			 Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(arg.getHead());
						return BuildListExpression(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult,((Zenletia.Kablok.Runtime.evaluator.Globals)state[0]));
			}
	return null;
	}
	/// <summary>
	/// Selects the branch in apply; 0 to 4 are handled.
	/// </summary>
	private int closureid = 0;
	public SpecialFormClosure2(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base
			(env){
			
			closureid = cid ;
			
			}
	/// <summary>
	/// args are the call arguments, and exp is either CallXOperator or the expression to fall back
	/// on. Each branch sets result to a frame or the empty stream; an id outside 0–4 leaves result
	/// and output null, so null is returned.
	/// </summary>
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals){
		 Zenletia.Kablok.Runtime.evaluator.streams.Flowable output = null;
		 Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
		
		// Ids 4 and 3 take the head of the match stream directly unless exp is CallXOperator, in
		// which case every frame is mapped through call.
		if(closureid == 4){
			result = ExpandRest(args,env,globals);
			if(!Object.ReferenceEquals(result,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
				if((!Object.ReferenceEquals(exp,SymbolConstants.CallXOperator))){
					output = BuildListExpression(env.adjoin(result.getHead()),globals);
					} else {
					// Label 2 reaches BuildListExpression once per frame; state holds only
					// globals, to match case 2.
					output = result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,new object[]{globals}));
				}
				}}
		else { if(closureid == 3){
			result = ExpandSegment(args,env,globals);
			if(!Object.ReferenceEquals(result,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
				if((!Object.ReferenceEquals(exp,SymbolConstants.CallXOperator))){
					output = ReturnSegmentFrame(env.adjoin(result.getHead()),globals);
					} else {
					// Label 0 reaches ReturnSegmentFrame once per frame.
					output = result.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{globals}));
				}
				}}
		else { if(closureid == 2){
			result = CheckEmptyTail(args,env,globals);
			if(!Object.ReferenceEquals(result,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
				// Id 2 has no CallXOperator branch, so only the head frame is used.
				output = EvaluateSequence(env.adjoin(result.getHead()),globals);
				}}
		else { if(closureid == 1){
			// Ids 1 and 0 accept only an empty argument list; they set result themselves so the
			// shared fallback below applies.
			if(Object.ReferenceEquals(args,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
				result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				output = ReturnEmptyList(env.adjoin(result.getHead()),globals);
				} else {
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}}
		else { if(closureid == 0){
			if(Object.ReferenceEquals(args,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)){
				result = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				output = ReturnNilList(env.adjoin(result.getHead()),globals);
				} else {
				result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			}}}}}}
				// Shared failure handling: under CallXOperator a failed match gives the empty
				// stream. Otherwise a symbol in exp is returned as is, and any other expression
				// raises OutOfTheLanguageException.
				if(Object.ReferenceEquals(result,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)){
			if(Object.ReferenceEquals(exp,SymbolConstants.CallXOperator)){
				output = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				} else 
			{
			if(exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom){
				output = exp;
				} else {
				throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			}}}
		// On a successful match output holds the built result; output is assigned before result is
		// tested, so the fallback only runs when no branch matched.
		return output;
		}
}}
