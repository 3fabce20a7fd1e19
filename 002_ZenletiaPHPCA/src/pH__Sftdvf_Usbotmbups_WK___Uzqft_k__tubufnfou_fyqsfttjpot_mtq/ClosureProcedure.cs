/*
 * Runs one of four small procedures, picked by the closure id given at construction. Closure 1
 * stores its single argument in TSelf, and closure 2 reads it back. Closure 0 returns Type, first
 * filling it through CalcType by way of ifmethod. Closure 3 builds a string from LeftSide and
 * RightSide. When the arguments do not fit a closure, apply falls back on its exp argument instead
 * of running a body.
 */
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tubufnfou_fyqsfttjpot_mtq
{
	using Zenletia.Kablok.Runtime.evaluator.streams;
	using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
	using Zenletia.Kablok.Runtime.evaluator.environments;
	using Zenletia.Kablok.Runtime.evaluator;
	using Zenletia.Kablok.Runtime.parser.sexpressions;
	using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
	

	[System.Serializable()]
	public class ClosureProcedure : ClosureAtom
	{
		
		/// <summary>
		/// Called with labels passed by IterateOverList: 929 yields the current Type, and 930 calls
		/// CalcType with no arguments and stores the result in Type. Any other label gives null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals)
		{
			Flowable _retval_ = null;
		switch (label)
		{

		case 929:
		_retval_ = env.lookupVariable(SymbolCatalog.TypeSymbol);
		break;
		case 930:
		_retval_ = env.setVariable(SymbolCatalog.TypeSymbol, ((Flowable) (env.lookupVariable(SymbolCatalog.CalcTypeSymbol).apply(Compound.nil, null, globals))));
		break;
		default:
		break;
				}
		return _retval_;
		}
		/// <summary>
		/// Concatenates, in this order, to-string* of LeftSide, SubtractSeparator, to-string* of
		/// RightSide, and SpaceSeparator.
		/// </summary>
		public Flowable ExpandLoopCall(Environment env, Globals globals){
		return ((Flowable) (env.lookupVariable(SymbolCatalog.StringAppendSymbol).apply(((Flowable) (env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.LeftSideSymbol).crossCons(((Flowable) (Compound.nil))), null, globals))).crossCons(((Sexp) (PhpLiterals.SubtractSeparator)).crossCons(((Flowable) (env.lookupVariable(SymbolCatalog.ToStringStarSymbol).apply(env.lookupVariable(SymbolCatalog.RightSideSymbol).crossCons(((Flowable) (Compound.nil))), null, globals))).crossCons(((Sexp) (PhpLiterals.SpaceSeparator)).crossCons(((Flowable) (Compound.nil)))))), null, globals)));
		}
		public Flowable GetResultVariable(Environment env, Globals globals){
		return ((Flowable) (env.lookupVariable(SymbolCatalog.TSelfSymbol)));
		}
		/// <summary>
		/// Accepts exactly one argument. For (x) the frame binds Me to x; for an empty list or for
		/// (x y) it returns the empty stream, which apply treats as a failed match.
		/// </summary>
		public Flowable BindSingleArgument(Compound exp, Environment env, Globals globals){
		Frame frame = PairFrame.nil;
		if (! ((exp != Compound.nil) && (exp.cdr == Compound.nil))) {
					return ((Flowable) (KStream.theEmptyStream));
		}
		else{
		frame = frame.addBinding(new Binding(SymbolCatalog.MeSymbol, ((Flowable) (exp.car))));
		return ((Flowable) (frame));
		}	}
		public Flowable StoreArgument(Environment env, Globals globals){
		return ((Flowable) (env.setVariable(SymbolCatalog.TSelfSymbol, ((Flowable) (env.lookupVariable(SymbolCatalog.MeSymbol))))));
		}
		/// <summary>
		/// Applies the null predicate to Type and flatmaps the outcome over ifmethod labels 930 and
		/// 929, one of which computes Type and the other returns it as stored.
		/// </summary>
		public Flowable IterateOverList(Environment env, Globals globals){
		return ((Flowable) (((Flowable) (env.lookupVariable(SymbolCatalog.NullPredicateSymbol).apply(env.lookupVariable(SymbolCatalog.TypeSymbol).crossCons(((Flowable) (Compound.nil))), null, globals))).flatmap(((InternalFunction) (new Zenletia.Kablok.Runtime.utils.ifinternalfunction(930, 929, this, env, globals))))));
		}
		private int closureid = 0;
		public ClosureProcedure(int cid, Environment env, Globals globals):base(env) { closureid = cid; }
		public override Flowable apply(Compound args, Flowable exp, Globals globals)
		{
			Flowable _retval_ = null;
		Flowable frame = null;
		switch (closureid)
		{

		case 3:
		if (args == Compound.nil) {
			frame = PairFrame.nil;
			_retval_ = ExpandLoopCall(env.adjoin(((Frame) (frame.getHead()))), globals);
		}
		else {
			frame = KStream.theEmptyStream;
		}
		break;
		case 2:
		if (args == Compound.nil) {
			frame = PairFrame.nil;
			_retval_ = GetResultVariable(env.adjoin(((Frame) (frame.getHead()))), globals);
		}
		else {
			frame = KStream.theEmptyStream;
		}
		break;
		case 1:
		frame = BindSingleArgument(args, env, globals);
		// Only a successful binding has its head frame adjoined, after which the argument is
		// copied from Me into TSelf.
		if (frame != KStream.theEmptyStream) {
		_retval_ = StoreArgument(env.adjoin(((Frame) (frame.getHead()))), globals);
		}
		break;
		case 0:
		if (args == Compound.nil) {
			frame = PairFrame.nil;
			_retval_ = IterateOverList(env.adjoin(((Frame) (frame.getHead()))), globals);
		}
		else {
			frame = KStream.theEmptyStream;
		}
		break;
		default:
		break;
				}
		// Reached when the arguments did not fit. The CallX operator symbol yields the empty
		// stream, any other symbol is returned as it is, and anything else throws
		// OutOfTheLanguageException.
		if (frame == KStream.theEmptyStream) {
		if (exp == SymbolCatalog.CallXOperatorSymbol) {
		_retval_ = KStream.theEmptyStream;
		}
		else if (exp is SymbolAtom) {
		_retval_ = exp;
		}
		else{
		throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
		}}return _retval_;
		}
	}
}
