/*
 * Adapts a System.Type to the IClassInfo and IAbstract interfaces through reflection. Most
 * predicates read the matching Type property directly, while member lookups wrap PropertyInfo,
 * FieldInfo and MethodInfo results in DotNetProperty, DotNetField and DotNetMethod. Lookups by
 * signature take a space-separated list of type names and resolve each one through
 * SymbolTableDotNet.instance back to a DotNetClass, whose Type then selects the overload. The
 * signature builders join member signatures with single spaces and recurse through base types or
 * inherited interfaces by creating new DotNetClass instances on the fly.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Zenletia.PHPCA
{
    class DotNetClass : IClassInfo, IAbstract
    {
        /// <summary>
        /// Set only by the constructor and read by every member; a null Type is not rejected and
        /// fails with NullReferenceException on first use.
        /// </summary>
        private Type m_Type;

        public DotNetClass(Type t)
        {
            m_Type = t;
        }

        public string GetCompleteName()
        {
            return m_Type.FullName;
        }

        public bool IsAbstract()
        {
            return m_Type.IsAbstract;
        }

        public bool IsAnsiClass()
        {
            return m_Type.IsAnsiClass;
        }

        public bool IsArray()
        {
            return m_Type.IsArray;
        }

        public bool IsClass()
        {
            return m_Type.IsClass;
        }

        public bool IsComObject()
        {
            return m_Type.IsCOMObject;
        }

        public bool IsEnum()
        {
            return m_Type.IsEnum;
        }

        public bool IsImport()
        {
            return m_Type.IsImport;
        }

        public bool IsInterface()
        {
            return m_Type.IsInterface;
        }

        public bool IsPointer()
        {
            return m_Type.IsPointer;
        }

        public bool IsPrimitive()
        {
            return m_Type.IsPrimitive;
        }

        public bool IsPublic()
        {
            return m_Type.IsPublic;
        }

        public bool IsSealed()
        {
            return m_Type.IsSealed;
        }

        /// <summary>
        /// True for top-level internal types and for nested private, internal or protected types;
        /// for example, a public class nested inside another public class is not private.
        /// </summary>
        public bool IsPrivate()
        {
            return !m_Type.IsPublic && !m_Type.IsNestedPublic;
        }

        /// <summary>
        /// Gives the same answer as IsSealed, since reflection has no separate notion of final for
        /// types.
        /// </summary>
        public bool IsFinal()
        {
            return m_Type.IsSealed;
        }

        public bool IsSerializable()
        {
            return m_Type.IsSerializable;
        }

        public bool IsUnicodeClass()
        {
            return m_Type.IsUnicodeClass;
        }

        public bool IsValueType()
        {
            return m_Type.IsValueType;
        }

        public string GetName()
        {
            return m_Type.Name;
        }

        public string GetNameSpace()
        {
            return m_Type.Namespace;
        }

        /// <summary>
        /// The cast is valid because GetMethods_All builds its array with element type
        /// DotNetMethod. Interfaces contribute every method, classes only their abstract ones, and
        /// structs contribute nothing because IsClass is false for them. Each signature gets a
        /// leading space, so abstract methods A and B give " sigA sigB", and no matches give "".
        /// </summary>
        public string GetMethodsSignatures()
        {
            DotNetMethod[] methods = (DotNetMethod[]) this.GetMethods_All();
            string s = "";
            if ( methods != null )
            {
                if ( methods.Length > 0 )
                {
                    for (int  i = 0; i < methods.Length; i++)
                    {
                        if (this.IsInterface() || (this.IsClass() && methods[i].IsAbstract()))
                        {
                            s = s + " " + methods[i].GetSignature();
                        }
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// The cast relies on GetProperties creating a DotNetProperty array, and the filter and
        /// leading-space format are the same as for method signatures.
        /// </summary>
        public string GetPropertiesSignatures()
        {
            DotNetProperty[] properties = (DotNetProperty[])this.GetProperties();
            string s = "";
            if (properties != null)
            {
                if (properties.Length > 0)
                {
                    for (int i = 0; i < properties.Length; i++)
                    {
                        if (this.IsInterface() || (this.IsClass() && properties[i].IsAbstract()))
                        {
                            s = s + " " + properties[i].GetSignature();
                        }
                    }
                }
            }
            return s;
        }

        /// <summary>
        /// For a class C deriving from B, the result is C's signatures, then a space and B's
        /// result, then a space and System.Object's result; the recursion ends where BaseType is
        /// null. Interfaces instead recurse into every type that GetInterfaces returns.
        /// </summary>
        public string GetInheritedMethodsSignatures()
        {
            string s = this.GetMethodsSignatures();

            if (this.IsInterface())
            {
                System.Type[] types = m_Type.GetInterfaces();

                if (types != null)
                {
                    for (int i = 0; i < types.Length; i++)
                    {
                        DotNetClass iType = new DotNetClass(types[i]);
                        s = s + " " + iType.GetInheritedMethodsSignatures();
                    }
                }
            }
            else if (m_Type.BaseType != null)
            {
                DotNetClass bType = new DotNetClass(m_Type.BaseType);
                s = s + " " + bType.GetInheritedMethodsSignatures();
            }

            return s;
        }

        public string GetInheritedPropertiesSignatures()
        {
            string s = this.GetPropertiesSignatures();

            if (this.IsInterface())
            {
                System.Type[] types = m_Type.GetInterfaces();

                if (types != null)
                {
                    for (int i = 0; i < types.Length; i++)
                    {
                        DotNetClass iType = new DotNetClass(types[i]);
                        s = s + " " + iType.GetInheritedPropertiesSignatures();
                    }
                }
            }
            else if (m_Type.BaseType != null)
            {
                DotNetClass bType = new DotNetClass(m_Type.BaseType);
                s = s + " " + bType.GetInheritedPropertiesSignatures();
            }

            return s;
        }

        /// <summary>
        /// Primitives such as System.Int32 count as structs because they are value types, while
        /// enums are excluded explicitly.
        /// </summary>
        public bool IsStruct()
        {
            return m_Type.IsValueType && !m_Type.IsEnum;
        }

        /// <summary>
        /// Returns "" when there is no base type, which is the case for System.Object and for
        /// interfaces.
        /// </summary>
        public string GetSuperClass()
        {
            if (m_Type.BaseType != null)
                return m_Type.BaseType.FullName;
            else
                return "";
        }

        /// <summary>
        /// Searches public members only; Type.GetProperty throws AmbiguousMatchException if more
        /// than one property matches the name, for example with overloaded indexers.
        /// </summary>
        public IPropertyInfo GetProperty(string FieldName)
        {
            PropertyInfo info = m_Type.GetProperty(FieldName);
            if (info != null)
                return new DotNetProperty(info);
            else
                return null;
        }

        /// <summary>
        /// Non-public and static members are also searched, and Exact adds ExactBinding so that no
        /// argument coercion is applied when matching.
        /// </summary>
        public IPropertyInfo GetPropertyExact(string FieldName, bool Exact)
        {
            PropertyInfo info;
            if (Exact)
                info = m_Type.GetProperty(FieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.ExactBinding);
            else
                info = m_Type.GetProperty(FieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (info != null)
                return new DotNetProperty(info);
            else
                return null;
        }

        /// <summary>
        /// Only public properties are seen. Non-indexed properties are kept, and so are indexers
        /// named "Item"; other indexed properties are dropped. The result is null when the type has
        /// no public properties, but an empty array when some exist and every one is filtered out.
        /// </summary>
        public IPropertyInfo[] GetProperties()
        {
            PropertyInfo[] infos = m_Type.GetProperties();

            if (infos != null)
            {
                if (infos.Length > 0)
                {
                    ArrayList lst = new ArrayList();
                    for (int i = 0; i != infos.Length; i++)
                    {
                        if (infos[i].GetIndexParameters() == null || infos[i].GetIndexParameters().Length == 0
                              || (infos[i].Name.Equals("Item") && infos[i].GetIndexParameters().Length > 0))
                        {
                            DotNetProperty property = new DotNetProperty(infos[i]);
                            property.SetClassHandle(this);
                            lst.Add(property);
                        }
                    }
                    // Type.GetType resolves this name in the calling assembly; if the class were
                    // renamed, it would return null and ToArray would throw ArgumentNullException.
                    return (IPropertyInfo[])lst.ToArray(Type.GetType("Zenletia.PHPCA.DotNetProperty"));
                }
            }
            return null;
        }

        public IFieldInfo GetField(string FieldName)
        {
            FieldInfo info = m_Type.GetField(FieldName);
            if (info != null)
                return new DotNetField(info);
            else
                return null;
        }

        public IFieldInfo GetFieldExact(string FieldName, bool Exact)
        {
            FieldInfo info;
            if (Exact)
                info = m_Type.GetField(FieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.ExactBinding);
            else
                info = m_Type.GetField(FieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (info != null)
                return new DotNetField(info);
            else
                return null;
        }

        /// <summary>
        /// Public fields only; the result is null rather than an empty array when there are none.
        /// </summary>
        public IFieldInfo[] GetFields()
        {
            FieldInfo[] fs = m_Type.GetFields();

            if (fs != null)
            {
                if (fs.Length > 0)
                {
                    IFieldInfo[] us = new IFieldInfo[fs.Length];
                    for (int i = 0; i != fs.Length; i++)
                        us[i] = new DotNetField(fs[i]);
                    return us;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts public fields, so it equals GetFields().Length whenever GetFields returns a
        /// non-null array.
        /// </summary>
        public int GetFieldCount()
        {
            FieldInfo[] toret = m_Type.GetFields();
            return toret.Length;
        }

        /// <summary>
        /// Holds the full names of all interfaces the type implements, including inherited ones,
        /// and is an empty array when there are none.
        /// </summary>
        public string[] GetImplements()
        {
            Type[] s = m_Type.GetInterfaces();
            string[] us = new string[s.Length];
            for (int i = 0; i != s.Length; i++)
                us[i] = s[i].FullName;
            return us;
        }

        /// <summary>
        /// Counts space-separated tokens. For "A B", the first pass counts 1 and finds the space at
        /// 1, moving to 2; the second pass counts 2 and finds no further space, so the result is 2.
        /// Null or "" gives 0, and each extra space adds another token.
        /// </summary>
        internal int ParamNum(string Params)
        {
            int toret = 0;
            if (Params != null && Params != "")
            {
                int index = 0;
                while (index != -1)
                {
                    toret++;
                    index = Params.IndexOf(" ", index);
                    if (index != -1)
                        index++;
                }
            }
            return toret;
        }

        /// <summary>
        /// Null or empty Params yields a zero-length array, not null, which GetMethodParams treats
        /// as a request for a parameterless overload. If any token cannot be resolved, the whole
        /// result becomes null.
        /// </summary>
        internal Type[] GetParamsArray(string Params)
        {
            Type[] toret = new Type[this.ParamNum(Params)];
            int index = 0;
            string tmp = null;
            DotNetClass c;
            int i = 0;
            while (Params != "" && Params != null)
            {
                index = Params.IndexOf(" ");
                if (index != -1)
                {
                    tmp = Params.Substring(0, index);
                    Params = Params.Substring(index + 1, (Params.Length - index) - 1);
                }
                else
                {
                    tmp = Params;
                    Params = "";
                }
                // The explicit cast throws InvalidCastException if the symbol table returns an
                // IClassInfo that is not a DotNetClass; a null result instead leads to the
                // null-array path below.
                c = (DotNetClass) SymbolTableDotNet.instance.GetClass(tmp);
                if (c != null)
                    toret[i] = c.m_Type;
                else
                    toret[i] = null;
                if (toret[i] == null)
                {
                    toret = null;
                    break;
                }
                i++;
            }
            return toret;
        }

        /// <summary>
        /// Splits at the first space, so "Foo A B" looks up Foo with parameter types A and B, while
        /// a name without a space looks up the parameterless overload.
        /// </summary>
        public IMethodInfo GetMethod(string MethodName)
        {
            int index = MethodName.IndexOf(" ", 0);
            if (index == -1)
                return this.GetMethodParams(MethodName, null);
            string m = MethodName.Substring(0, index);
            string p = MethodName.Substring(index + 1, (MethodName.Length - index) - 1);
            return this.GetMethodParams(m, p);
        }

        /// <summary>
        /// Tries three lookups in turn: public members by exact parameter types, then public and
        /// non-public instance and static members, then the same flags with any calling convention.
        /// The result is null when the parameter types did not resolve or when no lookup matched.
        /// </summary>
        public IMethodInfo GetMethodParams(string MethodName, string Params)
        {
             BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic;
             flags |= BindingFlags.Instance | BindingFlags.Static;
            MethodInfo info;
            Type[] types = this.GetParamsArray(Params);
            DotNetMethod method = null;
            if (types != null)
            {
                info = m_Type.GetMethod(MethodName, types);
                if (info == null)
                {
                    info = m_Type.GetMethod(MethodName, flags,
                                    null, types, null);
                    if (info == null)
                    {
                        info = m_Type.GetMethod(MethodName, flags,
                                     null, CallingConventions.Any, types, null);
                    }
                }

                if (info != null)
                    method = new DotNetMethod(info);
            }
            return method;
        }

        /// <summary>
        /// Gathers public and non-public, instance and static methods, dropping the ones whose name
        /// and parameter count match property accessors. The test is by name and arity only, so an
        /// ordinary method named get_X with no parameters is dropped too.
        /// </summary>
        public IMethodInfo[] GetMethods_All()
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic;
            flags |= BindingFlags.Instance | BindingFlags.Static;
            MethodInfo[] infos = m_Type.GetMethods(flags);

            if (infos != null)
            {
                if (infos.Length > 0)
                {
                    ArrayList lst = new ArrayList();

                    for (int i = 0; i != infos.Length; i++)
                    {
                        //Skip properties too... 
                        if (!infos[i].Name.StartsWith("get_") || infos[i].GetParameters().Length != 0)
                        {
                            // Together with the get_ test above, this drops get_Count() and
                            // set_Count(value) but keeps get_Count(int).
                            if (!infos[i].Name.StartsWith("set_") || infos[i].GetParameters().Length != 1)
                            {
                                if (!infos[i].Name.Equals("get_Item") || infos[i].GetParameters().Length != 1)
                                {
                                    // Indexer accessors are dropped only in their one-index form:
                                    // get_Item(int) and set_Item(int, value) are removed, while
                                    // get_Item(int, int) is kept.
                                    if (!infos[i].Name.Equals("set_Item") || infos[i].GetParameters().Length != 2)
                                    {
                                        DotNetMethod dNm = new DotNetMethod(infos[i]);
                                        dNm.SetClassHandle(this);
                                        lst.Add(dNm);
                                    }
                                }
                            }
                        }
                    }
                    return (IMethodInfo[])lst.ToArray(Type.GetType("Zenletia.PHPCA.DotNetMethod"));
                }
            }
            return null;
        }

        /// <summary>
        /// Matches public methods by exact, case-sensitive name, counting them in a first pass to
        /// size the array and filling it in a second. Returns null when nothing matches.
        /// </summary>
        public IMethodInfo[] GetMethods_Name(string MethodName)
        {
            MethodInfo[] info = m_Type.GetMethods();

            if (info != null)
            {
                if (info.Length > 0)
                {
                    int s = 0;
                    for (int i = 0; i != info.Length; i++)
                        if (info[i].Name == MethodName)
                            s++;
                    if (s != 0)
                    {
                        IMethodInfo[] us = new IMethodInfo[s];
                        int j = 0;
                        for (int i = 0; i != info.Length; i++)
                            if (info[i].Name == MethodName)
                                us[j++] = new DotNetMethod(info[i]);
                        return us;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Counts every public method including property accessors, so it can differ from the
        /// length of GetMethods_All, which also sees non-public methods and skips accessors.
        /// </summary>
        public int GetMethodCount()
        {
            return m_Type.GetMethods().Length;
        }

        /// <summary>
        /// Always returns 0; no modifier bits are derived from the type.
        /// </summary>
        public long GetModifiers()
        {
            long flags = 0;
            return flags;
        }

        /// <summary>
        /// Hides object.GetType: through a DotNetClass reference this returns the full name as a
        /// string, while through an object reference the ordinary System.Type is returned.
        /// </summary>
        public string GetType()
        {
            return m_Type.FullName;
        }

        /// <summary>
        /// Compares against full names with case-sensitive equality, so "IDisposable" does not
        /// match "System.IDisposable".
        /// </summary>
        public bool ImplementThis(string InterfaceName)
        {

            string[] s = this.GetImplements();
            if (s.Length == 0)
                return false;
            for (int i = 0; i != s.Length; i++)
                if (InterfaceName == s[i])
                    return true;
            return false;
        }
    }
}
