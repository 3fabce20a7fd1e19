/*
 * Wraps a reflected .NET field so the analysis can query it through IFieldInfo, mostly by
 * forwarding each check straight to the underlying FieldInfo. The owning class is attached
 * afterwards with SetClassHandle, and until then names come out unqualified.
 */
using System.Reflection;

namespace Zenletia.PHPCA
{
	internal class DotNetField : IFieldInfo
	{
		DotNetClass m_ClassHandle;
		FieldInfo m_FieldInfo;

		public DotNetField (FieldInfo t)
		{
			m_FieldInfo = t;
			m_ClassHandle = null;
		}
		internal void SetClassHandle (DotNetClass Handle)
		{
			m_ClassHandle = Handle;
		}
		/// <summary>
		/// To satisfy the interface IFieldInfo
		/// </summary>
		public string GetType()
		{
			return GetCompleteName();
		}
		public string GetName()
		{
			return m_FieldInfo.Name;
		}
		public string GetCompleteName()
		{
			// Builds the owner's complete name, a dot and the field name, e.g. field count in a
			// class named A.B gives "A.B.count"; with no handle only "count".
			string ClassName = "";
			if (m_ClassHandle != null)
			{
				ClassName = m_ClassHandle.GetCompleteName()+".";
			}
			ClassName += m_FieldInfo.Name;
			return ClassName;
		}
		public bool IsAssembly()
		{
			return m_FieldInfo.IsAssembly;
		}
		public bool IsProtected()
		{
			// IsFamily holds only for plain protected access, so protected internal fields report
			// false.
			return m_FieldInfo.IsFamily;
		}
		public bool IsInitOnly()
		{
			return m_FieldInfo.IsInitOnly;
		}
		public bool IsLiteral ()
		{
			return m_FieldInfo.IsLiteral;
		}
		public bool IsNotSerialized()
		{
			return m_FieldInfo.IsNotSerialized;
		}
		public bool IsPinvokeImpl()
		{
			return m_FieldInfo.IsPinvokeImpl;
		}
		public bool IsPrivate()
		{
		    return m_FieldInfo.IsPrivate;
		}
		public bool IsPublic()
		{
			return m_FieldInfo.IsPublic;
		}
		public bool IsStatic()
		{
			return m_FieldInfo.IsStatic;
		}
		public IAbstract GetClassHandle ()
		{
			return m_ClassHandle;
		}
	}
}
