/*
 * Implements a compiled relation whose clause is picked by closureid. Each clause matches the
 * argument list into a Frame, adjoins it to the closure's environment and evaluates a body that
 * searches handle lists for an extensibility map matching Name and CompleteName. Bodies return
 * lazy Flowable streams and chain their steps with flatmap. Branch continuations come back through
 * ifmethod by numeric label, and argument-matching continuations come back through call. Steps
 * share state through variables defined or set in the adjoined environment.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using System;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.exceptions;
namespace Zenletia.PHPCA.LogicClosures{
[Serializable]
public class RelationClosure: Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
	/// <summary>
	/// Continuation entry for ifinternalfunction. Each ifinternalfunction names two of these
	/// labels, one for each outcome of the stream it is flatmapped over.
	/// </summary>
	public override Flowable ifmethod(int label,Environment env,Globals globals) {
			Flowable result=null;
		switch(label){
			case 2065: result=CollectSolutions(env,globals);
				break;
			// Compares FullName with CompleteName through IsEqual. The outcome selects 2062 (the
			// map for FullName) or 2061 (an empty pair).
			case 2066: result=env.lookupVariable(MappingSymbols.IsEqual).apply(env.lookupVariable(MappingSymbols.FullName).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2062,2061,this,env,globals));
				break;
			case 2063: result=Globals.TRUE;
				break;
			case 2064: result=Globals.FALSE;
				break;
			// The (nil FALSE) list is built once and cached in a shared static field, which
			// EvaluateSolutionSet reuses.
			case 2061: result=env.lookupVariable(MappingSymbols.Epair).apply(PrimitiveConstants.CachedCompoundC!=null?PrimitiveConstants.CachedCompoundC:PrimitiveConstants.CachedCompoundC=new Compound(Compound.nil,new Compound(Globals.FALSE,Compound.nil)),null,globals);
				break;
			case 2062: result=env.lookupVariable(MappingSymbols.Epair).apply(env.lookupVariable(MappingSymbols.GetMap).apply(env.lookupVariable(MappingSymbols.FullName).crossCons(Compound.nil),null,globals).crossCons(Globals.FALSE.crossCons(Compound.nil)),null,globals);
				break;
			// Reached from CollectSolutions: pairs the map found for FullName with TRUE.
			case 2059: result=env.lookupVariable(MappingSymbols.Epair).apply(env.lookupVariable(MappingSymbols.MapFunction).crossCons(Globals.TRUE.crossCons(Compound.nil)),null,globals);
				break;
			case 2060: result=FinishQuery(env,globals);
				break;
			case 2057: result=env.lookupVariable(MappingSymbols.Temp);
				break;
			// Reached from RunGoalQuery: recurses over the remaining handles, wrapped as a fresh
			// segment, with the same Name and CompleteName.
			case 2058: result=env.lookupVariable(MappingSymbols.GetExtensibilityMapRec).apply(env.lookupVariable(MappingSymbols.Segment).apply(env.lookupVariable(MappingSymbols.RestTypeHandles).crossAppend(Compound.nil),null,globals).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil))),null,globals);
				break;
			}
		return result;
		}
	/// <summary>
	/// Matches exactly three arguments whose first equals integer zero. For example, (0 n c) binds
	/// Name=n and CompleteName=c, while (1 n c) or a two-element list yields the empty stream,
	/// which apply treats as no match.
	/// </summary>
	public Flowable BuildPairFrame(Compound exp,Environment env,Globals globals) {
		Frame cframe=PairFrame.nil;
		if(exp.Length()==3){
			if(!exp.car.equalp(PrimitiveConstants.IntegerZero))return KStream.theEmptyStream;
			exp=exp.cdr;
			cframe=cframe.addBinding(new Binding(MappingSymbols.Name,exp.car));
			exp=exp.cdr;
			cframe=cframe.addBinding(new Binding(MappingSymbols.CompleteName,exp.car));
			exp=exp.cdr;
			}
		else return KStream.theEmptyStream;
		return cframe;
		}
	/// <summary>
	/// Uses nothing from the frame, so every match of clause 3 gets the same (nil FALSE) pair.
	/// </summary>
	public Flowable EvaluateSolutionSet(Environment env,Globals globals) {
		return env.lookupVariable(MappingSymbols.Epair).apply(PrimitiveConstants.CachedCompoundC!=null?PrimitiveConstants.CachedCompoundC:PrimitiveConstants.CachedCompoundC=new Compound(Compound.nil,new Compound(Globals.FALSE,Compound.nil)),null,globals);
		}
	/// <summary>
	/// Binds the three arguments positionally, in order, to TypeHandle, Name and CompleteName; any
	/// other length yields the empty stream.
	/// </summary>
	public Flowable BuildTripleFrame(Compound exp,Environment env,Globals globals) {
		Frame cframe=PairFrame.nil;
		if(exp.Length()==3){
			cframe=cframe.addBinding(new Binding(MappingSymbols.TypeHandle,exp.car));
			exp=exp.cdr;
			cframe=cframe.addBinding(new Binding(MappingSymbols.Name,exp.car));
			exp=exp.cdr;
			cframe=cframe.addBinding(new Binding(MappingSymbols.CompleteName,exp.car));
			exp=exp.cdr;
			}
		else return KStream.theEmptyStream;
		return cframe;
		}
	/// <summary>
	/// FullName is StGetCompleteName(TypeHandle) joined with DotString and Name. MapFunction and
	/// ParentHandle are defined here so that the later setVariable calls in CollectSolutions and
	/// FinishQuery update this frame.
	/// </summary>
	public Flowable RunRuleQuery(Environment env,Globals globals) {
			((Sexp)env.defineVariable(MappingSymbols.FullName,env.lookupVariable(MappingSymbols.StringAppend).apply(env.lookupVariable(MappingSymbols.StGetCompleteName).apply(env.lookupVariable(MappingSymbols.TypeHandle).crossCons(Compound.nil),null,globals).crossCons(PrimitiveConstants.DotString.crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(Compound.nil))),null,globals))).forceAllSolutions();
			((Sexp)env.defineVariable(MappingSymbols.MapFunction,Compound.nil)).forceAllSolutions();
			((Sexp)env.defineVariable(MappingSymbols.ParentHandle,PrimitiveConstants.IntegerZero)).forceAllSolutions();
		// The StIsFromUser result is mapped to FALSE or TRUE by 2064/2063, and that boolean then
		// selects 2066 (name comparison) or 2065 (CollectSolutions).
		return env.lookupVariable(MappingSymbols.StIsFromUser).apply(env.lookupVariable(MappingSymbols.TypeHandle).crossCons(env.lookupVariable(MappingSymbols.ExpressionName).crossCons(Compound.nil)),null,globals).flatmap(new ifinternalfunction(2064,2063,this,env,globals)).flatmap(new ifinternalfunction(2066,2065,this,env,globals));
		}
	public Flowable CollectSolutions(Environment env,Globals globals) {
			// Stores the map for FullName in MapFunction, then tests it with IsNull to choose
			// between FinishQuery (2060) and returning it paired with TRUE (2059).
			env.setVariable(MappingSymbols.MapFunction,env.lookupVariable(MappingSymbols.GetMap).apply(env.lookupVariable(MappingSymbols.FullName).crossCons(Compound.nil),null,globals)).forceAllSolutions();
		return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.MapFunction).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(2060,2059,this,env,globals));
		}
	public Flowable FinishQuery(Environment env,Globals globals) {
			// ParentHandle becomes the handle of TypeHandle's parent.
			env.setVariable(MappingSymbols.ParentHandle,MUtils.the_sexecuting(MappingSymbols.GetHandle,env.lookupVariable(MappingSymbols.StGetParent).apply(env.lookupVariable(MappingSymbols.TypeHandle).crossCons(Compound.nil),null,globals)).apply(Compound.nil,null,globals)).forceAllSolutions();
			((Sexp)env.defineVariable(MappingSymbols.InterfaceHandles,Compound.nil)).forceAllSolutions();
		// InterfaceHandles is still empty here, so the segment holds only the parent handle. For
		// parent p this evaluates GetExtensibilityMapRec([p], Name, CompleteName).
		return env.lookupVariable(MappingSymbols.GetExtensibilityMapRec).apply(env.lookupVariable(MappingSymbols.Segment).apply(env.lookupVariable(MappingSymbols.InterfaceHandles).crossAppend(env.lookupVariable(MappingSymbols.ParentHandle).crossCons(Compound.nil)),null,globals).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil))),null,globals);
		}
	/// <summary>
	/// The first argument must be a non-empty segment. The remaining arguments travel in the state
	/// to call label 0. For example, ([h1 h2] n c) binds FirstTypeHandle=h1, RestTypeHandles=[h2],
	/// Name=n and CompleteName=c.
	/// </summary>
	public Flowable MatchArguments(Compound exp,Environment env,Globals globals) {
		Frame frame=PairFrame.nil;
		if(exp!=Compound.nil){
		return MatchSegmentAtom(exp.car,frame,env,globals).flatmap(new GenericInternalFunction(this,0,new object[]{exp.cdr,env,globals}));
			}
		else return KStream.theEmptyStream;
		}
	/// <summary>
	/// Extends the frame produced by segment matching and needs exactly two trailing arguments.
	/// </summary>
	public Flowable BindPairFrame(Compound exp,Frame cframe,Environment env,Globals globals) {
		if(exp.Length()==2){
			cframe=cframe.addBinding(new Binding(MappingSymbols.Name,exp.car));
			exp=exp.cdr;
			cframe=cframe.addBinding(new Binding(MappingSymbols.CompleteName,exp.car));
			exp=exp.cdr;
			}
		else return KStream.theEmptyStream;
		return cframe;
		}
	public Flowable MatchSegmentAtom(Sexp exp,Frame cframe,Environment env,Globals globals) {
		// A first argument that is not a segment fails the match.
		if(exp is SegmentAtom)return MatchSegmentHead(((SegmentAtom)exp).segmentValue(),cframe,env,globals);
		else return KStream.theEmptyStream;
		}
	public Flowable MatchSegmentHead(Compound exp,Frame cframe,Environment env,Globals globals) {
		if(exp!=Compound.nil){
			cframe=cframe.addBinding(new Binding(MappingSymbols.FirstTypeHandle,exp.car));
			exp=exp.cdr;
			}
		else return KStream.theEmptyStream;
			// Only the head handle is consumed; the rest is bound whole.
			return BindSegmentRest(exp,exp,cframe,env,globals);
		}
	public Flowable BindSegmentRest(Compound exp,Compound iseg,Frame cframe,Environment env,Globals globals) {
			// The rest may be empty: [h1] binds RestTypeHandles to an empty segment.
			return cframe=cframe.addBinding(new Binding(MappingSymbols.RestTypeHandles,new SegmentAtom(exp,Compound.nil)));
		}
	public Flowable StartQuery(Environment env,Globals globals) {
		// Builds a clause-1 closure over the given environment and applies it with no arguments,
		// so RunGoalQuery runs in a new frame on top.
		return new RelationClosure(1,env,globals).apply(Compound.nil,null,globals);
		}
	public Flowable RunGoalQuery(Environment env,Globals globals) {
			((Sexp)env.defineVariable(MappingSymbols.Temp,env.lookupVariable(MappingSymbols.GetExtensibilityMap).apply(env.lookupVariable(MappingSymbols.FirstTypeHandle).crossCons(env.lookupVariable(MappingSymbols.Name).crossCons(env.lookupVariable(MappingSymbols.CompleteName).crossCons(Compound.nil))),null,globals))).forceAllSolutions();
		// IsNull on Temp chooses between recursing over the rest (2058) and returning Temp (2057).
		return env.lookupVariable(MappingSymbols.IsNull).apply(env.lookupVariable(MappingSymbols.Temp).crossCons(Compound.nil),null,globals).flatmap(new ifinternalfunction(2058,2057,this,env,globals));
		}
	/// <summary>
	/// Continuation entry for GenericInternalFunction. Label 0 carries {remaining args, env,
	/// globals} and label 1 carries {globals}.
	/// </summary>
	public override Flowable call(int label,object[] state,Sexp arg) {
			Flowable result=null;
		switch(label){
			case 0: result=BindPairFrame((Compound)state[0],(Frame)arg,(Environment)state[1],(Globals)state[2]);
				break;
			// Adjoins to this closure's own env field, not to any environment in the state, and
			// stores the result in a shared static before starting the query.
			case 1: InternalFunction.addjoinresult=env.adjoin(arg.getHead());
				result=StartQuery(InternalFunction.addjoinresult,(Globals)state[0]);
				break;
			}
		return result;
		}
	/// <summary>
	/// Selects the clause apply runs: 0 segment match, 1 no arguments, 2 three-argument rule, 3
	/// zero-tagged pair.
	/// </summary>
	int closureid=0;
	public RelationClosure(int cid,Environment env,Globals globals):base(env) {closureid=cid;
		}
	/// <summary>
	/// Matches the arguments for the selected clause and evaluates its body. If the match gives the
	/// empty stream, the fallback below decides the result.
	/// </summary>
	public override Flowable apply(Compound args,Flowable exp,Globals globals) {
		Flowable result=null;
		Flowable frame=null;
		switch(closureid){
			// Clause 1 accepts only an empty argument list.
			case 1: if(args==Compound.nil){frame=PairFrame.nil;
					result=RunGoalQuery(env.adjoin(frame.getHead()),globals);
					}
				else
					frame=KStream.theEmptyStream;
				break;
			case 3: frame=BuildPairFrame(args,env,globals);
				if(frame!=KStream.theEmptyStream)result=EvaluateSolutionSet(env.adjoin(frame.getHead()),globals);
				break;
			case 2: frame=BuildTripleFrame(args,env,globals);
				if(frame!=KStream.theEmptyStream)result=RunRuleQuery(env.adjoin(frame.getHead()),globals);
				break;
			case 0: frame=MatchArguments(args,env,globals);
				// Under CallXOperator every matching frame gets its own query through call label
				// 1; otherwise only the head frame is used.
				if(frame!=KStream.theEmptyStream)
					if(exp!=MappingSymbols.CallXOperator)result=StartQuery(env.adjoin(frame.getHead()),globals);
					else result=frame.flatmap(new GenericInternalFunction(this,1,new object[]{globals}));
				break;
			}
		// Fallback for a failed match: under CallXOperator an empty stream, a symbol exp is
		// returned as is, and anything else throws OutOfTheLanguageException. A closureid outside
		// 0 to 3 leaves frame null and returns null.
		if(frame==KStream.theEmptyStream)
			if(exp==MappingSymbols.CallXOperator)
			result= KStream.theEmptyStream;
			else
			if(exp is SymbolAtom)result=exp;else
			throw new OutOfTheLanguageException(exp);
		return result;
		}
	};
}
