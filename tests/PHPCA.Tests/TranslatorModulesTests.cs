// Tests of the 002 start-up modules written in 002_ZenletiaPHPCA/src/Modules.
using System;
using System.Linq;
using Xunit;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;
using Environment = Zenletia.Kablok.Runtime.evaluator.environments.Environment;

namespace PHPCA.Tests
{
	public class TranslatorModulesTests
	{
		private static Environment Start()
		{
			Zenletia.PHPCA.mainclass main = new Zenletia.PHPCA.mainclass();
			main.mainmethod(new SegmentAtom(Compound.nil, Compound.nil));
			return main.env;
		}

		[Fact]
		public void StartDefinesTheNamesOfTheNewModules()
		{
			Environment env = Start();
			foreach (string name in new[] { "entry-point", ">>statistics", ">>profiler", ">>advance-control",
				"getproject", "crsprojectinfo-showendconvert", "crsprojectinfo-showperformancestatus",
				"uigetextstringlink", "cvjproject-addextreference", "remove-paren", "segments-union", "pairtotype", "maps-add-pre-stats", "idr-mysqlsupport" })
				Assert.True(env.IsBound(SymbolTable.getSymbol(name)), name);
		}

		[Theory]
		[InlineData(typeof(Zenletia.PHPCA.Statistics.StatisticsModule))]
		[InlineData(typeof(Zenletia.PHPCA.Closures3.ProfilerModule))]
		[InlineData(typeof(Zenletia.PHPCA.SpecialForms.IoModule))]
		[InlineData(typeof(Zenletia.PHPCA.Closures4.PreProcessRulesModule))]
		[InlineData(typeof(Zenletia.PHPCA.PreStats.PreStatsModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__tqfdjbm_dmbttft_mtq.SpecialClassesModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gjfme_efdmbsbujpot_mtq.FieldDeclarationsModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__nfuipe_efdmbsbujpo_mtq.MethodDeclarationModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__puifs_tubufnfout_mtq.OtherStatementsModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Uzqft_k__gmpx_dpouspm_tubufnfout_mtq.FlowControlModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Bewbodf_Dpouspm_mtq.AdvanceControlModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Usbotmbujpo_Svmft2_mtq.Translation2Module))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Hsbnnbs_Svmft_mtq.GrammarRulesModule))]
		[InlineData(typeof(Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Svmft_Fncfeefe_Dpnnfout_Hsbnnbs_Svmft_mtq.PrimitiveLibrary))]
		public void EachNewModuleDefinesNames(Type module)
		{
			Globals globals = new Globals();
			globals.reinitializeKablok();
			Environment env = globals.THE_USER_ENVIRONMENT;
			int before = env.LocalNames().Count();
			Assert.Equal(1, ((FileBase)Activator.CreateInstance(module)).initialize(env, globals));
			Assert.True(env.LocalNames().Count() > before);
		}

		[Fact]
		public void JokerExpressionAnswersThroughTheExpressionItWraps()
		{
			Environment env = Start();
			Sexp id = env.lookupVariable(SymbolTable.getSymbol("$id")).apply(new Compound(new StringAtom("$a"), Compound.nil), null, null).getHead();
			Sexp joker = env.lookupVariable(SymbolTable.getSymbol("$joker")).apply(new Compound(id, Compound.nil), null, null).getHead();
			SymbolAtom calcHandle = SymbolTable.getSymbol("calc-handle");
			Assert.Equal("(segment \"$a\")", Printer.ToString(MUtils.the_sexecuting(calcHandle, joker).apply(Compound.nil, null, null)));
			Assert.Throws<OutOfTheLanguageException>(() => MUtils.the_sexecuting(calcHandle, joker).apply(new Compound(id, Compound.nil), null, null));
		}

		// A compound assignment prints its own operator (tostring), and a comparison converts to C#
		// (trans csharp) through its own operator's rule: here cast-relational-operator finds no
		// cast, and type-exp? and force-type leave the operands as they are.
		[Fact]
		public void OperatorNodesPrintAndConvertWithTheirOwnOperator()
		{
			Environment env = Start();
			Func<string, string, Sexp> node = (op, n) => env.lookupVariable(SymbolTable.getSymbol(op)).apply(new Compound(new StringAtom(n), Compound.nil), null, null).getHead();
			Func<string, Sexp> binary = op => env.lookupVariable(SymbolTable.getSymbol(op)).apply(Compound.list(node("$integer", "1"), node("$integer", "2")), null, null).getHead();
			env.setVariable(SymbolTable.getSymbol("cast-relational-operator"), new PrimitiveProcedure("cast-relational-operator", (a, e, g) => Compound.nil));
			env.setVariable(SymbolTable.getSymbol("type-exp?"), new PrimitiveProcedure("type-exp?", (a, e, g) => SymbolTable.getSymbol("int")));
			env.setVariable(SymbolTable.getSymbol("force-type"), new PrimitiveProcedure("force-type", (a, e, g) => a.cdr.car));

			Assert.Contains(" << ", Printer.ToString(MUtils.the_sexecuting(SymbolTable.getSymbol("tostring"), binary("$<<=")).apply(Compound.nil, null, null).getHead()));
			Assert.Equal("(%== ($integer \"1\") ($integer \"2\"))", Printer.ToString(MUtils.the_sexecuting(SymbolTable.getSymbol("trans"), binary("$==")).apply(new Compound(SymbolTable.getSymbol("csharp"), Compound.nil), null, null).getHead()));
		}

		[Fact]
		public void HostCallRejectsWrongArity()
		{
			Environment env = Start();
			Assert.Throws<UnknownErrorException>(() =>
				env.lookupVariable(SymbolTable.getSymbol("getproject")).apply(new Compound(new IntegerAtom(1), Compound.nil), null, null));
		}

		[Fact]
		public void ControlClassTakesNoArguments()
		{
			Environment env = Start();
			Flowable statistics = env.lookupVariable(SymbolTable.getSymbol(">>statistics"));
			Assert.NotNull(statistics.apply(Compound.nil, null, null).getHead());
			Assert.Throws<OutOfTheLanguageException>(() =>
				statistics.apply(new Compound(new IntegerAtom(1), Compound.nil), null, null));
		}
	}
}
