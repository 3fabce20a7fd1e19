/*
 * Defines the myhashtable primitive, which builds a MyKhash whose key equality comes from a
 * function the caller supplies.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;


namespace Zenletia.PHPCA {
	public class MyHashtable: PrimitiveFunctionAtom {
    public MyHashtable() : base(null){}
    public override Flowable apply(Compound arguments, Flowable exp, Globals g) {
			// Exactly one argument, the comparison function, is accepted; any other count throws.
			if (arguments.Length() == 1)
				return new MyKhash(arguments.getCar(), g);
			else 
			    throw new Exception("Numero incorrecto de argumentos");
    }

    public override string ToString() { return "myhashtable" ;}
  }
}
