using System.Collections;
using System.IO;
using System.Resources;

namespace Zenletia.PHPCA 
{
	/// <summary>
	/// Assembly resources.
	/// </summary>
	[System.Serializable]
	public class AssemblyResources
	{
		/// <summary>
		/// Assembly reference list.
		/// </summary>
		private Hashtable m_ClassReferences = new Hashtable(); 
		/// <summary>
		/// References list.
		/// </summary>
		private Hashtable m_References = new Hashtable();
		/// <summary>
		/// EWI's list.
		/// </summary>
		private Hashtable m_Ewis = new Hashtable();

		/// <summary>
		/// AssemblyResources constructor.
		/// </summary>
		public AssemblyResources()
		{
		}

		/// <summary>
		/// Get reference list.
		/// </summary>
		public Hashtable References
		{
			get
			{
				return m_References;
			}
		}
		
		/// <summary>
		/// Get assembly reference list.
		/// </summary>
		public Hashtable ClassReferences
		{
			get
			{
				return m_ClassReferences;
			}
		}

		/// <summary>
		/// Get EWI's list.
		/// </summary>
		public Hashtable Ewis
		{
			get
			{
				return m_Ewis;
			}
		}

		/// <summary>
		/// Write this AssemblyResources in a desired file.
		/// </summary>
		/// <param name="filename"></param>
		public void Write(string filename)
		{
			// The whole object graph is stored as one serialized resource under the key
			// "AssemblyResources", so every type it holds must be serializable.
			ResourceWriter rw = new ResourceWriter(filename);
			rw.AddResource("AssemblyResources", this);
			rw.Generate();
			rw.Close();
		}

		/// <summary>
		/// Read a new AssemblyResources from a desired file.
		/// </summary>
		/// <param name="filename">The file to read from.</param>
		/// <returns></returns>
		public static AssemblyResources Read(string filename)
		{
			// A missing file, or a file without that key, yields an empty instance, so callers
			// never receive null.
			AssemblyResources ar = null;
			FileInfo fi = new FileInfo(filename);
			if (fi.Exists)
			{
				ResourceReader rr = new ResourceReader(filename);
				ResourceSet rs = new ResourceSet(rr);
				// The key must match the one used by Write.
				ar = (AssemblyResources)rs.GetObject("AssemblyResources");
				rs.Close();
				rr.Close();
			}
			if (ar == null) 
			{
				ar = new AssemblyResources();
			}
			return ar;
		}

		/// <summary>
		/// Debug dump of the three tables; each cast assumes the table holds only the type put in
		/// by the loader.
		/// </summary>
		public override string ToString()
		{
			string s = "";
			s += string.Format("References ({0})\n",m_References.Count);
			IDictionaryEnumerator enumerator = m_References.GetEnumerator();
			while(enumerator.MoveNext()){
				RefResource r  = (RefResource)enumerator.Value;
				s += string.Format("--key:{0},value:[{1}]\n",(string)enumerator.Key,r.ToString());
			}

			s += string.Format("Ewis ({0})\n",m_Ewis.Count);
			enumerator = m_Ewis.GetEnumerator();
			while(enumerator.MoveNext()){
				EwiResource e  = (EwiResource)enumerator.Value;
				s += string.Format("--key:{0},value:[{1}]\n",(string)enumerator.Key,e.ToString());
			}


			s += string.Format("Class/Pack references ({0})\n",m_ClassReferences.Count);
			enumerator = m_ClassReferences.GetEnumerator();
			while(enumerator.MoveNext()){
				// Class/pack entries map a key to an ArrayList of reference strings; the list of
				// entries has no separating newline between keys.
				ArrayList l  = (ArrayList)enumerator.Value;
				s += string.Format("--p/c:{0} refs({1})",enumerator.Key,l.Count);
				for (int i=0;i<l.Count;i++)
				{
					s += string.Format(",\"{0}\"", l[i]);
				}
			}
			return s;
		}
	}
}
