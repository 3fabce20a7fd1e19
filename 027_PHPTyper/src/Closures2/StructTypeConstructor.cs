/*
 * Defines three objects for the Kablok evaluator. BuiltinClosure and ConditionalClosure each pick
 * one of several bodies by the integer id given at construction. StructTypeConstructor is a
 * TypeConstructor that accepts a single argument of type z11941 and, in execbody, fills its
 * environment with values and closures. Each closure's apply first matches the argument list into
 * a Frame or the empty stream, then runs the chosen body in the closure environment adjoined with
 * that frame, and falls back on exp when the match fails. execbody creates BuiltinClosure ids 0 to
 * 3, whose bodies share the variable z11639 through that environment.
 */
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;


namespace PHPTyper.Closures2
{
	/// <summary>
	/// One class covers four closures, chosen by closureid in apply: 0 stores its argument into
	/// z11639, 1 reads z11639, 2 builds a value through m1668, and 3 type-checks its argument.
	/// </summary>
	[System.Serializable]
	public class BuiltinClosure : ClosureAtom

	{
		/// <summary>
		/// Matches exactly one argument that passes the m1958 type test. No name is bound, so a
		/// successful match yields the empty frame and a failed one yields the empty stream.
		/// </summary>
		public Flowable CheckSingleType(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			// The cdr test enforces exactly one element, so both () and (a b) fail.
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil))
				if (!AMHelper.isType(TyperSymbols.m1958, exp.car, env, globals))
				return KStream.theEmptyStream;
				else
				return frame;
			else
			return KStream.theEmptyStream;
		}
	
		public Flowable ReturnFalse(Environment env, Globals globals)
		{
			return Globals.FALSE;
		}

		public Flowable BuildListPair(Environment env, Globals globals)
		{
			// Calls the procedure bound to m1668 with a two-element list: the current value of
			// m1832 followed by the constant z11669.
			return env.lookupVariable(TyperSymbols.m1668).apply(env.lookupVariable(TyperSymbols.m1832).crossCons(((Sexp)TyperConstants.z11669).crossCons((Flowable)Compound.nil)), null, globals);
		}
	
		public Flowable LookupSelf(Environment env, Globals globals)
		{
			return env.lookupVariable(TyperSymbols.z11639);
		}
	
		/// <summary>
		/// Matches exactly one argument and binds it to m1644, giving AssignSelf access to it.
		/// </summary>
		public Flowable BindSingleArg(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				frame = frame.addBinding(new Binding(TyperSymbols.m1644, (Flowable)exp.car));
				return frame;
			}
			else
			return KStream.theEmptyStream;
		}
	
		/// <summary>
		/// Reads m1644 from the adjoined frame and writes it to z11639, the same name that
		/// LookupSelf returns.
		/// </summary>
		public Flowable AssignSelf(Environment env, Globals globals)
		{
			return env.setVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1644));
		}
		
		/// <summary>
		/// Selects the body in apply; ids other than 0 to 3 match no case.
		/// </summary>
		int closureid = 0;
		public BuiltinClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env) {
			closureid = cid;
		}
		
		/// <summary>
		/// Each case leaves bindings as a frame on success or as the empty stream on failure.
		/// getHead turns the frame into the one Frame that extends env for the body.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {	
			Flowable result = null; Flowable bindings = null;
			switch (closureid){
				
				case 3: bindings = CheckSingleType(args, env, globals);
					if (bindings != KStream.theEmptyStream)
					result = ReturnFalse(env.adjoin((Frame)bindings.getHead()), globals);	
					break;
				
				case 2: if (args == Compound.nil) {
						bindings = PairFrame.nil;
						result = BuildListPair(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
					bindings = KStream.theEmptyStream;
					break;
				
				case 1: if (args == Compound.nil) {
						bindings = PairFrame.nil;
						result = LookupSelf(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
					bindings = KStream.theEmptyStream;
					break;
				
				case 0: bindings = BindSingleArg(args, env, globals);
					if (bindings != KStream.theEmptyStream)
					result = AssignSelf(env.adjoin((Frame)bindings.getHead()), globals);
					break;
				
				}
			// A failed match yields the empty stream when exp is z11821 and exp itself when it is
			// a symbol; any other exp throws OutOfTheLanguageException.
			if (bindings == KStream.theEmptyStream)
				if (exp == TyperSymbols.z11821)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
						result = exp;
				else
				throw new OutOfTheLanguageException(exp);
			
			return result;
		}
	
	}
	
	
	/// <summary>
	/// A type constructor whose match accepts a single z11941 value and whose execbody defines the
	/// members and closures under fixed symbols.
	/// </summary>
	[System.Serializable]
	public class StructTypeConstructor : TypeConstructor

	{
		/// <summary>
		/// Binds functor to a new instance. Because the constructor also binds m1620, the same
		/// object ends up under both names.
		/// </summary>
		public static Flowable DefineTypeVariable(SymbolAtom functor, Environment env, Globals globals)
		{
			return env.defineVariable(functor, new StructTypeConstructor(env, globals));
		}
		/// <summary>
		/// The order matters, because each lookup needs its name already defined. z11639 and z11641
		/// must exist before the call on the fifth line. m1640 is applied twice, so z11639 and
		/// m1946 each get their own result.
		/// </summary>
		public override void execbody(Environment env, Globals globals) {
			env.defineVariable(TyperSymbols.z11639, env.lookupVariable(TyperSymbols.m1640).apply(Compound.nil, null, globals));
			env.defineVariable(TyperSymbols.z11641, new BuiltinClosure(0, env, globals));
			env.defineVariable(TyperSymbols.m1946, env.lookupVariable(TyperSymbols.m1640).apply(Compound.nil, null, globals));
			env.defineVariable(TyperSymbols.z11657, new BuiltinClosure(1, env, globals));
			// Calls closure 0 with z11639's own value. forceAllSolutions makes the assignment run
			// now rather than stay a lazy stream.
			env.lookupVariable(TyperSymbols.z11641).apply(env.lookupVariable(TyperSymbols.z11639).crossCons(Compound.nil), null, globals).forceAllSolutions();
			// m1832 is the name that match binds to the accepted argument.
			env.defineVariable(TyperSymbols.z11949, env.lookupVariable(TyperSymbols.m1668).apply(env.lookupVariable(TyperSymbols.m1950).crossCons(env.lookupVariable(TyperSymbols.m1832).crossCons(Compound.nil)), null, globals));
			env.defineVariable(TyperSymbols.m1666, new BuiltinClosure(2, env, globals));
			env.defineVariable(TyperSymbols.m1760, new BuiltinClosure(3, env, globals));
			// m1760 is bound twice in a row, first to closure 3 and then to an ExecutingRule.
			env.defineVariable(TyperSymbols.m1760, new ExecutingRule(0, env, globals));
			env.defineVariable(TyperSymbols.z11965, new ExecutingRule(1, env, globals));
		}
		/// <summary>
		/// Binds m1832 only when there is exactly one argument and it passes the z11941 type test.
		/// For example, (x) with x of that type gives a frame {m1832: x}, while () or (x y) gives
		/// the empty stream.
		/// </summary>
		public override Flowable match(Compound exp, Environment env, Globals globals) {
			 Frame frame = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				if (AMHelper.isType(TyperSymbols.z11941, exp.car, env, globals))
				frame = frame.addBinding(new Binding(TyperSymbols.m1832, (Flowable)exp.car));
				else
				return KStream.theEmptyStream;
				return frame;
			}
			else
			return KStream.theEmptyStream;
		}
		/// <summary>
		/// The type name passed to base is z11921, while type is set to m1620. Registering this
		/// under m1620 happens during construction, before execbody runs.
		/// </summary>
		public StructTypeConstructor(Zenletia.Kablok.Runtime.evaluator.environments.Environment e, Globals g) : base(TyperSymbols.z11921) {
			env = e; globals = g;
			type = TyperSymbols.m1620;
			e.defineVariable(TyperSymbols.m1620, this);
		}
			
	}
	
	
	/// <summary>
	/// Like BuiltinClosure, selects its body by closureid. Its bodies create further
	/// ConditionalClosure instances (ids 1 and 3) and send the results of conditional stages back
	/// through ifmethod by label.
	/// </summary>
	[System.Serializable]
	public class ConditionalClosure : ClosureAtom

	{
		/// <summary>
		/// Called for the labels handed to ifinternalfunction in InitializeRules. Labels 175 and
		/// 176 return constants, while 177 and 178 send a value to the z11791 operation of m1902.
		/// Any other label returns null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable result = null;
			switch (label) {
				
				// Passes the result of calling m1570 with no arguments, as a one-element list.
				case 177: result = MUtils.the_sexecuting(TyperSymbols.z11791, env.lookupVariable(TyperSymbols.m1902)).apply(env.lookupVariable(TyperSymbols.m1570).apply(Compound.nil, null, globals).crossCons(Compound.nil), null, globals);
					break;
				
				// Passes what z11905 yields for a fresh closure 1 paired with m1904.
				case 178: result = MUtils.the_sexecuting(TyperSymbols.z11791, env.lookupVariable(TyperSymbols.m1902)).apply(env.lookupVariable(TyperSymbols.z11905).apply(new ConditionalClosure(1, env, globals).crossCons(env.lookupVariable(TyperSymbols.m1904).crossCons(Compound.nil)), null, globals).crossCons(Compound.nil), null, globals);
					break;
				
				case 175: result = Globals.TRUE;
					break;
				
				case 176: result = Globals.FALSE;
					break;
				
				}
			return result;
		}
	
		/// <summary>
		/// Body of id 2. It creates m1902 from z11903, hands z11791 a value built from closure 3,
		/// forces both steps, and returns m1902.
		/// </summary>
		public Flowable RunSequence(Environment env, Globals globals)
		{
			env.defineVariable(TyperSymbols.m1902, env.lookupVariable(TyperSymbols.z11903).apply(Compound.nil, null, globals)).forceAllSolutions();
			MUtils.the_sexecuting(TyperSymbols.z11791, env.lookupVariable(TyperSymbols.m1902)).apply(env.lookupVariable(TyperSymbols.z11905).apply(new ConditionalClosure(3, env, globals).crossCons(Compound.nil), null, globals).crossCons(Compound.nil), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.m1902);
		}
	
		/// <summary>
		/// Binds the single argument to z11575. BindFirstArg matches in exactly the same way.
		/// </summary>
		public Flowable BindExpression(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				frame = frame.addBinding(new Binding(TyperSymbols.z11575, (Flowable)exp.car));
				return frame;
			}
			else
			return KStream.theEmptyStream;
		}
	
		/// <summary>
		/// Body of id 3. It runs z11907 on the z11663 results for z11813 and m1814 of z11575,
		/// forces that call, and returns a fresh z11787 value.
		/// </summary>
		public Flowable ProcessTerms(Environment env, Globals globals)
		{
			env.lookupVariable(TyperSymbols.z11907).apply(MUtils.the_sexecuting(TyperSymbols.z11663, env.lookupVariable(TyperSymbols.z11813).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.z11663, env.lookupVariable(TyperSymbols.m1814).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.z11787).apply(Compound.nil, null, globals);
		}
	
		public Flowable InitializeRules(Environment env, Globals globals)
		{
			env.defineVariable(TyperSymbols.m1902, env.lookupVariable(TyperSymbols.z11903).apply(Compound.nil, null, globals)).forceAllSolutions();
			env.defineVariable(TyperSymbols.m1904, env.lookupVariable(TyperSymbols.z11787).apply(Compound.nil, null, globals)).forceAllSolutions();
			// m1868's result passes through a first stage with labels 176 and 175. That stage's
			// TRUE or FALSE then drives a second stage choosing label 178 or 177. Forcing ensures
			// m1902 is updated before it is returned.
			env.lookupVariable(TyperSymbols.m1868).apply(env.lookupVariable(TyperSymbols.m1904).crossCons(Compound.nil), null, globals).flatmap(new ifinternalfunction(176, 175, this, env, globals)).flatmap(new ifinternalfunction(178, 177, this, env, globals)).forceAllSolutions();
			return env.lookupVariable(TyperSymbols.m1902);
		}
	
		public Flowable BindFirstArg(Compound exp, Environment env, Globals globals)
		{
			Frame frame = PairFrame.nil;
			if ((exp != Compound.nil) && (exp.cdr == Compound.nil)) {
				frame = frame.addBinding(new Binding(TyperSymbols.z11575, (Flowable)exp.car));
				return frame;
			}
			else
			return KStream.theEmptyStream;
		}
	
		/// <summary>
		/// Body of id 1. It works like ProcessTerms but uses z11657 and returns z11907's stream
		/// unforced.
		/// </summary>
		public Flowable ProcessPairs(Environment env, Globals globals)
		{
			return env.lookupVariable(TyperSymbols.z11907).apply(MUtils.the_sexecuting(TyperSymbols.z11657, env.lookupVariable(TyperSymbols.z11813).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(MUtils.the_sexecuting(TyperSymbols.z11657, env.lookupVariable(TyperSymbols.m1814).apply(env.lookupVariable(TyperSymbols.z11575).crossCons(Compound.nil), null, globals)).apply(Compound.nil, null, globals).crossCons(Compound.nil)), null, globals);
		}
		int closureid = 0;
		public ConditionalClosure(int cid, Zenletia.Kablok.Runtime.evaluator.environments.Environment env, Globals globals) : base(env) {
			closureid = cid;
		}
		
		/// <summary>
		/// Ids 3 and 1 need one argument, and ids 2 and 0 need none. The failure fallback is the
		/// same as in BuiltinClosure.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {	
			Flowable result = null; Flowable bindings = null;
			switch (closureid){
				
				case 3: bindings = BindExpression(args, env, globals);
					if (bindings != KStream.theEmptyStream)
					result = ProcessTerms(env.adjoin((Frame)bindings.getHead()), globals);	
					break;
				
				case 1: bindings = BindFirstArg(args, env, globals);
					if (bindings != KStream.theEmptyStream)
					result = ProcessPairs(env.adjoin((Frame)bindings.getHead()), globals);	
					break;
				
				case 2: if (args == Compound.nil) {
						bindings = PairFrame.nil;
						result = RunSequence(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
					bindings = KStream.theEmptyStream;
					break;
				
				case 0: if (args == Compound.nil) {
						bindings = PairFrame.nil;
						result = InitializeRules(env.adjoin((Frame)bindings.getHead()), globals);
					}
					else
					bindings = KStream.theEmptyStream;
					break;
				
				}
			if (bindings == KStream.theEmptyStream)
				if (exp == TyperSymbols.z11821)
					result = KStream.theEmptyStream;
				else if (exp is SymbolAtom)
						result = exp;
				else
				throw new OutOfTheLanguageException(exp);
			
			return result;
		}
	
	}
	
	
}
