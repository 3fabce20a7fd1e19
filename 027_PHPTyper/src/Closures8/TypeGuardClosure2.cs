/*
 * A serializable closure whose apply picks one of four clauses by the integer id given at
 * construction. Clauses 1 and 3 accept exactly one argument that passes an AMHelper.isType check
 * and bind it in a frame. Clauses 0 and 2 accept only an empty argument list. When a clause
 * matches, its frame is adjoined onto the closure's environment and a Build method calls the
 * function bound to z18125. When no clause matches, apply falls back on the exp parameter.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPTyper.Closures8
{
	[System.Serializable]
	public class TypeGuardClosure2 : ClosureAtom
	{
		/// <summary>
		/// Ids outside 0 to 3 hit no case, so __pass stays null, the fallback check fails and apply
		/// returns null.
		/// </summary>
		int closureid = 0;
		public TypeGuardClosure2 (int cid, Environment env, Globals globals)
			: base(env)
		{
			this.closureid = cid;
		}
		
		/// <summary>
		/// __pass holds the match result: KStream.theEmptyStream on failure, otherwise a value
		/// whose head is cast to Frame and adjoined onto the environment.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals)
		{
			Flowable result =  null;
			Flowable __pass = null;
			switch(this.closureid)
			{
				case 1:
				__pass = BindSecondTypedArgument(args,env,globals);
				if(__pass!=KStream.theEmptyStream)
				{
				    result = BuildTertiaryBranch(env.adjoin((Frame)__pass.getHead()), globals);
				}
				break;
				case 2:
				// In this zero-argument clause PairFrame.nil serves as the match result, so no
				// bindings are added.
				if(args == Compound.nil)
				{
				    __pass = PairFrame.nil;
				    result = BuildSecondaryBranch(env.adjoin((Frame)__pass.getHead()), globals);
				}
				else
				{
				    __pass = KStream.theEmptyStream;
				}
				break;
				case 3:
				__pass = BindSingleTypedArgument(args,env,globals);
				if(__pass!=KStream.theEmptyStream)
				{
				    result = BuildPrimaryBranch(env.adjoin((Frame)__pass.getHead()), globals);
				}
				break;
				case 0:
				if(args == Compound.nil)
				{
				    __pass = PairFrame.nil;
				    result = BuildQuaternaryBranch(env.adjoin((Frame)__pass.getHead()), globals);
				}
				else
				{
				    __pass = KStream.theEmptyStream;
				}
				break;
				
			}
			// If the chosen clause did not match, exp equal to SymbolTable2.m7956 yields the empty
			// stream. Any other SymbolAtom is returned unchanged, and anything else throws
			// OutOfTheLanguageException.
			if(__pass == KStream.theEmptyStream)
			{
				if(exp ==  SymbolTable2.m7956){
				  result =  KStream.theEmptyStream;
				}
				else if(exp is SymbolAtom){
				  result =  exp;
				}
				else {
				  throw new OutOfTheLanguageException (exp);
				}
			}
			return result;
		}
		/// <summary>
		/// Calls the value of z18125 with a list holding the value of z17989, followed by the
		/// result of running m8156 against z17991 with no arguments. BuildQuaternaryBranch differs
		/// only in using m8148.
		/// </summary>
		public Flowable BuildSecondaryBranch(Environment env, Globals globals)
		{
		    return env.lookupVariable(SymbolTable2.z18125).apply(env.lookupVariable(SymbolTable2.z17989).crossCons(MUtils.the_sexecuting(SymbolTable2.m8156,env.lookupVariable(SymbolTable2.z17991))
		        .apply(Compound.nil, null, globals).crossCons( Compound.nil)), null, globals);
		}
		
		public Flowable BuildQuaternaryBranch(Environment env, Globals globals)
		{
		    return env.lookupVariable(SymbolTable2.z18125).apply(env.lookupVariable(SymbolTable2.z17989).crossCons(MUtils.the_sexecuting(SymbolTable2.m8148,env.lookupVariable(SymbolTable2.z17991))
		        .apply(Compound.nil, null, globals).crossCons( Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Same shape as the zero-argument branches, but z18159 is applied to a one-element list
		/// holding m8066, the argument bound by BindSingleTypedArgument.
		/// </summary>
		public Flowable BuildPrimaryBranch(Environment env, Globals globals)
		{
		    return env.lookupVariable(SymbolTable2.z18125).apply(env.lookupVariable(SymbolTable2.z17989).crossCons(MUtils.the_sexecuting(SymbolTable2.z18159,env.lookupVariable(SymbolTable2.z17991))
		        .apply(env.lookupVariable(SymbolTable2.m8066).crossCons(Compound.nil), null, globals).crossCons( Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Works like BuildPrimaryBranch, using z18151 and the z18109 binding from
		/// BindSecondTypedArgument.
		/// </summary>
		public Flowable BuildTertiaryBranch(Environment env, Globals globals)
		{
		    return env.lookupVariable(SymbolTable2.z18125).apply(env.lookupVariable(SymbolTable2.z17989).crossCons(MUtils.the_sexecuting(SymbolTable2.z18151,env.lookupVariable(SymbolTable2.z17991))
		        .apply(env.lookupVariable(SymbolTable2.z18109).crossCons(Compound.nil), null, globals).crossCons( Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// For a one-element list (x) where x passes isType with m8080, returns a frame binding
		/// m8066 to x. An empty list, a longer list or a failed type check gives the empty stream.
		/// </summary>
		public Flowable BindSingleTypedArgument(Compound exp, Environment env, Globals globals)
		{
		    Frame frame = PairFrame.nil;
		    if(exp != Compound.nil && exp.cdr == Compound.nil)
		    {
		        if(AMHelper.isType(SymbolTable2.m8080,exp.car,env, globals))
		            frame = frame.addBinding(new Binding(SymbolTable2.m8066,
		            (Flowable)exp.car));
		        else 
		            return KStream.theEmptyStream;
		        return frame;
		    }
		    else return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Same check as BindSingleTypedArgument, with z17993 as the type and z18109 as the bound
		/// name.
		/// </summary>
		public Flowable BindSecondTypedArgument(Compound exp, Environment env, Globals globals)
		{
		    Frame frame = PairFrame.nil;
		    if(exp != Compound.nil && exp.cdr == Compound.nil)
		    {
		        if(AMHelper.isType(SymbolTable2.z17993,exp.car,env, globals))
		            frame = frame.addBinding(new Binding(SymbolTable2.z18109,
		            (Flowable)exp.car));
		        else 
		            return KStream.theEmptyStream;
		        return frame;
		    }
		    else return KStream.theEmptyStream;
		}
	}
}
