/*
 * Runs four compiled rule closures, picked by the id given at construction. In apply, each one
 * matches its argument list, adds the resulting frame to the captured environment and evaluates a
 * body. Bodies look up named functions in that environment and chain their lazy results with
 * flatmap. Each branch point is an ifinternalfunction carrying two labels that call back into
 * ifmethod, whose switch holds the code for every branch. Several bodies end by building a call
 * expression from %call, %dot, %id and %param nodes, using one-element marker lists cached in
 * static Markers fields shared across methods; steps whose result is discarded are forced with
 * forceAllSolutions so their effects happen first.
 */
#pragma warning disable 0108

using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__jowplbujpot_mtq {
#region LogicClosure
	[System.Serializable()]
	public class LogicClosure : ClosureAtom {
		/// <summary>
		/// Continuation target for every ifinternalfunction created here: the two labels passed to
		/// it name the cases for the two outcomes of the preceding test, and env is the environment
		/// that test ran in. A label with no case leaves result null.
		/// </summary>
		public override Flowable ifmethod(int label, Environment env, Globals globals) {
			Flowable result = null;
			switch (label) {
				case 1169:
					// Reached from the second branch point of TryBindSingle: tests again whether
					// Params is an empty segment and routes to 1160 or 1159.
					result = env
						.lookupVariable(SymbolConstants.IsEmptySegment)
						.apply(
							env.lookupVariable(SymbolConstants.Params)
							.crossCons(Compound.nil),
							null, globals)
						.flatmap(new ifinternalfunction(1160, 1159, this, env, globals));

				break;
				case 1170:
					// ComputeSolutions is the other outcome of that same TryBindSingle test.
					result = ComputeSolutions(env, globals);

				break;
				// Labels 1167 and 1168 turn the CurrentStatement-versus-Self equality result into
				// the plain TRUE and FALSE constants that the next flatmap in TryBindSingle
				// branches on.
				case 1167:
					result = Globals.TRUE;

				break;
				case 1168:
					result = Globals.FALSE;

				break;
				// 1165 and 1166 end the effect chain in ComputeSolutions; 1166 rebinds Params and
				// logs a warning, 1165 only yields TRUE.
				case 1165:
					result = Globals.TRUE;

				break;
				case 1166:
					result = AssignAndExecute(env, globals);

				break;
				case 1163:
					result = Globals.FALSE;

				break;
				// Compares the integer type with the type of the first element of Params:
				// IntegerType() and GetType(SegmentFirst(Params)) are each wrapped as one element
				// of the argument list passed to IsEqual.
				case 1164:
					result = env.lookupVariable(SymbolConstants.IsEqual)
						.apply(env.lookupVariable(SymbolConstants.IntegerType)
							.apply(Compound.nil, null, globals)
							.crossCons(
								env.lookupVariable(SymbolConstants.GetType)
									.apply(env.lookupVariable(SymbolConstants.SegmentFirst)
										.apply(env.lookupVariable(SymbolConstants.Params)
											.crossCons(Compound.nil), null, globals)
										.crossCons(Compound.nil), null, globals)
									.crossCons(Compound.nil)),
							null, globals);

				break;
				// 1161 and 1162 map the IsEmptySegment result onto constants for the next step of
				// the ComputeSolutions chain.
				case 1161:
					result = Globals.TRUE;

				break;
				case 1162:
					result = Globals.FALSE;

				break;
				// Branches from the fixed TRUE value rather than a computed test, so the label
				// chosen here does not depend on env.
				case 1159:
					result = ((Sexp)Globals.TRUE)
						.flatmap(new ifinternalfunction(1158, 1157, this, env, globals));

				break;
				case 1160:
					// Builds the same expression as ExecuteAndForce without first issuing the
					// warning: a %call whose target is %dot(%dot(%dot(%id m12308, %id m12310), %id
					// m12312), %id m12302) and whose parameters are an empty %param.
					var a2151438260734Bound = env.lookupVariable(SymbolConstants.PercentCall);
					var a3151438261550Bound = env.lookupVariable(SymbolConstants.PercentDot);
					var a4151438262193Bound = env.lookupVariable(SymbolConstants.PercentDot);
					var a5151438262877Bound = env.lookupVariable(SymbolConstants.PercentDot);
					var d2151438263649Bound = env.lookupVariable(SymbolConstants.PercentId);
					// The ?? assignment creates the one-element list on first use and stores it in
					// the shared static field, so later runs here or in ExecuteAndForce reuse the
					// same Compound.
					var p59151438264606Bound = Markers.m12308 ??(Markers.m12308 = new Compound(Markers.z112307, Compound.nil));
					var d1151438265231Bound = d2151438263649Bound.apply(p59151438264606Bound, null, globals);
					var d20151438264545Bound = env.lookupVariable(SymbolConstants.PercentId);
					var p60151438265875Bound = Markers.m12310 ??(Markers.m12310 = new Compound(Markers.z112309, Compound.nil));
					var d19151438265869Bound = d20151438264545Bound.apply(p60151438265875Bound, null, globals);
					var a5151438262877Method = a5151438262877Bound
						.apply(d1151438265231Bound.crossCons(d19151438265869Bound.crossCons(Compound.nil)), null, globals);
					var d21151438268166Bound = env.lookupVariable(SymbolConstants.PercentId);
					var p61151438268800Bound = Markers.m12312 ??(Markers.m12312 = new Compound(Markers.z112311, Compound.nil));
					var d18151438267934Bound = d21151438268166Bound.apply(p61151438268800Bound, null, globals);
					var a4151438262193Method = a4151438262193Bound
						.apply(a5151438262877Method.crossCons(d18151438267934Bound.crossCons(Compound.nil)), null, globals);
					var d22151438271451Bound = env.lookupVariable(SymbolConstants.PercentId);
					var p62151438272368Bound = Markers.m12302 ??(Markers.m12302 = new Compound(Markers.z112301, Compound.nil));
					var d17151438270430Bound = d22151438271451Bound.apply(p62151438272368Bound, null, globals);
					result = a2151438260734Bound
						.apply(a3151438261550Bound
							.apply(a4151438262193Method.crossCons(d17151438270430Bound.crossCons(Compound.nil)), null, globals)
							.crossCons(env.lookupVariable(SymbolConstants.PercentParam).apply(Compound.nil, null, globals)
								.crossCons(Compound.nil)), null, globals);

				break;
				case 1157:
					result = Globals.FALSE;

				break;
				// Same integer-type test as 1164, but here its result picks ExecuteAndForce (1156)
				// or BuildPairList (1155).
				case 1158:
					result = env.lookupVariable(SymbolConstants.IsEqual)
						.apply(env.lookupVariable(SymbolConstants.IntegerType)
							.apply(Compound.nil, null, globals)
							.crossCons(
								env.lookupVariable(SymbolConstants.GetType)
									.apply(env.lookupVariable(SymbolConstants.SegmentFirst)
										.apply(env.lookupVariable(SymbolConstants.Params)
											.crossCons(Compound.nil), null, globals)
										.crossCons(Compound.nil), null, globals)
									.crossCons(Compound.nil)),
							null, globals)
						.flatmap(new ifinternalfunction(1156, 1155, this, env, globals));

				break;
				case 1155:
					result = BuildPairList(env, globals);
				break;
				case 1156:
					result = ExecuteAndForce(env, globals);

				break;
				case 1153:
					// 1153 and 1154 cache TypeKeyword: one returns the stored value, the other
					// computes it with CalcType() and stores it through setVariable, whose return
					// value becomes the result.
					result = env.lookupVariable(SymbolConstants.TypeKeyword);

				break;
				case 1154:
					result = env.setVariable(SymbolConstants.TypeKeyword, env.lookupVariable(SymbolConstants.CalcType).apply(Compound.nil, null, globals));

				break;
			}
			return result;
		}
#region MatchSingleArgument
		/// <summary>
		/// Succeeds only for a list of exactly one element and binds nothing. Example: (x) has a
		/// nil cdr and yields the empty PairFrame, while () or (x y) yield the empty stream, which
		/// apply treats as a failed match.
		/// </summary>
		public Flowable MatchSingleArgument(Compound /*Sexp*/ exp, Environment env, Globals globals) {
			Frame /*Binding*/ bindings1 = PairFrame.nil;
			if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil) return bindings1;
			else return KStream.theEmptyStream;
		}
#endregion MatchSingleArgument
#region TryBindSingle
		/// <summary>
		/// Compares CurrentStatement with Self, normalises the result through labels 1168 and 1167,
		/// then uses that constant to choose ComputeSolutions (1170) or the second IsEmptySegment
		/// check (1169).
		/// </summary>
		public Flowable TryBindSingle(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.IsEqual)
			.apply(env.lookupVariable(SymbolConstants.CurrentStatement)
				.crossCons(env.lookupVariable(SymbolConstants.Self).crossCons(Compound.nil)), null, globals)
			.flatmap(new ifinternalfunction(1168, 1167, this, env, globals))
			.flatmap(new ifinternalfunction(1170, 1169, this, env, globals));
#endregion TryBindSingle
#region ComputeSolutions
		/// <summary>
		/// The first chain runs only for its effects: the empty-segment test, the integer-type test
		/// on the first parameter and possibly AssignAndExecute, which rebinds Params. Forcing
		/// makes every step run before the code below reads Params.
		/// </summary>
		public Flowable ComputeSolutions(Environment env, Globals globals) {
			env.lookupVariable(SymbolConstants.IsEmptySegment)
				.apply(env.lookupVariable(SymbolConstants.Params)
					.crossCons(Compound.nil), null, globals)
				.flatmap(new ifinternalfunction(1162, 1161, this, env, globals))
				.flatmap(new ifinternalfunction(1164, 1163, this, env, globals))
				.flatmap(new ifinternalfunction(1166, 1165, this, env, globals))
				.forceAllSolutions();
			// Registers both support entries before the expression naming the support class is
			// built; each is forced because its result is discarded.
			env.lookupVariable(SymbolConstants.AddSupport)
				.apply(env.lookupVariable(SymbolConstants.SuppOrderedMap)
					.crossCons(Compound.nil), null, globals)
				.forceAllSolutions();
			env.lookupVariable(SymbolConstants.AddSupport)
				.apply(env.lookupVariable(SymbolConstants.SuppMiscSupport)
					.crossCons(Compound.nil), null, globals)
				.forceAllSolutions();
			// Returns %call(%dot(%dot(%id(GetSupportClassname()), %id m12300), %id m12302),
			// %param(Arrow(Params))); the result of Arrow is crossAppended with nil before %param
			// wraps it.
			var a2151438268866Bound = env.lookupVariable(SymbolConstants.PercentCall);
			var a3151438270788Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var a4151438272216Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var d1151438272794Bound = env.lookupVariable(SymbolConstants.PercentId)
				.apply(env.lookupVariable(SymbolConstants.GetSupportClassname)
					.apply(Compound.nil, null, globals)
					.crossCons(Compound.nil), null, globals);
			var d20151438274833Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p60151438275235Bound = Markers.m12300 ??(Markers.m12300 = new Compound(Markers.z112299, Compound.nil));
			var d19151438275084Bound = d20151438274833Bound.apply(p60151438275235Bound, null, globals);
			var a4151438272216Method = a4151438272216Bound
				.apply(d1151438272794Bound.crossCons(d19151438275084Bound.crossCons(Compound.nil)), null, globals);
			var d21151438276504Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p61151438276940Bound = Markers.m12302 ??(Markers.m12302 = new Compound(Markers.z112301, Compound.nil));
			var d18151438276403Bound = d21151438276504Bound.apply(p61151438276940Bound, null, globals);
			return a2151438268866Bound
				.apply(a3151438270788Bound
					.apply(a4151438272216Method.crossCons(d18151438276403Bound.crossCons(Compound.nil)), null, globals)
					.crossCons(env.lookupVariable(SymbolConstants.PercentParam)
						.apply(env.lookupVariable(SymbolConstants.Arrow)
							.apply(env.lookupVariable(SymbolConstants.Params)
								.crossCons(Compound.nil), null, globals)
							.crossAppend(Compound.nil), null, globals)
						.crossCons(Compound.nil)), null, globals);
		}
#endregion ComputeSolutions
#region AssignAndExecute
		public Flowable AssignAndExecute(Environment env, Globals globals) {
			// Replaces Params with the value of Segment() and forces it, so the new binding exists
			// before anything later reads it.
			env.setVariable(SymbolConstants.Params, env.lookupVariable(SymbolConstants.Segment)
				.apply(Compound.nil, null, globals))
				.forceAllSolutions();
			// PrintWarning over DifferentBehaviorLog and three markers builds the warning, which
			// the_sexecuting runs for AddPreStats on StatementsControl; this flowable is returned
			// unforced, unlike in ExecuteAndForce.
			return MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl))
				.apply(env.lookupVariable(SymbolConstants.PrintWarning)
					.apply(env.lookupVariable(SymbolConstants.DifferentBehaviorLog)
						.crossCons(((Sexp)Markers.m12304)
							.crossCons(((Sexp)Markers.z112305)
								.crossCons(((Sexp)Markers.m12306).crossCons(Compound.nil)))), null, globals)
					.crossCons(Compound.nil), null, globals);
		}

#endregion AssignAndExecute

#region ExecuteAndForce
		public Flowable ExecuteAndForce(Environment env, Globals globals) {
			// Issues the same warning as AssignAndExecute but forces it, since this method returns
			// the built %call expression rather than the warning's result.
			MUtils.the_sexecuting(SymbolConstants.AddPreStats, env.lookupVariable(SymbolConstants.StatementsControl))
				.apply(env.lookupVariable(SymbolConstants.PrintWarning)
					.apply(env.lookupVariable(SymbolConstants.DifferentBehaviorLog)
						.crossCons(((Sexp)Markers.m12304)
							.crossCons(((Sexp)Markers.z112305)
								.crossCons(((Sexp)Markers.m12306).crossCons(Compound.nil)))), null, globals)
					.crossCons(Compound.nil), null, globals)
				.forceAllSolutions();
			var a2151438279536Bound = env.lookupVariable(SymbolConstants.PercentCall);
			var a3151438280313Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var a4151438281025Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var a5151438281851Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var d3151438282741Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p63151438283644Bound = Markers.m12308 ??(Markers.m12308 = new Compound(Markers.z112307, Compound.nil));
			var d1151438283132Bound = d3151438282741Bound.apply(p63151438283644Bound, null, globals);
			var d20151438285002Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p60151438285290Bound = Markers.m12310 ??(Markers.m12310 = new Compound(Markers.z112309, Compound.nil));
			var d19151438285150Bound = d20151438285002Bound.apply(p60151438285290Bound, null, globals);
			// The target is nested from the inside out: the innermost %dot joins ids m12308 and
			// m12310, the next adds m12312, and the outermost adds m12302.
			var a6151438284416Method = a5151438281851Bound
				.apply(d1151438283132Bound.crossCons(d19151438285150Bound.crossCons(Compound.nil)), null, globals);
			var d21151438287111Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p61151438287664Bound = Markers.m12312 ??(Markers.m12312 = new Compound(Markers.z112311, Compound.nil));
			var d18151438287081Bound = d21151438287111Bound.apply(p61151438287664Bound, null, globals);
			var a5151438285452Method = a4151438281025Bound
				.apply(a6151438284416Method.crossCons(d18151438287081Bound.crossCons(Compound.nil)), null, globals);
			var d22151438288786Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p62151438289569Bound = Markers.m12302 ??(Markers.m12302 = new Compound(Markers.z112301, Compound.nil));
			var d17151438288743Bound = d22151438288786Bound.apply(p62151438289569Bound, null, globals);
			var a4151438281832Method = a3151438280313Bound
				.apply(a5151438285452Method.crossCons(d17151438288743Bound.crossCons(Compound.nil)), null, globals);
			return a2151438279536Bound
				.apply(a4151438281832Method.crossCons(env.lookupVariable(SymbolConstants.PercentParam)
					.apply(Compound.nil, null, globals)
					.crossCons(Compound.nil)), null, globals);
		}
#endregion ExecuteAndForce
#region BuildPairList
		/// <summary>
		/// Same support registration and expression building as the second half of
		/// ComputeSolutions, without the preceding parameter checks; reached through label 1155.
		/// </summary>
		public Flowable BuildPairList(Environment env, Globals globals) {
			env.lookupVariable(SymbolConstants.AddSupport)
				.apply(env.lookupVariable(SymbolConstants.SuppOrderedMap)
					.crossCons(Compound.nil), null, globals)
				.forceAllSolutions();
			env.lookupVariable(SymbolConstants.AddSupport)
				.apply(env.lookupVariable(SymbolConstants.SuppMiscSupport)
					.crossCons(Compound.nil), null, globals)
				.forceAllSolutions();
			var a2151438290727Bound = env.lookupVariable(SymbolConstants.PercentCall);
			var a3151438291452Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var a4151438292183Bound = env.lookupVariable(SymbolConstants.PercentDot);
			var d1151438294401Bound = env.lookupVariable(SymbolConstants.PercentId)
				.apply(env.lookupVariable(SymbolConstants.GetSupportClassname)
					.apply(Compound.nil, null, globals)
					.crossCons(Compound.nil), null, globals);
			var d20151438296120Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p60151438296485Bound = Markers.m12300 ??(Markers.m12300 = new Compound(Markers.z112299, Compound.nil));
			var d19151438296333Bound = d20151438296120Bound.apply(p60151438296485Bound, null, globals);
			var a5151438296837Method = a4151438292183Bound
				.apply(d1151438294401Bound.crossCons(d19151438296333Bound.crossCons(Compound.nil)), null, globals);
			var d21151438298226Bound = env.lookupVariable(SymbolConstants.PercentId);
			var p61151438298681Bound = Markers.m12302 ??(Markers.m12302 = new Compound(Markers.z112301, Compound.nil));
			var d18151438298310Bound = d21151438298226Bound.apply(p61151438298681Bound, null, globals);
			return a2151438290727Bound
				.apply(a3151438291452Bound
					.apply(a5151438296837Method.crossCons(d18151438298310Bound.crossCons(Compound.nil)), null, globals)
					.crossCons(env.lookupVariable(SymbolConstants.PercentParam)
						.apply(env.lookupVariable(SymbolConstants.Arrow)
							.apply(env.lookupVariable(SymbolConstants.Params)
								.crossCons(Compound.nil), null, globals)
							.crossAppend(Compound.nil), null, globals)
						.crossCons(Compound.nil)), null, globals);
		}
#endregion BuildPairList
#region GetEmptyFrame
		/// <summary>
		/// Body of closure 2: applies VoidMarker to an empty argument list and returns the result.
		/// </summary>
		public Flowable GetEmptyFrame(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.VoidMarker)
			.apply(Compound.nil, null, globals);
#endregion GetEmptyFrame
#region MatchTypedBinding
		/// <summary>
		/// Accepts a one-element list whose element isType reports as Scope, and binds that element
		/// to Sco in a new frame; a wrong count or a wrong type gives the empty stream.
		/// </summary>
		public Flowable MatchTypedBinding(Compound /*Sexp*/ exp, Environment env, Globals globals) {
			Frame /*Binding*/ bindings1 = PairFrame.nil;
			if (exp != Compound.nil && ((Compound)exp).cdr == Compound.nil) {
				if (AMHelper.isType(SymbolConstants.Scope, ((Compound)exp).car, env, globals)) bindings1 = bindings1.addBinding(new Binding(SymbolConstants.Sco, (Flowable)((Compound)exp).car));
				else return KStream.theEmptyStream;
				return bindings1;
			} else return KStream.theEmptyStream;
		}
#endregion MatchTypedBinding
#region GetNextFrames
		/// <summary>
		/// Body of closure 1; the Sco binding made by MatchTypedBinding is in scope but is not read
		/// here.
		/// </summary>
		public Flowable GetNextFrames(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.EmptyMarker)
			.apply(Compound.nil, null, globals);
#endregion GetNextFrames
#region EnumerateRecords
		/// <summary>
		/// Body of closure 0: tests TypeKeyword with IsNull and branches to 1154, which computes
		/// and stores it, or 1153, which returns the stored value.
		/// </summary>
		public Flowable EnumerateRecords(Environment env, Globals globals) => env.lookupVariable(SymbolConstants.IsNull)
			.apply(env.lookupVariable(SymbolConstants.TypeKeyword)
				.crossCons(Compound.nil), null, globals)
			.flatmap(new ifinternalfunction(1154, 1153, this, env, globals));
#endregion EnumerateRecords

		/// <summary>
		/// Selects which matcher and body pair apply runs; set once by the constructor.
		/// </summary>
		private int closureid = 0;
		public LogicClosure(int cid, Environment env, Globals globals) : base(env) => this.closureid = cid;
		/// <summary>
		/// Matches args against this closure's pattern; on success the match frame is adjoined to
		/// the captured env, and the body's flowable is the result.
		/// </summary>
		public override Flowable apply(Compound args, Flowable exp, Globals globals) {
			Flowable result = null;
			Flowable b15 = null; switch(closureid){
			case 3:
				b15 = MatchSingleArgument(args, env, globals);
				if (b15 != KStream.theEmptyStream) result = TryBindSingle(env.adjoin((Frame)b15.getHead()), globals);
				break;
			case 2:
				// Closures 2 and 0 take no arguments: an empty list matches with an empty frame,
				// and any other list fails.
				if (args == Compound.nil) {
					b15 = PairFrame.nil;
					result = GetEmptyFrame(env.adjoin((Frame)b15.getHead()), globals);
				}
				else b15 = KStream.theEmptyStream;
				break;
			case 1:
				b15 = MatchTypedBinding(args, env, globals);
				if (b15 != KStream.theEmptyStream) result = GetNextFrames(env.adjoin((Frame)b15.getHead()), globals);
				break;
			case 0:
				if (args == Compound.nil) {
					b15 = PairFrame.nil;
					result = EnumerateRecords(env.adjoin((Frame)b15.getHead()), globals);
				}
				else b15 = KStream.theEmptyStream;
				break;
			}
			// On a failed match exp decides the result: CallXOperator gives the empty stream, any
			// other symbol is returned unchanged, and anything else raises
			// OutOfTheLanguageException. An id outside 0 to 3 leaves both b15 and result null, so
			// null is returned.
			if (b15 == KStream.theEmptyStream) {
				if (exp == SymbolConstants.CallXOperator) result = KStream.theEmptyStream;
				else if (exp is SymbolAtom) result = exp;
				else throw new OutOfTheLanguageException(exp);
			}
			return result;
		}
	}
#endregion LogicClosure
}
