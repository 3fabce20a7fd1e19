/*
 * Scans a list of s-expressions for an element that is a compound led by the marker symbol, and
 * passes each match to a function looked up in the environment. At each position the element is
 * checked by wfeCheckExpression and then by its car. A match yields a frame with four bindings:
 * the prefix segment, the marker head, the rest of that element, and the tail after it. The four
 * families (alternatives, conjunctions, sequences, branches) differ only in the final function and
 * their integer labels. Lazy continuations come back through call by label, and apply picks the
 * family from the id given to the constructor.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.generic;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numeric;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.iterator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.stateful;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.storage;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	/// <summary>
	/// Continuation labels in call come in groups of three: 0–2 for branches, 3–5 for sequences,
	/// 6–8 for conjunctions and 9–11 for alternatives.
	/// </summary>
	[Serializable]
	public class BranchingClosure : ClosureAtom
	{
		/// <summary>
		/// Starts with an empty frame, and with the pattern start and the current position both at
		/// the head of exp, so the first prefix segment is empty.
		/// </summary>
		public Flowable EvaluateAlternatives ( Compound exp , Environment env , Globals globals )
		{
			Frame cframe =  PairFrame.nil;
			return InterleaveAlternatives ( exp , exp , cframe , env , globals );
		}

		/// <summary>
		/// Walks exp one element at a time and stops at the first position that yields any frame.
		/// Example: iseg = exp = (a (MarkerKey x) c) with a not matching. The segment widens to
		/// cover (a), the second element matches, and the result is returned with a promise to
		/// continue from (c).
		/// </summary>
		public Flowable InterleaveAlternatives ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals )
		{
			// Kept without SegmentKey so that the resumed call (label 10) binds its own segment
			// instead of stacking a second one on top.
			Frame __caframe = cframe;
			Flowable res = null;
			// The segment runs from iseg up to exp; setEnd below moves its end as positions fail.
			// A fresh one is made per call, so a later resumption does not move the segment held
			// by frames already produced.
			SegmentAtom segvalue = new SegmentAtom ( iseg , exp );
			cframe = cframe.addBinding ( new Binding ( Symbols3.SegmentKey , segvalue ));
			while ( exp !=  Compound.nil )
			{
				// A failed position is detected by reference comparison with the shared
				// theEmptyStream instance.
				if ( ( res = ChainAlternatives ( exp , cframe , env , globals ) ) !=  KStream.theEmptyStream )
				{
					Flowable pres = res;
					// Frames for this position come first. Label 10 restarts the scan at exp.cdr
					// with the original list and frame, and interleave merges those later matches
					// with these.
					return ( ( pres.interleave ( new GenericPromise ( this ,10, new object[]{exp, iseg , __caframe , env , globals} ) ) ) );
				}
				// The failed element joins the prefix. Moving the segment end and advancing exp in
				// one step keeps the two equal.
				segvalue.setEnd ( exp = exp.cdr );
			}
			// Reached only once exp is nil, so ChainAlternatives returns the empty stream here.
			return ( ChainAlternatives ( exp , cframe , env , globals ));
		}

		/// <summary>
		/// Tries only the element at the current position. Each frame it yields reaches label 9 as
		/// arg, with exp.cdr in state as the future tail.
		/// </summary>
		public Flowable ChainAlternatives ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			( exp !=  Compound.nil ) ?
			( ( ( EvaluateAlternative ( exp.car , cframe , env , globals )  ).flatmap ( new GenericInternalFunction ( this , 9, new object[]{ exp.cdr , env , globals } )  ) ) ) :(  KStream.theEmptyStream );

		/// <summary>
		/// The remaining list goes in as both exp and iseg; the binding below reads only exp.
		/// </summary>
		public Flowable StartAlternativesChain ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			BindAlternativesSegment ( exp , exp , cframe , env , globals );

		/// <summary>
		/// Binds TailSegmentKey to everything after the matched element. The extended frame is
		/// itself the value returned, so each emitted item is a frame.
		/// </summary>
		public Flowable BindAlternativesSegment ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.TailSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		/// <summary>
		/// wfeCheckExpression may replace exp, and a null result means no match. A non-null result
		/// is cast to Compound, so it must be one.
		/// </summary>
		public Flowable EvaluateAlternative ( Sexp exp , Frame cframe , Environment env , Globals globals ) =>
			( ( exp = WfeHelper.wfeCheckExpression ( exp )  ) !=  null ) ?
			( EvaluateAlternativeHead ( ( Compound )exp , cframe , env , globals ) ) :(  KStream.theEmptyStream );

		/// <summary>
		/// An element matches only if it is non-empty and its car is MarkerKey, either directly or
		/// as the expression inside a typed expression. Example: (MarkerKey x y) binds HeadKey to
		/// its car and RestSegmentKey to (x y). Both (x MarkerKey) and () give the empty stream.
		/// </summary>
		public Flowable EvaluateAlternativeHead ( Compound exp , Frame cframe , Environment env , Globals globals )
		{
			if ( exp !=  Compound.nil )
			{
				// && binds tighter than ||, so the typed-expression test is used only when car is
				// not MarkerKey itself.
				if ( exp.car.equalp ( Symbols3.MarkerKey ) ||
					 exp.car.typedExpressionp ( )  &&  exp.car.getExpression ( ).equalp ( Symbols3.MarkerKey ) )
				{
					// HeadKey keeps the car as found, including any typed wrapper.
					cframe = cframe.addBinding ( new Binding ( Symbols3.HeadKey ,exp.car ));exp = exp.cdr;
				}
				else
					return (  KStream.theEmptyStream );
			}
			else
				return (  KStream.theEmptyStream );

			// exp is now the cdr, so the rest segment starts after the head.
			return ( BindAlternativesRest ( exp , exp , cframe , env , globals ));
		}

		public Flowable BindAlternativesRest ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.RestSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		/// <summary>
		/// env must be the closure's environment adjoined with a match frame so all four keys
		/// resolve. Order of calls: the head value is applied to the rest segment, then
		/// ConcatFunction is applied to that result cons'd into a list. That is cons'd before the
		/// tail segment, the whole is appended to the prefix segment, and AlternativesKey's value
		/// is applied to it. Each apply receives null as its second argument.
		/// </summary>
		public Flowable ApplyAlternatives ( Environment env , Globals globals ) =>
			env.lookupVariable ( Symbols3.AlternativesKey ).apply ( 
				env.lookupVariable ( Symbols3.SegmentKey ).crossAppend ( 
					env.lookupVariable ( Symbols3.ConcatFunction ).apply (
						env.lookupVariable ( Symbols3.HeadKey ).apply ( 
							env.lookupVariable ( Symbols3.RestSegmentKey ).crossAppend (  Compound.nil ),  null , globals ).crossCons (  Compound.nil ),  null , globals ).crossCons ( 
								env.lookupVariable ( Symbols3.TailSegmentKey ).crossAppend (  Compound.nil ))),  null , globals );

		/// <summary>
		/// The conjunction family mirrors alternatives: labels 6, 7 and 8, ending in
		/// ConjunctionsKey's value.
		/// </summary>
		public Flowable EvaluateConjunctions ( Compound exp , Environment env , Globals globals )
		{
			Frame cframe =  PairFrame.nil;
			return InterleaveConjunctions ( exp , exp , cframe , env , globals );
		}

		/// <summary>
		/// The same scan as InterleaveAlternatives, resumed through label 7 at the next position.
		/// </summary>
		public Flowable InterleaveConjunctions ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals )
		{
			Frame __caframe = cframe;
			Flowable res = null;
			SegmentAtom segvalue = new SegmentAtom ( iseg , exp );
			cframe = cframe.addBinding ( new Binding ( Symbols3.SegmentKey , segvalue ));
			while ( exp !=  Compound.nil )
			{
				if ( ( res = ChainConjunctions ( exp , cframe , env , globals ) ) !=  KStream.theEmptyStream )
				{
					Flowable pres = res;
					return ( ( pres.interleave ( new GenericPromise ( this ,7, new object[]{exp, iseg , __caframe , env , globals} ) ) ) );
				}
				segvalue.setEnd ( exp = exp.cdr );
			}
			return ( ChainConjunctions ( exp , cframe , env , globals ));
		}

		/// <summary>
		/// Label 6 binds the tail segment for every frame the element yields.
		/// </summary>
		public Flowable ChainConjunctions ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			( exp !=  Compound.nil ) ?
			( ( ( EvaluateConjunction ( exp.car , cframe , env , globals )  ).flatmap ( new GenericInternalFunction ( this , 6, new object[]{ exp.cdr , env , globals } )  ) ) ) :(  KStream.theEmptyStream );

		public Flowable StartConjunctionsChain ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			BindConjunctionsSegment ( exp , exp , cframe , env , globals );

		public Flowable BindConjunctionsSegment ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.TailSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		public Flowable EvaluateConjunction ( Sexp exp , Frame cframe , Environment env , Globals globals ) =>
			( ( exp = WfeHelper.wfeCheckExpression ( exp )  ) !=  null ) ?
			( EvaluateConjunctionHead ( ( Compound )exp , cframe , env , globals ) ) :(  KStream.theEmptyStream );

		/// <summary>
		/// The same marker test as EvaluateAlternativeHead, feeding BindConjunctionsRest.
		/// </summary>
		public Flowable EvaluateConjunctionHead ( Compound exp , Frame cframe , Environment env , Globals globals )
		{
			if ( exp !=  Compound.nil )
			{
				if ( exp.car.equalp ( Symbols3.MarkerKey ) ||
					 exp.car.typedExpressionp ( )  &&  exp.car.getExpression ( ).equalp ( Symbols3.MarkerKey ) )
				{
					cframe = cframe.addBinding ( new Binding ( Symbols3.HeadKey ,exp.car ));exp = exp.cdr;
				}
				else
					return (  KStream.theEmptyStream );
			}
			else
				return (  KStream.theEmptyStream );

			return ( BindConjunctionsRest ( exp , exp , cframe , env , globals ));
		}

		public Flowable BindConjunctionsRest ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.RestSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		/// <summary>
		/// Differs from ApplyAlternatives only in the outer function, ConjunctionsKey.
		/// </summary>
		public Flowable ApplyConjunctions ( Environment env , Globals globals ) =>
			env.lookupVariable ( Symbols3.ConjunctionsKey ).apply ( 
				env.lookupVariable ( Symbols3.SegmentKey ).crossAppend ( 
					env.lookupVariable ( Symbols3.ConcatFunction ).apply (
						env.lookupVariable ( Symbols3.HeadKey ).apply ( 
							env.lookupVariable ( Symbols3.RestSegmentKey ).crossAppend (  Compound.nil ),  null , globals ).crossCons (  Compound.nil ),  null , globals ).crossCons ( 
								env.lookupVariable ( Symbols3.TailSegmentKey ).crossAppend (  Compound.nil ))),  null , globals );

		/// <summary>
		/// The sequence family uses labels 3, 4 and 5 and ends in SequencesKey's value.
		/// </summary>
		public Flowable EvaluateSequences ( Compound exp , Environment env , Globals globals )
		{
			Frame cframe =  PairFrame.nil;
			return InterleaveSequences ( exp , exp , cframe , env , globals );
		}

		public Flowable InterleaveSequences ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals )
		{
			Frame __caframe = cframe;
			Flowable res = null;
			SegmentAtom segvalue = new SegmentAtom ( iseg , exp );
			cframe = cframe.addBinding ( new Binding ( Symbols3.SegmentKey , segvalue ));
			while ( exp !=  Compound.nil )
			{
				if ( ( res = ChainSequences ( exp , cframe , env , globals ) ) !=  KStream.theEmptyStream )
				{
					Flowable pres = res;
					// Label 4 restarts this scan one element further on, with the same iseg.
					return ( ( pres.interleave ( new GenericPromise ( this ,4, new object[]{exp, iseg , __caframe , env , globals} ) ) ) );
				}
				segvalue.setEnd ( exp = exp.cdr );
			}
			return ( ChainSequences ( exp , cframe , env , globals ));
		}

		/// <summary>
		/// Label 3 receives each frame and adds the tail after this element.
		/// </summary>
		public Flowable ChainSequences ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			( exp !=  Compound.nil ) ?
			( ( ( EvaluateSequence ( exp.car , cframe , env , globals )  ).flatmap ( new GenericInternalFunction ( this , 3, new object[]{ exp.cdr , env , globals } )  ) ) ) :(  KStream.theEmptyStream );

		public Flowable StartSequencesChain ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			BindSequencesSegment ( exp , exp , cframe , env , globals );

		public Flowable BindSequencesSegment ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.TailSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		public Flowable EvaluateSequence ( Sexp exp , Frame cframe , Environment env , Globals globals ) =>
			( ( exp = WfeHelper.wfeCheckExpression ( exp )  ) !=  null ) ?
			( EvaluateSequenceHead ( ( Compound )exp , cframe , env , globals ) ) :(  KStream.theEmptyStream );

		public Flowable EvaluateSequenceHead ( Compound exp , Frame cframe , Environment env , Globals globals )
		{
			if ( exp !=  Compound.nil )
			{
				if ( exp.car.equalp ( Symbols3.MarkerKey ) ||
					 exp.car.typedExpressionp ( )  &&  exp.car.getExpression ( ).equalp ( Symbols3.MarkerKey ) )
				{
					cframe = cframe.addBinding ( new Binding ( Symbols3.HeadKey ,exp.car ));exp = exp.cdr;
				}
				else
					return (  KStream.theEmptyStream );
			}
			else
				return (  KStream.theEmptyStream );

			return ( BindSequencesRest ( exp , exp , cframe , env , globals ));
		}

		public Flowable BindSequencesRest ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.RestSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		/// <summary>
		/// Differs from the other apply methods only in the outer function, SequencesKey.
		/// </summary>
		public Flowable ApplySequences ( Environment env , Globals globals ) =>
			env.lookupVariable ( Symbols3.SequencesKey ).apply ( 
				env.lookupVariable ( Symbols3.SegmentKey ).crossAppend ( 
					env.lookupVariable ( Symbols3.ConcatFunction ).apply (
						env.lookupVariable ( Symbols3.HeadKey ).apply ( 
							env.lookupVariable ( Symbols3.RestSegmentKey ).crossAppend (  Compound.nil ),  null , globals ).crossCons (  Compound.nil ),  null , globals ).crossCons ( 
								env.lookupVariable ( Symbols3.TailSegmentKey ).crossAppend (  Compound.nil ))),  null , globals );

		/// <summary>
		/// The branch family uses labels 0, 1 and 2. Its final function is looked up under
		/// SeparatorKey.
		/// </summary>
		public Flowable EvaluateBranches ( Compound exp , Environment env , Globals globals )
		{
			Frame cframe =  PairFrame.nil;
			return InterleaveBranches ( exp , exp , cframe , env , globals );
		}

		public Flowable InterleaveBranches ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals )
		{
			Frame __caframe = cframe;
			Flowable res = null;
			SegmentAtom segvalue = new SegmentAtom ( iseg , exp );
			cframe = cframe.addBinding ( new Binding ( Symbols3.SegmentKey , segvalue ));
			while ( exp !=  Compound.nil )
			{
				if ( ( res = ChainBranches ( exp , cframe , env , globals ) ) !=  KStream.theEmptyStream )
				{
					Flowable pres = res;
					// Label 1 resumes the branch scan after the current position.
					return ( ( pres.interleave ( new GenericPromise ( this ,1, new object[]{exp, iseg , __caframe , env , globals} ) ) ) );
				}
				segvalue.setEnd ( exp = exp.cdr );
			}
			return ( ChainBranches ( exp , cframe , env , globals ));
		}

		/// <summary>
		/// Label 0 adds the tail segment to each branch frame.
		/// </summary>
		public Flowable ChainBranches ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			( exp !=  Compound.nil ) ?
			( ( ( EvaluateBranch ( exp.car , cframe , env , globals )  ).flatmap ( new GenericInternalFunction ( this , 0, new object[]{ exp.cdr , env , globals } )  ) ) ) :(  KStream.theEmptyStream );

		public Flowable StartBranchesChain ( Compound exp , Frame cframe , Environment env , Globals globals ) =>
			BindBranchesSegment ( exp , exp , cframe , env , globals );

		public Flowable BindBranchesSegment ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.TailSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		public Flowable EvaluateBranch ( Sexp exp , Frame cframe , Environment env , Globals globals ) =>
			( ( exp = WfeHelper.wfeCheckExpression ( exp )  ) !=  null ) ?
			( EvaluateBranchHead ( ( Compound )exp , cframe , env , globals ) ) :(  KStream.theEmptyStream );

		public Flowable EvaluateBranchHead ( Compound exp , Frame cframe , Environment env , Globals globals )
		{
			if ( exp !=  Compound.nil )
			{
				if ( exp.car.equalp ( Symbols3.MarkerKey ) ||
					 exp.car.typedExpressionp ( )  &&  exp.car.getExpression ( ).equalp ( Symbols3.MarkerKey ) )
				{
					cframe = cframe.addBinding ( new Binding ( Symbols3.HeadKey ,exp.car ));exp = exp.cdr;
				}
				else
					return (  KStream.theEmptyStream );
			}
			else
				return (  KStream.theEmptyStream );

			return ( BindBranchesRest ( exp , exp , cframe , env , globals ));
		}

		public Flowable BindBranchesRest ( Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals ) =>
			cframe = cframe.addBinding ( new Binding ( Symbols3.RestSegmentKey , new SegmentAtom ( exp ,  Compound.nil )));

		/// <summary>
		/// The outer function here is SeparatorKey's value; the nested head, concat and tail calls
		/// match the other families.
		/// </summary>
		public Flowable ApplyBranches ( Environment env , Globals globals ) =>
			env.lookupVariable ( Symbols3.SeparatorKey ).apply ( 
				env.lookupVariable ( Symbols3.SegmentKey ).crossAppend ( 
					env.lookupVariable ( Symbols3.ConcatFunction ).apply (
						env.lookupVariable ( Symbols3.HeadKey ).apply ( 
							env.lookupVariable ( Symbols3.RestSegmentKey ).crossAppend (  Compound.nil ),  null , globals ).crossCons (  Compound.nil ),  null , globals ).crossCons ( 
								env.lookupVariable ( Symbols3.TailSegmentKey ).crossAppend (  Compound.nil ))),  null , globals );

        /// <summary>
        /// Continuation dispatcher, and state layouts depend on the label. Chain labels (0, 3, 6,
        /// 9) get {rest list, env, globals} with the frame as arg. Interleave labels (1, 4, 7, 10)
        /// get {position, iseg, frame without segment, env, globals} and step past state[0]. Apply
        /// labels (2, 5, 8, 11) get {globals} and adjoin arg's head to the closure's own env field.
        /// An unknown label returns null.
        /// </summary>
        public override Flowable call ( int label, object[] state , Sexp arg )
		{
			Flowable result = null;
			switch ( label )
			{
				case 0 :
					result = StartBranchesChain ((Compound)state[0],  (Frame) arg , (Environment)state[1] , (Globals)state[2] );
					break;
				case 1 :
					result = InterleaveBranches (((Compound)state[0]).cdr,((Compound)state[1]), (Frame)state[2] , (Environment)state[3] , (Globals)state[4] );
					break;
				// The adjoined environment goes through the static InternalFunction.addjoinresult
				// before being used, so its value is whatever the latest such call stored.
				case 2 :
					InternalFunction.addjoinresult = env.adjoin (
						(Frame) arg.getHead() );
					result =  ApplyBranches (InternalFunction.addjoinresult, 
						(Globals)state[0] );
					break;
				case 3 :
					result = StartSequencesChain ((Compound)state[0],  (Frame) arg , (Environment)state[1] , (Globals)state[2] );
					break;
				case 4 :
					result = InterleaveSequences (((Compound)state[0]).cdr,((Compound)state[1]), (Frame)state[2] , (Environment)state[3] , (Globals)state[4] );
					break;
				case 5 :
					InternalFunction.addjoinresult = env.adjoin (
						(Frame) arg.getHead() );
					result =  ApplySequences (InternalFunction.addjoinresult, 
						(Globals)state[0] );
					break;
				case 6 :
					result = StartConjunctionsChain ((Compound)state[0],  (Frame) arg , (Environment)state[1] , (Globals)state[2] );
					break;
				case 7 :
					result = InterleaveConjunctions (((Compound)state[0]).cdr,((Compound)state[1]), (Frame)state[2] , (Environment)state[3] , (Globals)state[4] );
					break;
				case 8 :
					InternalFunction.addjoinresult = env.adjoin (
						(Frame) arg.getHead() );
					result =  ApplyConjunctions (InternalFunction.addjoinresult, 
						(Globals)state[0] );
					break;
				case 9 :
					result = StartAlternativesChain ((Compound)state[0],  (Frame) arg , (Environment)state[1] , (Globals)state[2] );
					break;
				case 10 :
					result = InterleaveAlternatives (((Compound)state[0]).cdr,((Compound)state[1]), (Frame)state[2] , (Environment)state[3] , (Globals)state[4] );
					break;
				case 11 :
					InternalFunction.addjoinresult = env.adjoin (
						(Frame) arg.getHead() );
					result =  ApplyAlternatives (InternalFunction.addjoinresult, 
						(Globals)state[0] );
					break;
			}
			return result;
		}
		/// <summary>
		/// Chooses the family in apply: 0 branches, 1 sequences, 2 conjunctions, 3 alternatives.
		/// For any other value temp stays null and apply returns null.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// Only env is kept, through the base constructor, and it becomes the env field read by
		/// apply and call; globals is not stored.
		/// </summary>
		public BranchingClosure(int cid, Environment env , Globals globals):base ( env ) => closureid = cid;

        /// <summary>
        /// Runs the chosen family's scan over args. If exp is not TerminatorKey, only the first
        /// frame is used and the result comes from one direct call. With TerminatorKey every frame
        /// is flatmapped through the family's apply label.
        /// </summary>
        public override Flowable apply ( Compound args , Flowable exp , Globals globals )
		{
			Flowable result = null;
			Flowable temp = null;
			switch ( this.closureid )
			{
				case 0 :
					temp = EvaluateBranches(args,  env , globals );
					// Both this test and the TerminatorKey test compare references, not structure.
					if ( temp !=  KStream.theEmptyStream )
						if ( exp !=  Symbols3.TerminatorKey )
							result =  ApplyBranches (
								env.adjoin ( (Frame) temp.getHead() )
								,  globals );
						else
							result =  ( ( temp.flatmap ( 
								new GenericInternalFunction ( 
								this , 2 , new object[]{ globals})) ) );

					break;
				case 1 :
					temp = EvaluateSequences(args,  env , globals );
					if ( temp !=  KStream.theEmptyStream )
						if ( exp !=  Symbols3.TerminatorKey )
							result =  ApplySequences (
								env.adjoin ( (Frame) temp.getHead() )
								,  globals );
						else
							result =  ( ( temp.flatmap ( 
								new GenericInternalFunction ( 
								this , 5 , new object[]{ globals})) ) );

					break;
				case 2 :
					temp = EvaluateConjunctions(args,  env , globals );
					if ( temp !=  KStream.theEmptyStream )
						if ( exp !=  Symbols3.TerminatorKey )
							result =  ApplyConjunctions (
								env.adjoin ( (Frame) temp.getHead() )
								,  globals );
						else
							result =  ( ( temp.flatmap ( 
								new GenericInternalFunction ( 
								this , 8 , new object[]{ globals})) ) );

					break;
				case 3 :
					temp = EvaluateAlternatives(args,  env , globals );
					if ( temp !=  KStream.theEmptyStream )
						if ( exp !=  Symbols3.TerminatorKey )
							result =  ApplyAlternatives (
								env.adjoin ( (Frame) temp.getHead() )
								,  globals );
						else
							result =  ( ( temp.flatmap ( 
								new GenericInternalFunction ( 
								this , 11 , new object[]{ globals})) ) );

					break;
			}
			// With no match, TerminatorKey gives the empty stream and a SymbolAtom exp is returned
			// unchanged. Any other exp throws OutOfTheLanguageException.
			if ( temp ==  KStream.theEmptyStream )
			  if ( exp ==  Symbols3.TerminatorKey )
				result =  ( KStream.theEmptyStream );
			  else 
			    if ( exp is SymbolAtom )
				  result =  exp;
			    else
				  throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
