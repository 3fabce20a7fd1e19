// A plain stand-in of the native migration host (not in the project and can't be had): it
// drives part 003's Engine the way the host did. It opens the project in the native stand-in
// (stubs/Native/RSObjects.c), creates Zenletia.PHPCA.Engine, loads the maps, evaluates the
// (entry-point ...) expression for a source folder whose .ast/.ast.sym files the host's parser
// left (examples/site) and prints GetFatalErrorString() on failure. It mirrors what the
// wizard's MigrationRunner (001_ZenleTiaPHPCA/src/MigrationRunner.cs) does, with the wizard's
// WizardForm.GetEntryPoint.
// Run: MONO_IOMAP=all mono bin/MigrationHost.exe <source folder> <target folder> [project name]
using System;
using System.IO;
using System.Runtime.InteropServices;
using Zenletia.PHPCA;
using ZenleTia.PHPCA;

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
				engine.Eval(WizardForm.GetEntryPoint(sourceFolder, targetFolder, projectName));
				return null;
			}
			catch (Exception e)
			{
				string error = (engine == null) ? null : engine.GetFatalErrorString();
				return (error != null) ? error : e.Message + e.StackTrace;
			}
		}
	}
}
