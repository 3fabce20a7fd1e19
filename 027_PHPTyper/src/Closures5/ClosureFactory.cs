/*
 * Registers a type constructor whose body binds TyperSymbols.GetLeftSide and
 * TyperSymbols.GetRightSide to two ScopedClosure instances, with ids 0 and 1. Define binds the
 * factory under a symbol chosen by the caller. The constructor also binds the same instance under
 * TyperSymbols.TyperUtilsClass, so one Define call leaves two bindings to one object.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.exceptions;

namespace PHPTyper.Closures5
{
    [Serializable]
    	public class ClosureFactory:Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor {
    		/// <summary>
    		/// The value returned is whatever defineVariable yields for the functor binding. The
    		/// TyperUtilsClass binding has already been made by the constructor at this point.
    		/// </summary>
    		public static Flowable Define( Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){ return env.defineVariable(functor, new ClosureFactory( env, globals ));}
		/// <summary>
		/// Id 0 gives the left-side extractor and id 1 the right-side one. These ids must match the
		/// switch in ScopedClosure.apply, which uses them to choose the alternate or the main body.
		/// </summary>
		public override void execbody( Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals){env.defineVariable( TyperSymbols.GetLeftSide , new ScopedClosure(0,env,globals) );
env.defineVariable( TyperSymbols.GetRightSide , new ScopedClosure(1,env,globals) );}
		/// <summary>
		/// Accepts only an empty argument list. A nil compound yields an empty frame, which is one
		/// match with no bindings; any other arguments yield the empty stream, meaning no match.
		/// </summary>
		public override Flowable match( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp , Zenletia.Kablok.Runtime.evaluator.environments.Environment env , Zenletia.Kablok.Runtime.evaluator.Globals globals)
                {
                    Frame cframe = PairFrame.nil; /* Frame */
                    if( exp == (Compound)Compound.nil ) return cframe;
                    return KStream.theEmptyStream;
                }

/// <summary>
/// Registering under TyperUtilsClass changes e as a side effect, so constructing a factory alters
/// that environment even without Define.
/// </summary>
public 	ClosureFactory(Zenletia.Kablok.Runtime.evaluator.environments.Environment e , Zenletia.Kablok.Runtime.evaluator.Globals g ) : base(TyperSymbols.TyperUtilsArrow)
	{
		env = e;
		globals = g;
		type = TyperSymbols.TyperUtilsClass;
		e.defineVariable(type , this);
	}
    }
}
