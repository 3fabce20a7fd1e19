namespace Zenletia.PHPCA.Closures7
{
	
	/// <summary>
	/// A ClosureAtom whose behaviour is fixed at construction by closureid. The same class also
	/// serves as the target of its own branch labels in ifmethod and continuation labels in call.
	/// </summary>
	[System.Serializable]
	public class SymbolTableClosures:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Branch bodies for the ifinternalfunction objects built in WriteIfModifiedBody and
		/// InitializeBody. Each pair of labels handed to one ifinternalfunction forms one
		/// conditional, and that object picks which of the pair runs from the tested value. Labels
		/// 1617/1618 belong to the write test, while 1609–1612 and 1613–1616 form the two chained
		/// tests in InitializeBody. An unknown label falls out of the switch and returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  ifmethod(int label, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				
				case 1617: 
					return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
				
				case 1618: 
					// Passes File and Table, bound earlier by MatchFileEntryFile and BindTable, as
					// the two arguments to WriteFile, and uses its stream as the branch result.
					return env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.WriteFile).apply(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.File).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Table).crossCons(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals);
				
				case 1615: 
					return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
				
				case 1616: 
					// Replaces LoadedFiles with whatever Segment returns when called with no
					// arguments.
					return env.setVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.LoadedFiles, env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Segment).apply(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
				
				case 1613: 
					return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
				
				case 1614: 
					return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
				
				case 1611: 
					// WorkingSet is set from HashTableCopy applied to InitialSymbols.
					return env.setVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.WorkingSet, env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.HashTableCopy).apply(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.InitialSymbols).crossCons(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals));
				
				case 1612: 
					// WorkingSet is set to the table Makehash returns with no arguments.
					return env.setVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.WorkingSet, env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Makehash).apply(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals));
				
				case 1609: 
					return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
				
				case 1610: 
					return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
				}
			return result;
		}
		/// <summary>
		/// Argument pattern for closure 3. It accepts exactly one argument and returns a frame with
		/// the single binding FileName to that argument. Zero arguments, or two or more, give the
		/// empty stream, which apply treats as no match.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchFileNameArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.FileName, exp.car));
				return cframe;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Body of closure 3, run with FileName already bound in env.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  FileLoadedBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return IsFileLoaded(env, globals);
		}
		/// <summary>
		/// Builds a Bag term from the file name with AstSymSuffix appended and from LoadedFiles,
		/// then matches it against the shape Bag(F, segment holding some list whose head equals F).
		/// The match stream is only compared with the empty stream, so one hit is enough. Matches
		/// deferred behind promises are not forced. The result is TRUE or FALSE.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  IsFileLoaded(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// StringAppend(FileName, AstSymSuffix) is evaluated first, then Bag is applied to that
			// key and LoadedFiles. getHead keeps only the first value of Bag's result stream.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp sraiz = env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Bag).apply(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.StringAppend).apply(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.FileName).crossCons(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.PHPCA.Closures7.WellKnownAtoms.AstSymSuffix)).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.LoadedFiles).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable rr;
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if((rr = MatchBagPattern(sraiz, cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				return Zenletia.Kablok.Runtime.evaluator.Globals.TRUE;
			else
			{
				rr = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				return Zenletia.Kablok.Runtime.evaluator.Globals.FALSE;
			}
		}
		/// <summary>
		/// Succeeds only when WfeHelper's functor check against Bag returns non-null. The returned
		/// expression is treated as a Compound whose cdr is the Bag argument list.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchBagPattern(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if ((exp = Zenletia.Kablok.Runtime.matcher.WfeHelper.wfeFunctorCheckExpression(exp, Zenletia.PHPCA.Closures7.PredefinedSymbols.Bag)) != null)
				return MatchBagArgs(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (exp)).cdr, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Requires exactly two Bag arguments. The first is bound to F and is later compared with
		/// list heads. The second must be the last one and is matched as the segment to search.
		/// Fewer or more arguments give the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchBagArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.F, exp.car));
				exp = exp.cdr;
			}
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchLoadedSegment(exp.car, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The second Bag argument must be a SegmentAtom. Its underlying list is scanned from its
		/// start, and any other kind of value fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchLoadedSegment(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom)
				return MatchSegmentStart(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) ((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom) (exp))).segmentValue(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Passes the list twice so that iseg keeps the scan start while exp advances.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchSegmentStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchSegmentElements(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// Tries each position of the segment from left to right. S1 is bound to a SegmentAtom
		/// running from iseg to the current position, so it holds the elements skipped before the
		/// match. On the first match, that match's frames are interleaved with a GenericPromise
		/// (call label 3) that resumes one element further on, so later matches are produced only
		/// on demand. Example: for segment (a b c) where only b matches, a fails and the position
		/// moves to (b c), so S1 becomes (a). Then b matches, R gets the rest of b's list and S2
		/// gets (c).
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchSegmentElements(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe_PHP, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = cframe_PHP;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable resultado_actual = null;
            // setEnd changes s1 in place as the loop advances, and the S1 binding holds this same
            // object. Because the loop returns at the first match, S1 then ends at the matched
            // element. A resumed search enters this method again and builds a new SegmentAtom.
            Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom s1 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(iseg, exp);
						cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.S1, s1));
			for (; exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil; exp = exp.cdr, s1.setEnd(exp))
				if ((resultado_actual = MatchSegmentElement(exp, cframe, env, globals))!=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				{
                    Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = resultado_actual;
                    SymbolTableClosures z = this;
                    int lb = 3;
                    // The promise carries the original frame cframe_PHP, not cframe, so the
                    // resumed call adds its own S1 binding instead of a second one on top of this
                    // frame.
                    object[] p = new object[]{exp, iseg, cframe_PHP, env, globals};
					Zenletia.Kablok.Runtime.utils.GenericPromise gde = new Zenletia.Kablok.Runtime.utils.GenericPromise(z,lb,p);
					return f.interleave(gde);
				}
			// Reached only when no position matched. exp is nil here, so MatchSegmentElement
			// returns the empty stream.
			return MatchSegmentElement(exp, cframe, env, globals);
		}
		/// <summary>
		/// Matches the element at the head of exp as a list headed by F. Then, for every frame that
		/// match yields, call label 2 binds the part of the segment after that element as S2. An
		/// empty exp has no element and gives the empty stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchSegmentElement(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				Zenletia.Kablok.Runtime.evaluator.streams.Flowable res = MatchListElement(exp.car, cframe, env, globals);
                Zenletia.Kablok.Runtime.evaluator.streams.Flowable f = res;
                SymbolTableClosures z = this;
                int lb = 2;
                object[] p = new object[]{exp.cdr, env, globals};
				Zenletia.Kablok.Runtime.utils.GenericInternalFunction gif = new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(z,lb,p);
				return f.flatmap(gif);
			}
			return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchRemainingStart(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return BindRemaining(exp, exp, cframe, env, globals);
		}
		/// <summary>
		/// S2 covers everything from exp to the end of the segment. It is empty when the matched
		/// element was the last one.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindRemaining(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.S2, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// A segment element can match only if it is a ListAtom. Its expanded content is then
		/// checked by MatchListHead.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchListElement(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)
				return MatchListHead(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom) (exp)).getExpandedListContent(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// The list must be non-empty, and its first item must be equalp to the value bound to F by
		/// MatchBagArgs. The items after that head go to BindRest.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchListHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && cframe.getBinding(Zenletia.PHPCA.Closures7.PredefinedSymbols.F).firstValue().equalp(exp.car))
				exp = exp.cdr;
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			return BindRest(exp, exp, cframe, env, globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindRest(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// R holds every item after the matching head, possibly none.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.R, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		
		/// <summary>
		/// Body of closure 1. MapSegment is applied to a new closure with id 2 and LoadedFiles.
		/// Reset is then applied to the single argument TRUE. Each result stream is forced with
		/// forceAllSolutions and then discarded, and the body returns ZeroInteger.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  SaveAllBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.MapSegment).apply(new Zenletia.PHPCA.Closures7.SymbolTableClosures(2, env, globals).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.LoadedFiles).crossCons(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)), null, globals).forceAllSolutions();
				// The argument list (TRUE) is built on first use and stored in
				// WellKnownAtoms.EmptyCompound3, so later calls reuse the same Compound.
				env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Reset).apply((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)((Zenletia.PHPCA.Closures7.WellKnownAtoms.EmptyCompound3 != null ? Zenletia.PHPCA.Closures7.WellKnownAtoms.EmptyCompound3 : Zenletia.PHPCA.Closures7.WellKnownAtoms.EmptyCompound3 = new Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound(Zenletia.Kablok.Runtime.evaluator.Globals.TRUE, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
			return Zenletia.PHPCA.Closures7.WellKnownAtoms.ZeroInteger;
		}
		/// <summary>
		/// Argument pattern for closure 2. It takes exactly one argument, which must be a list
		/// entry of the shape (File ModifiedP . Table). Example: entry (f t x y) binds File to f
		/// and ModifiedP to t, and binds Table to the tail after t holding x and y, as produced by
		/// withEndingAtomToKons.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchFileEntryArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchFileEntryList(exp.car, cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchFileEntryList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)
				return MatchFileEntryFile(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom) (exp)).getExpandedListContent(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// File takes the head, and the tail must be non-empty, so a one-item entry fails. The tail
		/// goes through withEndingAtomToKons before it is matched as a ListAtom, so that its own
		/// head and rest can be taken apart.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchFileEntryFile(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.File, exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return MatchFileEntryTail(exp.withEndingAtomToKons(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchFileEntryTail(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return MatchModifiedList(exp, cframe, env, globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchModifiedList(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom)
				return MatchModifiedHead(((Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ListAtom) (exp)).getExpandedListContent(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// ModifiedP takes the tail's first item, and what follows must be non-empty to become
		/// Table. A two-item entry such as (f t) therefore fails here.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchModifiedHead(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
			{
				cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.ModifiedP, exp.car));
				exp = exp.cdr;
			}
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			if (exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
				return BindTable(exp.withEndingAtomToKons(), cframe, env, globals);
			else
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindTable(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Table is bound to the converted remainder as a whole, with no further shape check.
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.Table, exp));
			return cframe;
		}
		/// <summary>
		/// Tests ModifiedP through an ifinternalfunction holding labels 1618 and 1617. One branch
		/// calls WriteFile with File and Table, and the other yields TRUE without writing. flatmap
		/// applies this test to each value of the ModifiedP stream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  WriteIfModifiedBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.ModifiedP).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1618, 1617, this, env, globals));
		}
		/// <summary>
		/// Argument pattern for closure 0. It accepts any argument list, including an empty one,
		/// and binds all of it as the segment CleanAll, so this match never fails.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  MatchCleanAllArgs(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			return BindCleanAll(exp, exp, cframe, env, globals);
		}
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  BindCleanAll(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound iseg, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(Zenletia.PHPCA.Closures7.PredefinedSymbols.CleanAll, new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SegmentAtom(exp, Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)));
			return cframe;
		}
		/// <summary>
		/// Runs four forced steps in order and returns nil. The two conditional steps must finish
		/// before the Puthash steps, because those read the WorkingSet they assign.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable  InitializeBody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// The emptiness of CleanAll goes through two chained conditionals. The first maps the
			// test onto the constant branches 1610/1609, and the second picks a WorkingSet
			// assignment from that constant. Tracing both steps with the same branch rule: calling
			// with no arguments leaves CleanAll empty and takes 1611, so WorkingSet comes from
			// HashTableCopy of InitialSymbols. Any argument takes 1612, so WorkingSet becomes a
			// fresh Makehash table.
			env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.EmptySegmentP).apply(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.CleanAll).crossCons(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1610, 1609, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1612, 1611, this, env, globals)).forceAllSolutions();
			// Uses the same two-step shape on LoadedFiles. Traced the same way, an empty
			// LoadedFiles ends in 1615, which only yields TRUE and changes nothing. A non-empty
			// one ends in 1616, which replaces LoadedFiles with the result of Segment.
			env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.EmptySegmentP).apply(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.LoadedFiles).crossCons(	Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil), null, globals).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1614, 1613, this, env, globals)).flatmap(new Zenletia.Kablok.Runtime.utils.ifinternalfunction(1616, 1615, this, env, globals)).forceAllSolutions();
			// Puthash receives GlobalsName, WorkingSet and a table from its own Makehash call, in
			// that order. The next line does the same for ConstantsName with a separate Makehash
			// call.
			env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Puthash).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.PHPCA.Closures7.WellKnownAtoms.GlobalsName)).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.WorkingSet).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Makehash).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
			env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Puthash).apply(((Zenletia.Kablok.Runtime.parser.sexpressions.Sexp) (Zenletia.PHPCA.Closures7.WellKnownAtoms.ConstantsName)).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.WorkingSet).crossCons(env.lookupVariable(Zenletia.PHPCA.Closures7.PredefinedSymbols.Makehash).apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil, null, globals).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))), null, globals).forceAllSolutions();
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
		/// <summary>
		/// Entry point for the GenericInternalFunction and GenericPromise objects created in this
		/// class, dispatched by label. Labels 0 and 1 take a match frame from the head of arg,
		/// adjoin it to the closure's env, and run InitializeBody or WriteIfModifiedBody with the
		/// Globals kept in state[0]. The adjoined environment is also stored in the static
		/// InternalFunction.addjoinresult. Label 2 receives an element-match frame as arg and binds
		/// S2. Label 3 resumes the segment scan. Any other label returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  call(int label,System.Object[] state,Zenletia.Kablok.Runtime.parser.sexpressions.Sexp arg)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			switch (label)
			{
				
				case 0: 
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (arg.getHead())));
					return InitializeBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) (state[0])));
				
				case 1: 
					Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult = env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (arg.getHead())));
					return WriteIfModifiedBody(Zenletia.Kablok.Runtime.evaluator.streams.InternalFunction.addjoinresult, ((Zenletia.Kablok.Runtime.evaluator.Globals) (state[0])));
				
				case 2: 
					return MatchRemainingStart(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (state[0])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (arg)), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[1])), ((Zenletia.Kablok.Runtime.evaluator.Globals) (state[2])));
				
				case 3: 
					// state holds exp, iseg, cframe_PHP, env and globals in the order
					// MatchSegmentElements packed them. Taking cdr steps past the element that
					// already matched, while iseg keeps S1 anchored at the segment start.
					return MatchSegmentElements(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (state[0])).cdr, ((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) (state[1])), ((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (state[2])), ((Zenletia.Kablok.Runtime.evaluator.environments.Environment) (state[3])), ((Zenletia.Kablok.Runtime.evaluator.Globals) (state[4])));
				}
			return result;
		}
		/// <summary>
		/// Selects which closure apply runs; apply handles the values 0 to 3. It is set once in the
		/// constructor.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// env goes to ClosureAtom and becomes the env that apply and call extend with matched
		/// frames.
		/// </summary>
		public SymbolTableClosures(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			closureid = cid;
		}
		
		/// <summary>
		/// Matches args against the pattern of the closure selected by closureid. On a match, an
		/// ordinary call runs the body once with the first matching frame. When exp is
		/// CallXOperator, closures 0 and 2 instead flatmap the body over every matching frame
		/// through call labels 0 and 1, while closures 1 and 3 still run directly on the first
		/// frame. A closureid outside 0 to 3 leaves eframe_PHP null and returns null.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable  apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable eframe_PHP = null;
			
			switch (closureid)
			{
				
				case 2: 
					eframe_PHP = MatchFileEntryArgs(args, env, globals);
					if (eframe_PHP != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp!=Zenletia.PHPCA.Closures7.PredefinedSymbols.CallXOperator)
							return WriteIfModifiedBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (eframe_PHP.getHead()))), globals);
						else
                            result = eframe_PHP.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this, 1, new object[]{globals}));
					break;
					
				
				case 3: 
					eframe_PHP = MatchFileNameArgs(args, env, globals);
					if (eframe_PHP != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						return FileLoadedBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (eframe_PHP.getHead()))), globals);
					break;
					
				
				case 1: 
					// Closure 1 takes no arguments. Any argument turns the call into a non-match
					// that is handled below.
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						eframe_PHP = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						return SaveAllBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (eframe_PHP.getHead()))), globals);
					}
					else
						eframe_PHP = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
					
				
				case 0: 
					eframe_PHP = MatchCleanAllArgs(args, env, globals);
					if (eframe_PHP != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp!=Zenletia.PHPCA.Closures7.PredefinedSymbols.CallXOperator)
							return InitializeBody(env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) (eframe_PHP.getHead()))), globals);
						else
                            result = eframe_PHP.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,0,new object[]{globals}));
					break;
				}
			// Only non-matching calls arrive here with the empty stream. A CallXOperator call then
			// yields the empty stream, a SymbolAtom exp is returned unchanged, and any other exp
			// raises OutOfTheLanguageException.
			if (eframe_PHP == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if (exp == Zenletia.PHPCA.Closures7.PredefinedSymbols.CallXOperator)
					result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					result = exp;
				else
					 throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	}
}
