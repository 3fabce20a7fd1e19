/*
 * Implements four closures of a type converter on the Kablok runtime in one class; the id passed
 * to the constructor picks which one runs. Each closure matches its argument list against a
 * pattern and then runs a body in its environment, extended with the bindings the match produced.
 * Matchers return a Frame on success or the shared empty stream on failure. Alternatives are
 * combined with interleave and flatmap through numbered continuations that come back into call and
 * ifmethod. Most results come from looking up named functions in the environment and applying
 * them, so the steps here mainly decide which function gets which arguments.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.matcher;

namespace PHPTyper.Closures {

	/// <summary>
	/// A closure atom whose behaviour is chosen by its id. Id 0 returns a constant, id 1 converts a
	/// type expression, id 2 converts one argument type and id 3 converts a segment of epair
	/// entries.
	/// </summary>
	[System.Serializable]
	public class VariableFlowable : ClosureAtom {

		//******************** IFMETHOD ******************************************

		public override Flowable ifmethod(int label, Environment env, Globals globals) { 
				// Branch targets for the ifinternalfunction continuations created in
				// ConvertSegmentBody (651–654) and ConvertTypeDot (649, 650); each such
				// continuation is built with a pair of these labels. An unknown label falls
				// through to null.
				switch(label) {
				// Applying Segment to no arguments gives an empty segment, the result for a
				// segment with nothing to convert.
				case 653: return env.lookupVariable(TyperSymbols.Segment).apply(((Compound)Compound.nil),null,globals);
				 // Continues the segment walk on a non-empty segment: it converts the first entry
				 // and recurses on the rest.
				 case 654: return ConvertNonEmptySegment(env, globals);
				 case 651: return Globals.TRUE;
				 case 652: return Globals.FALSE;
				 // One outcome of the declared-with-new test returns the converted value stored in
				 // Ret unchanged; the other (650) wraps it with Buidinstance.
				 case 649: return env.lookupVariable(TyperSymbols.Ret);
				 case 650: return env.lookupVariable(TyperSymbols.Buidinstance).apply(env.lookupVariable(TyperSymbols.Ret).crossCons(((Flowable)Compound.nil)),null,globals);
			}
		 return null;}


		/// <summary>
		/// Closure 3 takes exactly one argument, bound to S; zero or two or more arguments give the
		/// empty stream.
		/// </summary>
		public Flowable MatchSegmentArgs(Compound exp, Environment env, Globals globals) { Binding binding = null;
		Frame cframe =  PairFrame.nil; { if ((exp != Compound.nil && exp.cdr == Compound.nil))
		{
		
			binding = new Binding(TyperSymbols.S,exp.car);cframe = cframe.addBinding(binding);
			return cframe;} else return KStream.theEmptyStream;
		} }

		/// <summary>
		/// Calls IsEmptySegment on S, then passes the result through two conditional continuations.
		/// The first maps the test to TRUE or FALSE (labels 651/652), and the second picks between
		/// returning an empty segment (653) and converting a non-empty one (654).
		/// </summary>
		public Flowable ConvertSegmentBody(Environment env, Globals globals) {
		Flowable result = env.lookupVariable(TyperSymbols.IsEmptySegment).apply(env.lookupVariable(TyperSymbols.S).crossCons(((Flowable)Compound.nil)),null,globals);
		result = result.flatmap(new ifinternalfunction(652, 651,this, env, globals));
		result = result.flatmap(new ifinternalfunction(654, 653,this, env, globals));
		return result;}

		/// <summary>
		/// Takes only the first solution of SegmentFirst(S). If it is an epair, the result is a
		/// one-element segment holding epair(Mod, Converttype(TypeWord)), appended to
		/// Converttypeseg applied to SegmentRest(S). For example, a segment whose first entry is
		/// epair(m, t) gives epair(m, converted t) followed by the conversion of the remaining
		/// entries.
		/// </summary>
		public Flowable ConvertNonEmptySegment(Environment env, Globals globals) {
		Frame frame0 = PairFrame.nil;Sexp head = env.lookupVariable(TyperSymbols.SegmentFirst).apply(env.lookupVariable(TyperSymbols.S).crossCons(((Flowable)Compound.nil)),null,globals).getHead();{
		Flowable result1 = null; if ((result1 = MatchEpair(head, frame0, env,globals)) != KStream.theEmptyStream)
		{
			// Adjoining only the first frame means Mod and TypeWord come from the first successful
			// match.
			env = env.adjoin(result1.getHead());
			return env.lookupVariable(TyperSymbols.AppendSegment).apply(env.lookupVariable(TyperSymbols.Segment).apply(env.lookupVariable(TyperSymbols.Epair).apply(env.lookupVariable(TyperSymbols.Mod).crossCons(env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.TypeWord).crossCons(((Flowable)Compound.nil)),null,globals).crossCons(((Flowable)Compound.nil))),null,globals).crossCons(((Flowable)Compound.nil)),null,globals).crossCons(env.lookupVariable(TyperSymbols.Converttypeseg).apply(env.lookupVariable(TyperSymbols.SegmentRest).apply(env.lookupVariable(TyperSymbols.S).crossCons(((Flowable)Compound.nil)),null,globals).crossCons(((Flowable)Compound.nil)),null,globals).crossCons(((Flowable)Compound.nil))),null,globals);} else
		{result1 = PairFrame.nil;
			env = env.adjoin(result1.getHead());
			// Any first entry that is not an epair stops the conversion by applying Throw to
			// UnexpectedCondition and the fixed error text.
			return env.lookupVariable(TyperSymbols.Throw).apply(((Sexp)TyperSymbols.UnexpectedCondition).crossCons(((Sexp)ConstantAtoms.ConvertTypeErrorText).crossCons(((Flowable)Compound.nil))),null,globals);}
	 }}




		/// <summary>
		/// Succeeds only if the expression has the Epair functor; its arguments are then matched by
		/// MatchEpairArgs.
		/// </summary>
		public Flowable MatchEpair(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.Epair)) != null)
			return MatchEpairArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// Needs exactly two arguments, bound in order to Mod and TypeWord, so a one- or
		/// three-argument epair makes ConvertNonEmptySegment throw.
		/// </summary>
		public Flowable MatchEpairArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp.Length()== 2)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.Mod,exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(TyperSymbols.TypeWord,exp.car));
			exp = exp.cdr;
			return cframe;} else return KStream.theEmptyStream; }

		/// <summary>
		/// Closure 1 needs at least one argument. The first becomes Origtype and the rest, possibly
		/// empty, is bound as the segment Completenamememb. For example, arguments (t a b) give
		/// Origtype = t and Completenamememb = segment(a b).
		/// </summary>
		public Flowable MatchConvertTypeArgs(Compound exp, Environment env, Globals globals) {
		Frame cframe =  PairFrame.nil; { if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.Origtype,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		return BindCompleteNameSegment(exp,exp,cframe,env,globals);}

		public Flowable BindCompleteNameSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			// The segment wraps the remaining arguments as they are; the iseg parameter is not
			// read.
			return cframe = cframe.addBinding(new Binding(TyperSymbols.Completenamememb,new SegmentAtom(exp,Compound.nil)));}

		/// <summary>
		/// SetTyperTemporaryScope is forced before the dispatch, so its effects have happened
		/// before the nil and fallback branches read TyperTemporaryScope.
		/// </summary>
		public Flowable ConvertTypeBody(Environment env, Globals globals) {
			env.lookupVariable(TyperSymbols.SetTyperTemporaryScope).apply(((Compound)Compound.nil),null,globals).forceAllSolutions();
		return ConvertOrigtype(env, globals);}

		/// <summary>
		/// Tries the shapes of Origtype in a fixed order and uses the first one that matches.
		/// Function types come before class declarations, so a list whose second element is a
		/// vector is read as a function. Class declarations (four or more items) come before plain
		/// type lists, so only shorter lists reach the list branch. Nil does not match the list
		/// matchers and is handled by its own branch. Anything else falls to TotypeValue with the
		/// temporary scope.
		/// </summary>
		public Flowable ConvertOrigtype(Environment env, Globals globals) {
		Sexp head = env.lookupVariable(TyperSymbols.Origtype).getHead();{
		// All matchers start from the same empty frame, so bindings from a failed matcher do not
		// carry over into the next one.
		Flowable result2 = null; Frame newframe2=PairFrame.nil; if ((result2 = MatchFunctionType(head, newframe2, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			return ConvertFunctionType(env, globals);}else if ((result2 = MatchClassDeclaration(head, newframe2, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			return ConvertClassDeclaration(env, globals);}else if ((result2 = MatchTypeList(head, newframe2, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			// For a type list, only the first element T is converted. The rest, bound as R, is not
			// used here.
			return env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.T).crossCons(((Flowable)Compound.nil)),null,globals);}else if ((result2 = MatchAmpersandType(head, newframe2, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			return ConvertAmpersandType(env, globals);}else if ((result2 = MatchAmpersandTypeDot(head, newframe2, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			return ConvertTypeDot(env, globals);}else if ((result2 = MatchDollarId(head, newframe2, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			// A dollar-id is rewritten as AmpersandType applied to its single argument S, and that
			// expression is converted again through Converttype.
			return env.lookupVariable(TyperSymbols.Converttype).apply(env.lookupVariable(TyperSymbols.AmpersandType).apply(env.lookupVariable(TyperSymbols.S).crossCons(((Flowable)Compound.nil)),null,globals).crossCons(((Flowable)Compound.nil)),null,globals);}else if ((result2 = MatchNil(head, PairFrame.nil, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result2.getHead());
			// An empty Origtype converts the value of DollarUnresolved() in the temporary scope
			// instead of the nil itself.
			return env.lookupVariable(TyperSymbols.TotypeValue).apply(env.lookupVariable(TyperSymbols.DollarUnresolved).apply(((Compound)Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.TyperTemporaryScope).crossCons(((Flowable)Compound.nil))),null,globals);} else
		{result2 = PairFrame.nil;
			env = env.adjoin(result2.getHead());
			// Any shape not recognised above goes to TotypeValue unchanged, using the temporary
			// scope rather than the project scope.
			return env.lookupVariable(TyperSymbols.TotypeValue).apply(env.lookupVariable(TyperSymbols.Origtype).crossCons(env.lookupVariable(TyperSymbols.TyperTemporaryScope).crossCons(((Flowable)Compound.nil))),null,globals);}
	 }}



		/// <summary>
		/// Succeeds only on the nil compound itself and returns the incoming frame unchanged.
		/// </summary>
		public Flowable MatchNil(Sexp expr, Frame cframe, Environment env, Globals globals) {
			if (expr != Compound.nil)
			return KStream.theEmptyStream;
			else return cframe;}

		public Flowable MatchDollarId(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.DollarId)) != null)
			return MatchDollarIdArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// A dollar-id needs exactly one argument, bound to S.
		/// </summary>
		public Flowable MatchDollarIdArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
		if ((exp != Compound.nil && exp.cdr == Compound.nil))
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.S,exp.car));
			return cframe;} else return KStream.theEmptyStream; }

		/// <summary>
		/// Stores the converted Origtype in Ret, using the project scope, then sends
		/// TyperDeclaredWithNew to Origtype. The answer selects between labels 649 and 650 in
		/// ifmethod. Ret must be defined first because both branches read it.
		/// </summary>
		public Flowable ConvertTypeDot(Environment env, Globals globals) {
		
		env.defineVariable(TyperSymbols.Ret,env.lookupVariable(TyperSymbols.TotypeValue).apply(env.lookupVariable(TyperSymbols.Origtype).crossCons(env.lookupVariable(TyperSymbols.TyperProjectScope).crossCons(((Flowable)Compound.nil))),null,globals)).forceAllSolutions();
		return MUtils.the_sexecuting(TyperSymbols.TyperDeclaredWithNew,env.lookupVariable(TyperSymbols.Origtype)).flatmap(new ifinternalfunction(650, 649,this, env, globals));}

		public Flowable MatchAmpersandTypeDot(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.AmpersandTypeDot)) != null)
			return MatchAmpersandTypeDotArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// Needs exactly two arguments, bound to A and B. The conversion that follows works on the
		/// whole Origtype.
		/// </summary>
		public Flowable MatchAmpersandTypeDotArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
		if (exp.Length() == 2)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.A,exp.car));
			exp = exp.cdr;
			cframe = cframe.addBinding(new Binding(TyperSymbols.B,exp.car));
			exp = exp.cdr;
			return cframe;} else return KStream.theEmptyStream; }

		/// <summary>
		/// Same conversion as the first step of ConvertTypeDot but without the declared-with-new
		/// test. The value is stored in Ret before it is returned.
		/// </summary>
		public Flowable ConvertAmpersandType(Environment env, Globals globals) {
		
		env.defineVariable(TyperSymbols.Ret,env.lookupVariable(TyperSymbols.TotypeValue).apply(env.lookupVariable(TyperSymbols.Origtype).crossCons(env.lookupVariable(TyperSymbols.TyperProjectScope).crossCons(((Flowable)Compound.nil))),null,globals)).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.Ret);}

		public Flowable MatchAmpersandType(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp = WfeHelper.wfeFunctorCheckExpression(exp,TyperSymbols.AmpersandType)) != null)
			return MatchAmpersandTypeArgs(((Compound)exp).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// An ampersand type needs exactly one argument, bound to S.
		/// </summary>
		public Flowable MatchAmpersandTypeArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
		if ((exp != Compound.nil && exp.cdr == Compound.nil))
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.S,exp.car));
			return cframe;} else return KStream.theEmptyStream; }

		/// <summary>
		/// Interleaves the proper-list match with a deferred expanded-list match (call label 5).
		/// Solutions from both forms can appear, but ConvertOrigtype uses only the first.
		/// </summary>
		public Flowable MatchTypeList(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Frame cframeaux1 = cframe;Flowable resultaux1 = null;
			resultaux1 =MatchProperTypeList(exp,cframe,env, globals);
			return resultaux1.interleave(new GenericPromise(this,5,exp,cframeaux1,env, globals));}

		public Flowable MatchTypeListAlternative(Sexp exp, Frame cframe, Environment env, Globals globals) {
			
			return MatchExpandedTypeList(exp, cframe, env, globals);}

		/// <summary>
		/// Reads the list through its expanded content, so list forms that toCons would reject can
		/// still match here.
		/// </summary>
		public Flowable MatchExpandedTypeList(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp is ListAtom))
			return MatchExpandedTypeListItems(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// Needs at least one element: T is bound to the head and R to the remaining tail as a
		/// segment. For example, (a b c) gives T = a and R = segment(b c).
		/// </summary>
		public Flowable MatchExpandedTypeListItems(Compound exp, Frame cframe, Environment env, Globals globals) { { if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.T,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		return BindExpandedRestSegment(exp,exp,cframe,env,globals);}

		public Flowable BindExpandedRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			return cframe = cframe.addBinding(new Binding(TyperSymbols.R,new SegmentAtom(exp,Compound.nil)));}

		/// <summary>
		/// An improper ListAtom does not match this path; nil is routed to the item matcher, which
		/// rejects it, so an empty list never binds T.
		/// </summary>
		public Flowable MatchProperTypeList(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if (((exp is ListAtom) && ((ListAtom)exp).isProper()))
			return MatchProperTypeListItems(((ListAtom)exp).toCons(), cframe, env, globals);
			else if (exp == Compound.nil)
			{
				return MatchProperTypeListItems((Compound)exp, cframe, env, globals);
			} else return KStream.theEmptyStream;}


		public Flowable MatchProperTypeListItems(Compound exp, Frame cframe, Environment env, Globals globals) { { if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.T,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		return BindProperRestSegment(exp,exp,cframe,env,globals);}

		public Flowable BindProperRestSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			return cframe = cframe.addBinding(new Binding(TyperSymbols.R,new SegmentAtom(exp,Compound.nil)));}

		public Flowable ConvertClassDeclaration(Environment env, Globals globals) {
		
		// Registers the class by applying AddModuleFrameBinding to the Completenamememb segment
		// spliced into the argument list, then a fresh class scope, the project scope and nil. The
		// forced definition makes Newclass available to the two messages that follow.
		env.defineVariable(TyperSymbols.Newclass,env.lookupVariable(TyperSymbols.AddModuleFrameBinding).apply(env.lookupVariable(TyperSymbols.Completenamememb).crossAppend(BuildClassScope(env, globals).crossCons(env.lookupVariable(TyperSymbols.TyperProjectScope).crossCons(Compound.nil.crossCons(((Flowable)Compound.nil))))),null,globals)).forceAllSolutions();
		// The one-element argument list (1) is built once and cached in a static field, so later
		// conversions reuse the same compound.
		Compound cc2;if ((ConstantAtoms.SharedCompoundD != null))
		cc2 = ConstantAtoms.SharedCompoundD;
		else
		{
			cc2 = new Compound(ConstantAtoms.OneInt,((Compound)Compound.nil));
			ConstantAtoms.SharedCompoundD = cc2;
		}
		// Sends Setconverted with argument 1 to the new class and forces it for its effect.
		MUtils.the_sexecuting(TyperSymbols.Setconverted,env.lookupVariable(TyperSymbols.Newclass)).apply(cc2,null,globals).forceAllSolutions();
		// The argument list (TRUE) is cached the same way as the one above.
		Compound cc3;if ((ConstantAtoms.SharedCompoundC != null))
		cc3 = ConstantAtoms.SharedCompoundC;
		else
		{
			cc3 = new Compound(Globals.TRUE,((Compound)Compound.nil));
			ConstantAtoms.SharedCompoundC = cc3;
		}
		// Marks the new class as a library class before it is returned.
		MUtils.the_sexecuting(TyperSymbols.SetIsLibraryClass,env.lookupVariable(TyperSymbols.Newclass)).apply(cc3,null,globals).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.Newclass);}

		/// <summary>
		/// Works in a child environment, so the Sco binding stays local to this call and does not
		/// appear in the caller's environment. The scope is LeftArrowDoubleStar applied to
		/// LeftArrowStar() and Nullenv(), and its owner is then set to a fixed method name.
		/// </summary>
		public Flowable BuildClassScope(Environment env, Globals globals) {
			env=(new Environment(env));
			env.defineVariable(TyperSymbols.Sco,env.lookupVariable(TyperSymbols.LeftArrowDoubleStar).apply(env.lookupVariable(TyperSymbols.LeftArrowStar).apply(((Compound)Compound.nil),null,globals).crossCons(env.lookupVariable(TyperSymbols.Nullenv).apply(((Compound)Compound.nil),null,globals).crossCons(((Flowable)Compound.nil))),null,globals)).forceAllSolutions();
			// The single-element argument list for Setowner is built on first use and cached in a
			// static field.
			Compound cc4;if ((ConstantAtoms.SharedCompoundE != null))
			cc4 = ConstantAtoms.SharedCompoundE;
			else
			{
				cc4 = new Compound(ConstantAtoms.ClassMethodTempName,((Compound)Compound.nil));
				ConstantAtoms.SharedCompoundE = cc4;
			}
			MUtils.the_sexecuting(TyperSymbols.Setowner,env.lookupVariable(TyperSymbols.Sco)).apply(cc4,null,globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.Sco);}

		public Flowable MatchClassDeclaration(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp is ListAtom))
			return MatchClassDeclarationItems(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// Needs at least four elements. The first three are bound to H, Parent and Fields, and
		/// everything after them is bound to Methods. For example, (h p f m1 m2) binds Methods to
		/// the tail (m1 m2) as converted by withEndingAtomToKons.
		/// </summary>
		public Flowable MatchClassDeclarationItems(Compound exp, Frame cframe, Environment env, Globals globals) { { if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.H,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		{ if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.Parent,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		{ if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.Fields,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		if (exp != Compound.nil)
		return BindMethods(exp.withEndingAtomToKons(), cframe, env, globals);
		else return KStream.theEmptyStream;}

		public Flowable BindMethods(Sexp exp, Frame cframe, Environment env, Globals globals) {
			
		cframe = cframe.addBinding(new Binding(TyperSymbols.Methods,exp));
		return cframe;}

		/// <summary>
		/// ExtendableArg is fixed to FALSE. Each argument type is converted by mapping a new
		/// closure 2 over Args, and the results are passed to Typerbuildfunc along with the return
		/// type bound as TypeValue.
		/// </summary>
		public Flowable ConvertFunctionType(Environment env, Globals globals) {
		
		env.defineVariable(TyperSymbols.ExtendableArg,((Flowable)Globals.FALSE)).forceAllSolutions();
		env.defineVariable(TyperSymbols.Argumenttypes,env.lookupVariable(TyperSymbols.Segment).apply(((Compound)Compound.nil),null,globals)).forceAllSolutions();
		
		// The closure is created over the current environment, so it sees the bindings of the
		// function-type match.
		env.setVariable(TyperSymbols.Argumenttypes,env.lookupVariable(TyperSymbols.MapSegment).apply(new VariableFlowable(2, env, globals).crossCons(env.lookupVariable(TyperSymbols.Args).crossCons(((Flowable)Compound.nil))),null,globals)).forceAllSolutions();
		return env.lookupVariable(TyperSymbols.Typerbuildfunc).apply(env.lookupVariable(TyperSymbols.Argumenttypes).crossCons(env.lookupVariable(TyperSymbols.ExtendableArg).crossCons(env.lookupVariable(TyperSymbols.TypeValue).crossCons(((Flowable)Compound.nil)))),null,globals);}

		/// <summary>
		/// Closure 2 takes exactly one argument, bound to Arg.
		/// </summary>
		public Flowable MatchArgClosureArgs(Compound exp, Environment env, Globals globals) {
		Frame frame2 = PairFrame.nil;{
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
		
			frame2 = frame2.addBinding(new Binding(TyperSymbols.Arg,exp.car));
			return frame2;} else return KStream.theEmptyStream;
		} }

		public Flowable ArgTypeBody(Environment env, Globals globals) {
		Flowable resultaux0 = null;
			resultaux0 =ConvertArgType(env, globals);
			return resultaux0;}

		/// <summary>
		/// A primitive or Vj type is returned unchanged through TypeWord, and any other argument
		/// type becomes DollarUnresolved().
		/// </summary>
		public Flowable ConvertArgType(Environment env, Globals globals) {
		Sexp head = env.lookupVariable(TyperSymbols.Arg).getHead();{
		Flowable result3 = null; Frame newframe3=PairFrame.nil; if ((result3 = MatchArgType(head, newframe3, env,globals)) != KStream.theEmptyStream)
		{
			env = env.adjoin(result3.getHead());
			return env.lookupVariable(TyperSymbols.TypeWord);}else{result3 = PairFrame.nil;
			env = env.adjoin(result3.getHead());
			return env.lookupVariable(TyperSymbols.DollarUnresolved).apply(((Compound)Compound.nil),null,globals);}
	 }}

		/// <summary>
		/// After the type test succeeds, continuation label 4 binds TypeWord to the tested
		/// expression in each resulting frame.
		/// </summary>
		public Flowable MatchArgType(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Flowable resultaux4 = null;
			resultaux4 =MatchPrimitiveOrVjType(exp,cframe,env, globals);
			return resultaux4.flatmap(new GenericInternalFunction(this,4,exp,env, globals));}

		/// <summary>
		/// Interleaves the primitive-type test with a deferred Vj-type test (label 3). A type
		/// passing both tests yields two frames, and only the first is used.
		/// </summary>
		public Flowable MatchPrimitiveOrVjType(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Frame cframeaux2 = cframe;Flowable resultaux2 = null;
			resultaux2 =MatchPrimitiveType(exp,cframe,env, globals);
			return resultaux2.interleave(new GenericPromise(this,3,exp,cframeaux2,env, globals));}

		public Flowable BindTypeWord(Sexp exp, Frame cframe, Environment env, Globals globals) {
			
		cframe = cframe.addBinding(new Binding(TyperSymbols.TypeWord,exp));
		return cframe;}

		public Flowable MatchVjType(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((AMHelper.isType(TyperSymbols.VjType,exp, env, globals) == false))
			return KStream.theEmptyStream;
			else return cframe;}

		public Flowable MatchPrimitiveType(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((AMHelper.isType(TyperSymbols.VjPrimitiveType,exp, env, globals) == false))
			return KStream.theEmptyStream;
			else return cframe;}

		/// <summary>
		/// Tries the plain form (type [args] rest...) interleaved with the handled form (handle
		/// type [args] rest...), which is deferred through call label 2.
		/// </summary>
		public Flowable MatchFunctionType(Sexp exp, Frame cframe, Environment env, Globals globals) {
		Frame cframeaux3 = cframe;Flowable resultaux3 = null;
			resultaux3 =MatchPlainFunctionType(exp,cframe,env, globals);
			return resultaux3.interleave(new GenericPromise(this,2,exp,cframeaux3,env, globals));}

		public Flowable MatchFunctionTypeWithHandle(Sexp exp, Frame cframe, Environment env, Globals globals) {
			
			return MatchHandledFunctionType(exp, cframe, env, globals);}

		public Flowable MatchHandledFunctionType(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp is ListAtom))
			return MatchHandledFunctionTypeItems(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// Binds Handle and TypeValue from the first two items. The third item must be a vector,
		/// and whatever follows it is bound to S by continuation label 1.
		/// </summary>
		public Flowable MatchHandledFunctionTypeItems(Compound exp, Frame cframe, Environment env, Globals globals) { { if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.Handle,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		{ if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.TypeValue,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		if (exp != Compound.nil)
		{
			Flowable kk = MatchHandledArgsVector(exp.car,cframe,env, globals);
			return kk.flatmap(new GenericInternalFunction(this, 1, exp.cdr,env, globals));
		} else return KStream.theEmptyStream;}

		public Flowable BindHandledRestSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
			
			return BindHandledSegment(exp, exp, cframe, env, globals);}

		public Flowable BindHandledSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			return cframe = cframe.addBinding(new Binding(TyperSymbols.S,new SegmentAtom(exp,Compound.nil)));}

		/// <summary>
		/// Args is the vector's expression without its first element, so a vector expression (v a
		/// b) gives Args = segment(a b).
		/// </summary>
		public Flowable MatchHandledArgsVector(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp is Kvector))
			return BindHandledArgs(((Compound)((Kvector)exp).getExpression()).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}

		public Flowable BindHandledArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
			
			return BindHandledArgsSegment(exp, exp, cframe, env, globals);}

		public Flowable BindHandledArgsSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			return cframe = cframe.addBinding(new Binding(TyperSymbols.Args,new SegmentAtom(exp,Compound.nil)));}

		public Flowable MatchPlainFunctionType(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp is ListAtom))
			return MatchPlainFunctionTypeItems(((ListAtom)exp).getExpandedListContent(), cframe, env, globals);
			else return KStream.theEmptyStream;}


		/// <summary>
		/// Binds TypeValue from the first item. The second item must be a vector, and the items
		/// after it are bound to S by continuation label 0. For example, (int [v a]) gives
		/// TypeValue = int, Args = segment(a) and an empty S.
		/// </summary>
		public Flowable MatchPlainFunctionTypeItems(Compound exp, Frame cframe, Environment env, Globals globals) { { if (exp != Compound.nil)
		{
		
			cframe = cframe.addBinding(new Binding(TyperSymbols.TypeValue,exp.car));
			exp = exp.cdr;
		} else return KStream.theEmptyStream; }
		if (exp != Compound.nil)
		{
			Flowable kk = MatchPlainArgsVector(exp.car,cframe,env, globals);
			return kk.flatmap(new GenericInternalFunction(this, 0, exp.cdr,env, globals));
		} else return KStream.theEmptyStream;}

		public Flowable BindPlainRestSegment(Compound exp, Frame cframe, Environment env, Globals globals) {
			
			return BindPlainSegment(exp, exp, cframe, env, globals);}

		public Flowable BindPlainSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			return cframe = cframe.addBinding(new Binding(TyperSymbols.S,new SegmentAtom(exp,Compound.nil)));}

		public Flowable MatchPlainArgsVector(Sexp exp, Frame cframe, Environment env, Globals globals) {
			if ((exp is Kvector))
			return BindPlainArgs(((Compound)((Kvector)exp).getExpression()).cdr, cframe, env, globals);
			else return KStream.theEmptyStream;}

		public Flowable BindPlainArgs(Compound exp, Frame cframe, Environment env, Globals globals) {
			
			return BindPlainArgsSegment(exp, exp, cframe, env, globals);}

		public Flowable BindPlainArgsSegment(Compound exp, Compound iseg, Frame cframe, Environment env, Globals globals) {
			
			return cframe = cframe.addBinding(new Binding(TyperSymbols.Args,new SegmentAtom(exp,Compound.nil)));}

		/// <summary>
		/// Closure 0 takes exactly one argument, bound to BindingName.
		/// </summary>
		public Flowable MatchBindingNameArgs(Compound exp, Environment env, Globals globals) {
		Frame frame3 = PairFrame.nil;{
		if (exp != Compound.nil && exp.cdr == Compound.nil)
		{
		
			frame3 = frame3.addBinding(new Binding(TyperSymbols.BindingName,exp.car));
			return frame3;} else return KStream.theEmptyStream;
		} }

		/// <summary>
		/// The bound name is not consulted, so every successful call returns TwoInt.
		/// </summary>
		public Flowable TwoIntBody(Environment env, Globals globals) {
			
		return ConstantAtoms.TwoInt;}

		//******************** CALL **********************************************

		public override Flowable call(int label, object[] state, Sexp arg) { 
				// Resumes deferred matches and continuations. For GenericPromise labels (2, 3, 5)
				// the state holds the expression, frame, environment and globals. For
				// GenericInternalFunction labels (0, 1, 4) the frame arrives as arg and the state
				// holds the expression, environment and globals.
				switch(label) {
				case 0: return BindPlainRestSegment((Compound)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]);
				 case 1: return BindHandledRestSegment((Compound)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]);
				 case 2: return MatchFunctionTypeWithHandle((Sexp)state[0],(Frame)state[1], (Environment)state[2], (Globals)state[3]);
				 case 3: return MatchVjType((Sexp)state[0],(Frame)state[1], (Environment)state[2], (Globals)state[3]);
				 case 4: return BindTypeWord((Sexp)state[0],(Frame)arg, (Environment)state[1], (Globals)state[2]);
				 case 5: return MatchTypeListAlternative((Sexp)state[0],(Frame)state[1], (Environment)state[2], (Globals)state[3]);
				 // Label 6 adjoins the matched frame to this closure's own environment, storing
				 // the result in the shared static InternalFunction.addjoinresult, and then runs
				 // the conversion body.
				 case 6: InternalFunction.addjoinresult = env.adjoin(arg.getHead());
			return ConvertTypeBody(InternalFunction.addjoinresult,(Globals)state[0]);
			}
		 return null;}



		//******************** DECLARATIONS **************************************

		int closureid = 0;
		/// <summary>
		/// The id picks which pattern and body apply uses; ids other than 0–3 have no case there.
		/// </summary>
		public VariableFlowable(int cid, Environment env, Globals globals) : base(env) {
		closureid = cid;
		}

		/// <summary>
		/// Matches the arguments for this closure id and runs its body in the environment extended
		/// by the first matching frame. On a match failure, a Callxoperator caller gets the empty
		/// stream, a symbol passed as exp is returned as it is, and any other exp raises
		/// OutOfTheLanguageException.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
		
		Flowable result = null;
		Flowable temp1 = null;
		switch(closureid) { 
			case 2:
				// Closure 2 converts a single argument type.
				temp1 = MatchArgClosureArgs(args,env,globals);
				if (temp1 != KStream.theEmptyStream)
				result = ArgTypeBody(env.adjoin(temp1.getHead()),globals);
				break;
			case 3:
				// Closure 3 converts a segment of epairs.
				temp1 = MatchSegmentArgs(args,env,globals);
				if (temp1 != KStream.theEmptyStream)
				result = ConvertSegmentBody(env.adjoin(temp1.getHead()),globals);
				break;
			case 1:
				// For a Callxoperator caller the body runs lazily over the match frames through
				// continuation label 6; other callers run it directly on the first frame.
				temp1 = MatchConvertTypeArgs(args,env,globals);
				if (temp1 != KStream.theEmptyStream)
				if (exp != TyperSymbols.Callxoperator)
				result = ConvertTypeBody(env.adjoin(temp1.getHead()),globals);
				else
				{
					Flowable kk = temp1;
				result = kk.flatmap(new GenericInternalFunction(this, 6, globals));}
				break;
			case 0:
				// Closure 0 returns TwoInt for a single argument.
				temp1 = MatchBindingNameArgs(args,env,globals);
				if (temp1 != KStream.theEmptyStream)
				result = TwoIntBody(env.adjoin(temp1.getHead()),globals);
				break;
		}
		// temp1 remains null for ids outside 0–3, so this check is skipped and result stays null.
		if (temp1 == KStream.theEmptyStream) 
		{

			if (exp == TyperSymbols.Callxoperator) result = KStream.theEmptyStream;
			else if (exp is SymbolAtom) result = exp;
			else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		}
		return result;
	}
 }}
