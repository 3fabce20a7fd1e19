/*
 * Rewrites syntax-tree terms with five rewrite rules held in one closure class, where closureid
 * picks the rule. apply runs the chosen rule's matcher on the argument list, and the matcher
 * yields a stream of binding frames. Matchers chain their steps with flatmap and
 * GenericInternalFunction continuations, whose integer labels lead back into call. When a match
 * succeeds, a builder looks up the bound names in the closure's environment extended by a frame,
 * then applies the looked-up constructors. Rules 0 and 2 create closures 1 and 3, which capture
 * that extended environment and are mapped over a bound segment.
 */
using System;

using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.exceptions;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq {
	/// <summary>
	/// Rule ids 0 to 4 are dispatched in apply, and continuation labels 0 to 9 are dispatched in
	/// call; a label number and the state array built for it must stay in step.
	/// </summary>
	[System.Serializable]
	public class CrossProductClosure : ClosureAtom {
		/// <summary>
		/// Rule 4 matcher: it fails on an empty argument list, matches the first argument as an
		/// ArrayAccessNode term, and then uses label 8 to bind the remaining arguments as Indexes2
		/// in each resulting frame.
		/// </summary>
		public Flowable ExpandHeadProduct(Compound exp, Environment env, Globals globals) {
			Frame newframe = PairFrame.nil;
			if( exp == Compound.nil ) {
				return KStream.theEmptyStream;
			}
			return ExpandSegmentPattern( exp.car,
				newframe,
				env,
				globals
				).flatmap( new GenericInternalFunction( this, 8,
				new Object[] { exp.cdr, env, globals } ) );
		}

		/// <summary>
		/// Uses the whole list as both the segment and its start, so Indexes2 covers every argument
		/// after the first.
		/// </summary>
		public Flowable BindSegmentFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
			return this.BindSegmentWithTail( exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		/// <summary>
		/// Ends the segment at Compound.nil, so it runs to the end of the list; iseg is not used.
		/// </summary>
		public Flowable BindSegmentWithTail(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding( new Binding( CommonSymbols.Indexes2, new SegmentAtom(exp, Compound.nil) )
				);
		}

		/// <summary>
		/// Returns no frames unless the term is an ArrayAccessNode functor application; on a match
		/// only its argument list is passed on.
		/// </summary>
		public Flowable ExpandSegmentPattern(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( ( exp =  WfeHelper.wfeFunctorCheckExpression(exp,  CommonSymbols.ArrayAccessNode) ) != null ) {
				return this.BindLeadingItem( ((Compound)exp).cdr,
					cframe,
					env,
					globals
					);
			} else {
				return KStream.theEmptyStream;
			}// end WFEcheck
		}

		/// <summary>
		/// Binds ArrayRef to the first argument of the inner ArrayAccessNode, and Indexes1 to all
		/// the arguments after it. For example, (ArrayAccessNode a i j) binds ArrayRef=a and
		/// Indexes1=[i j], and an empty argument list fails.
		/// </summary>
		public Flowable BindLeadingItem(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				cframe = cframe.addBinding( new Binding( CommonSymbols.ArrayRef, (Flowable)exp.car )
					);
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}// end checkdef
			return BindRemainingSegment( exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		/// <summary>
		/// Binds Indexes1 as a segment, which may be empty, running from exp to the end of the
		/// list.
		/// </summary>
		public Flowable BindRemainingSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding( new Binding( CommonSymbols.Indexes1, new SegmentAtom(exp, Compound.nil) )
				);
		}

		/// <summary>
		/// Builds ArrayAccessNode(ArrayRef, Indexes1..., Indexes2...). ArrayRef is consed in as one
		/// item, while both segments are spliced in with crossAppend, so an inner access with
		/// indexes [i] and outer indexes [j k] yields one access with indexes i j k.
		/// </summary>
		public Flowable ProductOfSegments(Environment env, Globals globals) {
			return env.lookupVariable(
				CommonSymbols.ArrayAccessNode).apply( env.lookupVariable(CommonSymbols.ArrayRef).crossCons( env
				.lookupVariable(CommonSymbols.Indexes1).crossAppend( env.lookupVariable(CommonSymbols.Indexes2).crossAppend(Compound.nil)
				) ), null, globals
				);
		}

		/// <summary>
		/// Rule 2 matcher: the first argument must be a ModifiersNode with no arguments, and label
		/// 6 then continues into BindPairedItems with the rest of the list.
		/// </summary>
		public Flowable ExpandHeadTerms(Compound exp, Environment env, Globals globals) {
			Frame newframe = PairFrame.nil;
			if( exp == Compound.nil ) {
				return KStream.theEmptyStream;
			}
			return ExpandFunctorTail( exp.car,
				newframe,
				env,
				globals
				).flatmap( new GenericInternalFunction( this, 6,
				new Object[] { exp.cdr, env, globals } ) );
		}

		/// <summary>
		/// Binds Type to the next item and F1 to the one after it, which must have type
		/// VjVariableDecl. A third item that is also a VjVariableDecl is required, so at least two
		/// declarations must follow Type.
		/// </summary>
		public Flowable BindPairedItems(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				cframe = cframe.addBinding( new Binding( CommonSymbols.Type, (Flowable)exp.car )
					);
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}// end checkdef
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				// F1 is checked by its own type test here before being bound; any item that fails
				// the test ends the match with no frames.
				if( !( AMHelper.isType( CommonSymbols.VjVariableDecl,
					exp.car,
					env,
					globals
					) ) ) {
					return KStream.theEmptyStream;
				}// end ifcheck
				cframe = cframe.addBinding( new Binding( CommonSymbols.F1, (Flowable)exp.car )
					);
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}// end checkdef
			if( exp == Compound.nil ) {
				return KStream.theEmptyStream;
			}
			// Label 5 hands MatchItemSequence the tail after the third item together with the list
			// that starts at that item. That list start makes the third item the first element of
			// the ExtraFields segment.
			return RequireTypeOrPass( exp.car,
				cframe,
				env,
				globals
				).flatmap( new GenericInternalFunction( this, 5,
				new Object[] { exp.cdr, exp, env, globals } ) );
		}

		/// <summary>
		/// ExtraFields is bound to a SegmentAtom that starts at iseg. Its end is moved forward by
		/// setEnd after each item accepted by the loop, so the binding already placed in the frame
		/// sees the final extent.
		/// </summary>
		public Flowable MatchItemSequence(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			Flowable acc = null;
			// newframe is the frame before ExtraFields is added; the type checks thread through
			// it, while the frame returned at the end is cframe, which carries ExtraFields.
			Frame newframe = cframe;
			SegmentAtom ap = new SegmentAtom( iseg, exp );
			cframe = cframe.addBinding( new Binding( CommonSymbols.ExtraFields, ap )
				);
			while( exp != Compound.nil ) {// checkdef : exp != Compound.nil : while
				if( ( acc = RequireTypeMatch( exp.car,
					newframe,
					env,
					globals
					) ) != KStream.theEmptyStream ) {
					exp = exp.cdr;
					// When the check yields one frame the loop continues in place; otherwise
					// matching resumes for each frame through label 4.
					if( acc.isSingletonStream() ) {
						newframe = (Frame) acc.getHead();
					} else {
						return acc.flatmap( new GenericInternalFunction( this, 4,
							new Object[] { exp, iseg, env, globals } ) );
					}
				} else {
					// falseexp
					return RequireEmptyTail( exp,
						cframe,
						env,
						globals
						);
				};
				// Moves the segment end past the item just accepted. With three trailing
				// declarations d2 d3 d4, ExtraFields grows from [d2] to [d2 d3 d4].
				ap.setEnd(exp);
			}// end checkdef
			// Reached only once every item has passed, so the frame carrying the full ExtraFields
			// segment is returned.
			return RequireEmptyTail( exp,
				cframe,
				env,
				globals
				);
		}

		/// <summary>
		/// Passes the frame through unchanged when exp has type VjVariableDecl, and returns the
		/// empty stream otherwise.
		/// </summary>
		public Flowable RequireTypeMatch(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( !( AMHelper.isType( CommonSymbols.VjVariableDecl,
				exp,
				env,
				globals
				) ) ) {
				return KStream.theEmptyStream;
			}// end ifcheck
			return cframe;
		}

		/// <summary>
		/// Same test as RequireTypeMatch, used for the first item of the ExtraFields segment.
		/// </summary>
		public Flowable RequireTypeOrPass(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( !( AMHelper.isType( CommonSymbols.VjVariableDecl,
				exp,
				env,
				globals
				) ) ) {
				return KStream.theEmptyStream;
			}// end ifcheck
			return cframe;
		}

		/// <summary>
		/// Succeeds only when nothing is left. A non-empty tail, such as one left by an item that
		/// failed the type test, yields no frames.
		/// </summary>
		public Flowable RequireEmptyTail(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp == Compound.nil ) {
				return cframe;
			}
			// falseexp
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Accepts only a ModifiersNode application, and its argument list must be empty.
		/// </summary>
		public Flowable ExpandFunctorTail(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( ( exp =  WfeHelper.wfeFunctorCheckExpression(exp,  CommonSymbols.ModifiersNode) ) != null ) {
				return this.RequireEmptyFrame( ((Compound)exp).cdr,
					cframe,
					env,
					globals
					);
			} else {
				return KStream.theEmptyStream;
			}// end WFEcheck
		}

		public Flowable RequireEmptyFrame(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp == Compound.nil ) {
				return cframe;
			}
			// falseexp
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Builds BlockNode(FieldsDeclNode(ModifiersNode(), Type, F1), ...), followed by MapSegment
		/// applied to closure 3 and ExtraFields. Closure 3 is created with this extended
		/// environment, so its builder can see Type.
		/// </summary>
		public Flowable ExpandTripleProduct(Environment env, Globals globals) {
			return env.lookupVariable(
				CommonSymbols.BlockNode).apply( env.lookupVariable(CommonSymbols.FieldsDeclNode).apply( env.lookupVariable(CommonSymbols.ModifiersNode).apply(
				Compound.nil, null, globals
				).crossCons( env.lookupVariable(CommonSymbols.Type).crossCons( env.lookupVariable(CommonSymbols.F1)
				.crossCons(Compound.nil)
				) ), null, globals
				).crossCons( env.lookupVariable(CommonSymbols.MapSegment).apply( new CrossProductClosure( 3, env, globals )
				.crossCons( env.lookupVariable(CommonSymbols.ExtraFields)
				.crossCons(Compound.nil)
				), null, globals
				).crossAppend(Compound.nil)
				), null, globals
				);
		}

		/// <summary>
		/// Rule 3 matcher: it accepts exactly one argument and binds it as F; an empty list or two
		/// or more arguments give the empty stream.
		/// </summary>
		public Flowable BindSingleItem(Compound exp, Environment env, Globals globals) {
			Frame newframe = PairFrame.nil;
			if( exp != Compound.nil) {// checkdef : exp != Compound.nil : if
				if( exp.cdr == Compound.nil ) {// checkdef : exp.cdr == Compound.nil : if
					newframe = newframe.addBinding( new Binding( CommonSymbols.F, (Flowable)exp.car )
						);
					return newframe;
				}
			}// end checkdef
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Builds FieldsDeclNode(ModifiersNode(), Type, F). Type is not bound by rule 3 itself and
		/// comes from the environment captured when ExpandTripleProduct created the closure.
		/// </summary>
		public Flowable ProductOfTwoLists(Environment env, Globals globals) {
			return env.lookupVariable(
				CommonSymbols.FieldsDeclNode).apply( env.lookupVariable(CommonSymbols.ModifiersNode).apply(
				Compound.nil, null, globals
				).crossCons( env.lookupVariable(CommonSymbols.Type).crossCons( env.lookupVariable(CommonSymbols.F)
				.crossCons(Compound.nil)
				) ), null, globals
				);
		}

		/// <summary>
		/// Rule 0 matcher: the first argument must be an empty ModifiersNode application, and label
		/// 2 continues with the rest of the list.
		/// </summary>
		public Flowable ExpandListHead(Compound exp, Environment env, Globals globals) {
			Frame newframe = PairFrame.nil;
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				return ExpandOptionalTerm( exp.car,
					newframe,
					env,
					globals
					).flatmap( new GenericInternalFunction( this, 2,
					new Object[] { exp.cdr, env, globals } ) );
			} else {
				return KStream.theEmptyStream;
			}
		}

		/// <summary>
		/// The second argument must be an IdNode term; label 1 then binds everything after it as
		/// Decls.
		/// </summary>
		public Flowable ExpandListItems(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				return ExpandListFunctor( exp.car,
					cframe,
					env,
					globals
					).flatmap( new GenericInternalFunction( this, 1,
					new Object[] { exp.cdr, env, globals } ) );
			} else {
				return KStream.theEmptyStream;
			}
		}

		public Flowable BindWholeList(Compound exp, Frame cframe, Environment env, Globals globals) {
			return this.BindListSegment( exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		/// <summary>
		/// Decls runs from exp to the end of the list and may be empty.
		/// </summary>
		public Flowable BindListSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding( new Binding( CommonSymbols.Decls, new SegmentAtom(exp, Compound.nil) )
				);
		}

		public Flowable ExpandListFunctor(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( ( exp =  WfeHelper.wfeFunctorCheckExpression(exp,  CommonSymbols.IdNode) ) != null ) {
				return this.RequireSymbolPair( ((Compound)exp).cdr,
					cframe,
					env,
					globals
					);
			} else {
				return KStream.theEmptyStream;
			}// end WFEcheck
		}

		/// <summary>
		/// Matches only an argument list of exactly one item that is equalp to
		/// PhpSymbolTable.EmptyString.
		/// </summary>
		public Flowable RequireSymbolPair(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				if( exp.cdr == Compound.nil ) {// checkdef : exp.cdr == Compound.nil : if
					if( exp.car.equalp((Sexp)PhpSymbolTable.EmptyString) ) {
						return cframe;
					}// end checkdef
				}
			}// end checkdef
			return KStream.theEmptyStream;
		}

		public Flowable ExpandOptionalTerm(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( ( exp =  WfeHelper.wfeFunctorCheckExpression(exp,  CommonSymbols.ModifiersNode) ) != null ) {
				return this.RequireEmptyList( ((Compound)exp).cdr,
					cframe,
					env,
					globals
					);
			} else {
				return KStream.theEmptyStream;
			}// end WFEcheck
		}

		public Flowable RequireEmptyList(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp == Compound.nil ) {
				return cframe;
			}
			// falseexp
			return KStream.theEmptyStream;
		}

		/// <summary>
		/// Builds BlockNode with the result of MapSegment over Decls spliced in, mapping closure 1
		/// over each declaration. Closure 1 is created with the environment extended by the rule 0
		/// frame.
		/// </summary>
		public Flowable ProductWithNil(Environment env, Globals globals) {
			return env.lookupVariable(
				CommonSymbols.BlockNode).apply( env.lookupVariable(CommonSymbols.MapSegment).apply( new CrossProductClosure( 1, env, globals )
				.crossCons( env.lookupVariable(CommonSymbols.Decls)
				.crossCons(Compound.nil)
				), null, globals
				).crossAppend(Compound.nil)
				, null, globals
				);
		}

		/// <summary>
		/// Rule 1 matcher: it takes exactly one argument, which must be a FieldDeclNode term.
		/// </summary>
		public Flowable ExpandSingleList(Compound exp, Environment env, Globals globals) {
			Frame newframe = PairFrame.nil;
			if( exp != Compound.nil) {// checkdef : exp != Compound.nil : if
				if( exp.cdr == Compound.nil ) {// checkdef : exp.cdr == Compound.nil : if
					return ExpandPatternItem( exp.car,
						newframe,
						env,
						globals
						);
				}
			}// end checkdef
			return KStream.theEmptyStream;
		}

		public Flowable ExpandPatternItem(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if( ( exp =  WfeHelper.wfeFunctorCheckExpression(exp,  CommonSymbols.FieldDeclNode) ) != null ) {
				return BindPairOfItems( ((Compound)exp).cdr,
					cframe,
					env,
					globals
					);
			} else {
				return KStream.theEmptyStream;
			}// end WFEcheck
		}

		/// <summary>
		/// Binds NameSymbol to the first argument, Dim to the second, and Value to the segment
		/// after them. Fewer than two arguments fail, so (FieldDeclNode n d) still matches with an
		/// empty Value.
		/// </summary>
		public Flowable BindPairOfItems(Compound exp, Frame cframe, Environment env, Globals globals) {
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				cframe = cframe.addBinding( new Binding( CommonSymbols.NameSymbol, (Flowable)exp.car )
					);
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}// end checkdef
			if( exp != Compound.nil ) {// checkdef : exp != Compound.nil : if
				cframe = cframe.addBinding( new Binding( CommonSymbols.Dim, (Flowable)exp.car )
					);
				exp = exp.cdr;
			} else {
				return KStream.theEmptyStream;
			}// end checkdef
			return BindPairSegment( exp,
				exp,
				cframe,
				env,
				globals
				);
		}

		public Flowable BindPairSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			return cframe = cframe.addBinding( new Binding( CommonSymbols.Value, new SegmentAtom(exp, Compound.nil) )
				);
		}

		/// <summary>
		/// Builds StaticVarNode(IdNode(NameSymbol), Value...), with Value spliced in. Dim is bound
		/// but not used here.
		/// </summary>
		public Flowable ProductOfPairs(Environment env, Globals globals) {
			return env.lookupVariable(
				CommonSymbols.StaticVarNode).apply( env.lookupVariable(CommonSymbols.IdNode).apply( env.lookupVariable(
				CommonSymbols.NameSymbol).crossCons(
				Compound.nil)
				, null, globals
				).crossCons( env.lookupVariable(
				CommonSymbols.Value).crossAppend(
				Compound.nil)
				), null, globals );
		}

		/// <summary>
		/// Continuation dispatcher: arg is the frame or stream element produced by the previous
		/// step. Labels 0, 3, 7 and 9 run builders, and the other labels resume matching with the
		/// state saved when the continuation was created.
		/// </summary>
		public override Flowable call(int label, Object[] state, Sexp arg) {
			Flowable retval = null;
			switch( label) {// checkstate
				case 0: {
					// The builder sees the captured environment extended by the head of this
					// element, and the extended environment is also stored in the static
					// InternalFunction.addjoinresult.
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
					retval = ProductOfPairs( InternalFunction.addjoinresult,
						(Globals)state[0]);
					break;
				}
				case 1: {
					retval = BindWholeList( (Compound)state[0],
						(Frame)((Sexp)arg),
						(Environment)state[1],
						(Globals)state[2]);
					break;
				}
				case 2: {
					retval = ExpandListItems( (Compound)state[0],
						(Frame)((Sexp)arg),
						(Environment)state[1],
						(Globals)state[2]);
					break;
				}
				case 3: {
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
					retval = ProductWithNil( InternalFunction.addjoinresult,
						(Globals)state[0]);
					break;
				}
				case 4: {
					// Labels 4 and 5 both resume MatchItemSequence, and their state arrays have
					// the same layout.
					retval = MatchItemSequence( (Compound)state[0],
						(Compound)state[1],
						(Frame)((Sexp)arg),
						(Environment)state[2],
						(Globals)state[3]);
					break;
				}
				case 5: {
					retval = MatchItemSequence( (Compound)state[0],
						(Compound)state[1],
						(Frame)((Sexp)arg),
						(Environment)state[2],
						(Globals)state[3]);
					break;
				}
				case 6: {
					retval = BindPairedItems( (Compound)state[0],
						(Frame)((Sexp)arg),
						(Environment)state[1],
						(Globals)state[2]);
					break;
				}
				case 7: {
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
					retval = ExpandTripleProduct( InternalFunction.addjoinresult,
						(Globals)state[0]);
					break;
				}
				case 8: {
					retval = BindSegmentFrame( (Compound)state[0],
						(Frame)((Sexp)arg),
						(Environment)state[1],
						(Globals)state[2]);
					break;
				}
				case 9: {
					InternalFunction.addjoinresult = env.adjoin((Frame)((Sexp)arg).getHead());
					retval = ProductOfSegments( InternalFunction.addjoinresult,
						(Globals)state[0]);
					break;
				}
				default: {
					break;
				}
			}// end checkstate
			return retval;
		}

		/// <summary>
		/// Selects the rule in apply and is fixed by the constructor.
		/// </summary>
		private int closureid = 0;
		public CrossProductClosure ( int cid, Environment env, Globals globals )
			:  base( env )
			{
			closureid = cid;
		}

		/// <summary>
		/// Runs the rule's matcher on args. Without CallXOperator, only the first frame is used to
		/// build one result. With CallXOperator, the builder is flatmapped over every frame, so
		/// every match contributes.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable retval = null;
			Flowable auxval = null;
			switch( closureid) {// checkstate
				case 3: {
					auxval = BindSingleItem( args,
						env,
						globals
						);
					// Rule 3 has no CallXOperator branch and always builds from the first frame.
					if( auxval != KStream.theEmptyStream ) {
						retval = ProductOfTwoLists( env.adjoin((Frame)auxval.getHead()),
							globals );
					}
					break;
				}
				case 1: {
					auxval = ExpandSingleList( args,
						env,
						globals
						);
					if( auxval != KStream.theEmptyStream ) {
						if( exp != CommonSymbols.CallXOperator ) {
							retval = ProductOfPairs( env.adjoin((Frame)auxval.getHead()),
								globals );
						} else {
							retval = auxval.flatmap( new GenericInternalFunction( this, 0, 
							new Object[] { globals } )
							);
						}
					}
					break;
				}
				case 4: {
					auxval = ExpandHeadProduct( args,
						env,
						globals
						);
					if( auxval != KStream.theEmptyStream ) {
						if( exp != CommonSymbols.CallXOperator ) {
							retval = ProductOfSegments( env.adjoin((Frame)auxval.getHead()),
								globals );
						} else {
							retval = auxval.flatmap( new GenericInternalFunction( this, 9, 
							new Object[] { globals } )
							);
						}
					}
					break;
				}
				case 2: {
					auxval = ExpandHeadTerms( args,
						env,
						globals
						);
					if( auxval != KStream.theEmptyStream ) {
						if( exp != CommonSymbols.CallXOperator ) {
							retval = ExpandTripleProduct( env.adjoin((Frame)auxval.getHead()),
								globals );
						} else {
							retval = auxval.flatmap( new GenericInternalFunction( this, 7, 
							new Object[] { globals } )
							);
						}
					}
					break;
				}
				case 0: {
					auxval = ExpandListHead( args,
						env,
						globals
						);
					if( auxval != KStream.theEmptyStream ) {
						if( exp != CommonSymbols.CallXOperator ) {
							retval = ProductWithNil( env.adjoin((Frame)auxval.getHead()),
								globals );
						} else {
							retval = auxval.flatmap( new GenericInternalFunction( this, 3, 
							new Object[] { globals } )
							);
						}
					}
					break;
				}
				default: {
					break;
				}
			}// end checkstate
			// On no match, CallXOperator gets the empty stream and a SymbolAtom exp is returned
			// unchanged; any other exp raises OutOfTheLanguageException.
			if( auxval == KStream.theEmptyStream ) {
				if( exp == CommonSymbols.CallXOperator ) {
					//trueexp
					retval = KStream.theEmptyStream;
				}
				else if( exp is SymbolAtom ) {
					retval = exp;
				} else {
					throw new OutOfTheLanguageException( exp );
				}
			}
			return retval;
		}
	}
}
