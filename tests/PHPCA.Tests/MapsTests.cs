using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using Xunit;
using Zenletia.PHPCA;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPCA.Tests
{
    /// <summary>Parts 004-025 as loaded by MapManager, and the loader's rules (026).</summary>
    public class MapsTests
    {
        static string BinDir { get { return Path.GetDirectoryName(typeof(MapManager).Assembly.Location); } }

        [Fact]
        public void GetMap_finds_the_map_class_of_each_part_and_NOMAP_for_an_unknown_name()
        {
            if (Globals.actualglobals == null) new Globals();
            MapManager.LoadVJMapsAssembly(false);
            string[] names = {
                "dummypackage.dummyclass.func_get_args", "dummypackage.dummyclass.header", "dummypackage.dummyclass.tanh",
                "dummypackage.dummyclass.usleep", "dummypackage.dummyclass.ociparse", "dummypackage.odbc_prepare_resource",
                "dummypackage.dummyclass.main", "dummypackage.dummyclass.session_unset", "dummypackage.dummyclass.strstr",
                "dummypackage.dummyclass.$_SERVER".Replace("$", ""), "dummypackage.dummyclass.HTTP_SERVER_VARS",
                "dummypackage.dummyclass.xml_set_unparsed_entity_decl_handler" };
            foreach (string n in names)
            {
                Atom a = MapManager.GetMap(n);
                Assert.True(a is ClosureAtom, n + " gave " + a);
            }
            Assert.Equal("Zenletia.PHPCA.Maps.dummypackage_dummyclass_strstr", MapManager.GetMap("dummypackage.dummyclass.strstr").GetType().FullName);
            Assert.Equal("NOMAP", ((StringAtom)MapManager.GetMap("dummypackage.dummyclass.nosuchfunction")).toUnquotedString());
        }

        /// <summary>Runs MapManager in its own application domain whose base folder holds a Maps/ of emitted dlls.</summary>
        public class LoaderRunner : MarshalByRefObject
        {
            public string Run(bool useExtMaps)
            {
                new Globals();
                MapManager.LoadVJMapsAssembly(useExtMaps);
                AssemblyResourceLoader l = new AssemblyResourceLoader();
                string s = ((StringAtom)MapManager.GetMap("dup")).toUnquotedString() + "|" + ((StringAtom)MapManager.GetMap("unmarked_only")).toUnquotedString() + "|" + l.GetNumAssemblys();
                if (useExtMaps)
                {
                    // extB is listed first in priorities.dat, so it holds index 0 and extA index 1.
                    s += "|" + l.GetNumEwi(0) + "|" + l.GetNumEwi(1) + "|" + l.GetEwi(1, "E1") + "|" + l.GetEwiText()
                        + "|" + l.GetNumRef(1) + "|" + l.GetRef(1, "R1") + "|" + l.GetRefAssemblyName() + "|" + l.GetNumEwi(5);
                }
                return s;
            }

            /// <summary>Writes a dll whose type Zenletia.PHPCA.Maps.name is a StringAtom tagged with tag.</summary>
            public void Emit(string dir, string file, string name, string tag, bool mapping, bool extensible, AssemblyResources res)
            {
                AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(Path.GetFileNameWithoutExtension(file)), AssemblyBuilderAccess.Save, dir);
                ModuleBuilder mb = ab.DefineDynamicModule(file, file);
                if (mapping)
                    ab.SetCustomAttribute(new CustomAttributeBuilder(typeof(MappingAssembly).GetConstructor(new[] { typeof(string) }), new object[] { file }));
                if (extensible)
                    ab.SetCustomAttribute(new CustomAttributeBuilder(typeof(ExtensibleMappingAssembly).GetConstructor(new[] { typeof(string) }), new object[] { file }));
                TypeBuilder tb = mb.DefineType("Zenletia.PHPCA.Maps." + name, TypeAttributes.Public, typeof(StringAtom));
                ILGenerator il = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(Environment) }).GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldstr, tag);
                il.Emit(OpCodes.Call, typeof(StringAtom).GetConstructor(new[] { typeof(string) }));
                il.Emit(OpCodes.Ret);
                tb.CreateType();
                if (res != null)
                    mb.DefineResource("ResourceTable.resources", "map resources").AddResource("AssemblyResources", res);
                ab.Save(file);
            }
        }

        static string RunInDomain(bool useExtMaps)
        {
            string baseDir = Path.Combine(Path.GetTempPath(), "phpca-maps-" + Guid.NewGuid().ToString("N"));
            string maps = Path.Combine(baseDir, "Maps");
            Directory.CreateDirectory(maps);
            foreach (string f in new[] { typeof(MapManager).Assembly.Location, typeof(Globals).Assembly.Location, typeof(MapsTests).Assembly.Location })
                File.Copy(f, Path.Combine(baseDir, Path.GetFileName(f)));
            AppDomain d = AppDomain.CreateDomain("maps", null, new AppDomainSetup { ApplicationBase = baseDir });
            try
            {
                LoaderRunner r = (LoaderRunner)d.CreateInstanceAndUnwrap(typeof(LoaderRunner).Assembly.FullName, typeof(LoaderRunner).FullName);
                AssemblyResources res = new AssemblyResources();
                res.Ewis["E1"] = new EwiResource("E1", "an ewi text", "link");
                res.References["R1"] = new RefResource("R1", "Some.Assembly");
                r.Emit(maps, "plain.dll", "dup", "plain", true, false, null);
                r.Emit(maps, "unmarked.dll", "unmarked_only", "unmarked", false, false, null);
                r.Emit(maps, "extA.dll", "dup", "A", true, true, res);
                r.Emit(maps, "extB.dll", "dup", "B", true, true, null);
                File.WriteAllText(Path.Combine(maps, "priorities.dat"), "extB.dll\nextA.dll\n");
                AppDomain.Unload(d);
                d = AppDomain.CreateDomain("maps2", null, new AppDomainSetup { ApplicationBase = baseDir });
                r = (LoaderRunner)d.CreateInstanceAndUnwrap(typeof(LoaderRunner).Assembly.FullName, typeof(LoaderRunner).FullName);
                return r.Run(useExtMaps);
            }
            finally
            {
                AppDomain.Unload(d);
                try { Directory.Delete(baseDir, true); } catch (Exception) { }
            }
        }

        [Fact]
        public void Loader_skips_unmarked_and_extensible_maps_without_useExtMaps()
        {
            Assert.Equal("plain|NOMAP|1", RunInDomain(false));
        }

        [Fact]
        public void Loader_puts_extensible_maps_first_in_priorities_order_and_reads_their_ResourceTable()
        {
            // extB (no resource table) wins "dup"; extA's table gives one EWI and one reference; 5 is a bad index.
            Assert.Equal("B|NOMAP|3|0|1|True|an ewi text|1|True|Some.Assembly|-1", RunInDomain(true));
        }
    }
}
