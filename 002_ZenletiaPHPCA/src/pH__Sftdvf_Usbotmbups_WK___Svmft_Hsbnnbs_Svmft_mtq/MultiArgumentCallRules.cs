/*
 * Rewrites calls to a few specific functions that take at least two arguments into other call
 * shapes, using pattern matching over s-expressions. Each instance handles one rule, chosen by the
 * closure id given to the constructor, and apply runs it: the Match methods turn the argument list
 * into a stream of binding frames, the Bind methods add Param1, Param2 and Params (the remaining
 * arguments as a segment), and the Build methods read those bindings back from an environment to
 * make the new node. Stream continuations re-enter the class through call and ifmethod with
 * integer labels and object[] state, so each label must stay paired with the method and state
 * layout that created it. Several one-element name lists are built lazily and cached in static
 * fields of PhpSymbolTable, so every instance and call shares them.
 */
using System;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.environments.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.errors;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.transformer;
using Zenletia.Kablok.Runtime.transformer.environments.matcher;
using Zenletia.Kablok.Runtime.main;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.exp.result;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq {
	/// <summary>
	/// Serializable closure with four rule variants selected by closureid: 0 merges the first two
	/// arguments with a string concatenation, 1 splits off the first argument into its own call
	/// joined by an and, 2 does the same split but casts the calls to boolean, and 3 wraps all
	/// arguments in a single variable-params node for any of eleven function names.
	/// </summary>
	[Serializable]
	public class MultiArgumentCallRules : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {
		/// <summary>
		/// Branch target for the ifinternalfunction built in BuildBooleanAndCall, which receives
		/// 2404 and 2403 and that method's environment, so the lookups here see the same Param2 and
		/// Params bindings. Any other label leaves result null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable ifmethod (int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label) {
			// This branch keeps the rest: it rebuilds the call on the same function name with
			// Param2 followed by the Params segment, and leaves it uncast.
			case 2403 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable callNode = env.lookupVariable(CommonSymbols.CallNode);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable idNode = env.lookupVariable(CommonSymbols.IdNode);
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
					// The one-element name list is built on first use and stored in a static
					// field, so later calls reuse the same Compound. Its element is the same
					// symbol MatchBooleanAndName checks, so the rebuilt call targets the function
					// that was matched. The nil assignment above is always replaced here.
					nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.z134793 != null ? PhpSymbolTable.z134793 : (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.z134793=(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34792,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable param2 = env.lookupVariable(CommonSymbols.Param2);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable rest = env.lookupVariable(CommonSymbols.Params);
					// Params holds a segment, so it is joined with crossAppend rather than
					// crossCons, which puts its elements after Param2 as separate arguments.
					// Example: arguments (a b c d) leave Param2 = b and Params = (c d), giving a
					// call on the name with (b c d).
					result = callNode.apply(idNode.apply(nameList,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(param2.crossCons(rest.crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
				}
				break;
			// This branch drops Params and makes a one-argument call on Param2, then wraps it in a
			// boolean cast, matching the cast BuildBooleanAndCall puts around the Param1 call.
			case 2404 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable castNode = env.lookupVariable(CommonSymbols.CastNode);
					// The boolean type node is made by applying BooleanNode to an empty argument
					// list, and it becomes the first operand of the cast.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable booleanType = env.lookupVariable(CommonSymbols.BooleanNode).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable callNode = env.lookupVariable(CommonSymbols.CallNode);
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable idNode = env.lookupVariable(CommonSymbols.IdNode);
					Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
					nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.z134793 != null ? PhpSymbolTable.z134793 : (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.z134793=(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34792,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable param2 = env.lookupVariable(CommonSymbols.Param2);
					// The result nests as cast(boolean, call(id(name), Param2)). Each
					// crossCons(... nil) closes a one- or two-element argument list.
					result = castNode.apply(booleanType.crossCons(callNode.apply(idNode.apply(nameList,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(param2.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
				}
				break;
			}
			// Returns null when the label is neither 2403 nor 2404.
			return result;
		}

		/// <summary>
		/// Match step for rule 3. The first element of exp must be an IdNode whose single operand
		/// is one of the eleven accepted names. The rest must hold at least two arguments. Matching
		/// starts from the empty PairFrame, and an empty exp gives the empty stream straight away.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariableParamsCall (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				// Each frame produced by the name match (it already binds N) is passed through
				// flatmap to label 17. There BindVariableParamsArgs receives exp.cdr, env and
				// globals from this three-slot state array, in that order.
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchVariableParamsFunctor(exp.car,cframe,env,globals);
				MultiArgumentCallRules self = this;
				int nextLabel = 17;
				object[] stateObj = new object[3];
				stateObj[0]=exp.cdr;
				stateObj[1]=env;
				stateObj[2]=globals;
				return (Flowable)frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
			}
			// An empty argument list has no functor to match, so the rule fails with the shared
			// empty stream, which apply recognises by reference.
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Binds the argument list after the functor. The first element becomes Param1 and the
		/// second Param2, and whatever follows goes to BindVariableParamsRest. Fewer than two
		/// elements gives the empty stream. Example: (a) fails at the second check, and (a b) binds
		/// Param1 = a, Param2 = b and leaves an empty rest.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindVariableParamsArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Each addBinding result is assigned back to cframe, and the extended frame is what
			// later steps and the final result carry.
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param1,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			// The second element must also exist. With a single argument this rule does not apply,
			// and the empty stream ends this match.
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param2,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			// The same list is passed as both exp and iseg. Only exp is used to build the segment.
			return BindVariableParamsRest(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Binds Params to a SegmentAtom running from exp to nil, which holds all arguments after
		/// the first two, possibly none. The frame itself is returned as the single match result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindVariableParamsRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Params,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Checks that the functor expression is headed by IdNode. wfeFunctorCheckExpression yields
		/// null on mismatch, and otherwise its cdr (the identifier's operands) is handed on for the
		/// name check.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariableParamsFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(CommonSymbols.IdNode)))!=null){
				return MatchVariableParamsName((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// The identifier must have exactly one operand. Both an empty list and a list of two or
		/// more operands fail before any name comparison.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchVariableParamsName (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				return MatchAndBindName(exp.car,cframe,env,globals);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Tries the candidate names through MatchAnyName, then binds N to the identifier operand
		/// in each frame that matched. Label 16 receives exp, env and globals in that order.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAndBindName (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable matches = null;
			matches = MatchAnyName(exp,cframe,env,globals);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = matches;
			MultiArgumentCallRules self = this;
			int nextLabel = 16;
			object[] stateObj = new object[3];
			stateObj[0]=exp;
			stateObj[1]=env;
			stateObj[2]=globals;
			return (Flowable)frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
		}
		/// <summary>
		/// Stores the matched name expression under N, which BuildVariableParamsCall later reads to
		/// rebuild the identifier of the rewritten call.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindFunctionName (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.N,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp));
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Tries eleven name alternatives lazily. MatchName1 is evaluated now, and the rest is
		/// deferred in a GenericPromise at label 15, which interleaves MatchName2 with a promise at
		/// label 14, and so on down to label 6 for MatchName11. Name k therefore sits at label 16 −
		/// k for k from 2 to 11; for example, MatchName5 runs under label 11.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchAnyName (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			// Every alternative is tried from this same starting frame, so the four-slot state
			// keeps it alongside exp, env and globals.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame savedFrame = cframe;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstMatch = null;
			firstMatch = MatchName1(exp,cframe,env,globals);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = firstMatch;
			MultiArgumentCallRules self = this;
			int nextLabel = 15;
			object[] stateObj = new object[4];
			stateObj[0]=exp;
			stateObj[1]=savedFrame;
			stateObj[2]=env;
			stateObj[3]=globals;
			return (Flowable)frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
		}
		/// <summary>
		/// Last alternative in the chain, reached through label 6 with no further promise. Like
		/// each MatchName method it returns the unchanged frame on an equalp match and the empty
		/// stream otherwise.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName11 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134819)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 7, which interleaves its result with the promise for
		/// MatchName11.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName10 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34818)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 8, interleaved with the promise at label 7.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName9 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134817)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 9, interleaved with the promise at label 8.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName8 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34816)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 10.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName7 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134815)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 11.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName6 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34814)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 12.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName5 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134813)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 13.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName4 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34812)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 14.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName3 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134811)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Alternative reached through label 15, the first deferred step after MatchName1.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName2 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34810)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// The only alternative evaluated eagerly, directly from MatchAnyName rather than through a
		/// promise.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchName1 (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(!exp.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134809)){
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Builds call(id(N), mapVariableParams(Param1, Param2, Params...)). All original arguments
		/// move into one MapVariableParamsNode argument, and the function name comes from the N
		/// binding instead of a cached list. Example: N = f with arguments (a b c) gives
		/// call(id(f), mapVariableParams(a b c)).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildVariableParamsCall (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			return (Flowable)(env.lookupVariable(CommonSymbols.CallNode).apply(env.lookupVariable(CommonSymbols.IdNode).apply(env.lookupVariable(CommonSymbols.N).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.MapVariableParamsNode).apply(env.lookupVariable(CommonSymbols.Param1).crossCons(env.lookupVariable(CommonSymbols.Param2).crossCons(env.lookupVariable(CommonSymbols.Params).crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals));
		}
		/// <summary>
		/// Match step for rule 2. The functor must be an IdNode holding exactly the symbol that the
		/// cached name list z134793 wraps, and at least two arguments must follow. Label 4 carries
		/// exp.cdr, env and globals to BindBooleanAndArgs.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBooleanAndCall (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchBooleanAndFunctor(exp.car,cframe,env,globals);
				MultiArgumentCallRules self = this;
				int nextLabel = 4;
				object[] stateObj = new object[3];
				stateObj[0]=exp.cdr;
				stateObj[1]=env;
				stateObj[2]=globals;
				return (Flowable)frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Same binding scheme as the other rules: Param1 and Param2 come from the first two
		/// arguments, Params holds the rest, and fewer than two arguments fails with the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBooleanAndArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param1,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param2,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return BindBooleanAndRest(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// iseg is unused here. Params becomes a segment of every argument after the second, and it
		/// is empty when exactly two were given.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindBooleanAndRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Params,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Accepts only a functor headed by IdNode, whose operands are then checked for the single
		/// expected name.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBooleanAndFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(CommonSymbols.IdNode)))!=null){
				return MatchBooleanAndName((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Succeeds, returning the incoming frame unchanged, only when the identifier has exactly
		/// one operand equal to the expected symbol. No binding is added for the name, because the
		/// build step uses the cached list instead.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchBooleanAndName (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34792)){
				return (Flowable)(cframe);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Builds and(cast(boolean, call(name, Param1)), tail). The tail is computed by applying
		/// IsEmptySegment to Params and routing the outcome through ifinternalfunction to ifmethod
		/// label 2404 or 2403. Example: (a b) leaves Params empty, and (a b c) leaves Params = (c).
		/// Label 2404 casts a one-argument call on b, while 2403 keeps b and the rest in an uncast
		/// call.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildBooleanAndCall (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable andNode = env.lookupVariable(CommonSymbols.AndNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable castNode = env.lookupVariable(CommonSymbols.CastNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable booleanType = env.lookupVariable(CommonSymbols.BooleanNode).apply((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable callNode = env.lookupVariable(CommonSymbols.CallNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable idNode = env.lookupVariable(CommonSymbols.IdNode);
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			// Lazily creates and caches the shared name list wrapping the matched symbol, the same
			// field ifmethod reads, so both paths reuse one Compound.
			nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.z134793 != null ? PhpSymbolTable.z134793 : (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.z134793=(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.m34792,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable param1 = env.lookupVariable(CommonSymbols.Param1);
			// The IsEmptySegment result is flatmapped rather than read directly, so the choice
			// between the two tail shapes is made per element of that stream. Each tail is then
			// consed as the second operand of the and node.
			return (Flowable)(andNode.apply(castNode.apply(booleanType.crossCons(callNode.apply(idNode.apply(nameList,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(param1.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.IsEmptySegment).apply(env.lookupVariable(CommonSymbols.Params).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new global::Zenletia.Kablok.Runtime.utils.ifinternalfunction((int)2404,(int)2403,(Zenletia.Kablok.Runtime.utils.Ifable)this,env,globals)).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals));
		}
		/// <summary>
		/// Match step for rule 1. It has the same shape as the others, with its own expected name
		/// symbol, and continues to BindSplitAndArgs through label 2.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSplitAndCall (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchSplitAndFunctor(exp.car,cframe,env,globals);
				MultiArgumentCallRules self = this;
				int nextLabel = 2;
				object[] stateObj = new object[3];
				stateObj[0]=exp.cdr;
				stateObj[1]=env;
				stateObj[2]=globals;
				return (Flowable)frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Requires at least two arguments after the functor, binding Param1, Param2 and the
		/// remaining segment. Shorter lists fail with the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSplitAndArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param1,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param2,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return BindSplitAndRest(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Params is bound to the segment of arguments after the second, and the extended frame is
		/// the result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindSplitAndRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Params,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Only IdNode-headed functors pass. Anything else ends this rule's match with the empty
		/// stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSplitAndFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(CommonSymbols.IdNode)))!=null){
				return MatchSplitAndName((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// The single identifier operand must equal the symbol that the cached list m34782 wraps,
		/// so the rebuilt calls use the same name.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchSplitAndName (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134781)){
				return (Flowable)(cframe);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Builds and(call(name, Param1), call(name, Param2, Params...)). The first argument is
		/// split off into its own one-argument call, and the rest stay together. Example: arguments
		/// (a b c) give and(call(f, a), call(f, b, c)).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildSplitAndCall (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable andNode = env.lookupVariable(CommonSymbols.AndNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable callNode = env.lookupVariable(CommonSymbols.CallNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable idNode = env.lookupVariable(CommonSymbols.IdNode);
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			// Fetches or creates the cached one-element name list. The same static field serves
			// both calls below.
			nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.m34782 != null ? PhpSymbolTable.m34782 : (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.m34782=(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134781,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable firstCall = callNode.apply(idNode.apply(nameList,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(env.lookupVariable(CommonSymbols.Param1).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals);
			// CallNode, IdNode and the name list are looked up a second time for the second call.
			// They resolve to the same bindings and the same cached list as above.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable restCallNode = env.lookupVariable(CommonSymbols.CallNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable restIdNode = env.lookupVariable(CommonSymbols.IdNode);
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound restNameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			restNameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.m34782 != null ? PhpSymbolTable.m34782 : (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.m34782=(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134781,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable param2 = env.lookupVariable(CommonSymbols.Param2);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable rest = env.lookupVariable(CommonSymbols.Params);
			// The Params segment is appended after Param2 with crossAppend, so the second call
			// receives the arguments after the first, flattened.
			return (Flowable)(andNode.apply(firstCall.crossCons(restCallNode.apply(restIdNode.apply(restNameList,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(param2.crossCons(rest.crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals));
		}
		/// <summary>
		/// Match step for rule 0. The functor must be an IdNode whose one operand is the symbol
		/// wrapped by cached list m34768, and label 0 continues to BindConcatArgs with exp.cdr, env
		/// and globals.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConcatCall (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = (global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)((global::Zenletia.Kablok.Runtime.evaluator.environments.Frame)(global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil));
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchConcatFunctor(exp.car,cframe,env,globals);
				MultiArgumentCallRules self = this;
				int nextLabel = 0;
				object[] stateObj = new object[3];
				stateObj[0]=exp.cdr;
				stateObj[1]=env;
				stateObj[2]=globals;
				return (Flowable)frames.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Binds Param1 and Param2 and passes the rest on. Both are needed, because the build step
		/// concatenates exactly those two.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindConcatArgs (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param1,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
				cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Param2,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)exp.car));
				exp=exp.cdr;
			}
			else{
				return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
			}
			return BindConcatRest(exp,exp,cframe,env,globals);
		}
		/// <summary>
		/// Params becomes the segment after the second argument, and it is empty for exactly two
		/// arguments.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindConcatRest (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			cframe=cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(CommonSymbols.Params,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(new global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			return (Flowable)(cframe);
		}
		/// <summary>
		/// Rejects functors not headed by IdNode before looking at the name.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConcatFunctor (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if((exp=global::Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp,(global::Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)(CommonSymbols.IdNode)))!=null){
				return MatchConcatName((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr,cframe,env,globals);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Only a single operand equal to the expected symbol is accepted. The incoming frame is
		/// returned as the one match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchConcatName (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			if(exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.car.equalp((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134767)){
				return (Flowable)(cframe);
			}
			return (Flowable)(global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream);
		}
		/// <summary>
		/// Builds call(name, strConcat(Param1, Param2), Params...), which replaces the first two
		/// arguments with one string-concatenation node and keeps the rest. Example: (a b c)
		/// becomes call(f, strConcat(a, b), c), one argument fewer.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BuildConcatCall (Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable callNode = env.lookupVariable(CommonSymbols.CallNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable idNode = env.lookupVariable(CommonSymbols.IdNode);
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			// Lazily creates and caches the one-element list wrapping the same symbol
			// MatchConcatName accepts.
			nameList = (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.m34768 != null ? PhpSymbolTable.m34768 : (global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(PhpSymbolTable.m34768=(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)new global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)PhpSymbolTable.z134767,(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))));
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable strConcatNode = env.lookupVariable(CommonSymbols.StrConcatNode);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable param2 = env.lookupVariable(CommonSymbols.Param2);
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable rest = env.lookupVariable(CommonSymbols.Params);
			// The concatenation node is consed as the first argument, and the Params segment is
			// appended after it, so the order of the remaining arguments is kept.
			return (Flowable)(callNode.apply(idNode.apply(nameList,(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(strConcatNode.apply(env.lookupVariable(CommonSymbols.Param1).crossCons(param2.crossCons((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals).crossCons(rest.crossAppend((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)(global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)))),(Zenletia.Kablok.Runtime.evaluator.streams.Flowable)null,globals));
		}
		/// <summary>
		/// Continuation entry for the GenericInternalFunction and GenericPromise objects created in
		/// this class. The label picks the step, and state holds what the creator stored. For
		/// flatmap steps, arg is the frame or stream element being processed. Label 6 and labels 7
		/// to 15 read a four-slot state. The Bind labels read three slots, and the Build labels
		/// read only globals.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable call (int label, object[] state, Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label) {
			// Continues rule 0 after the functor matched: arg is the matched frame, and state
			// carries the argument list, env and globals.
			case 0 :
				{
					result=BindConcatArgs((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				}
				break;
			// Rebuilds for rule 0 in CallXOperator mode. The head of arg is adjoined to this
			// closure's env, and the shared static addjoinresult holds the result only between
			// these two statements.
			case 1 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					result=BuildConcatCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				}
				break;
			// Continues rule 1 after the functor matched, binding the split arguments into the
			// frame carried by arg.
			case 2 :
				{
					result=BindSplitAndArgs((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				}
				break;
			// Builds the rule 1 result for one matched frame, using this closure's env extended
			// with that frame.
			case 3 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					result=BuildSplitAndCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				}
				break;
			// Continues rule 2 with the arguments after the functor.
			case 4 :
				{
					result=BindBooleanAndArgs((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				}
				break;
			// Builds the rule 2 result for one matched frame taken from arg.
			case 5 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					result=BuildBooleanAndCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				}
				break;
			// End of the name alternatives: MatchName11 is evaluated from the saved frame, and no
			// further promise is chained.
			case 6 :
				{
					result=MatchName11((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
				}
				break;
			// Each of labels 7 to 15 evaluates one name alternative and interleaves it with a
			// promise for the next lower label. The four state slots are copied forward unchanged,
			// so every alternative sees the same expression and starting frame.
			case 7 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName10((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 6;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName9, chained to label 7.
			case 8 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName9((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 7;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName8, chained to label 8.
			case 9 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName8((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 8;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName7, chained to label 9.
			case 10 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName7((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 9;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName6, chained to label 10.
			case 11 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName6((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 10;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName5, chained to label 11.
			case 12 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName5((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 11;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName4, chained to label 12.
			case 13 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName4((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 12;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// MatchName3, chained to label 13.
			case 14 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName3((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 13;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// First deferred alternative, MatchName2, created by MatchAnyName after MatchName1. It
			// chains to label 14.
			case 15 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = MatchName2((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1],(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2],(Zenletia.Kablok.Runtime.evaluator.Globals)state[3]);
					MultiArgumentCallRules self = this;
					int nextLabel = 14;
					object[] stateObj = new object[4];
					stateObj[0]=(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0];
					stateObj[1]=(Zenletia.Kablok.Runtime.evaluator.environments.Frame)state[1];
					stateObj[2]=(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[2];
					stateObj[3]=(Zenletia.Kablok.Runtime.evaluator.Globals)state[3];
					result=frames.interleave((Zenletia.Kablok.Runtime.evaluator.streams.Forzable)new Zenletia.Kablok.Runtime.utils.GenericPromise(self,nextLabel,stateObj));
				}
				break;
			// Here state[0] is the name expression and arg is a frame that matched one
			// alternative. N is bound into that frame.
			case 16 :
				{
					result=BindFunctionName((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				}
				break;
			// Continues rule 3 once the name is matched and bound. The arguments in state[0] are
			// bound into the frame carried by arg.
			case 17 :
				{
					result=BindVariableParamsArgs((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)state[0],(Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg,(Zenletia.Kablok.Runtime.evaluator.environments.Environment)state[1],(Zenletia.Kablok.Runtime.evaluator.Globals)state[2]);
				}
				break;
			// Builds the rule 3 result for one matched frame. This label takes the same
			// adjoin-then-build path as labels 1, 3 and 5.
			case 18 :
				{
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult=env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(Zenletia.Kablok.Runtime.evaluator.environments.Frame)arg.getHead());
					result=BuildVariableParamsCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult),(Zenletia.Kablok.Runtime.evaluator.Globals)state[0]);
				}
				break;
			}
			return result;
		}
		/// <summary>
		/// Selects which rule apply runs. Values 0 to 3 are handled.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// globals is accepted but not stored. Only env, kept by the base class, and the rule id
		/// survive construction.
		/// </summary>
		public MultiArgumentCallRules (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals) 
		: base (env) {
			closureid = cid;
		}
		/// <summary>
		/// Runs the selected rule on args, whose first element is the functor and the rest the call
		/// arguments. exp acts as a mode flag. When it equals CallXOperator, every matched frame is
		/// rebuilt lazily through flatmap. Otherwise only the first frame is used and the node is
		/// built at once. If nothing matched, the result is the empty stream in CallXOperator mode,
		/// exp itself if it is a SymbolAtom, and otherwise an OutOfTheLanguageException.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable frames = null;
			switch (closureid) {
			case 3 :
				// Rule 3 can yield more than one frame, one for each name alternative that
				// matched. The direct path below uses only the head frame.
				frames=MatchVariableParamsCall(args,env,globals);
				// The test compares with theEmptyStream by reference, so it depends on every
				// failing Match path returning that shared instance, as each one in this class
				// does.
				if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp != CommonSymbols.CallXOperator){
					result=BuildVariableParamsCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
				}
				else{
					// All matched frames are kept, and label 18 adjoins and builds each one, with
					// globals as the only state.
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = frames;
					MultiArgumentCallRules self = this;
					int nextLabel = 18;
					object[] stateObj = new object[1];
					stateObj[0]=globals;
					result=matched.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
				}
				break;
			case 2 :
				// Rule 2 uses label 5 for the lazy path and BuildBooleanAndCall for the direct
				// path.
				frames=MatchBooleanAndCall(args,env,globals);
				if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp != CommonSymbols.CallXOperator){
					result=BuildBooleanAndCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
				}
				else{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = frames;
					MultiArgumentCallRules self = this;
					int nextLabel = 5;
					object[] stateObj = new object[1];
					stateObj[0]=globals;
					result=matched.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
				}
				break;
			case 1 :
				// Rule 1 uses label 3 for the lazy path.
				frames=MatchSplitAndCall(args,env,globals);
				if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp != CommonSymbols.CallXOperator){
					result=BuildSplitAndCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
				}
				else{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = frames;
					MultiArgumentCallRules self = this;
					int nextLabel = 3;
					object[] stateObj = new object[1];
					stateObj[0]=globals;
					result=matched.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
				}
				break;
			case 0 :
				// Rule 0 uses label 1 for the lazy path.
				frames=MatchConcatCall(args,env,globals);
				if (frames != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if(exp != CommonSymbols.CallXOperator){
					result=BuildConcatCall((Zenletia.Kablok.Runtime.evaluator.environments.Environment)env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)frames.getHead()),globals);
				}
				else{
					Zenletia.Kablok.Runtime.evaluator.streams.Flowable matched = frames;
					MultiArgumentCallRules self = this;
					int nextLabel = 1;
					object[] stateObj = new object[1];
					stateObj[0]=globals;
					result=matched.flatmap((Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction)new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(self,nextLabel,stateObj));
				}
				break;
			}
			// The fallback runs only on a failed match. Example: a functor naming some other
			// function leaves the empty stream; a SymbolAtom exp is then returned as is, and any
			// other non-CallXOperator exp raises OutOfTheLanguageException.
			if(frames == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp == CommonSymbols.CallXOperator) result=((Zenletia.Kablok.Runtime.evaluator.streams.Flowable)Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream); else if(exp is global::Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result=exp; else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	}
}
