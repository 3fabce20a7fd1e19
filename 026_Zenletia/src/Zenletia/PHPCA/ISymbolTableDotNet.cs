/*
 * Declares the contracts through which the symbol table answers queries about .NET types:
 * ISymbolTableDotNet looks classes up by name, and the IClassInfo it returns hands out method,
 * field and property descriptors. Classes, methods and fields share the IAbstract base, while
 * IPropertyInfo declares its own overlapping subset instead.
 */
using System;

namespace Zenletia.PHPCA
{
    public interface ISymbolTableDotNet
    {
		string ToString();
		bool Equals(object o);
		int GetHashCode();
		/// <summary>
		/// Keeps object's Type-returning GetType, whereas IAbstract and IPropertyInfo declare a
		/// string GetType under the same name.
		/// </summary>
		Type GetType();
		IClassInfo GetClass(string className);
        int IsVirtualMethod(string NameAndParameters);
        int IsVirtualProperty(string NameAndParameters);
        bool IsStruct(string className);
        bool ImplementThis(string ClassName, string InterfaceName);
        bool IsComClass(string ClassName);
        string GetMethodsOfSystemInterface(string InterfaceName);
    }
   
    /// <summary>
    /// In the DotNet wrappers GetCompleteName is the owner's complete name, a dot and the member
    /// name, and GetType returns a string: the complete name for fields and properties, the return
    /// type for methods.
    /// </summary>
    public interface IAbstract
	{
		string GetType();
		string GetName();
		string GetCompleteName();
		bool IsPrivate ();
		bool IsPublic ();
	}

    public interface IClassInfo : IAbstract
	{
		// Class related informaction
		string GetSuperClass (); // The ancestor
		string GetNameSpace(); // The namespace of the class
		string [] GetImplements(); // The interfaces implemented
		bool IsAbstract ();
		bool IsAnsiClass ();
		bool IsArray ();
		bool IsClass ();
		bool IsComObject ();
		bool IsEnum ();
		bool IsImport ();
		bool IsInterface ();
		bool IsPointer ();
		bool IsPrimitive ();
		bool IsSealed ();
		bool IsSerializable ();
		bool IsUnicodeClass ();
		bool IsValueType ();
		bool ImplementThis (string Name);
		// Member informaction:
		IPropertyInfo GetProperty(string FieldName);
		IPropertyInfo GetPropertyExact(string FieldName, bool Exact);
		IPropertyInfo [] GetProperties();
        IFieldInfo GetField(string FieldName);
        IFieldInfo GetFieldExact(string FieldName, bool Exact);
		IFieldInfo [] GetFields ();
		IMethodInfo GetMethod (string FieldName);
		IMethodInfo GetMethodParams(string FieldName, string Params);
		IMethodInfo [] GetMethods_Name(string FieldName);
		IMethodInfo [] GetMethods_All();
		// Method signatures
		string GetMethodsSignatures ();
		// Usefull counters
		int GetMethodCount();
		int GetFieldCount();
		// Get the modifiers for the class
		long GetModifiers ();
	}
	public interface IMethodInfo : IAbstract
	{
		bool IsProtected ();
		bool IsFinal ();
		bool IsAssembly();
		bool IsConstructor ();
		bool IsHideBySig();
		bool IsStatic ();
	    bool IsVirtual();
		/// <summary>
		/// Returns the owning class, or null until the wrapper has been given one.
		/// </summary>
		IAbstract GetClassHandle ();
		string GetSignature();
	}
	/// <summary>
	/// Not derived from IAbstract, so property descriptors cannot be passed where an IAbstract is
	/// expected.
	/// </summary>
	public interface IPropertyInfo
	{
		string GetType();
		string GetName();
		string GetCompleteName ();
		IAbstract GetClassHandle ();
		bool IsVirtual ();
	}
	public interface IFieldInfo : IAbstract
	{
		bool IsProtected ();
		bool IsAssembly();
		bool IsNotSerialized();
		bool IsPinvokeImpl();
		bool IsStatic ();
		bool IsInitOnly();
		bool IsLiteral ();
		IAbstract GetClassHandle ();
	}
}
