/*
 * Exposes exports of a native library to the Kablok runtime as callable closure atoms, one class
 * per export. Each class derives from NativeClosureAtom, declares a single DllImport extern, and
 * overrides checkParameters and apply. When the evaluator calls apply, it checks the argument
 * list's length, converts list elements to int or string by position through ImportUtils, and
 * calls the extern. A returned int or string is wrapped back into a runtime value, and a void
 * export yields Compound.nil. The classes share no state and do not call one another, so each can
 * be registered or removed on its own.
 */
using System;
using System.Runtime.InteropServices;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.SpecialForms 
{
    	/// <summary>
    	/// Binds a void export that takes an int and a string, so in the runtime this closure
    	/// always evaluates to nil. It declares no instance fields, so the Serializable attribute
    	/// has no per-instance data of its own to save.
    	/// </summary>
    	[System.Serializable]
    	public class VoidIntStringActionFirst : NativeClosureAtom
    	{
    
    		/// <summary>
    		/// The platform loader resolves the library and entry point on the first call, not when
    		/// the class loads. A missing library or export therefore shows up as
    		/// DllNotFoundException or EntryPointNotFoundException thrown out of apply.
    		/// CharSet.Auto picks the string encoding by platform, which is UTF-16 on current
    		/// Windows.
    		/// </summary>
    		[DllImport("RSObjects.dll", EntryPoint = "Kab190", CharSet = CharSet.Auto)]
    		public static extern void Kab190(int number, string text);
    
    		public override void checkParameters(Compound comp)
    		{
    			// Arity is the length of the argument list. Any count other than two is rejected
    			// here, the empty list included, before apply walks car and cdr.
    			if(comp.Length() != 2)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			// This check must stay first, because the next line reads args.cdr with no guard
    			// of its own.
    			checkParameters(args);
    			// Arguments are taken by position: car is converted to int and cdr.car to string.
    			// C# evaluates call arguments left to right, so a bad first argument fails before
    			// the second is read. For the list (5 "abc") the export receives 5 and "abc".
    			Kab190(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car)));
    			// The export returns nothing, so the evaluator gets nil as the value of the call.
    			return Compound.nil;
    		}
    	}
    
    	/// <summary>
    	/// Same signature and flow as VoidIntStringActionFirst; only the entry point differs. When
    	/// editing, keep the extern name and the entry point in step.
    	/// </summary>
    	[System.Serializable]
    	public class VoidIntStringActionSecond : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab188", CharSet = CharSet.Auto)]
    		public static extern void Kab188(int number, string text);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 2)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// Same positional unwrap as the first binding: an int from the head, then a string
    			// from the second element.
    			Kab188(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car)));
    			return Compound.nil;
    		}
    	}
    
    	/// <summary>
    	/// This is the first value-returning binding here. It has the same int and string arguments
    	/// as the void ones, but the native int is handed back to the evaluator.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntStringFunction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab186", CharSet = CharSet.Auto)]
    		public static extern int Kab186(int number, string text);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 2)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// The extern runs inside the wrapObject argument, so the native call finishes
    			// before wrapping. ImportUtils decides how the int is represented in the runtime.
    			return ImportUtils.wrapObject(Kab186(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car))));
    		}
    	}
    
    	/// <summary>
    	/// Takes one int and two strings and returns an int.
    	/// </summary>
    	[System.Serializable]
    	public class IntStringStringFunction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab184", CharSet = CharSet.Auto)]
    		public static extern int Kab184(int number, string firstText, string secondText);
    
    		public override void checkParameters(Compound comp)
    		{
    			// Exactly three elements are required: an int followed by two strings.
    			if(comp.Length() != 3)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// The third argument is reached through cdr.cdr.car. For (1 "a" "b") the export
    			// receives 1, "a" and "b" in that order.
    			return ImportUtils.wrapObject(Kab184(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.cdr.car))));
    		}
    	}
    
    	/// <summary>
    	/// The parameters mix types in the order int, string, int. If the extern signature changes,
    	/// the unwrap calls below must change with it, because they follow this order element for
    	/// element.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntStringIntFunction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab181", CharSet = CharSet.Auto)]
    		public static extern int Kab181(int firstNumber, string text, int secondNumber);
    
    		public override void checkParameters(Compound comp)
    		{
    			// Three elements, matching the three extern parameters.
    			if(comp.Length() != 3)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// The second int comes from the third list element, and the string sits between
    			// the two ints.
    			return ImportUtils.wrapObject(Kab181(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car)),ImportUtils.unWrapAsInt((Flowable)(args.cdr.cdr.car))));
    		}
    	}
    
    	/// <summary>
    	/// Binds an export that maps one int to one int.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab178", CharSet = CharSet.Auto)]
    		public static extern int Kab178(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			// Exactly one element; a call with no arguments is rejected here rather than
    			// reaching args.car.
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// Only the head of the list is read, and the length check already guarantees
    			// nothing follows it.
    			return ImportUtils.wrapObject(Kab178(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-int shape as IntIntFunction, bound to a different export; only the entry
    	/// point differs.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionSecond : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab177", CharSet = CharSet.Auto)]
    		public static extern int Kab177(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab177(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Binds an export that returns a string. The interop marshaller converts the native return
    	/// to a managed string before wrapObject sees it.
    	/// </summary>
    	[System.Serializable]
    	public class StringIntFunction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab176", CharSet = CharSet.Auto)]
    		public static extern string Kab176(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// The string result goes through wrapObject, the same path the int-returning
    			// bindings use.
    			return ImportUtils.wrapObject(Kab176(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// A third void binding with the int and string signature, behaving exactly like the first
    	/// two.
    	/// </summary>
    	[System.Serializable]
    	public class VoidIntStringActionThird : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab175", CharSet = CharSet.Auto)]
    		public static extern void Kab175(int number, string text);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 2)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			Kab175(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car)));
    			// As in the other void bindings, nil is the value of the call.
    			return Compound.nil;
    		}
    	}
    
    	/// <summary>
    	/// Takes an int and a string and returns a string, so both directions of string marshalling
    	/// use CharSet.Auto.
    	/// </summary>
    	[System.Serializable]
    	public class StringIntStringFunction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab173", CharSet = CharSet.Auto)]
    		public static extern string Kab173(int number, string text);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 2)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// The int comes from the head, the string from the second element, and the string
    			// result is wrapped for the evaluator.
    			return ImportUtils.wrapObject(Kab173(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car))));
    		}
    	}
    
    	/// <summary>
    	/// Another single-int binding returning an int. These classes differ only in the export
    	/// they call.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionThird : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab171", CharSet = CharSet.Auto)]
    		public static extern int Kab171(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab171(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-int pattern.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionFourth : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab170", CharSet = CharSet.Auto)]
    		public static extern int Kab170(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab170(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-string pattern as StringIntFunction.
    	/// </summary>
    	[System.Serializable]
    	public class StringIntFunctionSecond : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab169", CharSet = CharSet.Auto)]
    		public static extern string Kab169(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab169(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-string pattern, bound to yet another export.
    	/// </summary>
    	[System.Serializable]
    	public class StringIntFunctionThird : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab168", CharSet = CharSet.Auto)]
    		public static extern string Kab168(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab168(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-int pattern.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionFifth : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab167", CharSet = CharSet.Auto)]
    		public static extern int Kab167(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab167(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-int pattern.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionSixth : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab166", CharSet = CharSet.Auto)]
    		public static extern int Kab166(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab166(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-int pattern.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionSeventh : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab165", CharSet = CharSet.Auto)]
    		public static extern int Kab165(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab165(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same int-to-int pattern.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntFunctionEighth : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab164", CharSet = CharSet.Auto)]
    		public static extern int Kab164(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab164(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Same argument and return types as IntIntStringFunction, bound to a different entry
    	/// point.
    	/// </summary>
    	[System.Serializable]
    	public class IntIntStringFunctionSecond : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab163", CharSet = CharSet.Auto)]
    		public static extern int Kab163(int number, string text);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 2)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// The argument order is the same as IntIntStringFunction: an int from car, then a
    			// string from cdr.car.
    			return ImportUtils.wrapObject(Kab163(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsString((Flowable)(args.cdr.car))));
    		}
    	}
    
    	/// <summary>
    	/// Another int-to-string binding.
    	/// </summary>
    	[System.Serializable]
    	public class StringIntFunctionFourth : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab160", CharSet = CharSet.Auto)]
    		public static extern string Kab160(int number);
    
    		public override void checkParameters(Compound comp)
    		{
    			if(comp.Length() != 1)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			return ImportUtils.wrapObject(Kab160(ImportUtils.unWrapAsInt(((Flowable)args.car))));
    		}
    	}
    
    	/// <summary>
    	/// Binds a void export that takes three ints.
    	/// </summary>
    	[System.Serializable]
    	public class VoidIntIntIntAction : NativeClosureAtom
    	{
    
    		[DllImport("RSObjects.dll", EntryPoint = "Kab159", CharSet = CharSet.Auto)]
    		public static extern void Kab159(int firstNumber, int secondNumber, int thirdNumber);
    
    		public override void checkParameters(Compound comp)
    		{
    			// Three int elements are required; a list of any other length fails before
    			// unwrapping.
    			if(comp.Length() != 3)
    			throw new UnknownErrorException("Invalid number of parameters for the native method");
    		}
    
    		public override Flowable apply(Compound args, Flowable exp, Globals globals)
    		{
    			checkParameters(args);
    			// Each int is read by position, from car, cdr.car and cdr.cdr.car. For (1 2 3) the
    			// export receives 1, 2, 3.
    			Kab159(ImportUtils.unWrapAsInt(((Flowable)args.car)),ImportUtils.unWrapAsInt((Flowable)(args.cdr.car)),ImportUtils.unWrapAsInt((Flowable)(args.cdr.cdr.car)));
    			// There is no native result to wrap, so the call evaluates to nil.
    			return Compound.nil;
    		}
    	}
}
