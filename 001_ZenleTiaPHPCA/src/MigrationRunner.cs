using System;
using System.Runtime.InteropServices;
using System.Threading;
using Zenletia.PHPCA;

namespace ZenleTia.PHPCA
{
	/// <summary>
	/// The wizard's only call into part 003: runs (entry-point ...) through Engine. The
	/// translator sends status and progress to the native host (Kab210 updatestatus, Kab212
	/// updatetotalprogress), which keeps the last of each; they are read back here while Eval
	/// runs and handed to the progress page when they change. Cancel sets the flag that Kab215
	/// rsgetexitflag returns.
	/// </summary>
	internal class MigrationRunner
	{
		internal delegate void StatusCallback(string status);
		internal delegate void ProgressCallback(int percentage);

		// The native host's exports for the program that drives the migration.
		[DllImport("RSObjects.dll")]
		private static extern int StandInOpenProject(string name, string targetFolder);

		[DllImport("RSObjects.dll")]
		private static extern void StandInSetExitFlag(int flag);

		[DllImport("RSObjects.dll")]
		private static extern string StandInGetStatus();

		[DllImport("RSObjects.dll")]
		private static extern int StandInGetProgress();

		private const int PollInterval = 100;

		/// <summary>
		/// Returns null on success, else the engine's fatal error text.
		/// </summary>
		internal static string Run(string expression, string projectName, string targetFolder, StatusCallback status, ProgressCallback progress)
		{
			// Also clears the exit flag, status and progress of an earlier run.
			StandInOpenProject(projectName, targetFolder);

			string lastStatus = "";
			int lastProgress = 0;
			TimerCallback update = delegate(object state)
			{
				string s = StandInGetStatus();
				int p = StandInGetProgress();
				if (s != null && s.Length > 0 && s != lastStatus)
				{
					lastStatus = s;
					status(s);
				}
				if (p != lastProgress)
				{
					lastProgress = p;
					progress(p);
				}
			};
			Timer poll = new Timer(update, null, PollInterval, PollInterval);

			Engine engine = null;
			try
			{
				engine = new Engine();
				engine.GetMaps(false);
				engine.Eval(expression);
				return null;
			}
			catch (Exception e)
			{
				string error = (engine == null) ? null : engine.GetFatalErrorString();
				return (error != null) ? error : e.Message + e.StackTrace;
			}
			finally
			{
				poll.Dispose();
				// The last status of the run.
				update(null);
			}
		}

		internal static void Cancel()
		{
			StandInSetExitFlag(1);
		}
	}

	public partial class WizardForm
	{
		partial void RunEngine(string sourceFolder, string targetFolder, string projectName, ref string error)
		{
			error = MigrationRunner.Run(GetEntryPoint(sourceFolder, targetFolder, projectName), projectName, targetFolder,
				new MigrationRunner.StatusCallback(ReportStatus), new MigrationRunner.ProgressCallback(ReportProgress));
		}

		partial void CancelEngine()
		{
			MigrationRunner.Cancel();
		}
	}
}
