/*
 * Hash table whose keys are compared by applying a stored function to two keys and checking
 * whether the head of the result is Globals.TRUE.
 */
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using	Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using System.Collections;

namespace Zenletia.PHPCA
{
	class MyKhash : Khash
	{
		/// <summary>
		/// Probe key of this table, holding its own function and globals, so each lookup compares
		/// with this table's equality.
		/// </summary>
		private MyKeyObject tmpKey;
		protected  Sexp		 function;
		protected	 Globals		g;
		public MyKhash(Sexp function, Globals g)
		{
			hashTable = new Hashtable();
			this.function = function;
			tmpKey = new MyKeyObject(null, function, g);
			this.g = g;
		}


		class MyKeyObject: KeyObject
		{
			Sexp function;
			Globals g;
			public MyKeyObject(Sexp key, Sexp function, Globals g): base (key, 0)
			{
				this.g = g;
				this.function = function;
				}

			/// <summary>
			/// Builds the list (this key, other key), applies the function with the saved globals,
			/// and treats any head other than Globals.TRUE as unequal.
			/// </summary>
			public override bool Equals(object obj)
			{
				if (function.apply(new Compound(key, new Compound(((MyKeyObject)obj).key, Compound.nil)), null, g).getHead()!= Globals.TRUE)
					{
						return false;
					}

				return true;

			}
		}


		public override void put(Sexp key, Sexp thevalue)
		{

			// A new key object is made for each insert because the table keeps it; reusing tmpKey
			// here would change keys already stored.
			MyKeyObject mykey = new MyKeyObject(key, function, g);
			hashTable[mykey] = thevalue;
		}

		public override Sexp get(Sexp key)
		{
			// Reuses tmpKey, refreshing its key and compID, so a lookup allocates no key object.
			tmpKey.setKey(key);
			tmpKey.setCompID(compID);
			return  (Sexp) hashTable[tmpKey];
		}
	}
}
