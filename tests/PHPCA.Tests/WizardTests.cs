// Tests of part 001, the migration wizard (WizardForm and its pages). The form tests need a
// display: run them under xvfb-run -a where there is none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenleTia.PHPCA;

namespace PHPCA.Tests
{
	/// <summary>Windows Forms tests (wizard and add-in) run one at a time.</summary>
	[CollectionDefinition("WinForms", DisableParallelization = true)]
	public class WinFormsCollection { }

	[Collection("WinForms")]
	public class WizardTests : IDisposable
	{
		/// <summary>
		/// The wizard with its message boxes answered here and a migration that reports as the
		/// translator does.
		/// </summary>
		class TestWizard : WizardForm
		{
			public List<string> Messages = new List<string>();
			public bool Answer;
			public string MigrationError;
			public string Expression;

			public override void ShowErrorMessage(string message) { Messages.Add(message); }
			public override bool ShowQuestionMessage(string message) { Messages.Add(message); return Answer; }

			protected override string RunMigration(string sourceFolder, string targetFolder, string projectName)
			{
				Expression = GetEntryPoint(sourceFolder, targetFolder, projectName);
				ReportStatus("Typing index.php");
				ReportProgress(40);
				return MigrationError;
			}
		}

		private readonly string root;
		private readonly string site;

		public WizardTests()
		{
			root = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));
			site = Path.Combine(root, "site");
			Directory.CreateDirectory(Path.Combine(site, "inc"));
			File.WriteAllText(Path.Combine(site, "index.php"), "<?php echo 1; ?>");
			File.WriteAllText(Path.Combine(site, "inc", "lib.php"), "<?php ?>");
			// The parser's trees: the run reads these; a page without one is left out.
			File.WriteAllText(Path.Combine(site, "index.ast"), "($block)");
			File.WriteAllText(Path.Combine(site, "inc", "lib.ast"), "($block)");
			File.WriteAllText(Path.Combine(site, "inc", "config.php"), "<?php ?>");
		}

		public void Dispose()
		{
			Directory.Delete(root, true);
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		private static void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(condition());
		}

		private static string Text(string id, params object[] args)
		{
			return LocManager.Instance().GetString(id, args);
		}

		/// <summary>Opens the wizard on a source folder and goes to the target page.</summary>
		private TestWizard OpenOnTargetPage()
		{
			TestWizard wizard = new TestWizard();
			wizard.Show();
			Find<TextBox>(wizard, "edt_Source").Text = site;
			Find<Button>(wizard, "btn_Next").PerformClick();
			return wizard;
		}

		[Fact]
		public void WizardChecksTheFolderRunsTheMigrationAndHandsBackTheProjectFile()
		{
			using (TestWizard wizard = new TestWizard())
			{
				wizard.Show();
				Button next = Find<Button>(wizard, "btn_Next");
				Assert.True(Find<Control>(wizard, "WelcomeUserControl").Visible);
				Assert.Equal(Text("IDS_WELCOME_TITLE"), Find<Label>(wizard, "lbl_WelcomeTitle").Text);
				Assert.False(next.Enabled);

				Find<TextBox>(wizard, "edt_Source").Text = site;
				Assert.Equal("site", wizard.GetProjectName());
				next.PerformClick();
				Assert.True(Find<Control>(wizard, "TargetFolderUserControl").Visible);
				TextBox folder = Find<TextBox>(wizard, "edt_Folder");
				Assert.Equal(site + "\\OutDir", folder.Text);

				// An invalid path: its message, and the page stays.
				folder.Text = "relative";
				next.PerformClick();
				Assert.Equal(new[] { Text("IDS_INVALID_DESTINATION_FOLDER") }, wizard.Messages);
				Assert.True(Find<Control>(wizard, "TargetFolderUserControl").Visible);

				// A folder with files is asked about; No stays.
				wizard.Messages.Clear();
				folder.Text = site;
				wizard.Answer = false;
				next.PerformClick();
				Assert.Equal(new[] { Text("IDS_DESTINATION_FOLDER_ISNOT_EMPTY", site) }, wizard.Messages);
				Assert.True(Find<Control>(wizard, "TargetFolderUserControl").Visible);

				// A missing folder is asked about; Yes creates it and runs the migration.
				wizard.Messages.Clear();
				string target = Path.Combine(root, "out");
				folder.Text = target;
				wizard.Answer = true;
				next.PerformClick();
				Assert.Equal(new[] { Text("IDS_DESTINATION_FOLDER_DOESNOT_EXISTS", target) }, wizard.Messages);
				Assert.True(Directory.Exists(target));
				Assert.True(Find<Control>(wizard, "UpgradeProgressUserControl").Visible);

				Button finish = Find<Button>(wizard, "btn_Finish");
				WaitFor(() => finish.Enabled);
				Assert.Equal("Typing index.php", Find<Label>(wizard, "lbl_Status").Text);
				Assert.Equal(100, Find<ProgressBar>(wizard, "pbr_state").Value);
				Assert.Equal(target + "\\site.csproj", wizard.GetProjectFilePath());

				finish.PerformClick();
				Assert.Equal(DialogResult.OK, wizard.DialogResult);
			}
		}

		[Fact]
		public void FolderChecksLookAtFormThenFolderThenDrive()
		{
			Assert.False(WizardForm.IsValidFolder(""));
			Assert.False(WizardForm.IsValidFolder("   "));
			Assert.False(WizardForm.IsValidFolder("relative\\out"));
			Assert.False(WizardForm.IsValidFolder("C:\\out*"));
			Assert.False(WizardForm.IsValidFolder("C:\\a:b"));
			Assert.True(WizardForm.IsValidFolder("C:\\Site\\OutDir"));
			Assert.True(WizardForm.IsValidFolder(root));

			Assert.True(WizardForm.FolderExists(site));
			Assert.False(WizardForm.FolderExists(Path.Combine(root, "none")));
			Assert.True(WizardForm.DriveExists(Path.Combine(root, "none", "deeper")));
			if (Path.DirectorySeparatorChar == '/')
			{
				Assert.False(WizardForm.DriveExists("Q:\\out"));
			}
		}

		[Fact]
		public void MissingDriveShowsItsMessageAndStays()
		{
			if (Path.DirectorySeparatorChar != '/')
				return;
			using (TestWizard wizard = OpenOnTargetPage())
			{
				Find<TextBox>(wizard, "edt_Folder").Text = "Q:\\out";
				Find<Button>(wizard, "btn_Next").PerformClick();
				Assert.Equal(new[] { Text("IDS_INVALID_DESTINATION_DRIVE") }, wizard.Messages);
				Assert.True(Find<Control>(wizard, "TargetFolderUserControl").Visible);
			}
		}

		[Fact]
		public void FailedMigrationShowsTheErrorAndCannotFinish()
		{
			using (TestWizard wizard = OpenOnTargetPage())
			{
				wizard.MigrationError = "fatal: no maps";
				wizard.Answer = true;
				Find<Button>(wizard, "btn_Next").PerformClick();
				WaitFor(() => wizard.Messages.Contains("fatal: no maps"));
				Assert.False(Find<Button>(wizard, "btn_Finish").Enabled);
				Assert.True(Find<Button>(wizard, "btn_Cancel").Enabled);
			}
		}

		[Fact]
		public void EntryPointNamesEveryParsedFileAndThePaths()
		{
			using (TestWizard wizard = OpenOnTargetPage())
			{
				string target = Path.Combine(root, "out");
				Find<TextBox>(wizard, "edt_Folder").Text = target + Path.DirectorySeparatorChar;
				wizard.Answer = true;
				Find<Button>(wizard, "btn_Next").PerformClick();
				WaitFor(() => wizard.Expression != null);

				char sep = Path.DirectorySeparatorChar;
				string expected = "(entry-point 'csharp #f \"" + site + sep + "\" \"" + target + "\" \"site\" \"OutDir\" '("
					+ "(bag \"inc" + sep + "lib.php\" \"\\inc" + sep + "lib\") (bag \"index.php\" \"\\index\")) '())";
				Assert.Equal(Escaped(expected), wizard.Expression);
			}
		}

		/// <summary>Backslashes inside the Kablok strings are doubled.</summary>
		private static string Escaped(string expression)
		{
			string[] parts = expression.Split('"');
			for (int i = 1; i < parts.Length; i += 2)
				parts[i] = parts[i].Replace("\\", "\\\\");
			return String.Join("\"", parts);
		}

		[Fact]
		public void WelcomeTextsArePlacedBelowEachOther()
		{
			using (TestWizard wizard = new TestWizard())
			{
				wizard.Show();
				Label welcome = Find<Label>(wizard, "lbl_Welcome");
				Label purpose = Find<Label>(wizard, "lbl_Purpose");
				Label next = Find<Label>(wizard, "lbl_Next");
				Assert.Equal(Text("IDS_ABOUT"), purpose.Text);
				Assert.Equal((int)Math.Round(welcome.Top + welcome.Height + 11.44), purpose.Top);
				Assert.Equal((int)Math.Round(purpose.Top + purpose.Height + 11.44), next.Top);
				// Two or more lines of text get the height they need.
				Assert.True(purpose.Height > 2 * purpose.Font.Height);
			}
		}
	}
}
