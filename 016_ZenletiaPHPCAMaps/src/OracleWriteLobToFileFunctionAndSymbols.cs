/*
 * Recognises terms built on the $call functor whose element list, after the functor, holds two to
 * five elements. It binds those elements to the names b, p and p1 to p4, then answers with the
 * value of not-map in the extended environment, or Compound.nil when nothing matches. apply binds
 * the incoming arguments under the symbol expression through MUtils.mmpat and hands over to
 * execute, which reads that expression back and tries four rule pairs in turn. In each pair the
 * outer method checks the functor and the inner one checks the list length and builds a frame
 * starting from PairFrame.nil; a failing pair returns KStream.theEmptyStream. The xxxx and xxxxx
 * classes hold symbols and constant atoms as static fields, and the closure takes its symbols from
 * xxxx.
 */
using System;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.matcher;
namespace Zenletia.PHPCA.Maps
{
	[System.Serializable()] 
	public class dummypackage_dummyclass_ociwritelobtofile: Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom
	{
		/// <summary>
		/// Hands the captured environment to ClosureAtom; apply later passes it to MUtils.mmpat as
		/// this.env, the environment the argument match starts from.
		/// </summary>
		public dummypackage_dummyclass_ociwritelobtofile(Zenletia.Kablok.Runtime.evaluator.environments.Environment env) :
			base(env)
		{
		}
		
		/// <summary>
		/// Entry point when the closure is applied: the argument compound is matched against a
		/// pattern and the resulting environment goes straight to execute together with globals.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
			Zenletia.Kablok.Runtime.evaluator.environments.Environment env = null;
			// MUtils.mmpat matches args against the symbol expression (xxxx.m8) starting from the
			// captured environment; execute later looks up that same symbol, so apply and execute
			// must agree on it.
			env = MUtils.mmpat(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8, args, this.env);
			return execute(env, globals);
		}
		
		
		/// <summary>
		/// Classifies the bound expression by the number of elements after the $call functor: 2
		/// goes through rules 065/066, 3 through 062/063, 4 through 042/059 and 5 through 040/041.
		/// The first rule that returns something other than the empty stream decides the result.
		/// Because the length tests are all different, the order only sets how many checks run
		/// before a match. Example: a three-element list fails 065 at its length test, then 062
		/// binds b, p1 and p2, and execute returns not-map from the extended environment.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable execute(Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{

			// getHead takes the first item of the value bound to expression; this term is what
			// every rule inspects, and it is not reassigned here, so each rule is handed the same
			// input.
			Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp = env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m8).getHead();
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable sargs = null;
			// Every rule receives this frame. C# passes the reference by value, so the
			// reassignments inside a rule do not change this local, and each attempt is handed
			// PairFrame.nil again.
			Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;

			// Rules signal failure by returning the shared KStream.theEmptyStream object itself,
			// so testing against that object separates a match from a miss.
			if ((sargs = rule_addreference_065(exp, cframe, env, globals)) != (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				// The matched frame is the head of the returned flowable; adjoining it makes b and
				// p (or b and p1 onward) visible in env for the lookup that follows.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)sargs.getHead());
				// The answer is whatever not-map (xxxx.m52) resolves to in the extended
				// environment, not the matched expression itself.
				return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
			}
			else if ((sargs = rule_addreference_062(exp, cframe, env, globals)) != (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				// Reached only for three elements after the functor; the adjoined frame holds b,
				// p1 and p2.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)sargs.getHead());
				return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
			}
			else if ((sargs = rule_addreference_042(exp, cframe, env, globals)) != (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				// Four elements after the functor; the frame also carries p3.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)sargs.getHead());
				return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
			}
			else if ((sargs = rule_addreference_040(exp, cframe, env, globals)) != (Zenletia.Kablok.Runtime.evaluator.streams.Flowable) Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
			{
				// Five elements, the longest form handled here; the frame holds b and p1 to p4.
				env = env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)sargs.getHead());
				return env.lookupVariable(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m52);
			}
			else
			{
				// Reached when the functor check fails in all four rules or the list length lies
				// outside 2 to 5, for example a $call with one or six elements; such shapes get
				// the empty compound Compound.nil instead of a lookup.
				sargs = Zenletia.Kablok.Runtime.evaluator.environments.PairFrame.nil;
				return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
			}

		}

		/// <summary>
		/// Outer half of the five-element rule; the other outer rules 042, 062 and 065 follow the
		/// same shape and differ only in the inner rule they call.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_040(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		// A non-null result from the functor check against $call (xxxx.z127) counts as a match and
		// is cast to Compound, so the checker must return a compound whose cdr is the element
		// list. A null result means the functor differs, and the empty stream reports failure.
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return rule_addreference_041(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds the five elements of the list in order to b, p1, p2, p3 and p4 on top of the frame
		/// it is given, and returns that frame as the rule's result.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_041(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		// The length is checked before any car or cdr is taken, so the five successive car reads
		// below stay inside the list. Example: for (x a c d e) the frame ends with b=x, p1=a,
		// p2=c, p3=d and p4=e.
		if (exp.Length() == 5)
		{
		// Each addBinding result replaces cframe, so every binding builds on the previous one; the
		// element is cast to Flowable before it is bound.
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable) exp.car));
		// Stepping down the list with cdr puts the next element in car for the following binding.
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m24, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
			return cframe;
		}
				// Any other length returns the empty stream, which execute treats as no match; it
				// then moves on to its next rule or to Compound.nil.
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Four-element form: the same $call check as rule 040, followed by rule 059.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_042(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return rule_addreference_059(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds four elements to b, p1, p2 and p3; p4 is not bound in this form.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_059(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		// Example: (x a c d) gives b=x, p1=a, p2=c and p3=d; a five-element list fails here and is
		// left to rules 040/041.
		if (exp.Length() == 4)
		{
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z123, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
			return cframe;
		}
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Three-element form: the $call check followed by rule 063.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_062(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return rule_addreference_063(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Binds three elements to b, p1 and p2 and returns the frame.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_063(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		// Example: (x a c) gives b=x, p1=a and p2=c.
		if (exp.Length() == 3)
		{
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z121, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m22, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
			return cframe;
		}
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	/// <summary>
	/// Two-element form, the first one execute tries: the $call check followed by rule 066.
	/// </summary>
	public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_065(Zenletia.Kablok.Runtime.parser.sexpressions.Sexp exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		if ((exp = WfeHelper.wfeFunctorCheckExpression(exp, (Zenletia.Kablok.Runtime.parser.sexpressions.Sexp)Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z127)) != null) return rule_addreference_066(((Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound)exp).cdr, cframe, env, globals);
			else return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
		}
		/// <summary>
		/// Unlike the longer forms, the second element is bound to p (xxxx.z149) rather than p1, so
		/// code reading the two-argument case must look for p.
		/// </summary>
		public Zenletia.Kablok.Runtime.evaluator.streams.Flowable rule_addreference_066(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound exp, Zenletia.Kablok.Runtime.evaluator.environments.Frame cframe, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals)
		{
		// Example: (x a) gives b=x and p=a; a one-element or empty list matches no rule, and
		// execute returns Compound.nil.
		if (exp.Length() == 2)
		{
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.m20, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
		cframe = cframe.addBinding(new Binding(Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq.xxxx.z149, (Flowable) exp.car));
		exp = (Compound) exp.cdr;
			return cframe;
		}
				return Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
	}
	}
}
namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_PsbdmfGvodujpot_Sfmfbtf_PsbdmfGvodujpot_nmtq
{
	/// <summary>
	/// Symbols held as static fields, each fetched through SymbolTable.getSymbol when the type
	/// initialises. The closure uses m8 (expression) and z127 ($call) for matching, m20, z121, m22,
	/// z123, m24 and z149 as binding names, and m52 (not-map) for its result, so changing one of
	/// those strings changes which variables the closure binds or reads.
	/// </summary>
	[System.Serializable()] 
	public class xxxx
	{
		
		// Symbols
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m52 = SymbolTable.getSymbol("not-map");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m112 = SymbolTable.getSymbol("add-reference");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1115 = SymbolTable.getSymbol("add-support");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m116 = SymbolTable.getSymbol("supp-oraclesupport");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1117 = SymbolTable.getSymbol("supp-orderedmap");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m118 = SymbolTable.getSymbol("%is");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1119 = SymbolTable.getSymbol("get-support-classname");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1163 = SymbolTable.getSymbol("logm-return-diff-value-1007");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1215 = SymbolTable.getSymbol("$id");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1241 = SymbolTable.getSymbol("%ref-param");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1315 = SymbolTable.getSymbol("logm-connection-str-review-1021");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z1211 = SymbolTable.getSymbol("string-append");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m214 = SymbolTable.getSymbol("equal?");
		
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m8 = SymbolTable.getSymbol("expression");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m12 = SymbolTable.getSymbol("%id");
		/// <summary>
		/// The functor symbol that every outer rule compares the term against.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z127 = SymbolTable.getSymbol("$call");
		/// <summary>
		/// The names the rules bind: b always takes the first element of a matched list, followed
		/// by p for two elements or p1 up to p4 for longer lists.
		/// </summary>
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m20 = SymbolTable.getSymbol("b");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z121 = SymbolTable.getSymbol("p1");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m22 = SymbolTable.getSymbol("p2");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z123 = SymbolTable.getSymbol("p3");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m24 = SymbolTable.getSymbol("p4");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z129 = SymbolTable.getSymbol("maps-add-pre-stats");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m30 = SymbolTable.getSymbol("print-warning");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z131 = SymbolTable.getSymbol("logm-different-behavior-1001");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z133 = SymbolTable.getSymbol("remove-expression");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m34 = SymbolTable.getSymbol("%call");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z135 = SymbolTable.getSymbol("%dot");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m36 = SymbolTable.getSymbol("->");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z139 = SymbolTable.getSymbol("%param");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom m40 = SymbolTable.getSymbol("p5");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom z149 = SymbolTable.getSymbol("p");
	}
	/// <summary>
	/// Static constant expressions: the compound fields start out null and hold null until some
	/// code assigns them, while the string and integer atoms are built once when the type
	/// initialises.
	/// </summary>
	[System.Serializable()] 
	public class xxxxx
	{
		// Compound expressions
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m14 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m378 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1455 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1207 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m240 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m368 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m230 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1165 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m220 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1319 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1133 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m122 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m114 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound m416 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1217 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1399 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;
		public static Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound z1317 = (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound) null;

		
		// Atom expressions
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1377 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Prepare");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m132 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetColumnName");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom m242 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.IntegerAtom(2);
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1305 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Close");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1367 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetColumnCount");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m318 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("null");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m438 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("ServerVersion");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1415 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("AffectedRows");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m454 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetStatementType");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m216 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("OCI_COMMIT_ON_SUCCESS");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1239 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("FetchInto");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m32 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.OracleClient.OracleParameterCollection.Add");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m316 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Connect");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z113 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("dummytarget");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m212 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".OracleSupport.Execute");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m282 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Dispose");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m398 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Result");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1113 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.Data.OracleClient");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1121 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("System.DBNull");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m164 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("GetColumnType");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1219 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("OCI_DEFAULT");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z137 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Parameters");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1229 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Fetch");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m120 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("OracleSupport.Result");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m206 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Execute");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m314 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom(".OracleSupport.Connect");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom z1131 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("OracleSupport");
		public static Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom m38 = new Zenletia.Kablok.Runtime.parser.sexpressions.atoms.StringAtom("Add");
	}
}
