using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using Xunit;
using Zenletia.PHPCA;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPCA.Tests
{
    /// <summary>Parts 004-025 as loaded by MapManager, and the loader's rules (026).</summary>
    public class MapsTests
    {
        static string BinDir { get { return Path.GetDirectoryName(typeof(MapManager).Assembly.Location); } }

        // The translator as it starts: Engine() runs every module initializer, GetMaps loads bin/Maps.
        static readonly Lazy<Engine> started = new Lazy<Engine>(() => { Engine e = new Engine(); e.GetMaps(false); return e; });

        static Globals TranslatorGlobals
        {
            get { return ((MainBase)typeof(Engine).GetField("m_evaluator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(started.Value)).getGlobals(); }
        }

        /// <summary>(get-map name) as the rules call it: the map closure, or nil.</summary>
        static Sexp GetMap(string name)
        {
            Globals g = TranslatorGlobals;
            return g.THE_USER_ENVIRONMENT.lookupVariable(SymbolTable.getSymbol("get-map")).apply(new Compound(new StringAtom(name), Compound.nil), null, g).getHead();
        }

        /// <summary>The map found by get-map applied to the PHP expression, as ExpandEvalForm does: (the-map-function expression).</summary>
        static string Rewrite(string map, string phpAst)
        {
            return ((Flowable)GetMap(map)).apply(new Compound(SymbolTable.parse(phpAst), Compound.nil), null, TranslatorGlobals).getHead().ToString();
        }

        [Fact]
        public void GetMap_finds_the_map_class_of_each_part_and_nil_for_an_unknown_name()
        {
            string[] names = {
                "dummypackage.dummyclass.func_get_args", "dummypackage.dummyclass.tanh", "dummypackage.dummyclass.header",
                "dummypackage.dummyclass.usleep", "dummypackage.dummyclass.ociparse",
                "dummypackage.odbc_prepare_resource", "dummypackage.dummyclass.main", "dummypackage.dummyclass.session_unset",
                "dummypackage.dummyclass.strstr", "dummypackage.dummyclass._SERVER", "dummypackage.dummyclass.HTTP_SERVER_VARS",
                "dummypackage.dummyclass.xml_set_unparsed_entity_decl_handler" };
            foreach (string n in names)
                Assert.True(GetMap(n) is ClosureAtom, n + " gave " + GetMap(n));
            Assert.Equal("Zenletia.PHPCA.Maps.dummypackage_dummyclass_strstr", GetMap("dummypackage.dummyclass.strstr").GetType().FullName);
            Assert.Same(Compound.nil, GetMap("dummypackage.dummyclass.nosuchfunction"));
        }

        // get-extensibility-map: a user class member with no map of its own is looked up in the
        // parent class, the handle that (send (st+get-parent type) get-handle) gives.
        [Fact]
        public void ExtensibilityMap_of_an_unmapped_member_is_the_parents_map()
        {
            var main = new mainclass();
            main.mainmethod(new SegmentAtom(Compound.nil, Compound.nil));
            Environment env = main.env;
            Func<Sexp, Environment> handleOf = h => env.adjoin(PairFrame.nil.addBinding(new Binding(SymbolTable.getSymbol("get-handle"), new PrimitiveProcedure("get-handle", (a, e, g) => h))));
            env.setVariable(SymbolTable.getSymbol("st+is-from-user?"), new PrimitiveProcedure("st+is-from-user?", (a, e, g) => Globals.TRUE));
            env.setVariable(SymbolTable.getSymbol("st+get-complete-name"), new PrimitiveProcedure("st+get-complete-name", (a, e, g) => a.car));
            env.setVariable(SymbolTable.getSymbol("st+get-parent"), new PrimitiveProcedure("st+get-parent", (a, e, g) => handleOf(((StringAtom)a.car).value == "B" ? (Sexp)new StringAtom("A") : new IntegerAtom(0))));
            env.setVariable(SymbolTable.getSymbol("get-map"), new PrimitiveProcedure("get-map", (a, e, g) => ((StringAtom)a.car).value == "A.foo" ? (Sexp)new StringAtom("mapA") : Compound.nil));

            Sexp found = env.lookupVariable(SymbolTable.getSymbol("get-extensibility-map")).apply(Compound.list(new StringAtom("B"), new StringAtom("foo"), new StringAtom("B.foo")), null, main.globals).getHead();

            Assert.Equal("(epair \"mapA\" #t)", Printer.ToString(found));
        }

        [Fact]
        public void Strstr_becomes_IndexOf_and_Substring()
        {
            Assert.Equal("(%? (%!= (%call (%dot (%paren ($id \"$agent\")) \"IndexOf\") (%param (%paren \"Mozilla\"))) -1) "
                + "(%call (%dot (%paren ($id \"$agent\")) \"Substring\") (%param (%call (%dot (%paren ($id \"$agent\")) \"IndexOf\") (%param (%paren \"Mozilla\"))))) \"\")",
                Rewrite("dummypackage.dummyclass.strstr", "($call ($id \"strstr\") ($id \"$agent\") \"Mozilla\")"));
        }

        [Fact]
        public void A_map_gives_nil_for_a_call_it_does_not_match()
        {
            // strstr takes exactly (b haystack needle); $_SERVER wants an indexed read.
            Assert.Equal("()", Rewrite("dummypackage.dummyclass.strstr", "($call ($id \"strstr\") ($id \"$agent\"))"));
            Assert.Equal("()", Rewrite("dummypackage.dummyclass._SERVER", "($call ($id \"$_SERVER\"))"));
        }

        [Fact]
        public void Session_unset_becomes_Session_RemoveAll()
        {
            Assert.Equal("(%call (%dot (%id \"Session\") \"RemoveAll\") (%param))", Rewrite("dummypackage.dummyclass.session_unset", "($call ($id \"session_unset\"))"));
        }

        [Fact]
        public void Server_variables_become_Request_ServerVariables()
        {
            string expected = "(%array-access (%dot (%id \"Request\") \"ServerVariables\") (%paren \"HTTP_USER_AGENT\"))";
            Assert.Equal(expected, Rewrite("dummypackage.dummyclass._SERVER", "($array-access ($id \"$_SERVER\") \"HTTP_USER_AGENT\")"));
            Assert.Equal(expected, Rewrite("dummypackage.dummyclass.HTTP_SERVER_VARS", "($array-access ($id \"$HTTP_SERVER_VARS\") \"HTTP_USER_AGENT\")"));
        }

        [Fact]
        public void Ocicommit_is_marked_not_mapped()
        {
            Assert.Equal("not-map", Rewrite("dummypackage.dummyclass.ocicommit", "($call ($id \"ocicommit\") ($id \"$conn\"))"));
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
