/*
 * Implements four small closures over two environment slots, chosen by the closureid given to the
 * constructor: 3 reads TSelf, 2 writes its single argument into TSelf by way of the Me binding, 1
 * reads EmbeddedComments, and 0 writes its single argument into EmbeddedComments by way of the
 * Comments binding. apply first matches the argument list into a one-binding Frame or
 * theEmptyStream, then adjoins the frame's head onto the captured env and runs the chosen body. A
 * failed match goes to a shared tail.
 */
using System;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms.numbers;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;


namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq {
[System.Serializable]
public class AssignmentClosure : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom {

	/// <summary>
	/// Body for closureid 3. It reads TSelf from the env that apply built by adjoining an empty
	/// frame, so the lookup resolves through the captured env.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetResultVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		return env.lookupVariable(TranslatorSymbols.TSelf);
	}
	
	/// <summary>
	/// Accepts only a one-element argument list. (v) yields a fresh Frame binding Me to v, while ()
	/// or (v w) yields theEmptyStream, which apply treats as a failed match.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindInputArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Me, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			return cframe;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	/// <summary>
	/// Body for closureid 2. It copies the value bound to Me into TSelf and returns setVariable's
	/// result without forcing it.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable StoreInput(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		return env.setVariable(TranslatorSymbols.TSelf, env.lookupVariable(TranslatorSymbols.Me));
	}
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable GetOutputVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
	}
	
	/// <summary>
	/// Uses the same one-element rule as BindInputArgument, but binds Comments, which
	/// SetOutputVariable reads.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable BindOutputArgument(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
		if ((exp != Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) && (exp.cdr == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil)) {
			cframe = cframe.addBinding(new Zenletia.Kablok.Runtime.evaluator.environments.Binding(TranslatorSymbols.Comments, (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) exp.car));
			return cframe;
		}
		else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable SetOutputVariable(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		// forceAllSolutions runs the assignment to completion before EmbeddedComments is read
		// back, and that fresh read is returned instead of setVariable's own result.
		env.setVariable(TranslatorSymbols.EmbeddedComments, env.lookupVariable(TranslatorSymbols.Comments)).forceAllSolutions();
		return env.lookupVariable(TranslatorSymbols.EmbeddedComments);
	}
	
	private int closureid = 0;
	/// <summary>
	/// closureid picks which of the four bodies apply runs. env is kept by the base class and
	/// becomes the parent of every adjoined frame.
	/// </summary>
	public AssignmentClosure (int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals) : base(env) { closureid = cid; }
	public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable result = null;
		Zenletia.Kablok.Runtime.evaluator.streams.Flowable h = null;
		switch (closureid) {
		// Zero-argument read. Any argument makes h theEmptyStream, so the tail below handles it.
		case 3:
			if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				h = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				result = GetResultVariable(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			}
			else h = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			break;
		// One-argument write. Only a real Frame from BindInputArgument is adjoined and passed to
		// StoreInput.
		case 2:
			h = this.BindInputArgument(args, this.env, globals);
			if (h != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = StoreInput(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			break;
		case 1:
			if (args == Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil) {
				h = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				result = GetOutputVariable(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			}
			else h = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
			break;
		case 0:
			h = this.BindOutputArgument(args, this.env, globals);
			if (h != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) result = SetOutputVariable(this.env.adjoin(((Zenletia.Kablok.Runtime.evaluator.environments.Frame) h).getHead()), globals);
			break;
		}
		// Runs only after a failed match, for example args (x y) on id 2. If exp is CallXOperator
		// the result is theEmptyStream, any other SymbolAtom is returned unchanged, and anything
		// else throws OutOfTheLanguageException. Both else branches belong to the inner if.
		if (h == Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream) if (exp == TranslatorSymbols.CallXOperator) result = Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		else if (exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom) result = exp;
		else throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		return result;
	}
}
}
