using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace ZenleTia.PHPCA
{
	/// <summary>
	/// The PHP to ASP.NET Migration Wizard: pages Welcome, Target folder and Progress with
	/// Back/Next/Finish/Cancel. The Welcome page also asks for the PHP source folder and the
	/// project name. It closes with OK only after a migration that ended without error.
	/// </summary>
	public partial class WizardForm : System.Windows.Forms.Form
	{
		#region Windows Forms Generated Code

		private System.Windows.Forms.Panel pnl_Pages;
		private System.Windows.Forms.Panel pnl_Source;
		private System.Windows.Forms.Label lbl_Source;
		private System.Windows.Forms.TextBox edt_Source;
		private System.Windows.Forms.Label lbl_ProjectName;
		private System.Windows.Forms.TextBox edt_ProjectName;
		private System.Windows.Forms.Button btn_Back;
		private System.Windows.Forms.Button btn_Next;
		private System.Windows.Forms.Button btn_Finish;
		private System.Windows.Forms.Button btn_Cancel;

		private void InitializeComponent()
		{
			this.pnl_Pages = new System.Windows.Forms.Panel();
			this.pnl_Source = new System.Windows.Forms.Panel();
			this.lbl_Source = new System.Windows.Forms.Label();
			this.edt_Source = new System.Windows.Forms.TextBox();
			this.lbl_ProjectName = new System.Windows.Forms.Label();
			this.edt_ProjectName = new System.Windows.Forms.TextBox();
			this.btn_Back = new System.Windows.Forms.Button();
			this.btn_Next = new System.Windows.Forms.Button();
			this.btn_Finish = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.pnl_Source.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnl_Pages
			// 
			this.pnl_Pages.Location = new System.Drawing.Point(0, 0);
			this.pnl_Pages.Name = "pnl_Pages";
			this.pnl_Pages.Size = new System.Drawing.Size(497, 315);
			this.pnl_Pages.TabIndex = 0;
			// 
			// pnl_Source (lies over the free lower part of the Welcome page)
			// 
			this.pnl_Source.BackColor = System.Drawing.SystemColors.Window;
			this.pnl_Source.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.lbl_Source,
																				 this.edt_Source,
																				 this.lbl_ProjectName,
																				 this.edt_ProjectName});
			this.pnl_Source.Location = new System.Drawing.Point(168, 236);
			this.pnl_Source.Name = "pnl_Source";
			this.pnl_Source.Size = new System.Drawing.Size(320, 74);
			this.pnl_Source.TabIndex = 1;
			// 
			// lbl_Source
			// 
			this.lbl_Source.Location = new System.Drawing.Point(0, 0);
			this.lbl_Source.Name = "lbl_Source";
			this.lbl_Source.Size = new System.Drawing.Size(300, 14);
			this.lbl_Source.TabIndex = 0;
			this.lbl_Source.Text = "PHP source folder:";
			// 
			// edt_Source
			// 
			this.edt_Source.Location = new System.Drawing.Point(0, 15);
			this.edt_Source.Name = "edt_Source";
			this.edt_Source.Size = new System.Drawing.Size(316, 20);
			this.edt_Source.TabIndex = 1;
			this.edt_Source.Text = "";
			this.edt_Source.TextChanged += new System.EventHandler(this.edt_Source_TextChanged);
			// 
			// lbl_ProjectName
			// 
			this.lbl_ProjectName.Location = new System.Drawing.Point(0, 38);
			this.lbl_ProjectName.Name = "lbl_ProjectName";
			this.lbl_ProjectName.Size = new System.Drawing.Size(300, 14);
			this.lbl_ProjectName.TabIndex = 2;
			this.lbl_ProjectName.Text = "Project name:";
			// 
			// edt_ProjectName
			// 
			this.edt_ProjectName.Location = new System.Drawing.Point(0, 53);
			this.edt_ProjectName.Name = "edt_ProjectName";
			this.edt_ProjectName.Size = new System.Drawing.Size(316, 20);
			this.edt_ProjectName.TabIndex = 3;
			this.edt_ProjectName.Text = "";
			this.edt_ProjectName.TextChanged += new System.EventHandler(this.edt_ProjectName_TextChanged);
			// 
			// btn_Back
			// 
			this.btn_Back.Location = new System.Drawing.Point(159, 325);
			this.btn_Back.Name = "btn_Back";
			this.btn_Back.Size = new System.Drawing.Size(75, 23);
			this.btn_Back.TabIndex = 2;
			this.btn_Back.Text = "< Back";
			this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
			// 
			// btn_Next
			// 
			this.btn_Next.Location = new System.Drawing.Point(234, 325);
			this.btn_Next.Name = "btn_Next";
			this.btn_Next.Size = new System.Drawing.Size(75, 23);
			this.btn_Next.TabIndex = 3;
			this.btn_Next.Text = "Next >";
			this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
			// 
			// btn_Finish
			// 
			this.btn_Finish.Location = new System.Drawing.Point(322, 325);
			this.btn_Finish.Name = "btn_Finish";
			this.btn_Finish.Size = new System.Drawing.Size(75, 23);
			this.btn_Finish.TabIndex = 4;
			this.btn_Finish.Text = "Finish";
			this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new System.Drawing.Point(410, 325);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 5;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// WizardForm
			// 
			this.AcceptButton = this.btn_Next;
			this.ClientSize = new System.Drawing.Size(497, 358);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.pnl_Source,
																		  this.pnl_Pages,
																		  this.btn_Back,
																		  this.btn_Next,
																		  this.btn_Finish,
																		  this.btn_Cancel});
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PHP to ASP.NET Migration Wizard";
			this.pnl_Source.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Data Members

		private const int WelcomePage = 0;
		private const int TargetPage = 1;
		private const int ProgressPage = 2;

		private WelcomeUserControl welcomePage;
		private TargetFolderUserControl targetPage;
		private UpgradeProgressUserControl progressPage;
		private Control[] pages;
		private int currentPage;

		/// <summary>
		/// The project name last filled in from the source folder; the name follows the folder
		/// until the user types another one.
		/// </summary>
		private string defaultProjectName = "";
		private Thread migrationThread;
		private bool migrating = false;
		private bool migrationSucceeded = false;
		private bool cancelRequested = false;

		private delegate void MigrationDoneHandler(string error);
		private delegate void StatusHandler(string status);
		private delegate void ProgressHandler(int percentage);

		#endregion

		#region Constructor

		public WizardForm()
		{
			InitializeComponent();

			welcomePage = new WelcomeUserControl();
			targetPage = new TargetFolderUserControl(this);
			progressPage = new UpgradeProgressUserControl();
			pages = new Control[] { welcomePage, targetPage, progressPage };
			foreach (Control page in pages)
			{
				page.Location = new Point(0, 0);
				page.Visible = false;
				pnl_Pages.Controls.Add(page);
			}
			ShowPage(WelcomePage);
		}

		#endregion

		#region Public Functions

		public string GetProjectName()
		{
			return edt_ProjectName.Text.Trim();
		}

		public string GetSourceFolder()
		{
			return edt_Source.Text.Trim();
		}

		/// <summary>
		/// The target folder, a backslash unless it ends in one, the project name and ".csproj":
		/// the path the target page shows.
		/// </summary>
		public string GetProjectFilePath()
		{
			string path = targetPage.GetTargetFolder();
			if (!path.EndsWith("\\"))
				path += "\\";
			return path + GetProjectName() + ".csproj";
		}

		public virtual void ShowErrorMessage(string message)
		{
			MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Returns true when the user answers Yes.
		/// </summary>
		public virtual bool ShowQuestionMessage(string message)
		{
			return MessageBox.Show(this, message, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// Checks the form of the path only: not empty, no wildcard or invalid characters, and
		/// absolute (rooted, or a drive letter with a backslash).
		/// </summary>
		public static bool IsValidFolder(string path)
		{
			if (path == null || path.Trim().Length == 0)
				return false;
			if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || path.IndexOfAny(new char[] { '*', '?', '"', '<', '>', '|' }) >= 0)
				return false;
			// A colon may only follow the drive letter.
			if (path.LastIndexOf(':') > 1)
				return false;
			return IsDrivePath(path) || Path.IsPathRooted(path);
		}

		public static bool FolderExists(string path)
		{
			return Directory.Exists(path);
		}

		/// <summary>
		/// True when the root of the path exists, for example that the drive of "Z:\Out" is
		/// mapped.
		/// </summary>
		public static bool DriveExists(string path)
		{
			string root;
			try
			{
				root = IsDrivePath(path) ? path.Substring(0, 3) : Path.GetPathRoot(path);
			}
			catch (ArgumentException)
			{
				return false;
			}
			return root != null && root.Length > 0 && Directory.Exists(root);
		}

		#endregion

		#region Paging

		private static bool IsDrivePath(string path)
		{
			return path.Length >= 3 && Char.IsLetter(path[0]) && path[1] == ':' && path[2] == '\\';
		}

		private void ShowPage(int index)
		{
			currentPage = index;
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i].Visible = (i == index);
			}
			pnl_Source.Visible = (index == WelcomePage);
			if (index == WelcomePage)
			{
				pnl_Source.BringToFront();
			}
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			btn_Back.Enabled = (currentPage == TargetPage);
			btn_Next.Enabled = (currentPage == TargetPage) || (currentPage == WelcomePage && IsSourceValid());
			btn_Finish.Enabled = (currentPage == ProgressPage && migrationSucceeded);
			btn_Cancel.Enabled = !cancelRequested;
			this.AcceptButton = (currentPage == ProgressPage) ? btn_Finish : btn_Next;
		}

		/// <summary>
		/// The Welcome page may be left once the source folder exists and the project name is a
		/// valid file name.
		/// </summary>
		private bool IsSourceValid()
		{
			string name = GetProjectName();
			return FolderExists(GetSourceFolder()) && name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		private void GoNext()
		{
			Control page = pages[currentPage];
			if (page is _WizardPage && !((_WizardPage)page).VerifyData(this))
			{
				return;
			}

			if (currentPage == WelcomePage)
			{
				targetPage.SetTargetFolder(GetSourceFolder().TrimEnd('\\', '/'));
			}
			else if (currentPage == TargetPage)
			{
				// VerifyData only asks whether a missing folder may be created.
				string target = targetPage.GetTargetFolder();
				try
				{
					if (!FolderExists(target))
					{
						Directory.CreateDirectory(target);
					}
				}
				catch (Exception e)
				{
					ShowErrorMessage(e.Message);
					return;
				}
			}

			ShowPage(currentPage + 1);
			if (currentPage == ProgressPage)
			{
				StartMigration();
			}
		}

		#endregion

		#region Migration

		private void StartMigration()
		{
			string sourceFolder = GetSourceFolder();
			string targetFolder = targetPage.GetTargetFolder();
			string projectName = GetProjectName();

			migrating = true;
			migrationSucceeded = false;
			UpdateButtons();
			migrationThread = new Thread(delegate()
			{
				string error;
				try
				{
					error = RunMigration(sourceFolder, targetFolder, projectName);
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				BeginInvoke(new MigrationDoneHandler(MigrationDone), new object[] { error });
			});
			migrationThread.IsBackground = true;
			migrationThread.Start();
		}

		/// <summary>
		/// Runs on a worker thread and returns null on success or the text of the failure.
		/// Status and progress go through ReportStatus and ReportProgress.
		/// </summary>
		protected virtual string RunMigration(string sourceFolder, string targetFolder, string projectName)
		{
			string error = null;
			RunEngine(sourceFolder, targetFolder, projectName, ref error);
			return error;
		}

		/// <summary>
		/// Implemented in MigrationRunner.cs, which calls part 003's Engine.
		/// </summary>
		partial void RunEngine(string sourceFolder, string targetFolder, string projectName, ref string error);

		/// <summary>
		/// Implemented in MigrationRunner.cs: sets the exit flag the translator reads.
		/// </summary>
		partial void CancelEngine();

		/// <summary>
		/// The (entry-point ...) expression for a C# migration without extensibility maps of
		/// every file under the source folder that the parser left an .ast of (the run reads
		/// nothing else; the migration host stand-in builds it here too): (bag "dir\page.php" "\dir\page") reads
		/// &lt;source&gt;dir\page.ast. The source path ends in a separator, the target path not.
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
				files.AppendFormat(" (bag {0} {1})", KablokString(relative + ".php"), KablokString("\\" + relative));
			}

			return String.Format("(entry-point 'csharp #f {0} {1} {2} {3} '({4}) '())",
				KablokString(sourcePath), KablokString(targetPath), KablokString(projectName),
				KablokString("OutDir"), files.ToString().Trim());
		}

		private static string KablokString(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Shows a status text on the progress page; may be called from any thread.
		/// </summary>
		protected void ReportStatus(string status)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new StatusHandler(ReportStatus), new object[] { status });
				return;
			}
			progressPage.GetStatusControl().Text = status;
		}

		/// <summary>
		/// Sets the progress bar to a percentage; may be called from any thread.
		/// </summary>
		protected void ReportProgress(int percentage)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ProgressHandler(ReportProgress), new object[] { percentage });
				return;
			}
			ProgressBar bar = progressPage.GetProgressBar();
			bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, percentage));
		}

		private void MigrationDone(string error)
		{
			migrating = false;
			if (cancelRequested)
			{
				this.DialogResult = DialogResult.Cancel;
				Close();
				return;
			}
			if (error == null)
			{
				migrationSucceeded = true;
				ProgressBar bar = progressPage.GetProgressBar();
				bar.Value = bar.Maximum;
			}
			else
			{
				ShowErrorMessage(error);
			}
			UpdateButtons();
		}

		#endregion

		#region Event Handlers

		private void edt_Source_TextChanged(object sender, System.EventArgs e)
		{
			if (GetProjectName() == defaultProjectName)
			{
				defaultProjectName = Path.GetFileName(GetSourceFolder().TrimEnd('\\', '/'));
				edt_ProjectName.Text = defaultProjectName;
			}
			UpdateButtons();
		}

		private void edt_ProjectName_TextChanged(object sender, System.EventArgs e)
		{
			UpdateButtons();
		}

		private void btn_Back_Click(object sender, System.EventArgs e)
		{
			ShowPage(currentPage - 1);
		}

		private void btn_Next_Click(object sender, System.EventArgs e)
		{
			GoNext();
		}

		private void btn_Finish_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// While a migration runs, closing only asks the translator to stop; the form closes
		/// with Cancel when the run has ended.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (migrating)
			{
				e.Cancel = true;
				if (!cancelRequested)
				{
					cancelRequested = true;
					CancelEngine();
					UpdateButtons();
				}
				return;
			}
			base.OnClosing(e);
		}

		#endregion
	}
}
