/*
 * Wraps a reflected .NET property behind IPropertyInfo and renders it as a (%property ...)
 * signature string. Modifier queries have no direct property equivalent, so each builds a fresh
 * DotNetMethod around an accessor and asks it, and type and modifier text follow the same layout
 * as method signatures. As with methods, SetClassHandle must be called before GetSignature.
 */
using System;
using System.Reflection;

namespace Zenletia.PHPCA
{
	internal class DotNetProperty : IPropertyInfo
	{
		DotNetClass m_ClassHandle;
		PropertyInfo m_PropertyInfo;
		
        DotNetMethod GetMethodToReflect()
		{
			// Prefers the getter and falls back to the setter, and the parameterless GetGetMethod
			// and GetSetMethod return only public accessors. The wrapper gets no class handle,
			// which the forwarded checks do not read.
			if (m_PropertyInfo.GetGetMethod() != null)
			{
			    return new DotNetMethod(m_PropertyInfo.GetGetMethod());	
			}
			return new DotNetMethod(m_PropertyInfo.GetSetMethod());			
		}
		public bool IsVirtual()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsVirtual();
		}
		public bool IsAbstract()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsAbstract();
		}
		public bool IsPrivate()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsPrivate();
		}
		public bool IsPublic()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsPublic();
		}
		public bool IsProtected()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsProtected();
		}		
		public bool IsStatic()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsStatic();
		}
		public bool IsFinal()
		{
			DotNetMethod MethodInfo = GetMethodToReflect();
			return MethodInfo.IsFinal();
		}
		public DotNetProperty(PropertyInfo t)
		{
			m_PropertyInfo = t;
			m_ClassHandle = null;
		}
		internal void SetClassHandle (DotNetClass Handle)
		{
			m_ClassHandle = Handle;
		}
		public string GetType()
		{
			// Note: the property type is not printed, the format used for properties 
			// is different
			return GetCompleteName();
		}
		public string GetName()
		{
			// Verify is it is and indexer property
			ParameterInfo [] Params = m_PropertyInfo.GetIndexParameters();
			// Indexers are given in C# form, so an Item property taking an int index and a string
			// key becomes "this[System.Int32 index, System.String key]". An Item without index
			// parameters, or an indexer renamed through IndexerName, keeps its plain name.
			if (m_PropertyInfo.Name.Equals("Item") &&
				Params != null && Params.Length > 0)
			{
				// It is an indexer property, get the name in a C# format
				string ParamsStr = "";
				for (int i=0; i < Params.Length; i++)
				{
					if (i > 0)
						ParamsStr += ", ";
					ParamsStr += Params[i].ParameterType.FullName+" "+Params[i].Name;
				}
				return "this["+ParamsStr+"]";
			}
			// Return the basic name
			return m_PropertyInfo.Name;
		}
        public string GetCompleteName()
		{
			string ClassName = "";
			if (m_ClassHandle != null)
			{
				ClassName = m_ClassHandle.GetCompleteName()+".";
			}
			// Uses the raw property name, so an indexer's complete name ends in .Item rather than
			// the this[...] form from GetName.
			ClassName += m_PropertyInfo.Name;
			return ClassName;
		}
		public IAbstract GetClassHandle ()
		{
			return m_ClassHandle;
		}
		private string GetTypeSignature(Type t)
		{
			if (t != null)
			{
				// Unlike the method helper, no trailing '&' is stripped here; only the '+' of
				// nested types becomes '.'.
				string ReturnTypeName = t.FullName ?? t.ToString();
				// Check for the + character
				ReturnTypeName = ReturnTypeName.Replace("+", ".");
				return "(%id \""+ReturnTypeName+"\")";
			}
			return "(%unresolved)";
		}
		private string GetReturnTypeSignature()
		{
			string ReturnTypeSignature = GetTypeSignature(m_PropertyInfo.PropertyType);
			if (m_PropertyInfo.PropertyType.IsEnum)
			{
				ReturnTypeSignature = "(%enum-type "+ReturnTypeSignature+")";
			}
			else if (m_PropertyInfo.PropertyType.IsValueType && 
				!m_PropertyInfo.PropertyType.IsPrimitive &&
				!"System.Void".Equals(m_PropertyInfo.PropertyType.FullName))
			{
				ReturnTypeSignature = "(%struct-type "+ReturnTypeSignature+")";
			}					
			return ReturnTypeSignature;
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
			string GetterSignatureStr = (m_PropertyInfo.GetGetMethod() != null) ? 
				"(%get-property) " : "";
			string SetterSignatureStr = (m_PropertyInfo.GetSetMethod() != null) ? 
				"(%set-property) " : "";
			// Modifiers precede the quoted name with no space between, so a public read-write
			// string Name in a class yields (%property (%public) (%new-modifier)"Name" (%id
			// "System.String") (%args) (%get-property) (%set-property)  ). The argument list is
			// always empty, even for indexers.
			return "(%property "+ GetModifiersSignature()+"\""+
					GetName()+"\" "+GetReturnTypeSignature()+
					" (%args) "+ GetterSignatureStr+SetterSignatureStr+" )";
		}
	}
}
