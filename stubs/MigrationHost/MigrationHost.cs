// A plain stand-in of the native migration host (not in the project and can't be had): it
// drives part 003's Engine the way the host did. It opens the project in the native stand-in
// (stubs/Native/RSObjects.c), creates Zenletia.PHPCA.Engine, loads the maps, evaluates the
// (entry-point ...) expression for a source folder whose .ast/.ast.sym files the host's parser
// left (examples/site) and prints GetFatalErrorString() on failure. It mirrors what the
// wizard's MigrationRunner (001_ZenleTiaPHPCA/src/MigrationRunner.cs) and
// WizardForm.GetEntryPoint do.
// Run: MONO_IOMAP=all mono bin/MigrationHost.exe <source folder> <target folder> [project name]
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Zenletia.PHPCA;

namespace MigrationHost
{
	public static class Program
	{
		// The native host's export for the program that drives the migration (as MigrationRunner).
		[DllImport("RSObjects.dll")]
		private static extern int StandInOpenProject(string name, string targetFolder);

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: MigrationHost <source folder> <target folder> [project name]");
				return 2;
			}
			string projectName = args.Length > 2 ? args[2] : Path.GetFileName(args[0].TrimEnd('\\', '/'));
			string error = Run(args[0], args[1], projectName);
			if (error != null)
			{
				Console.Error.WriteLine(error);
				return 1;
			}
			Console.WriteLine("Migrated " + args[0] + " to " + args[1]);
			return 0;
		}

		/// <summary>
		/// Returns null on success, else the engine's fatal error text.
		/// </summary>
		public static string Run(string sourceFolder, string targetFolder, string projectName)
		{
			Directory.CreateDirectory(targetFolder);
			StandInOpenProject(projectName, targetFolder.TrimEnd('\\', '/'));

			Engine engine = null;
			try
			{
				engine = new Engine();
				engine.GetMaps(false);
				engine.Eval(GetEntryPoint(sourceFolder, targetFolder, projectName));
				return null;
			}
			catch (Exception e)
			{
				string error = (engine == null) ? null : engine.GetFatalErrorString();
				return (error != null) ? error : e.Message + e.StackTrace;
			}
		}

		/// <summary>
		/// The (entry-point ...) expression for a C# migration without extensibility maps, as
		/// WizardForm.GetEntryPoint builds it, of every file under the source folder that has an
		/// .ast: (bag "dir\page.php" "\dir\page") reads &lt;source&gt;dir\page.ast. The source path
		/// ends in a separator, the target path not.
		/// </summary>
		public static string GetEntryPoint(string sourceFolder, string targetFolder, string projectName)
		{
			string sourcePath = sourceFolder;
			if (!sourcePath.EndsWith("\\") && !sourcePath.EndsWith("/"))
				sourcePath += Path.DirectorySeparatorChar;
			string targetPath = targetFolder.TrimEnd('\\', '/');

			StringBuilder files = new StringBuilder();
			string[] names = Directory.GetFiles(sourcePath, "*.ast", SearchOption.AllDirectories);
			Array.Sort(names, StringComparer.Ordinal);
			foreach (string name in names)
			{
				// A three-letter pattern also matches longer extensions on .NET (".astx").
				if (!name.EndsWith(".ast", StringComparison.Ordinal))
					continue;
				string relative = name.Substring(sourcePath.Length, name.Length - sourcePath.Length - ".ast".Length);
				string tmpName = "\\" + relative;
				files.AppendFormat(" (bag {0} {1})", KablokString(relative + ".php"), KablokString(tmpName));
			}

			return String.Format("(entry-point 'csharp #f {0} {1} {2} {3} '({4}) '())",
				KablokString(sourcePath), KablokString(targetPath), KablokString(projectName),
				KablokString("OutDir"), files.ToString().Trim());
		}

		private static string KablokString(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}
	}
}
