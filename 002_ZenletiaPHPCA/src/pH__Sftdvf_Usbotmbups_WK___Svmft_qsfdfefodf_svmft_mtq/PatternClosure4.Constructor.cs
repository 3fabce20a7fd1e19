/*
 * Keeps the pattern id that apply switches on (0 optional, 1 repetition, 2 disjunction, 3
 * sequence) and passes the environment to the ClosureAtom base.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;

#pragma warning disable
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq
{
	partial class PatternClosure4 : ClosureAtom
	{
		private int closureid=0;
		public PatternClosure4 (int cid, Environment env, Zenletia.Kablok.Runtime.evaluator.Globals globals ) : base( env ) { closureid=cid; }
	}
}
#pragma warning restore
