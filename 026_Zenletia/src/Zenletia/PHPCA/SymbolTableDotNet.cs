/*
 * Answers questions about .NET types by resolving type names through reflection over a list of
 * loaded assemblies. GetInstance creates one shared instance on first use, and its constructor
 * loads the listed framework assemblies. GetClass maps a dotted name to a DotNetClass. The query
 * methods split a "Class.Member" string, resolve the class part through GetClass and ask the
 * wrapper about the member. Most queries return 1 for yes, 0 for no and -1 when the class or
 * member is not found, while the interface methods wrap signature text in "(segment...)".
 */
using System;
using System.Collections;
using System.Reflection;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Summary description for SymbolTable.
	/// </summary>
	public class SymbolTableDotNet: ISymbolTableDotNet
	{
		/// <summary>
		/// Shared instance set by GetInstance; it is public, so other code can read or replace it.
		/// </summary>
		public static SymbolTableDotNet instance;

		public override string ToString()
		{
			// Returns an empty string rather than the type name.
			return "";
		}

		public override bool Equals(object o)
		{
			return base.Equals(o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Hides object.GetType but gives the same result.
		/// </summary>
		public new Type GetType()
		{
			return base.GetType();
		}

		/// <summary>
		/// Searched by FindClassInCache on each GetClass call before any assembly is probed;
		/// entries are matched by their GetCompleteName.
		/// </summary>
		internal ArrayList ClassList = new ArrayList();
		/// <summary>
		/// Assemblies probed in list order by GetClass; filled by the constructor, LoadAssembly and
		/// LoadInteropAssembly.
		/// </summary>
		internal ArrayList AssemblyList = new ArrayList();
		/// <summary>
		/// Partial assembly names loaded at construction; their order here sets the probing order
		/// in GetClass.
		/// </summary>
		private string[] _AssemblyNames = new string[] {
														   "mscorlib.dll", 
														   "System", 
														   "System.Data", 
														   "System.Drawing", 
														   "System.Management", 
														   "System.Windows.Forms", 
														   "System.Design", 
														   "System.XML",
														   "ADODB",
														   "Interop.MSDASC"
													   };

		public SymbolTableDotNet()
		{
			foreach (String AssemblyName in _AssemblyNames)
			{
				// Loads each listed assembly that exists here; a missing one is skipped. The
				// partial name is given without its ".dll" ("mscorlib.dll").
				LoadAssembly(AssemblyName.EndsWith(".dll") ? AssemblyName.Substring(0, AssemblyName.Length - 4) : AssemblyName);
			}
		}

		/// <summary>
		/// Builds the instance on the first call, which loads the listed assemblies, and returns
		/// that same instance afterwards.
		/// </summary>
		public static SymbolTableDotNet GetInstance()
		{
			if (instance == null)
				instance = new SymbolTableDotNet();

			return instance;
		}

		internal bool LoadInteropAssembly(string ProgId)
		{
			// With throwOnError false, an unregistered ProgID gives null instead of an exception,
			// so the method reports false.
			Type ComType = Type.GetTypeFromProgID(ProgId, false);
			if (ComType != null)
			{
				this.AssemblyList.Add(ComType.Assembly);
				return true;
			}
			return false;
		}

		internal bool LoadAssembly(string Path)
		{
			// LoadWithPartialName returns null when no matching assembly is found, which gives
			// false here.
			Assembly ass = Assembly.LoadWithPartialName(Path);
			if (ass != null)
			{
				this.AssemblyList.Add(ass);
				return true;
			}
			return false;
		}

		internal Assembly FindAssembly(AssemblyName Name)
		{
			Assembly current = null;
			// Compares full names (name, version, culture and public key token), so an assembly of
			// another version does not match.
			for (int i= 0; i != this.AssemblyList.Count; i++)
			{
				current = (Assembly)this.AssemblyList[i];
				if (current.GetName().FullName == Name.FullName)
					return (Assembly)AssemblyList[i];
			}
			
			return null;
		}

		internal IClassInfo FindClassInCache(string ClassName)
		{
			IClassInfo current = null;
			for (int i = 0; i != this.ClassList.Count; i++)
			{
				current = (IClassInfo) this.ClassList[i];
				if (current.GetCompleteName() == ClassName)
					return current;
			}
			return null;
		}

		/// <summary>
		/// Looks in the cache first, then probes each assembly in turn and stops at the first one
		/// that yields a type. Null, empty or dotless names give null, and any exception during the
		/// lookup also gives null.
		/// </summary>
		public IClassInfo GetClass(String ClassName)
		{
			try
			{
				string Path = ClassName;
				IClassInfo ResultClass = null;
				if ((Path != null) && (Path != ""))
				{
					ResultClass = this.FindClassInCache(Path);
					if (ResultClass == null)
					{
						int i = 0;
						Assembly currentAssembly = null;
						Type ResultType = null;
						for(i = 0; i != this.AssemblyList.Count && ResultType == null; i++)
						{
							Path = ClassName;
							currentAssembly = (Assembly)this.AssemblyList[i];
							// Tries the name as given, then turns the last remaining dot into '+',
							// the reflection separator for nested types, and retries until no dot
							// is left after the first character. For example,
							// "System.Environment.SpecialFolder" fails, and then
							// "System.Environment+SpecialFolder" succeeds.
							while ((ResultType == null) && (Path.IndexOf('.') > 0))
							{
								ResultType = currentAssembly.GetType(Path);
								if (ResultType != null)
									ResultClass = new DotNetClass(ResultType);
								else
								{
									int LastDot = Path.LastIndexOf('.');
									if (LastDot > 0)
									{
										Path = Path.Remove(LastDot, 1);
										Path = Path.Insert(LastDot, "+");
									}
								}
							}
						}
					}
				}
				return ResultClass;
			}
			catch (Exception e)
			{
				e = e; // Ignore unused.
				return null;
			}

		}

        /// <summary>
        /// Takes "Namespace.Class.Method params". Text from the first space on is cut before the
        /// class is found, so dots inside the parameters do not split the name. For example,
        /// "System.Object.Equals (System.Object)" gives class "System.Object" and member "Equals
        /// (System.Object)". Returns 1 if the method is virtual, 0 if not, and -1 if the class or
        /// method is missing.
        /// </summary>
        public int IsVirtualMethod(string NameAndParameters)
        {
            string ClassName= NameAndParameters;
            if (ClassName.IndexOf(" ") !=-1)
                 ClassName = ClassName.Substring(0, ClassName.IndexOf(" "));
            
            int ParametersStart = ClassName.LastIndexOf(".");
            if (ParametersStart >= 0)
                ClassName = ClassName.Substring(0,  ClassName.LastIndexOf("."));
            else
                ClassName = "";

            // With no dot, ClassName is empty and GetClass returns null for it, so the result is
            // -1.
            DotNetClass foundClass = (DotNetClass) this.GetClass(ClassName);
            if (foundClass != null)
            {     
                // The member text is everything after the class name and its dot, parameters
                // included.
                string method = NameAndParameters.Substring(ClassName.Length + 1, NameAndParameters.Length - ClassName.Length - 1);
                DotNetMethod foundMethod = (DotNetMethod) foundClass.GetMethod(method);
                if (foundMethod != null)
                {
                    if (foundMethod.IsVirtual())
                        return 1;
                    else
                        return 0;
                }
                return -1;
            }
             
            
            return -1;
        }

        /// <summary>
        /// Uses the same split as IsVirtualMethod but without cutting at a space, so the last dot
        /// of the whole string separates the class from the property name.
        /// </summary>
        public int IsVirtualProperty(string NameAndParameters)
        {
            string ClassName= NameAndParameters;
            int ParametersStart = ClassName.LastIndexOf(".");
            if (ParametersStart >= 0)
                ClassName = NameAndParameters.Substring(0, ClassName.LastIndexOf("."));
            else
                ClassName = "";

            DotNetClass foundClass = (DotNetClass) this.GetClass(ClassName);
            if (foundClass != null)
            {     
                string method = NameAndParameters.Substring(ClassName.Length + 1, NameAndParameters.Length - ClassName.Length - 1);
                DotNetProperty foundMethod = (DotNetProperty) foundClass.GetProperty(method);
                if (foundMethod != null)
                {
                    if (foundMethod.IsVirtual())
                        return 1;
                    else
                        return 0;
                }
                return -1;
            }
            return -1;
        }
        
        /// <summary>
        /// Returns 1 when the class has the property, and 0 both when it lacks the property and
        /// when the class is not found.
        /// </summary>
        public int DoesPropertyExsist(string NameAndParameters)
        {
            string ClassName= NameAndParameters;
            int ParametersStart = ClassName.LastIndexOf(".");
            if (ParametersStart >= 0)
                ClassName = NameAndParameters.Substring(0, ClassName.LastIndexOf("."));
            else
                ClassName = "";

            DotNetClass foundClass = (DotNetClass) this.GetClass(ClassName);
            if (foundClass != null)
            {     
                string method = NameAndParameters.Substring(ClassName.Length + 1, NameAndParameters.Length - ClassName.Length - 1);
                DotNetProperty foundMethod = (DotNetProperty) foundClass.GetProperty(method);
                if (foundMethod != null)
                    return 1;
                else
                    return 0;
            }
            return 0;
        }
      
        /// <summary>
        /// An unresolved name counts as not a struct; ImplementThis and IsComClass below treat
        /// unresolved names the same way.
        /// </summary>
        public bool IsStruct(string className)
        {
            DotNetClass typeClass = (DotNetClass) this.GetClass(className);
            return (typeClass != null) && typeClass.IsStruct();
        }
        public bool ImplementThis(string className, string InterfaceName)
        {
            DotNetClass typeClass = (DotNetClass) this.GetClass(className);
            return (typeClass != null) && typeClass.ImplementThis(InterfaceName);
        }

        public bool IsComClass(string className)
        {
            DotNetClass typeClass = (DotNetClass) this.GetClass(className);
            return (typeClass != null) && typeClass.IsComObject();
        }

        /// <summary>
        /// Three-way result: 1 for an interface, 0 for any other type, -1 for an unresolved name.
        /// </summary>
        public int IsInterface(string typeName)
        {
            DotNetClass typeClass = (DotNetClass) this.GetClass(typeName);
            if (typeClass != null)
            {
                if (typeClass.IsInterface())
                    return 1;
                return 0;
            }
            return -1;
        }

        public string GetMethodsOfSystemInterface(string InterfaceName)

        {
            DotNetClass typeClass = (DotNetClass) this.GetClass(InterfaceName);
            string s = "";
            if (typeClass != null)
            {
                s = typeClass.GetInheritedMethodsSignatures();
            }
            // An unresolved interface yields "(segment)" with nothing inside.
            return "(segment" + s + ")";
        }

        public string GetPropertiesOfSystemInterface(string InterfaceName)
        {
            DotNetClass typeClass = (DotNetClass) this.GetClass(InterfaceName);
            String s = "";
            if (typeClass != null)
            {
                s = typeClass.GetInheritedPropertiesSignatures();
            }
            return "(segment" + s + ")";
        }
	}
}
