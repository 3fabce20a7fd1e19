/*
 * Provides closure and type-constructor objects for an s-expression evaluator, where each closure
 * chooses its behaviour from the integer id it was built with. A closure's apply either requires
 * an empty argument list or runs a MatchCase method that turns the arguments into a frame. It then
 * adjoins that frame to the closure's environment and runs the matching BodyCase. Each BodyCase
 * looks up a function symbol and applies it to the value of SymbolTable2.m662 followed by any
 * bound arguments, so m662 must be bound in an enclosing scope when a body runs. The two type
 * constructors register themselves under a type symbol when constructed, bind a one-element
 * argument to m662 in match, and define one closure per symbol in execbody. When no case matches,
 * apply returns the empty stream for the z11089 expression, returns a SymbolAtom expression
 * unchanged, and throws for anything else.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.messages;

namespace Zenletia.PHPCA.SpecialForms
{
	/// <summary>
	/// Closure with four cases selected by closureid: ids 0 and 2 take exactly one argument and
	/// call m458 and m466, while ids 1 and 3 take none and call m462 and m470.
	/// </summary>
	[Serializable]
	public class AccessorPairClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Zero-argument body for id 3: applies the function bound to m470 to the list crossCons
		/// builds from m662's value and nil, passing null as the expression argument.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
            return env.lookupVariable(SymbolTable2.m470).
				apply(env.lookupVariable(SymbolTable2.m662).
				crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,
				globals);
		}
		/// <summary>
		/// One-argument pattern for id 2: succeeds only when exp is a non-empty list whose cdr is
		/// nil, returning a frame that binds z1857 to the sole element. For example, (a) gives
		/// {z1857: a}, while () or (a b) give theEmptyStream, the sentinel apply treats as "no
		/// match". exp itself must not be null, because exp.cdr is read once exp differs from nil.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase2(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			// Starts from the empty PairFrame.nil and keeps the frame returned by addBinding, so
			// the binding is carried in the reassigned local.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && 
					(Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) 
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z1857,exp.car));
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Runs after MatchCase2 has bound z1857: applies m466 to a list of m662's value followed
		/// by z1857's value, in that order.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m466).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1857).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,
				globals);
		}
		/// <summary>
		/// Zero-argument body for id 1; it has the same shape as BodyCase3 but calls the function
		/// bound to m462.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
            return env.lookupVariable(SymbolTable2.m462).
				apply(env.lookupVariable(SymbolTable2.m662).
				crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,
				globals);
		}
		/// <summary>
		/// One-argument pattern for id 0; it has the same shape as MatchCase2 but binds the element
		/// to z1849, which BodyCase0 reads back.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && 
					(Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) 
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z1849,exp.car));
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Applies m458 to m662's value followed by the argument that MatchCase0 bound to z1849.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m458).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1849).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,
				globals);
		}
		/// <summary>
		/// Set only by the constructor and read by apply's switch. An id with no case leaves
		/// localbag null, so the no-match branch is skipped and apply returns null.
		/// </summary>
		private int closureid = 0;
		/// <summary>
		/// env is passed to the ClosureAtom base, and apply later extends the inherited env with
		/// each match frame.
		/// </summary>
		public AccessorPairClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Dispatches on closureid, builds a frame either by an arity check or by a MatchCase, and
		/// evaluates the body in env adjoined with that frame. If no pattern matched, it falls back
		/// to returning the empty stream, returning exp, or throwing.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( 
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{		
			// valor holds the result. localbag holds the match outcome: a frame on success,
			// theEmptyStream on failure, or null if closureid matched no case.
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable valor = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable localbag = null; 
				switch (closureid)
				{	
				// Zero-argument case, which matches only when args is Compound.nil; any other list
				// sets localbag to the failure sentinel.
				case 3:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						localbag = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						// Even with no parameters, the body runs in env adjoined with the empty
						// frame, so every case takes the same adjoin path.
						valor = BodyCase3(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					}
					else
						localbag = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				// One-argument case; MatchCase2 decides the match and supplies the frame binding
				// z1857.
				case 2:
					localbag = MatchCase2(args,env,globals);
					// Failure is detected by reference identity with the shared theEmptyStream
					// instance that MatchCase2 returns, so a different empty stream would count as
					// a match.
					if (!Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						valor = BodyCase2(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					break;
				case 1:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						localbag = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						valor = BodyCase1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					}
					else
						localbag = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 0:
					localbag = MatchCase0(args,env,globals);
					if (!Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						valor = BodyCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					break;
				}
			// No-match fallback. For example, if id 1 is called with (x), localbag is the
			// sentinel; an exp that is the z11089 object yields the empty stream, a SymbolAtom exp
			// is returned as is, and any other exp (including null) raises
			// OutOfTheLanguageException.
			if (Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) //Ningun pattern calza!
				if (Object.ReferenceEquals(exp,SymbolTable2.z11089)) //constante
                    valor = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else //atomo
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						valor = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			// This is null when closureid matched no case, and otherwise is either a body result
			// or the fallback value.
			return valor;
		}
	}
	/// <summary>
	/// Closure with a single case (id 0) that takes exactly one argument, binds it to z1867, and
	/// applies m474 to m662's value followed by that argument.
	/// </summary>
	[Serializable]
	public class SingleMethodClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Matches only a one-element list, binding its element to z1867. For example, (a) gives
		/// {z1867: a}, while () or (a b) give theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && 
					(Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) 
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z1867,exp.car));
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Applies m474 to m662's value followed by the z1867 value bound by MatchCase0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m474).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1867).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,
				globals);
		}
		/// <summary>
		/// Only 0 is handled in apply; any other id leaves localbag null and makes apply return
		/// null.
		/// </summary>
		private int closureid = 0;
		public SingleMethodClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Runs MatchCase0 for id 0 and evaluates BodyCase0 in env adjoined with the resulting
		/// frame; otherwise it uses the same no-match fallback as the other closures.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( 
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{		
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable valor = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable localbag = null; 
				switch (closureid)
				{	
				case 0:
					localbag = MatchCase0(args,env,globals);
					if (!Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						valor = BodyCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					break;
				}
			// Same fallback: the z11089 expression yields the empty stream, a SymbolAtom is
			// echoed, and anything else throws OutOfTheLanguageException.
			if (Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) //Ningun pattern calza!
				if (Object.ReferenceEquals(exp,SymbolTable2.z11089)) //constante
                    valor = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else //atomo
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						valor = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return valor;
		}
	}
	/// <summary>
	/// Type constructor built on symbol z1887 that registers itself under z11093. Its execbody
	/// defines m878 as a two-argument BinaryNullaryClosure (id 0) and m884 as a zero-argument one
	/// (id 1).
	/// </summary>
	[Serializable]
	public class BinaryNullaryTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// Binds functor to a fresh instance and returns defineVariable's result. Because the
		/// constructor also defines z11093, one call binds both names in env.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.defineVariable(functor,new BinaryNullaryTypeConstructor(env,globals));
		}
		/// <summary>
		/// Binds two closure symbols in the given env. The id passed to each closure fixes which
		/// case it runs, so swapping the ids swaps their behaviour.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.defineVariable(SymbolTable2.m878,new BinaryNullaryClosure(0,env,globals));
			env.defineVariable(SymbolTable2.m884,new BinaryNullaryClosure(1,env,globals));		}
		/// <summary>
		/// Accepts exactly one argument and binds it to m662, the symbol every BinaryNullaryClosure
		/// body reads first. For example, (v) gives {m662: v}, while () or (v w) give
		/// theEmptyStream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && 
					(Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) 
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m662,exp.car));
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Sets env, globals and type, then defines z11093 as this instance during construction, so
		/// creating one replaces any earlier binding of z11093 in e.
		/// </summary>
		public BinaryNullaryTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g):base(SymbolTable2.z1887)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable2.z11093;
			e.defineVariable(SymbolTable2.z11093,this);
		}
	}
	/// <summary>
	/// Closure with id 0 taking exactly two arguments (calling m478) and id 1 taking none (calling
	/// m482).
	/// </summary>
	[Serializable]
	public class BinaryNullaryClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Zero-argument body for id 1: applies m482 to the list crossCons builds from m662's value
		/// and nil.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
            return env.lookupVariable(SymbolTable2.m482).
				apply(env.lookupVariable(SymbolTable2.m662).
				crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,
				globals);
		}
		/// <summary>
		/// Two-argument pattern, checked with Length() rather than by walking cdrs: it binds z1825
		/// to the first element and z1881 to the second. For example, (a b) gives {z1825: a, z1881:
		/// b}, while (a) or (a b c) give theEmptyStream. exp must not be null because Length() is
		/// called on it.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp.Length()==2)
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z1825,exp.car));
				// Steps to the second cell so that exp.car on the next line reads the second
				// element.
				exp = exp.cdr;
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.z1881,exp.car));
				exp = exp.cdr;
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Applies m478 to a three-element list in the order m662's value, z1825's value, then
		/// z1881's value.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m478).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1825).crossCons(env.lookupVariable(SymbolTable2.z1881).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))),null,
				globals);
		}
		private int closureid = 0;
		public BinaryNullaryClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Id 1 requires an empty argument list and id 0 uses MatchCase0; the result is then
		/// computed the same way as in the other closures.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( 
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{		
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable valor = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable localbag = null; 
				switch (closureid)
				{	
				case 1:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) //aridad 0..0
					{
						localbag = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						valor = BodyCase1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					}
					else
						 //aridad 0..0
						localbag = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 0:
					localbag = MatchCase0(args,env,globals);
					if (!Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						valor = BodyCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					break;
				}
			// The no-match fallback is reached when id 1 receives arguments or id 0 does not
			// receive exactly two.
			if (Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) //Ningun pattern calza!
				if (Object.ReferenceEquals(exp,SymbolTable2.z11089)) //constante
                    valor = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else //atomo
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						valor = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return valor;
		}
	}
	/// <summary>
	/// Type constructor built on symbol z1981 that registers itself under m1092. Its execbody binds
	/// twenty symbols: ids 0 to 3 of each of five closure classes.
	/// </summary>
	[Serializable]
	public class CallClosureTypeConstructor : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.TypeConstructor
	{
		/// <summary>
		/// Binds functor to a new instance; the constructor's own definition of m1092 also takes
		/// place in env.
		/// </summary>
		public static Zenletia.Kablok.Runtime.evaluator.streams.Flowable Define(Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom functor, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.defineVariable(functor,new CallClosureTypeConstructor(env,globals));
		}
		/// <summary>
		/// Each symbol gets a new closure whose id selects its case; only the pairing of class and
		/// id decides what the symbol does when applied.
		/// </summary>
		public override void execbody(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			env.defineVariable(SymbolTable2.z1895,new MixedCallClosure(0,env,globals));
			env.defineVariable(SymbolTable2.z1721,new MixedCallClosure(1,env,globals));
			env.defineVariable(SymbolTable2.z1903,new MixedCallClosure(2,env,globals));
			env.defineVariable(SymbolTable2.m906,new MixedCallClosure(3,env,globals));
			env.defineVariable(SymbolTable2.z1911,new NullaryCallClosure(0,env,globals));
			env.defineVariable(SymbolTable2.m914,new NullaryCallClosure(1,env,globals));
			env.defineVariable(SymbolTable2.z1917,new NullaryCallClosure(2,env,globals));
			env.defineVariable(SymbolTable2.m920,new NullaryCallClosure(3,env,globals));
			env.defineVariable(SymbolTable2.z1925,new SingleArgClosure(0,env,globals));
			env.defineVariable(SymbolTable2.m928,new SingleArgClosure(1,env,globals));
			env.defineVariable(SymbolTable2.m932,new SingleArgClosure(2,env,globals));
			env.defineVariable(SymbolTable2.m936,new SingleArgClosure(3,env,globals));
			env.defineVariable(SymbolTable2.z1941,new BinaryCallClosure(0,env,globals));
			env.defineVariable(SymbolTable2.m944,new BinaryCallClosure(1,env,globals));
			env.defineVariable(SymbolTable2.z1947,new BinaryCallClosure(2,env,globals));
			env.defineVariable(SymbolTable2.z1953,new BinaryCallClosure(3,env,globals));
			env.defineVariable(SymbolTable2.z1961,new UnaryCallClosure(0,env,globals));
			env.defineVariable(SymbolTable2.m966,new UnaryCallClosure(1,env,globals));
			env.defineVariable(SymbolTable2.z1971,new UnaryCallClosure(2,env,globals));
			env.defineVariable(SymbolTable2.z1975,new UnaryCallClosure(3,env,globals));		}
		/// <summary>
		/// Same one-argument pattern as BinaryNullaryTypeConstructor.match: a single element is
		/// bound to m662, and any other length yields theEmptyStream.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable match( Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals )
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && 
					(Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) 
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m662,exp.car));
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Defines m1092 as this instance while constructing, replacing any earlier binding of
		/// m1092 in e.
		/// </summary>
		public CallClosureTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Zenletia.Kablok.Runtime.evaluator.Globals g):base(SymbolTable2.z1981)
		{
			this.env = e;
			this.globals = g;
			this.type = SymbolTable2.m1092;
			e.defineVariable(SymbolTable2.m1092,this);
		}
	}
	/// <summary>
	/// Closure where id 0 takes one argument (bound to m898, calling m486), and ids 1, 2 and 3 take
	/// none and call m490, m494 and m498 with just m662's value.
	/// </summary>
	[Serializable]
	public class MixedCallClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Zero-argument body for id 3, calling the function bound to m498.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase3(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
            return env.lookupVariable(SymbolTable2.m498).
				apply(env.lookupVariable(SymbolTable2.m662).
				crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,
				globals);
		}
		/// <summary>
		/// Zero-argument body for id 2, calling the function bound to m494.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase2(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
            return env.lookupVariable(SymbolTable2.m494).
				apply(env.lookupVariable(SymbolTable2.m662).
				crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,
				globals);
		}
		/// <summary>
		/// Zero-argument body for id 1, calling the function bound to m490.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase1(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
            return env.lookupVariable(SymbolTable2.m490).
				apply(env.lookupVariable(SymbolTable2.m662).
				crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil),null,
				globals);
		}
		/// <summary>
		/// Matches only a one-element list, binding its element to m898. For example, (a) gives
		/// {m898: a}, while () or (a b) give theEmptyStream.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable MatchCase0(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Frame localframez = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if ((!Object.ReferenceEquals(exp,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) && 
					(Object.ReferenceEquals(exp.cdr,Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil))) 
			{
				localframez = localframez.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(SymbolTable2.m898,exp.car));
				return localframez;
			} else

				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;

		}
		/// <summary>
		/// Applies m486 to m662's value followed by the m898 value bound by MatchCase0.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BodyCase0(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			return env.lookupVariable(SymbolTable2.m486).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m898).crossCons(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)),null,
				globals);
		}
		/// <summary>
		/// Ids 0 to 3 are handled by apply; any other value makes apply return null.
		/// </summary>
		private int closureid = 0;
		public MixedCallClosure(int cid,Zenletia.Kablok.Runtime.evaluator.environments.Environment env,Zenletia.Kablok.Runtime.evaluator.Globals globals):base(env)
		{
			this.closureid = cid;
		}
		/// <summary>
		/// Ids 1 to 3 share the same empty-args check and differ only in which BodyCase they run;
		/// id 0 goes through MatchCase0.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply( 
			Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,
			Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{		
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable valor = null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable localbag = null; 
				switch (closureid)
				{	
				// Zero-argument case; any non-empty args sets the failure sentinel and leads to
				// the fallback below.
				case 3:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						localbag = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						valor = BodyCase3(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					}
					else
						localbag = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 2:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						localbag = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						valor = BodyCase2(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					}
					else
						localbag = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				case 1:
					if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)
					{
						localbag = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
						valor = BodyCase1(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					}
					else
						localbag = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
					break;
				// Only id 0 inspects argument contents, through MatchCase0.
				case 0:
					localbag = MatchCase0(args,env,globals);
					if (!Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream))
						valor = BodyCase0(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)localbag.getHead()),globals);
					break;
				}
			// The same fallback as the other closures: z11089 yields the empty stream, a
			// SymbolAtom is echoed, and any other exp throws.
			if (Object.ReferenceEquals(localbag,Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)) //Ningun pattern calza!
				if (Object.ReferenceEquals(exp,SymbolTable2.z11089)) //constante
                    valor = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else //atomo
					if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
						valor = exp;
					else
						throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			// Returns the body result, the fallback value, or null for an unhandled closureid.
			return valor;
		}
	}
}
