using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.parser.sexpressions.lists;
using System;
using System.Runtime.InteropServices;

namespace Zenletia.PHPCA.SpecialForms {
	/// <summary>
	/// Each native wrapper checks arity before unwrapping, because the unwrapping walks car/cdr by
	/// position and a shorter list would fail partway through. A wrong count throws
	/// UnknownErrorException instead.
	/// </summary>
	[Serializable()]
	public class NativeHandleAndKeyToString :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 2)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2518", CharSet = CharSet.Auto)] 
		public static extern string Kab2518(int handle, String key);
		/// <summary>
		/// Argument order is (handle key): the first argument is unwrapped as an int, the second as
		/// a string, and the native string result is wrapped back for the engine.
		/// </summary>
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2518(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car)));
		}
	}
	[Serializable()]
	public class NativeHandleToString :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 1)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2516", CharSet = CharSet.Auto)] 
		public static extern string Kab2516(int handle);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2516(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car)));
		}
	}
	[Serializable()]
	public class NativeHandleAndTextToString :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 2)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2515", CharSet = CharSet.Auto)] 
		public static extern string Kab2515(int handle, String text);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2515(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car)));
		}
	}
	[Serializable()]
	public class NativeHandleToText :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 1)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2513", CharSet = CharSet.Auto)] 
		public static extern string Kab2513(int handle);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2513(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car)));
		}
	}
	[Serializable()]
	public class NativeHandleAndTextToInt :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 2)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2512", CharSet = CharSet.Auto)] 
		public static extern int Kab2512(int handle, String text);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2512(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car)));
		}
	}
	[Serializable()]
	public class NativeHandleTextPairToInt :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 3)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2510", CharSet = CharSet.Auto)] 
		public static extern int Kab2510(int handle, String first, String second);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2510(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.cdr.car)));
		}
	}
	[Serializable()]
	public class NativeTextHandleToInt :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 2)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2507", CharSet = CharSet.Auto)] 
		public static extern int Kab2507(int handle, String text);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2507(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car)));
		}
	}
	/// <summary>
	/// Argument order is (first handle, second handle, text); the two ints come from car and
	/// cdr.car, so swapping them in a rule swaps the handles passed to the native call.
	/// </summary>
	[Serializable()]
	public class NativeTwoHandlesAndTextToInt :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 3)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2505", CharSet = CharSet.Auto)] 
		public static extern int Kab2505(int firstHandle, int secondHandle, String text);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab2505(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.cdr.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.cdr.car)));
		}
	}
	/// <summary>
	/// The native call returns nothing, so the wrapper hands back Compound.nil to give the engine a
	/// value.
	/// </summary>
	[Serializable()]
	public class NativeHandleRelease :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 1)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("VJSLD.dll", EntryPoint = "Kab2502", CharSet = CharSet.Auto)] 
		public static extern void Kab2502(int handle);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			Kab2502(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car));
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
	}
	/// <summary>
	/// This call goes to RSObjects.dll rather than VJSLD.dll; it takes two strings, with no handle,
	/// and returns Compound.nil.
	/// </summary>
	[Serializable()]
	public class NativeTextPairAction :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 2)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("RSObjects.dll", EntryPoint = "Kab240", CharSet = CharSet.Auto)] 
		public static extern void Kab240(String first, String second);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			Kab240(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car));
			return Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound.nil;
		}
	}
	/// <summary>
	/// Also bound to RSObjects.dll; it takes (handle text) and returns the native string wrapped
	/// for the engine.
	/// </summary>
	[Serializable()]
	public class NativeHandleAndTextToText :  Zenletia.Kablok.Runtime.parser.sexpressions.atoms.NativeClosureAtom {
		public override void checkParameters(Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound comp) {
			if (comp.Length() != 2)
				throw new Zenletia.Kablok.Runtime.exceptions.UnknownErrorException("Invalid number of parameters for the native method");
		}
		[DllImport("RSObjects.dll", EntryPoint = "Kab237", CharSet = CharSet.Auto)] 
		public static extern string Kab237(int handle, String text);
		public override Zenletia.Kablok.Runtime.evaluator.streams.Flowable apply (Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound args, Zenletia.Kablok.Runtime.evaluator.streams.Flowable exp, Zenletia.Kablok.Runtime.evaluator.Globals globals) {
			checkParameters(args);
			return Zenletia.Kablok.Runtime.kni.ImportUtils.wrapObject(Kab237(Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsInt(args.car), Zenletia.Kablok.Runtime.kni.ImportUtils.unWrapAsString(args.cdr.car)));
		}
	}
}
