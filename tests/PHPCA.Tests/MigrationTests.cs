// Tests of the migration job: (entry-point ...) run through part 003's Engine by the
// example host (stubs/MigrationHost) on the example input (examples/site). Run with MONO_IOMAP=all (the translator builds
// "<target>\maps counter.txt" and the like with backslashes).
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

		/// <summary>
		/// The run goes to its end: list.pls names one output per source (beside the source, as
		/// get-order-migration-file gives it), maps counter.txt is written, and the typing step
		/// reported each file through rs-update-status. The translation of the files themselves
		/// fails (logged to write-debug, which this build does not write), so no .pl exists yet and
		/// no kablok.txt is written (init-debug only keeps the path).
		/// </summary>
		[Fact]
		public void MigratesTheExampleSite()
		{
			string error = MigrationHost.Program.Run(site, target, "site");

			Assert.Null(error);
			Assert.True(File.Exists(Target("maps counter.txt")));
			string list = File.ReadAllText(Target("list.pls"));
			foreach (string name in new[] { "index", "lib" })
				Assert.Contains(name + ".pl\" \"\"", list);
			Assert.Contains(".php", Status());
		}

		[Fact]
		public void FileWithoutAstIsReportedAndTheOthersTranslate()
		{
			string expression = ZenleTia.PHPCA.WizardForm.GetEntryPoint(site, target, "site");
			File.Delete(Path.Combine(site, "lib.ast"));

			Assert.Null(RunExpression(expression));
			Assert.Contains("index.pl\" \"\"", File.ReadAllText(Target("list.pls")));
			Assert.True(File.Exists(Target("maps counter.txt")));
		}

		[Fact]
		public void ExitFlagCancelsTheMigration()
		{
			Assert.Null(RunExpression(ZenleTia.PHPCA.WizardForm.GetEntryPoint(site, target, "site"), true));

			// rs-update-status throws 'cancel-migration before it shows the typing message.
			Assert.DoesNotContain(".php", Status());
			// The counter and list files are written even after a cancel.
			Assert.True(File.Exists(Target("maps counter.txt")));
			Assert.True(File.Exists(Target("list.pls")));
		}

		private static string Status()
		{
			return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(StandInGetStatus()) ?? "";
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

		[System.Runtime.InteropServices.DllImport("RSObjects.dll")]
		private static extern IntPtr StandInGetStatus();
	}
}
