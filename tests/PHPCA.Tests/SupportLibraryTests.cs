using System;
using Xunit;
using Zenletia.PHPCA;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace PHPCA.Tests
{
    /// <summary>Part 026: the .NET symbol table and my-hash-table.</summary>
    public class SupportLibraryTests
    {
        [Fact]
        public void SymbolTableDotNet_answers_a_real_class_and_reports_an_unknown_one()
        {
            SymbolTableDotNet t = SymbolTableDotNet.GetInstance();
            IClassInfo c = t.GetClass("System.String");
            Assert.NotNull(c);
            Assert.NotNull(c.GetMethod("Trim"));
            Assert.NotNull(c.GetField("Empty"));
            Assert.NotNull(c.GetProperty("Length"));
            Assert.Equal(1, t.IsVirtualMethod("System.Object.ToString"));
            Assert.Equal(0, t.IsVirtualMethod("System.String.Trim"));
            Assert.Equal(1, t.DoesPropertyExsist("System.String.Length"));
            Assert.Contains("(%method \"System.IDisposable.Dispose\"", t.GetMethodsOfSystemInterface("System.IDisposable"));
            Assert.Null(t.GetClass("No.Such.Type"));
            Assert.Equal(-1, t.IsVirtualMethod("No.Such.Type.Method"));
            Assert.Equal("(segment)", t.GetMethodsOfSystemInterface("No.Such.Type"));
        }

        [Fact]
        public void DotNetClasses_report_visibility_exact_members_and_generic_member_types()
        {
            SymbolTableDotNet t = SymbolTableDotNet.GetInstance();
            IClassInfo c = t.GetClass("System.String");
            Assert.False(c.IsPrivate());
            Assert.NotNull(c.GetPropertyExact("Length", true));
            Assert.NotNull(c.GetFieldExact("Empty", false));
            Assert.Contains("IEnumerator`1[T]", t.GetMethodsOfSystemInterface("System.Collections.Generic.IEnumerable`1"));
            Assert.Contains("(%id \"T\")", t.GetPropertiesOfSystemInterface("System.Collections.Generic.IEnumerator`1"));
        }

        /// <summary>A Kablok function: string equality that ignores case.</summary>
        class CaseInsensitiveEqual : PrimitiveFunctionAtom
        {
            public CaseInsensitiveEqual() : base(null) { }
            public override Flowable apply(Compound args, Flowable exp, Globals g)
            {
                string a = ((StringAtom)args.getCar()).toUnquotedString();
                string b = ((StringAtom)((Compound)args.cdr).getCar()).toUnquotedString();
                return string.Equals(a, b, StringComparison.OrdinalIgnoreCase) ? (Flowable)Globals.TRUE : Globals.FALSE;
            }
        }

        class ExactEqual : PrimitiveFunctionAtom
        {
            public ExactEqual() : base(null) { }
            public override Flowable apply(Compound args, Flowable exp, Globals g)
            {
                return args.getCar().ToString() == ((Compound)args.cdr).getCar().ToString() ? (Flowable)Globals.TRUE : Globals.FALSE;
            }
        }

        static Khash NewTable(Sexp equality)
        {
            return (Khash)new MyHashtable().apply(new Compound(equality, Compound.nil), null, null);
        }

        [Fact]
        public void MyHashtable_stores_and_finds_keys_under_the_given_equality()
        {
            Khash t = NewTable(new CaseInsensitiveEqual());
            t.put(new StringAtom("Key"), new IntegerAtom(7));
            // A second table with another equality must not change how the first compares.
            Khash exact = NewTable(new ExactEqual());
            exact.put(new StringAtom("Key"), new IntegerAtom(8));
            Assert.Equal("7", t.get(new StringAtom("KEY")).ToString());
            Assert.Null(t.get(new StringAtom("other")));
            Assert.Null(exact.get(new StringAtom("KEY")));
            Assert.Equal("8", exact.get(new StringAtom("Key")).ToString());
            Assert.Throws<Exception>(() => new MyHashtable().apply(Compound.nil, null, null));
        }
    }
}
