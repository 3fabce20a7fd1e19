/*
 * Defines four closure atom classes, and each instance is fixed at construction to one of four
 * variants by an id from 0 to 3. On apply, the chosen variant checks how many operands it got and
 * binds them to fixed symbols in a new frame. It adjoins that frame to the environment the closure
 * was built with. It then looks up a target procedure there and applies it to a list made of the
 * value of SymbolTable2.m662 followed by the bound operands. A frame result means the operand
 * count matched, while KStream.theEmptyStream means it did not, and apply then resolves the call
 * through a fallback on its exp argument.
 */
#pragma warning disable 109
namespace Zenletia.PHPCA.SpecialForms {
	using System;
	using Zenletia.Kablok.Runtime;
	using Zenletia.Kablok.Runtime.parser;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.exceptions;
	using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
	
	/// <summary>
	/// Every variant of this closure takes exactly one operand; the variants differ only in which
	/// symbol holds the operand and which procedure is called.
	/// </summary>
	[Serializable]
	public class UnaryCallClosure:ClosureAtom {
		/// <summary>
		/// Runs the variant chosen by closureid. env is the environment held by the base
		/// ClosureAtom, not a parameter, so operands are bound on top of the environment the
		/// closure was created with. aargs ends up either as a frame, meaning the operands were
		/// accepted, or as theEmptyStream, meaning the operand count was wrong.
		/// </summary>
		public override Flowable apply (Compound args, Flowable exp, Globals globals) {
			Flowable asimbol = null;
			Flowable aargs = null;
			switch(this.closureid) {
				case 3:
					aargs = this.BindSingleOperandThree (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplyWithOperandThree (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 2:
					aargs = this.BindSingleOperandTwo (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplyWithOperandTwo (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 1:
					aargs = this.BindSingleOperandOne (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplyWithOperandOne (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 0:
					aargs = this.BindSingleOperandZero (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplyWithOperandZero (env.adjoin((Frame) aargs.getHead()), globals);
					break;
			}
			// Wrong operand count: if exp is the symbol SymbolTable2.z11089 the result is the
			// empty stream, any other SymbolAtom is returned unchanged, and anything else raises
			// OutOfTheLanguageException. For example, calling a one-operand variant with () and
			// exp set to some other symbol atom returns that symbol atom.
			if(aargs == KStream.theEmptyStream)
				if(exp == SymbolTable2.z11089)
					asimbol = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					asimbol = exp;
				else
					throw new OutOfTheLanguageException(exp);
			// Null is returned when closureid is outside 0 to 3, because no case runs and a null
			// aargs never equals the empty stream.
			return asimbol;
		}
		
		/// <summary>
		/// Chooses the variant in apply; only the constructor assigns it.
		/// </summary>
		private int closureid = 0;
		
		/// <summary>
		/// cid has to be 0 to 3 to match a case in apply. env goes to the base class and becomes
		/// the environment that apply extends; globals is not stored.
		/// </summary>
		public UnaryCallClosure(int cid, Environment env, Globals globals):base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// Accepts only a one-element list. For (a) it returns a frame binding SymbolTable2.m968 to
		/// a, while () or (a b) give theEmptyStream. The operand is bound as given and is not
		/// evaluated here.
		/// </summary>
		public Flowable BindSingleOperandThree(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.m968, (Flowable) exp.car));
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Needs the frame from BindSingleOperandThree adjoined first, so that m968 resolves to the
		/// operand. The value of m562 is applied to (value of m662, operand), with null passed as
		/// its exp.
		/// </summary>
		public Flowable ApplyWithOperandThree(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m562).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m968).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Same one-element check and binding symbol as BindSingleOperandThree; the cases differ
		/// only in the procedure applied afterwards.
		/// </summary>
		public Flowable BindSingleOperandTwo(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.m968, (Flowable) exp.car));
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Like ApplyWithOperandThree, except that the procedure applied is the value of
		/// SymbolTable2.m558.
		/// </summary>
		public Flowable ApplyWithOperandTwo(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m558).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m968).crossCons(Compound.nil)), null, globals);
		}
		
		public Flowable BindSingleOperandOne(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.m968, (Flowable) exp.car));
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Like ApplyWithOperandThree, except that the procedure applied is the value of
		/// SymbolTable2.m554.
		/// </summary>
		public Flowable ApplyWithOperandOne(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m554).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m968).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Binds SymbolTable2.z1963 instead of m968, so ApplyWithOperandZero has to read that
		/// symbol back.
		/// </summary>
		public Flowable BindSingleOperandZero(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.z1963, (Flowable) exp.car));
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ApplyWithOperandZero(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m550).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1963).crossCons(Compound.nil)), null, globals);
		}
		
	}
	
	
	/// <summary>
	/// Variants 3 and 2 take exactly two operands, and variants 1 and 0 take none.
	/// </summary>
	[Serializable]
	public class BinaryCallClosure:ClosureAtom {
		public override Flowable apply (Compound args, Flowable exp, Globals globals) {
			Flowable asimbol = null;
			Flowable aargs = null;
			switch(this.closureid) {
				case 3:
					aargs = this.BindTwoOperands (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplyTwoOperands (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 2:
					aargs = this.BindTwoOperandsAlt (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplyTwoOperandsAlt (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 1:
					// No-operand variants have no binder. An empty list is accepted with
					// PairFrame.nil as the frame, so the environment is extended by an empty
					// frame, and any operand makes the call a mismatch.
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyNoOperands (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
				case 0:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyNoOperandsAlt (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
			}
			if(aargs == KStream.theEmptyStream)
				if(exp == SymbolTable2.z11089)
					asimbol = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					asimbol = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return asimbol;
		}
		
		private int closureid = 0;
		
		public BinaryCallClosure(int cid, Environment env, Globals globals):base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// Checks Length() because both elements must be present. For (x y), SymbolTable2.z1957 is
		/// bound to x and m958 to y; a list of any other length returns theEmptyStream.
		/// </summary>
		public Flowable BindTwoOperands(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if(exp.Length() == 2) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.z1957, (Flowable) exp.car));
				exp = exp.cdr;
				aenv = aenv.addBinding(new Binding(SymbolTable2.m958, (Flowable) exp.car));
				exp = exp.cdr;
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Applies the value of m546 to (value of m662, x, y), so the operand order from the call
		/// is kept.
		/// </summary>
		public Flowable ApplyTwoOperands(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m546).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1957).crossCons(env.lookupVariable(SymbolTable2.m958).crossCons(Compound.nil))), null, globals);
		}
		
		/// <summary>
		/// Same shape as BindTwoOperands but binds z1949 and m950, which ApplyTwoOperandsAlt reads
		/// back.
		/// </summary>
		public Flowable BindTwoOperandsAlt(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if(exp.Length() == 2) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.z1949, (Flowable) exp.car));
				exp = exp.cdr;
				aenv = aenv.addBinding(new Binding(SymbolTable2.m950, (Flowable) exp.car));
				exp = exp.cdr;
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ApplyTwoOperandsAlt(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m542).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.z1949).crossCons(env.lookupVariable(SymbolTable2.m950).crossCons(Compound.nil))), null, globals);
		}
		
		/// <summary>
		/// The procedure bound to m538 receives a one-element list holding only the value of m662.
		/// </summary>
		public Flowable ApplyNoOperands(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m538).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Same as ApplyNoOperands, except that the procedure is the value of m534.
		/// </summary>
		public Flowable ApplyNoOperandsAlt(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m534).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
	}
	
	
	/// <summary>
	/// Mixes arities: variants 3 and 0 take no operands, while variants 2 and 1 take exactly one.
	/// </summary>
	[Serializable]
	public class SingleArgClosure:ClosureAtom {
		public override Flowable apply (Compound args, Flowable exp, Globals globals) {
			Flowable asimbol = null;
			Flowable aargs = null;
			switch(this.closureid) {
				case 3:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyEmptyOperands (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
				case 2:
					aargs = this.BindSingleOperand (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplySingleOperand (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 1:
					aargs = this.BindSingleOperandAlt (args, env, globals);
					if(aargs != KStream.theEmptyStream)
						asimbol = this.ApplySingleOperandAlt (env.adjoin((Frame) aargs.getHead()), globals);
					break;
				case 0:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyEmptyOperandsAlt (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
			}
			if(aargs == KStream.theEmptyStream)
				if(exp == SymbolTable2.z11089)
					asimbol = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					asimbol = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return asimbol;
		}
		
		private int closureid = 0;
		
		public SingleArgClosure(int cid, Environment env, Globals globals):base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// Selected by closureid 3; applies the value of m530 to a list holding only the value of
		/// m662.
		/// </summary>
		public Flowable ApplyEmptyOperands(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m530).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Same one-element check as the other binders; for (a) it binds SymbolTable2.m898 to a,
		/// which ApplySingleOperand reads back.
		/// </summary>
		public Flowable BindSingleOperand(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.m898, (Flowable) exp.car));
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		/// <summary>
		/// Applies the value of m526 to (value of m662, operand).
		/// </summary>
		public Flowable ApplySingleOperand(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m526).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m898).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Binds the single operand to SymbolTable2.m690, the symbol ApplySingleOperandAlt looks
		/// up.
		/// </summary>
		public Flowable BindSingleOperandAlt(Compound exp, Environment env, Globals globals) {
			Frame aenv = PairFrame.nil;
			if((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				aenv = aenv.addBinding(new Binding(SymbolTable2.m690, (Flowable) exp.car));
				return aenv;
			}
			return KStream.theEmptyStream;
		}
		
		public Flowable ApplySingleOperandAlt(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m522).apply(env.lookupVariable(SymbolTable2.m662).crossCons(env.lookupVariable(SymbolTable2.m690).crossCons(Compound.nil)), null, globals);
		}
		
		/// <summary>
		/// Selected by closureid 0; the procedure is the value of m518.
		/// </summary>
		public Flowable ApplyEmptyOperandsAlt(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m518).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
	}
	
	
	/// <summary>
	/// All four variants accept only an empty operand list and differ only in the procedure they
	/// apply, so a non-empty list in a valid variant always ends in the fallback.
	/// </summary>
	[Serializable]
	public class NullaryCallClosure:ClosureAtom {
		public override Flowable apply (Compound args, Flowable exp, Globals globals) {
			Flowable asimbol = null;
			Flowable aargs = null;
			switch(this.closureid) {
				case 3:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyNullaryOne (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
				case 2:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyNullaryTwo (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
				case 1:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyNullaryThree (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
				case 0:
					if(args == Compound.nil) {
						aargs = PairFrame.nil;
						asimbol = this.ApplyNullaryFour (env.adjoin((Frame) aargs.getHead()), globals);
					} else
						aargs = KStream.theEmptyStream;
					break;
			}
			if(aargs == KStream.theEmptyStream)
				if(exp == SymbolTable2.z11089)
					asimbol = KStream.theEmptyStream;
				else if(exp is SymbolAtom)
					asimbol = exp;
				else
					throw new OutOfTheLanguageException(exp);
			return asimbol;
		}
		
		private int closureid = 0;
		
		public NullaryCallClosure(int cid, Environment env, Globals globals):base(env) {
			this.closureid = cid;
		}
		
		/// <summary>
		/// Selected by closureid 3; applies the procedure bound to m514 to a one-element list
		/// holding the value of m662.
		/// </summary>
		public Flowable ApplyNullaryOne(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m514).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Selected by closureid 2; the procedure is the value of m510.
		/// </summary>
		public Flowable ApplyNullaryTwo(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m510).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Selected by closureid 1; the procedure is the value of m506.
		/// </summary>
		public Flowable ApplyNullaryThree(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m506).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
		/// <summary>
		/// Selected by closureid 0; the procedure is the value of m502.
		/// </summary>
		public Flowable ApplyNullaryFour(Environment env, Globals globals) {
			return env.lookupVariable(SymbolTable2.m502).apply(env.lookupVariable(SymbolTable2.m662).crossCons(Compound.nil), null, globals);
		}
		
	}
	
	
}
