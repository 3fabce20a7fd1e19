/*
 * Implements four callables sharing one captured environment, with the constructor's id choosing
 * which one apply runs. Id 0 adds one argument onto the list held in m3664 and id 1 returns m3664.
 * Id 2 stores one argument into z13673 and id 3 returns z13673. Each id checks the argument count,
 * then runs its method in the captured environment extended with the argument frame; on a count
 * mismatch it uses the fallback at the end of apply.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.opt;
using Zenletia.Kablok.Runtime.metadata.persistence;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using p = Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__dmbtt_efdmbsbujpo_mtq{


	[Serializable]
	public class AppendClosure:ClosureAtom{

		/// <summary>
		/// Reads the value last written by StoreResult; id 3 calls it with no arguments.
		/// </summary>
		public Flowable GetResult(Environment env, Globals globals){
			return env.lookupVariable((SymbolAtom)Symbols.z13673);
		}

		/// <summary>
		/// Accepts only a list of exactly one element: binds that element to m3656 in a fresh frame
		/// and returns the frame, while an empty or longer list yields theEmptyStream, which apply
		/// treats as an arity mismatch.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){
			Frame f = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				f = f.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m3656,(Flowable)exp.car));
				return f;
			}else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Copies the argument bound to m3656 into z13673 and returns the stored value; for example
		/// args (x) under id 2 leave z13673 holding x, which a later id 3 call returns.
		/// </summary>
		public Flowable StoreResult(Environment env, Globals globals){
			env.setVariable((SymbolAtom)Symbols.z13673, env.lookupVariable((SymbolAtom)Symbols.m3656)).forceAllSolutions();
			return env.lookupVariable((SymbolAtom)Symbols.z13673);
		}

		public Flowable GetAccumulator(Environment env, Globals globals){
			return env.lookupVariable((SymbolAtom)Symbols.m3664);
		}

		/// <summary>
		/// Same check and binding as BindSingleArgument; id 0 uses this one.
		/// </summary>
		public Flowable ParseSingleArgument(Compound exp, Environment env, Globals globals){
			Frame f = global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
			if (exp != global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil && (exp.cdr == global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
				f = f.addBinding(new global::Zenletia.Kablok.Runtime.evaluator.environments.Binding(Symbols.m3656,(Flowable)exp.car));
				return f;
			}else return global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}

		/// <summary>
		/// Joins the m3664 list with the m3656 argument through crossAppend, passes the joined list
		/// to the function bound to ListToSolutions, and writes that result back into m3664, so
		/// each id 0 call builds on the previous one.
		/// </summary>
		public Flowable AppendAccumulator(Environment env, Globals globals){
			return (Flowable)env.setVariable((SymbolAtom)Symbols.m3664, env.lookupVariable((SymbolAtom)Symbols.ListToSolutions).apply(env.lookupVariable((SymbolAtom)Symbols.m3664).crossAppend(env.lookupVariable((SymbolAtom)Symbols.m3656).crossAppend((Flowable)Compound.nil)) ,(Flowable)null ,(global::Zenletia.Kablok.Runtime.evaluator.Globals)globals));
		}

		/// <summary>
		/// Chosen once by the constructor; an id outside 0 to 3 matches no case, leaving bindings
		/// and the result null.
		/// </summary>
		private int closureid=0;
		public AppendClosure(int cid, Environment env, Globals globals):base(env){
			closureid=cid;
		}
		public override Flowable apply(Compound args, Flowable exp, Globals globals){
			Flowable __eval=null;
			Flowable bindings=null;
			switch(closureid){
				case 0 :
				bindings=ParseSingleArgument(args,env,globals);
				if(bindings!=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					__eval=AppendAccumulator(env.adjoin((Frame)bindings.getHead()),globals);
				break;
				case 1 :
				// Zero-argument ids accept only the empty list and extend the environment with the
				// empty PairFrame.nil.
				if(args==global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
					bindings=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					__eval= GetAccumulator(env.adjoin((Frame)bindings.getHead()),  globals);
				}else bindings=KStream.theEmptyStream;
				break;
				case 2 :
				bindings=BindSingleArgument(args,env,globals);
				if(bindings!=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
					__eval=StoreResult(env.adjoin((Frame)bindings.getHead()),globals);
				break;
				case 3 :
				if(args==global::Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil){
					bindings=global::Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
					__eval= GetResult(env.adjoin((Frame)bindings.getHead()),  globals);
				}else bindings=KStream.theEmptyStream;
				break;
			}
			// Arity mismatch: StopMarker turns into an empty stream, any other symbol is returned
			// unchanged, and anything else raises OutOfTheLanguageException.
			if(bindings==global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream){
				if(exp==Symbols.StopMarker)
					__eval=global::Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					__eval = exp;
				else throw new global::Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException((Sexp)exp);
			}
			return __eval;
		}
	}

}
