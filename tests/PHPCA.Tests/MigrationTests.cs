// Tests of the migration job (issue 12): (entry-point ...) run through part 003's Engine by the
// example host (stubs/MigrationHost) on the example input (examples/site). Excluded from the
// build until 003 compiles: the lead defines MIGRATION_E2E and adds the ProjectReference to
// stubs/MigrationHost/MigrationHost.csproj. Run with MONO_IOMAP=all (the translator builds
// "<target>\kablok.txt" and the like with backslashes).
#if MIGRATION_E2E
using System;
using System.IO;
using Xunit;

namespace PHPCA.Tests
{
	public class MigrationTests : IDisposable
	{
		private readonly string root;
		private readonly string site;
		private readonly string target;

		public MigrationTests()
		{
			root = Path.Combine(Path.GetTempPath(), "migration-" + Guid.NewGuid().ToString("N"));
			site = Path.Combine(root, "site");
			target = Path.Combine(root, "OutDir");
			Directory.CreateDirectory(site);
			foreach (string file in Directory.GetFiles(ExampleSite()))
				File.Copy(file, Path.Combine(site, Path.GetFileName(file)));
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		/// <summary>examples/site of the repository, found upwards from the test assembly.</summary>
		private static string ExampleSite()
		{
			for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			{
				string candidate = Path.Combine(dir, "examples", "site");
				if (Directory.Exists(candidate))
					return candidate;
			}
			throw new DirectoryNotFoundException("examples/site");
		}

		private string Target(string name)
		{
			return Path.Combine(target, name);
		}

		[Fact]
		public void MigratesTheExampleSite()
		{
			string error = MigrationHost.Program.Run(site, target, "site");

			Assert.Null(error);
			Assert.True(File.Exists(Target("kablok.txt")));
			Assert.True(File.Exists(Target("maps counter.txt")));
			string list = File.ReadAllText(Target("list.pls"));
			// One translated output per source file, named in list.pls ("<target>" "").
			foreach (string name in new[] { "index", "lib" })
			{
				string output = Path.Combine(site, name + ".pl");
				Assert.True(File.Exists(output), output);
				Assert.Contains(name + ".pl\" \"\"", list);
			}
			// strstr (map 022) becomes IndexOf/Substring, $_SERVER (map 024) the request's variables.
			string index = File.ReadAllText(Path.Combine(site, "index.pl"));
			Assert.DoesNotContain("strstr", index);
			Assert.Contains("IndexOf", index);
			Assert.DoesNotContain("_SERVER", index);
			Assert.DoesNotContain("strstr", File.ReadAllText(Path.Combine(site, "lib.pl")));
			Assert.Contains("Translate Finalized", File.ReadAllText(Target("kablok.txt")));
		}

		[Fact]
		public void FileWithoutAstIsReportedAndTheOthersTranslate()
		{
			string expression = MigrationHost.Program.GetEntryPoint(site, target, "site");
			File.Delete(Path.Combine(site, "lib.ast"));

			Assert.Null(RunExpression(expression));
			string log = File.ReadAllText(Target("kablok.txt"));
			Assert.Contains("Preprocessing", log);
			Assert.Contains("lib", log);
			Assert.True(File.Exists(Path.Combine(site, "index.pl")));
			Assert.True(File.Exists(Target("list.pls")));
		}

		[Fact]
		public void ExitFlagCancelsTheMigration()
		{
			Assert.Null(RunExpression(MigrationHost.Program.GetEntryPoint(site, target, "site"), true));

			Assert.Contains("Migration Canceled", File.ReadAllText(Target("kablok.txt")));
			Assert.False(File.Exists(Path.Combine(site, "index.pl")));
			// The counter and list files are written even after a cancel.
			Assert.True(File.Exists(Target("maps counter.txt")));
			Assert.True(File.Exists(Target("list.pls")));
		}

		/// <summary>The host's steps with a given expression (the wizard's MigrationRunner does the same).</summary>
		private string RunExpression(string expression, bool cancel = false)
		{
			Directory.CreateDirectory(target);
			StandInOpenProject("site", target);
			// (rsgetexitflag) answers 1 from the first status update on.
			if (cancel)
				StandInSetExitFlag(1);
			Zenletia.PHPCA.Engine engine = new Zenletia.PHPCA.Engine();
			try
			{
				engine.GetMaps(false);
				engine.Eval(expression);
				return null;
			}
			catch (Exception e)
			{
				return engine.GetFatalErrorString() ?? e.Message;
			}
		}

		[System.Runtime.InteropServices.DllImport("RSObjects.dll")]
		private static extern int StandInOpenProject(string name, string targetFolder);

		[System.Runtime.InteropServices.DllImport("RSObjects.dll")]
		private static extern void StandInSetExitFlag(int flag);
	}
}
#endif
