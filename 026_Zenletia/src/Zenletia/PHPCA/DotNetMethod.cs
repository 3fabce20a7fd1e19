/*
 * Wraps a reflected .NET method behind IMethodInfo and renders it as a parenthesised signature of
 * the form (%method "name" return-type (%args ...) modifiers). Attribute checks forward to
 * MethodInfo, while the private helpers each build one piece that GetSignature concatenates in a
 * fixed order. SetClassHandle must have been called before GetSignature, because the modifier step
 * reads the owning class.
 */
using System;
using System.Reflection;

namespace Zenletia.PHPCA
{
	internal class DotNetMethod : IMethodInfo
	{
		DotNetClass m_ClassHandle;
		MethodInfo m_MethodInfo;

		public DotNetMethod (MethodInfo t)
		{
			m_MethodInfo = t;
			m_ClassHandle = null;
		}
		internal void SetClassHandle (DotNetClass Handle)
		{
			m_ClassHandle = Handle;
		}
		public bool IsPropertyMethod()
		{
			// Decides by name prefix alone, so any method whose name starts with get_ or set_
			// counts, not only property accessors.
			return m_MethodInfo.Name.StartsWith("get_")||
				m_MethodInfo.Name.StartsWith("set_");
		}
		public bool IsAbstract()
		{
			return m_MethodInfo.IsAbstract;
		}
		public bool IsAssembly()
		{
			return m_MethodInfo.IsAssembly;
		}
		public bool IsConstructor()
		{
			return m_MethodInfo.IsConstructor;
		}
		public bool IsProtected()
		{
			return m_MethodInfo.IsFamily;
		}
		public bool IsHideBySig()
		{
			return m_MethodInfo.IsHideBySig;
		}
		public bool IsPrivate()
		{
			return m_MethodInfo.IsPrivate;
		}
		public bool IsPublic()
		{
			return m_MethodInfo.IsPublic;
		}
		public bool IsStatic()
		{
			return m_MethodInfo.IsStatic;
		}
		public bool IsFinal()
		{
			return m_MethodInfo.IsFinal;
		}
		public bool IsVirtual()
		{
			// To match the signature sometimes the final methods should not be printed as virtual
			return m_MethodInfo.IsVirtual && !m_MethodInfo.IsFinal;
		}
		public string GetName()
		{
			return m_MethodInfo.Name;
		}
		public string GetType()
		{
			return m_MethodInfo.ReturnType.ToString();
		}
		public string GetCompleteName()
		{
			string ClassName = "";
			if (m_ClassHandle != null)
			{
				ClassName = m_ClassHandle.GetCompleteName()+".";
			}
			ClassName += m_MethodInfo.Name;
			return ClassName;
		}
		public IAbstract GetClassHandle ()
		{
			return m_ClassHandle;
		}
		private string GetTypeSignature (Type t)
		{
			if (t != null)
			{
				// Reflection marks by-ref types with a trailing '&' and nested types with '+', so
				// Outer+Inner& becomes (%id "Outer.Inner"). FullName is null for generic type
				// parameters, hence the ToString fallback.
				string ReturnTypeName = t.FullName ?? t.ToString();
				// Check for the type '&' for byref types
				if (ReturnTypeName.EndsWith("&"))
					ReturnTypeName = ReturnTypeName.Substring(0, ReturnTypeName.Length-1);
				// Check for the + character
				ReturnTypeName = ReturnTypeName.Replace("+", ".");
				return "(%id \""+ReturnTypeName+"\")";
			}
			return "(%unresolved)";
		}
		private string GetReturnTypeSignature()
		{
			string ReturnTypeSignature = GetTypeSignature(m_MethodInfo.ReturnType);
			// Enums are wrapped as (%enum-type ...) and other non-primitive value types except
			// void as (%struct-type ...), so System.DateTime gives (%struct-type (%id
			// "System.DateTime")) while System.Int32 stays a bare id.
			if (m_MethodInfo.ReturnType.IsEnum)
			{
				ReturnTypeSignature = "(%enum-type "+ReturnTypeSignature+")";
			}
			else if (m_MethodInfo.ReturnType.IsValueType && 
				!m_MethodInfo.ReturnType.IsPrimitive &&
				!"System.Void".Equals(m_MethodInfo.ReturnType.FullName))
			{
				ReturnTypeSignature = "(%struct-type "+ReturnTypeSignature+")";
			}					
			return ReturnTypeSignature;
		}
		private string GetParametersSignature()
        {
			ParameterInfo [] Params = m_MethodInfo.GetParameters();
			string ParametersSignature = "";
			for (int i = 0; i < Params.Length; i++)
			{
				string qualifiers = "";
				if (Params[i].ParameterType.IsByRef)
					qualifiers = "(%byref) ";
				// Out parameters are by-ref too, so this later check replaces (%byref) with
				// (%out), while a parameter marked both in and out keeps (%byref). E.g. out int x
				// yields (%variable (%out) (%var "x") (%id "System.Int32")).
				if (Params[i].IsOut && !Params[i].IsIn)
					qualifiers = "(%out) ";					
				ParametersSignature +=" (%variable "+qualifiers+
					"(%var \""+Params[i].Name+"\") "+
					GetTypeSignature(Params[i].ParameterType)+")";
			}
			// With no parameters the result is just (%args).
			return "(%args"+ParametersSignature+")";
        }

		private string GetModifiersSignature()
		{
			string ModifiersStr = "";

			if (IsVirtual())
				ModifiersStr += " (%virtual)";
			if (IsAbstract())
				ModifiersStr += " (%abstract)";
			if (IsPrivate())
				ModifiersStr += " (%private)";
			if (IsPublic())
				ModifiersStr += " (%public)";
			if (IsProtected())
				ModifiersStr += " (%protected)";
			if (IsStatic())
				ModifiersStr += " (%static)";
			if (IsFinal())
				ModifiersStr += " (%sealed)";
			// Check if it is a virtual or new function
			// Check if it is an override method
			if (m_ClassHandle.IsClass() && !IsAbstract())
			{
				ModifiersStr += " (%new-modifier)";
			}
			if (m_ClassHandle.IsClass() && IsAbstract())
			{
				ModifiersStr += " (%override)";
			}

			return ModifiersStr;
		}
		public string GetSignature()
		{
			return "(%method \""+GetCompleteName()+"\" "+GetReturnTypeSignature()+
						" "+GetParametersSignature()+GetModifiersSignature()+")";
		}
	}
}
