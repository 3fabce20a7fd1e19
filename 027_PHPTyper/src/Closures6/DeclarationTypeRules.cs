/*
 * Implements three families of closures for a Kablok-based rule evaluator, each choosing its
 * behaviour by the closure id given at construction. Every apply call first matches its argument
 * list against a pattern, usually exactly one element and sometimes type-checked with
 * AMHelper.isType, and binds it in a fresh frame adjoined to the captured environment. The chosen
 * body then reads, sets or applies variables in that environment. State passes between the
 * closures only through environment variables: m2644 is written by FunctionTypeRules id 2 and read
 * by several other bodies, m2650 is extended by DeclarationTypeRules id 1 and read by
 * FunctionTypeRules, and m2652 is written and read by DeclarationTypeRules. When matching fails,
 * the exp argument decides the outcome: z12789 yields the empty stream, any other symbol is
 * returned unchanged, and anything else throws OutOfTheLanguageException.
 */
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.reader;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.lexer;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.mechanism;
using Zenletia.Kablok.Runtime.model;
using Zenletia.Kablok.Runtime.utils;

namespace PHPTyper.Closures6
{
	/// <summary>
	/// Closure with four behaviours: id 3 resolves a type for a single argument of type z12755, id
	/// 2 stores and applies a value, and ids 1 and 0 accept a single argument of type m2730 and
	/// return false or the value of m2644.
	/// </summary>
	[System.Serializable]
	public class FunctionTypeRules : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Bodies for the label numbers passed to ifinternalfunction in ResolveFunctionType; any
		/// other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch(label)
			{
				case 287:
				result=env.lookupVariable(KnownSymbols.m2614);
				break;
				case 288:
				// Builds the four-element list (z12747 applied to m2614, TypeLabels.m2748, z12749
				// applied to m2650, TypeLabels.m2750) and applies m2746 to it; crossCons prepends
				// onto the list that follows, so the elements keep that order.
				result=env.lookupVariable(KnownSymbols.m2746).apply( env.lookupVariable(KnownSymbols.z12747).apply( env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2748).crossCons( env.lookupVariable(KnownSymbols.z12749).apply( env.lookupVariable(KnownSymbols.m2650).crossCons(Compound.nil),null,globals).crossCons(((Sexp)TypeLabels.m2750).crossCons(Compound.nil)))),null,globals);
				break;
				case 285:
				result=Globals.FALSE;
				break;
				case 286:
				// Applies z12751 to the two-element list (m2650, z12651).
				result=env.lookupVariable(KnownSymbols.z12751).apply( env.lookupVariable(KnownSymbols.m2650).crossCons( env.lookupVariable(KnownSymbols.z12651).crossCons(Compound.nil)),null,globals);
				break;
			}
			return result;
		}
		
		/// <summary>
		/// Succeeds only for a one-element list whose element has type z12755, returning a frame
		/// that binds m2614 to it; for (), (a b) or a mistyped element it returns the empty stream.
		/// </summary>
		public Flowable MatchFunctionArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.z12755,exp.car,env,globals)) frame1 = frame1.addBinding(new Binding(KnownSymbols.m2614,exp.car)); else return KStream.theEmptyStream;
				return frame1;
			}
			else return KStream.theEmptyStream;
		}
		
		public Flowable ResolveFunctionType(Environment env, Globals globals)
		{
			// Chains two flatmaps over the value of z12741, first with the label pair 286/285 and
			// then with 288/287, so the results of the first stage feed the second; the labels
			// select the cases in ifmethod.
			return env.lookupVariable(KnownSymbols.z12741).flatmap(new ifinternalfunction(286,285,this,env,globals)).flatmap(new ifinternalfunction(288,287,this,env,globals));
		}
		
		/// <summary>
		/// Like MatchFunctionArgument but with no type check: any single element is bound to
		/// z12645.
		/// </summary>
		public Flowable MatchValueArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame1 = frame1.addBinding(new Binding(KnownSymbols.z12645,exp.car));
				return frame1;
			}
			else return KStream.theEmptyStream;
		}
		
		public Flowable StoreAndApplyValue(Environment env, Globals globals)
		{
			// The assignment to m2644 is forced before the apply, so the value is stored before
			// z12641 is applied to that same value.
			env.setVariable(KnownSymbols.m2644,env.lookupVariable(KnownSymbols.z12645)).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.z12641).apply( env.lookupVariable(KnownSymbols.z12645).crossCons(Compound.nil),null,globals);
		}
		
		/// <summary>
		/// Type check only: a single element of type m2730 yields an empty frame with no bindings,
		/// otherwise the empty stream.
		/// </summary>
		public Flowable MatchCheckedArgument(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				if (!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;
				else return frame1;
			else return KStream.theEmptyStream;
		}
		
		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return Globals.FALSE;
		}
		
		/// <summary>
		/// Same test as MatchCheckedArgument; ids 1 and 0 differ only in their bodies.
		/// </summary>
		public Flowable MatchCheckedArgumentForType(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
				if (!AMHelper.isType(KnownSymbols.m2730,exp.car,env,globals)) return KStream.theEmptyStream;
				else return frame1;
			else return KStream.theEmptyStream;
		}
		
		public Flowable LookupCurrentType(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		/// <summary>
		/// Selects which match-and-body pair apply runs; set once by the constructor.
		/// </summary>
		private int closureid = 0;
		
		public FunctionTypeRules(int cid,Environment env,Globals globals)
			: base(env)
		{
			closureid=cid;
		}
		
		/// <summary>
		/// Ids outside 0 to 3 leave frame1 null, so the failure handling below is skipped and null
		/// is returned. Example: id 2 with args (v) binds z12645 to v, stores v in m2644 and
		/// returns z12641 applied to (v).
		/// </summary>
		public override Flowable apply( Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame1 = null;
			switch( closureid)
			{
				case 3:
				frame1=MatchFunctionArgument(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=ResolveFunctionType( env.adjoin((Frame)frame1.getHead()), globals);
				break;
				case 2:
				frame1=MatchValueArgument(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=StoreAndApplyValue( env.adjoin((Frame)frame1.getHead()), globals);
				break;
				case 1:
				frame1=MatchCheckedArgument(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=ReturnFalse( env.adjoin((Frame)frame1.getHead()), globals);
				break;
				case 0:
				frame1=MatchCheckedArgumentForType(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=LookupCurrentType( env.adjoin((Frame)frame1.getHead()), globals);
				break;
			}
			// Reached only on a failed match; exp chooses between the empty stream, returning the
			// symbol itself, or an exception for any non-symbol.
			if(frame1 == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream;
				else if(exp is SymbolAtom) result= exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
	
	/// <summary>
	/// Closure whose id 0 hands a new id 1 closure of the same class to z12711, whose id 1 runs a
	/// handler on m2644, and whose ids 2 and 3 take no arguments and return m2644.
	/// </summary>
	[System.Serializable]
	public class VariableTypeRules : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		public Flowable ReadCurrentType(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		public Flowable ReadStoredType(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		/// <summary>
		/// Binds any single element to m2614; other list lengths give the empty stream.
		/// </summary>
		public Flowable MatchVariable(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame1 = frame1.addBinding(new Binding(KnownSymbols.m2614,exp.car));
				return frame1;
			}
			else return KStream.theEmptyStream;
		}
		
		public Flowable ApplyToVariable(Environment env, Globals globals)
		{
			// The id 1 closure captures this environment, including the m2614 binding, and is
			// passed as the first list element with the bound variable as the second.
			return env.lookupVariable(KnownSymbols.z12711).apply( new VariableTypeRules(1,env,globals).crossCons( env.lookupVariable(KnownSymbols.m2614).crossCons(Compound.nil)),null,globals);
		}
		
		public Flowable MatchHandler(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame1 = frame1.addBinding(new Binding(KnownSymbols.m2714,exp.car));
				return frame1;
			}
			else return KStream.theEmptyStream;
		}
		
		public Flowable ExecuteHandler(Environment env, Globals globals)
		{
			// Wraps the bound handler m2714 with MUtils.the_sexecuting under z12713 and applies
			// the result to the one-element list holding m2644.
			return MUtils.the_sexecuting(KnownSymbols.z12713, env.lookupVariable(KnownSymbols.m2714)).apply( env.lookupVariable(KnownSymbols.m2644).crossCons(Compound.nil),null,globals);
		}
		
		private int closureid = 0;
		
		public VariableTypeRules(int cid,Environment env,Globals globals)
			: base(env)
		{
			closureid=cid;
		}
		
		public override Flowable apply( Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame1 = null;
			switch( closureid)
			{
				case 1:
				frame1=MatchHandler(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=ExecuteHandler( env.adjoin((Frame)frame1.getHead()), globals);
				break;
				// Ids 3 and 2 accept only the empty argument list; any argument sends them to the
				// failure handling below.
				case 3:
				if(args==Compound.nil)
				{
					frame1=PairFrame.nil;
					result=ReadCurrentType( env.adjoin((Frame)frame1.getHead()), globals);
				} else frame1=KStream.theEmptyStream;
				break;
				case 2:
				if(args==Compound.nil)
				{
					frame1=PairFrame.nil;
					result=ReadStoredType( env.adjoin((Frame)frame1.getHead()), globals);
				} else frame1=KStream.theEmptyStream;
				break;
				case 0:
				frame1=MatchVariable(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=ApplyToVariable( env.adjoin((Frame)frame1.getHead()), globals);
				break;
			}
			if(frame1 == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream;
				else if(exp is SymbolAtom) result= exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
	
	/// <summary>
	/// Closure over declaration state: id 3 records a declaration in m2652 and returns m2644, id 2
	/// reads m2652, id 1 adds a type to m2650, and id 0 reads m2650.
	/// </summary>
	[System.Serializable]
	public class DeclarationTypeRules : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		public Flowable MatchDeclaration(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				frame1 = frame1.addBinding(new Binding(KnownSymbols.m2706,exp.car));
				return frame1;
			}
			else return KStream.theEmptyStream;
		}
		
		public Flowable StoreDeclaration(Environment env, Globals globals)
		{
			// The store is forced before m2644 is read; the result is m2644, not the stored
			// declaration, which only GetDeclaration (id 2) returns.
			env.setVariable(KnownSymbols.m2652,env.lookupVariable(KnownSymbols.m2706)).forceAllSolutions();
			return env.lookupVariable(KnownSymbols.m2644);
		}
		
		public Flowable GetDeclaration(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2652);
		}
		
		/// <summary>
		/// Requires one element of type z12689, bound to z12685; any other input gives the empty
		/// stream.
		/// </summary>
		public Flowable MatchTypedDeclaration(Compound exp, Environment env, Globals globals)
		{
			Frame frame1 = PairFrame.nil;
			if (exp != Compound.nil && exp.cdr == Compound.nil)
			{
				if (AMHelper.isType(KnownSymbols.z12689,exp.car,env,globals)) frame1 = frame1.addBinding(new Binding(KnownSymbols.z12685,exp.car)); else return KStream.theEmptyStream;
				return frame1;
			}
			else return KStream.theEmptyStream;
		}
		
		public Flowable AddDeclarationType(Environment env, Globals globals)
		{
			// m2650 is replaced by z12695 applied to (previous m2650, new type), so each call
			// feeds the previous value back in; the result is whatever setVariable returns.
			return env.setVariable(KnownSymbols.m2650,env.lookupVariable(KnownSymbols.z12695).apply( env.lookupVariable(KnownSymbols.m2650).crossCons( env.lookupVariable(KnownSymbols.z12685).crossCons(Compound.nil)),null,globals));
		}
		
		public Flowable GetDeclarationTypes(Environment env, Globals globals)
		{
			return env.lookupVariable(KnownSymbols.m2650);
		}
		
		private int closureid = 0;
		
		public DeclarationTypeRules(int cid,Environment env,Globals globals)
			: base(env)
		{
			closureid=cid;
		}
		
		/// <summary>
		/// Example: id 1 with args (t), where t has type z12689, updates m2650; with args () or a t
		/// of another type the match fails and exp decides the result.
		/// </summary>
		public override Flowable apply( Compound args, Flowable exp, Globals globals)
		{
			Flowable result = null;
			Flowable frame1 = null;
			switch( closureid)
			{
				case 3:
				frame1=MatchDeclaration(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=StoreDeclaration( env.adjoin((Frame)frame1.getHead()), globals);
				break;
				case 2:
				if(args==Compound.nil)
				{
					frame1=PairFrame.nil;
					result=GetDeclaration( env.adjoin((Frame)frame1.getHead()), globals);
				} else frame1=KStream.theEmptyStream;
				break;
				case 1:
				frame1=MatchTypedDeclaration(args,env,globals);
				if(frame1!=KStream.theEmptyStream)
				result=AddDeclarationType( env.adjoin((Frame)frame1.getHead()), globals);
				break;
				case 0:
				if(args==Compound.nil)
				{
					frame1=PairFrame.nil;
					result=GetDeclarationTypes( env.adjoin((Frame)frame1.getHead()), globals);
				} else frame1=KStream.theEmptyStream;
				break;
			}
			if(frame1 == KStream.theEmptyStream)
				if(exp == KnownSymbols.z12789) result = KStream.theEmptyStream;
				else if(exp is SymbolAtom) result= exp;
				else throw new OutOfTheLanguageException(exp);
			return result;
		}
	}
}
