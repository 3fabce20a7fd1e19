// Tests of the jobs that reach the native migration host (stubs/Native: libRSObjects.so,
// libVJSLD.so) through 026's wrappers (026_Zenletia/src/RSObjects, 026_Zenletia/src/VJSLD).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;
using Zenletia.PHPCA;

namespace PHPCA.Tests
{
	/// <summary>The host keeps one project per process: these tests run alone.</summary>
	[CollectionDefinition("NativeHost", DisableParallelization = true)]
	public class NativeHostCollection { }

	[Collection("NativeHost")]
	public class NativeHostTests : IDisposable
	{
		// Exports of the stand-in that the program driving the migration calls.
		[DllImport("RSObjects.dll")]
		private static extern int StandInOpenProject(string name, string targetFolder);
		[DllImport("RSObjects.dll")]
		private static extern void StandInSetExitFlag(int flag);
		[DllImport("RSObjects.dll")]
		private static extern string StandInGetStatus();

		private readonly string target;

		public NativeHostTests()
		{
			target = Path.Combine(Path.GetTempPath(), "NativeHostTests-" + Guid.NewGuid().ToString("N"));
			StandInOpenProject("Site", target);
			Directory.CreateDirectory(target);
		}

		public void Dispose()
		{
			StandInSetExitFlag(0);
			Directory.Delete(target, true);
		}

		private string[] Lines(string file)
		{
			return File.ReadAllLines(Path.Combine(target, file));
		}

		[Fact]
		public void SearchReference_AddsEachReferenceOfTheKeyToTheProjectOnce()
		{
			FieldInfo field = typeof(MapManager).GetField("m_AssemblyClassReferences", BindingFlags.NonPublic | BindingFlags.Static);
			if (field.GetValue(null) == null)
				field.SetValue(null, new Hashtable());
			((Hashtable)field.GetValue(null))["NativeHostTests.Key"] = new RefInfo(3, new ArrayList { "{11111111-2222-3333-4444-555555555555}", "{66666666-7777-8888-9999-000000000000}" });

			MapManager.SearchReference("NativeHostTests.Key");
			MapManager.SearchReference("NativeHostTests.Key");
			MapManager.SearchReference("NativeHostTests.NoSuchKey");

			Assert.Equal(new[] { "ExtReference\t3\t{11111111-2222-3333-4444-555555555555}", "ExtReference\t3\t{66666666-7777-8888-9999-000000000000}" }, Lines("references.txt"));
		}

		[Fact]
		public void MigrationLog_WritesOneLinePerEntryOfTheProjectsLog()
		{
			RSObjects.CRSMigrationLog log = new RSObjects.Globals(1).GetProject().GetMigrationLog();
			Assert.NotEqual(0, log._GetProxy());

			log.Log(1010, "Function strstr mapped", "\\index", "Index", "Main");
			log.LogExt("EWI text", "\\index", "Index", "Main", "link");
			new RSObjects.CRSMigrationLog(0).Log(1, "not a log", "", "", "");

			Assert.Equal(new[] { "Log\t1010\t\\index\tIndex\tMain\tFunction strstr mapped", "LogExt\t\t\\index\tIndex\tMain\tEWI text\tlink" }, Lines("migration.log"));
		}

		[Fact]
		public void Cancel_SetsTheExitFlagTheRulesRead()
		{
			RSObjects.Globals globals = new RSObjects.Globals(1);
			Assert.Equal(0, globals.RSGetExitFlag());

			StandInSetExitFlag(1);

			Assert.Equal(1, globals.RSGetExitFlag());
		}

		[Fact]
		public void ErrorMessage_FillsTheTemplateAndIsClearedAtTheEnd()
		{
			RSObjects.Globals globals = new RSObjects.Globals(1);
			globals.BeginErrorMsg("Typing ~A (~A)");
			globals.AddErrorMsgArg("index.php");
			globals.AddErrorMsgArg("1 of 2");
			globals.UpdateStatus(globals.GetErrorMsg());
			globals.EndErrorMsg();

			Assert.Equal("Typing index.php (1 of 2)", StandInGetStatus());
			Assert.Equal("", globals.GetErrorMsg());
		}

		[Fact]
		public void PrettyPrintFile_CopiesTheTargetUnchanged()
		{
			RSObjects.CRSProjectInfo project = new RSObjects.Globals(1).GetProject();
			string source = Path.Combine(target, "index.pl");
			File.WriteAllText(source, "class Index {\n}\n");

			Assert.Equal(1, project.PrettyPrintFile(source, Path.Combine(target, "index.cs")));
			Assert.Equal(0, project.PrettyPrintFile(Path.Combine(target, "none.pl"), Path.Combine(target, "none.cs")));

			Assert.Equal("class Index {\n}\n", File.ReadAllText(Path.Combine(target, "index.cs")));
		}
	}
}
