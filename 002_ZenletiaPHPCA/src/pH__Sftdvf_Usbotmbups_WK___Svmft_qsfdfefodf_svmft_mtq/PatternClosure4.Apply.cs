/*
 * Runs one of four pattern searches over args, chosen by closureid, and turns the resulting match
 * frames into a value. Each frame is adjoined to the closure's env and given to the matching
 * Apply*Result method. The exp argument sets the mode: TerminatorKey returns every match as a
 * stream, any other value uses only the first match, and when nothing matches the method falls
 * back to exp or an empty stream.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;

namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_qsfdfefodf_svmft_mtq{
	/// <summary>
	///A closure class.
	/// </summary>
	[System.Serializable]
	public partial class PatternClosure4 : Zenletia.Kablok.Runtime.parser.sexpressions.atoms.ClosureAtom{
		/// <summary>
		///The apply method.
		/// </summary>
		///<returns>
		///The resulting flowable object.
		///</returns>
		///<param name="args">
		///The arguments to apply.
		///</param>
		///<param name="exp">
		///The expression to apply into.
		///</param>
		///<param name="globals">
		///The global environment.
		///</param>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args,Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp,Zenletia.Kablok.Runtime.evaluator.Globals globals){
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable result=null;
			Zenletia.Kablok.Runtime.evaluator.streams.Flowable checkresult=null;
			object[] auxliststate;
			// Ids are 3 sequence, 2 disjunction, 1 repetition and 0 optional. Any other id matches
			// no case, leaves checkresult and result null, and null is returned.
			switch(closureid){
				case 3:
					checkresult=RunSequence(args,env,globals);
					// The first branch forces only the head of the stream. The TerminatorKey
					// branch maps every frame through call label 11, whose state holds just
					// globals.
					if(checkresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp!=PatternSymbols.TerminatorKey)
							result=ApplySequenceResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
						else{
							// Call cases 2, 5, 8 and 11 read globals from state[0], so this array
							// must keep that single slot.
							auxliststate=new object[1];
							auxliststate[0]=globals;
							result=checkresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,11,auxliststate));
						}
				
					break;
				// Disjunction follows the sequence case but finishes each match through call label
				// 8.
				case 2:
					checkresult=StartDisjunction(args,env,globals);
					if(checkresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp!=PatternSymbols.TerminatorKey)
							result=ApplyDisjunctionResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
						else{
							auxliststate=new object[1];
							auxliststate[0]=globals;
							result=checkresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,8,auxliststate));
						}
				
					break;
				case 1:
					checkresult=StartRepetition(args,env,globals);
					if(checkresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp!=PatternSymbols.TerminatorKey)
							result=ApplyRepetitionResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
						else{
							auxliststate=new object[1];
							auxliststate[0]=globals;
							result=checkresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,5,auxliststate));
						}
				
					break;
				case 0:
					checkresult=StartOptional(args,env,globals);
					if(checkresult != Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
						if(exp!=PatternSymbols.TerminatorKey)
							result=ApplyOptionalResult(env.adjoin((Zenletia.Kablok.Runtime.evaluator.environments.Frame)(checkresult.getHead())),globals);
						else{
							auxliststate=new object[1];
							auxliststate[0]=globals;
							result=checkresult.flatmap(new Zenletia.Kablok.Runtime.utils.GenericInternalFunction(this,2,auxliststate));
						}
				
					break;
			}
			// Reached only after a failed search. For example, when exp is a SymbolAtom that
			// symbol is returned unchanged, and exp of any other non-terminator kind raises
			// OutOfTheLanguageException.
			if(checkresult==Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream)
				if(exp==PatternSymbols.TerminatorKey)
					result=Zenletia.Kablok.Runtime.evaluator.streams.KStream.theEmptyStream;
				else if( exp is Zenletia.Kablok.Runtime.parser.sexpressions.atoms.SymbolAtom)
					result=exp;
				else
					throw new Zenletia.Kablok.Runtime.exceptions.OutOfTheLanguageException(exp);
			return result;
		}
	}
}
