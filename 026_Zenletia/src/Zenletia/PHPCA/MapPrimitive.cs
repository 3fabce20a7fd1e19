using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.primitives;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Summary description for MapPrimitive.
	/// </summary>
	public class MapPrimitive : Primitive
	{
		/// <summary>
		/// Get map from class name.
		/// </summary>
		/// <param name="arguments"></param>
		/// <param name="expression"></param>
		/// <returns></returns>
		public virtual Flowable apply(Compound arguments,Flowable expression)
		{
			// Expects exactly one argument, which must be a StringAtom; any other atom fails the
			// cast.
			return MapManager.GetMap(((StringAtom)arguments.getCar()).toUnquotedString());
		}
		
		public virtual int getNumberOptionalParameters()
		{
			return 0;
		}
		
		public virtual int getNumberParameters()
		{
			return 1;
		}

		/// <summary>
		/// This name is the one shown in the GUI.
		/// </summary>
		public override string ToString() { return "utils-get-map"; }// GUI display
	}
}
