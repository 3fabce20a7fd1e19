using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.primitives;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.PHPCA;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// Summary description for MapManager.
	/// </summary>
	public class MapManager
	{
		/// <summary>
		/// Returned by GetMap whenever no map type or matching constructor exists, so callers never
		/// get null.
		/// </summary>
		private static StringAtom NOMAP_STRING = new StringAtom("NOMAP");
		private const string m_strMappingsNameSpace = "Zenletia.PHPCA.Maps";
		/// <summary>
		/// Assembly resources;
		/// </summary>
		private static ArrayList m_AssemblyResources;

		/// <summary>
		/// Load order is lookup order: GetMap returns the first assembly that defines a type, so
		/// earlier maps win.
		/// </summary>
		private static ArrayList m_AssemblyMappings;
		private static Hashtable m_AssemblyIndexes;
		private static Hashtable m_AssemblyClassReferences;
		private static MainBase m_Main;

		private static string m_BaseDir;
		private MapManager()
		{
		}

		/// <summary>
		/// Set MainBase
		/// </summary>
		/// <param name="m"></param>
		public static void SetMain(MainBase m)
		{
			m_Main = m;
		}

		/// <summary>
		/// Get the environment
		/// </summary>
		private static Environment Env
		{
			get
			{
				// Falls back to the process-wide globals when SetMain was never called.
				if (m_Main == null)
				{
					return Globals.actualglobals.THE_USER_ENVIRONMENT;
				}
				else
				{
					return m_Main.getGlobals().THE_USER_ENVIRONMENT;
				}
			}
		}
		
		/// <summary>
		/// Look through all the Ax and COM references, and search key for matches.
		/// Then it adds all the matches to the current project.
		/// </summary>
		/// <param name="key">String to search in all Ax and COM references.</param>
		public static void SearchReference(string key)
		{
			// Requires LoadVJMapsAssembly to have run first, otherwise the table is null and this
			// throws.
			if (m_AssemblyClassReferences.ContainsKey(key))
			{
				RefInfo l = (RefInfo)m_AssemblyClassReferences[key];
				for (int i=0;i<l.ReferenceList.Count;i++)
				{
					string guid = (string)l.ReferenceList[i];
					// The project wrappers are rebuilt for every reference in the list; only the
					// GUID changes between iterations.
					RSObjects.Globals rsglobals = new RSObjects.Globals(1);
					RSObjects.CRSProjectInfo projInfo = new RSObjects.CRSProjectInfo(rsglobals.GetProject()._GetProxy());
					VJSLD.CVJProject vprojInfo = new VJSLD.CVJProject(projInfo.GetSImpObject()._GetProxy());
					// l.Index is the position this assembly's resources took in
					// m_AssemblyResources when loaded.
					vprojInfo.AddExtReference(l.Index,guid);
				}
			}
		}
		
		/// <summary>
		/// Load ax and com references and ewi's from an assembly resource
		/// </summary>
		/// <param name="asm"></param>
		/// <param name="extensible"></param>
		/// <returns></returns>
		private static bool LoadMappingAssembly(Assembly asm,bool extensible)
		{
			// Every loaded map is added to the lookup list even when its resource table is absent.
			m_AssemblyMappings.Add(asm);
			ResourceSet ar = null;
			AssemblyResources ass;
			if (extensible)
			{
				try
				{
					ResourceManager rm = new ResourceManager("ResourceTable", asm);
					// LCID 127 is the invariant culture, so the neutral resource set is read
					// without fallback surprises.
					ar = rm.GetResourceSet(new CultureInfo(127),true,true);
				}catch(Exception)
				{
					ar = null;
				}
				if (ar != null)
				{
					ass = (AssemblyResources)ar.GetObject("AssemblyResources");
					// Class references are recorded only for extensible maps that carry a table.
					if (ass.ClassReferences.Count>0)
					{
						// Captured before the Add below, so it equals the index this assembly's
						// resources are about to receive.
						int index = (int)m_AssemblyResources.Count;
							
						IDictionaryEnumerator enumerator = ass.ClassReferences.GetEnumerator();
						while(enumerator.MoveNext())
						{
							string k = (string)enumerator.Key;
							// The first assembly to register a key keeps it; later duplicates are
							// ignored.
							if (!m_AssemblyClassReferences.Contains(k))
							{
								m_AssemblyClassReferences.Add(k, new RefInfo(index,(ArrayList)enumerator.Value));
							}
						}
                    }
				}
				else
				{
					ass = new AssemblyResources();
				}
			}
			else
			{
				ass= new AssemblyResources();
			}
			// Index and list entry must be added together so m_AssemblyIndexes stays aligned with
			// m_AssemblyResources.
			m_AssemblyIndexes.Add(asm,m_AssemblyResources.Count);
			m_AssemblyResources.Add(ass);
			return true;
		}

		/// <summary>
		/// Load the mapping Assemblies.
		/// </summary>
		/// <param name="useExtMaps"></param>
		public static void LoadVJMapsAssembly(bool useExtMaps)
		{
			// Runs only once per process; later calls, even with a different useExtMaps, change
			// nothing.
			if(m_AssemblyMappings == null)
			{
				m_AssemblyResources = new ArrayList();
				m_AssemblyMappings= new ArrayList();

				// Bug# 3170 - The following field is not initialized in some cases.
				m_AssemblyClassReferences = new Hashtable();

				m_AssemblyIndexes = new Hashtable();

				MapManager m = new MapManager();     // creo necesario esto para obtener el currentAssembly
				string dirBase = new Uri(m.GetType().Assembly.CodeBase).LocalPath.Replace('\\', '/');
				m = null;

				// The local path of CodeBase (with / separators): the last '/' separates the directory from the file name.
				dirBase = dirBase.Substring(0, dirBase.LastIndexOf("/"));

				m_BaseDir = dirBase + "/Maps/";
				//for avoind the use of file protocol
				m_BaseDir = m_BaseDir.Replace("file:///", "");

				bool isMapping, isExtensible;

				Hashtable priorityHash = new Hashtable();
				ArrayList toLoad = new ArrayList();

				// Each line of priorities.dat names a dll relative to the Maps folder, listed in
				// loading order.
				if (useExtMaps && new FileInfo(m_BaseDir + "priorities.dat").Exists)
				{
					//Load extensible maps first
					try
					{
						string mapName;
						StreamReader sr = new StreamReader(m_BaseDir + "priorities.dat");
						
						while(sr.Peek() > -1)
						{
							mapName = sr.ReadLine();
							FileInfo fi = new FileInfo(m_BaseDir + mapName);
							
							if (fi.Exists)
							{
								// Slashes are normalized so the lowercased key matches paths from
								// Directory.GetFiles after the same form; paths that differ in
								// form are loaded twice.
								string strFullname = fi.FullName.Replace('\\', '/');
								toLoad.Add(strFullname);
								// The key is lowercased so the comparison below ignores case.
								priorityHash[strFullname.ToLower()] = strFullname;
							}
						}
					}
					catch(Exception)
					{
					}
				}

				// To load the other maps..
				string[] mapDLLs = Directory.GetFiles( m_BaseDir, "*.dll");
				// Sorting gives a stable lookup order for maps not listed in priorities.dat.
				Array.Sort(mapDLLs);
				for(int i=0; i < mapDLLs.Length; i++)
				{
					if(!useExtMaps || !priorityHash.ContainsKey(mapDLLs[i].ToLower()))
						toLoad.Add(mapDLLs[i]);
				}

				ArrayList extensibleMaps = new ArrayList();
				ArrayList mappingMaps = new ArrayList();

				for(int i = 0; i < toLoad.Count; i ++ )
				{
					string fileName = (string)toLoad[i];
					FileInfo fi = new FileInfo(fileName);
					
					// Entries from priorities.dat need not be dlls, so the extension is checked
					// again here.
					if(fi.Extension.ToLower().Equals(".dll"))
					{
                        try
                        {
                            Assembly asm = Assembly.LoadFrom(fileName);
                            Object[] atts = asm.GetCustomAttributes(true);
                            isMapping = false;
                            isExtensible = false;

                            for (int j = 0; j < atts.Length; j++)
                            {
                                // Attributes are matched by type name string, so the type identity
                                // of the assembly defining the attribute does not matter.
                                if (atts[j].ToString() == "Zenletia.PHPCA.MappingAssembly")
                                {
                                    isMapping = true;
                                }
                                if (atts[j].ToString() == "Zenletia.PHPCA.ExtensibleMappingAssembly")
                                {
                                    isExtensible = true;
                                }
                            }
                            if (isMapping)
                            {
                                // Extensible maps are kept only when useExtMaps is set; plain
                                // mapping maps always are.
                                if ((isExtensible && useExtMaps) || !isExtensible)
                                {
                                    if (!isExtensible)
                                        mappingMaps.Add(asm);
                                    else
                                        extensibleMaps.Add(asm);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
					}
				}
			
				//Load extensible mappings first
				if (useExtMaps)
				{
					for (int i = 0; i < extensibleMaps.Count; i++)
						MapManager.LoadMappingAssembly((Assembly)extensibleMaps[i], true);
				}
				
				//then others mappings ...
				for (int i = 0; i < mappingMaps.Count; i++)
					MapManager.LoadMappingAssembly((Assembly)mappingMaps[i], false);
			}
		}

		/// <summary>
		/// Get mapped class.
		/// </summary>
		/// <param name="className"></param>
		/// <returns></returns>
		public static Atom GetMap(string className)
		{
			// Class names become type names: "~" turns into "__" and "." into "_", e.g. "a.b~c"
			// becomes "a_b__c".
			className=className.Replace("~","__");
			className = className.Replace('.', '_');
			Type t = null;
			string name = String.Concat(m_strMappingsNameSpace,".",className);
			for (int i = 0; i < m_AssemblyMappings.Count; i++)
			{
				if (m_AssemblyMappings[i] != null)
				{
					t = ((Assembly)m_AssemblyMappings[i]).GetType(name);
					if (t != null)
						break;
				}
			}

			Atom r = null;
			if (t != null)
			{
				// The map type must expose a constructor that takes only an Environment; otherwise
				// NOMAP is returned.
				ConstructorInfo info = t.GetConstructor(new Type[]{typeof(Environment)});

				if (info != null)
					r = (Atom)info.Invoke(new object[]{ Env });
			}
			if (r == null)
			{
				r = NOMAP_STRING;
			}
			return r;
		}

		/// <summary>
		/// Get assembly index.
		/// </summary>
		/// <param name="assembly"></param>
		/// <returns></returns>
		public static int GetIndex(Assembly assembly)
		{
			// Throws if the assembly was never loaded, because unboxing a null entry fails.
			int i = (int)m_AssemblyIndexes[assembly];
			return i;
		}
		/// <summary>
		/// Is the specified index invalid?.
		/// </summary>
		/// <param name="i">The index to check.</param>
		/// <returns></returns>
		private static bool InvalidIndex(int i)
		{
			// Valid indexes run from 0 to Count-1.
			return i<0 || i >= m_AssemblyResources.Count;
		}
		/// <summary>
		/// Get the number of EWI's.
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public static int GetNumEwi(int i)
		{
			// -1 tells COM callers the index was out of range, as opposed to an empty table.
			if (InvalidIndex(i))
				return -1;
			return ((AssemblyResources)m_AssemblyResources[i]).Ewis.Count;
		}
		/// <summary>
		/// Get EWI by ID.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static EwiResource GetEwiByKey(int i,string ID)
		{
			if (InvalidIndex(i))
				return null;
			// An unknown ID gives null from the Hashtable.
			EwiResource ewi = (EwiResource)((AssemblyResources)m_AssemblyResources[i]).Ewis[ID];
			return ewi;
		}
		/// <summary>
		/// Get number of references.
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public static int GetNumRef(int i)
		{
			if (InvalidIndex(i))
				return -1;
			return ((AssemblyResources)m_AssemblyResources[i]).References.Count;
		}

		/// <summary>
		/// Get number of assemblis.
		/// </summary>
		/// <returns></returns>
		public static int GetNumAssemblys()
		{
		  // Counts every loaded map, the same number as the resource entries.
		  return m_AssemblyMappings.Count;	
		}

		/// <summary>
		/// Get reference by ID.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="ID"></param>
		/// <returns></returns>
		public static RefResource GetRefByKey(int i,string ID)
		{
			if (InvalidIndex(i))
				return null;
			RefResource res = (RefResource)((AssemblyResources)m_AssemblyResources[i]).References[ID];
			return res;
		}
	}
}
