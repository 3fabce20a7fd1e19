/*
 * A wizard page where the user picks the folder that will receive the generated project. Text in
 * the folder box drives a preview label that joins the folder with the parent wizard's project
 * name plus ".csproj". VerifyData checks that the path is well formed and that its drive exists,
 * and asks before using a missing or non-empty folder. The canCreateFolder flag links these steps:
 * VerifyData sets it once the user agrees to create the folder, and every edit of the text clears
 * it. Showing the page again rebuilds the preview, and Load fills in the localized captions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace ZenleTia.PHPCA
{
	public class TargetFolderUserControl : System.Windows.Forms.UserControl, _WizardPage
	{
		#region Windows Forms Generated Code

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lbl_Description;
		private System.Windows.Forms.Label lbl_Title;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.PictureBox pct_SmallArt;
		private System.Windows.Forms.LinkLabel link;
		private System.Windows.Forms.Label lbl_Action_Decription;
		private System.Windows.Forms.Button btn_Browse;
		private System.Windows.Forms.Label lbl_ProjectDesc;
		private System.Windows.Forms.Label lbl_NewProject;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.TextBox edt_Folder;
		private System.Windows.Forms.Label lbl_Portions;
		/// <summary>
		/// Set once in the constructor; the preview reads the project name from it each time it is
		/// rebuilt.
		/// </summary>
		private WizardForm parentWizard;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TargetFolderUserControl));

			this.panel1 = new System.Windows.Forms.Panel();
			this.lbl_NewProject = new System.Windows.Forms.Label();
			this.lbl_ProjectDesc = new System.Windows.Forms.Label();
			this.btn_Browse = new System.Windows.Forms.Button();
			this.edt_Folder = new System.Windows.Forms.TextBox();
			this.lbl_Action_Decription = new System.Windows.Forms.Label();
			this.link = new System.Windows.Forms.LinkLabel();
			this.lbl_Portions = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pct_SmallArt = new System.Windows.Forms.PictureBox();
			this.lbl_Description = new System.Windows.Forms.Label();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.lbl_NewProject,
																				 this.lbl_ProjectDesc,
																				 this.btn_Browse,
																				 this.edt_Folder,
																				 this.lbl_Action_Decription,
																				 this.link,
																				 this.lbl_Portions,
																				 this.groupBox2,
																				 this.panel2,
																				 this.groupBox1});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(497, 315);
			this.panel1.TabIndex = 3;
			// 
			// lbl_NewProject
			// 
			this.lbl_NewProject.Location = new System.Drawing.Point(32, 151);
			this.lbl_NewProject.Name = "lbl_NewProject";
			this.lbl_NewProject.Size = new System.Drawing.Size(448, 24);
			this.lbl_NewProject.TabIndex = 26;
			// 
			// lbl_ProjectDesc
			// 
			this.lbl_ProjectDesc.Location = new System.Drawing.Point(29, 136);
			this.lbl_ProjectDesc.Name = "lbl_ProjectDesc";
			this.lbl_ProjectDesc.Size = new System.Drawing.Size(156, 16);
			this.lbl_ProjectDesc.TabIndex = 25;
			// 
			// btn_Browse
			// 
			this.btn_Browse.Location = new System.Drawing.Point(400, 102);
			this.btn_Browse.Name = "btn_Browse";
			this.btn_Browse.Size = new System.Drawing.Size(80, 24);
			this.btn_Browse.TabIndex = 1;
			this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
			// 
			// edt_Folder
			// 
			this.edt_Folder.Location = new System.Drawing.Point(28, 104);
			this.edt_Folder.Name = "edt_Folder";
			this.edt_Folder.Size = new System.Drawing.Size(364, 20);
			this.edt_Folder.TabIndex = 0;
			this.edt_Folder.Text = "";
			this.edt_Folder.TextChanged += new System.EventHandler(this.edt_Folder_TextChanged);
			// 
			// lbl_Action_Decription
			// 
			this.lbl_Action_Decription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Action_Decription.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lbl_Action_Decription.Location = new System.Drawing.Point(13, 80);
			this.lbl_Action_Decription.Name = "lbl_Action_Decription";
			this.lbl_Action_Decription.Size = new System.Drawing.Size(368, 12);
			this.lbl_Action_Decription.TabIndex = 22;
			this.lbl_Action_Decription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// link
			// 
			this.link.Location = new System.Drawing.Point(143, 288);
			this.link.Name = "link";
			this.link.Size = new System.Drawing.Size(104, 16);
			this.link.TabIndex = 21;
			this.link.TabStop = true;
			this.link.Text = "www.zenletia.com";
			this.link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
			// 
			// lbl_Portions
			// 
			this.lbl_Portions.Location = new System.Drawing.Point(8, 289);
			this.lbl_Portions.Name = "lbl_Portions";
			this.lbl_Portions.Size = new System.Drawing.Size(128, 16);
			this.lbl_Portions.TabIndex = 20;
			// 
			// groupBox2
			// 
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox2.Location = new System.Drawing.Point(0, 61);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(497, 3);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Window;
			this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.pct_SmallArt,
																				 this.lbl_Description,
																				 this.lbl_Title});
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(497, 61);
			this.panel2.TabIndex = 10;
			// 
			// pct_SmallArt
			// 
			this.pct_SmallArt.BackColor = System.Drawing.Color.White;
			this.pct_SmallArt.Dock = System.Windows.Forms.DockStyle.Right;
			this.pct_SmallArt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.pct_SmallArt.Image = ((System.Drawing.Image)(resources.GetObject("pct_SmallArt.Image")));
			this.pct_SmallArt.Location = new System.Drawing.Point(422, 0);
			this.pct_SmallArt.Name = "pct_SmallArt";
			this.pct_SmallArt.Size = new System.Drawing.Size(75, 61);
			this.pct_SmallArt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pct_SmallArt.TabIndex = 6;
			this.pct_SmallArt.TabStop = false;
			// 
			// lbl_Description
			// 
			this.lbl_Description.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lbl_Description.Location = new System.Drawing.Point(31, 31);
			this.lbl_Description.Name = "lbl_Description";
			this.lbl_Description.Size = new System.Drawing.Size(385, 24);
			this.lbl_Description.TabIndex = 5;
			// 
			// lbl_Title
			// 
			this.lbl_Title.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Title.Location = new System.Drawing.Point(14, 7);
			this.lbl_Title.Name = "lbl_Title";
			this.lbl_Title.Size = new System.Drawing.Size(258, 25);
			this.lbl_Title.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.groupBox1.Location = new System.Drawing.Point(0, 313);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(497, 2);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.ShowNewFolderButton = false;
			// 
			// TargetFolderUserControl
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.Name = "TargetFolderUserControl";
			this.Size = new System.Drawing.Size(497, 315);
			this.VisibleChanged += new System.EventHandler(this.TargetFolderUserControl_VisibleChanged);
			this.Load += new System.EventHandler(this.CodeErrorUserControl_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Data Members

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// True only after the user has agreed to create a missing folder, which lets VerifyData
		/// skip its checks on later calls until the text changes.
		/// </summary>
		private bool canCreateFolder = false;
		#endregion

		#region Constructor
		
		public TargetFolderUserControl(WizardForm form)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.parentWizard = form;
			
			folderBrowserDialog.Description = LocManager.Instance().GetString("IDS_SELECT_FOLDER_BROWSE_DESC");
			edt_Folder.Text = "";
			lbl_NewProject.Text = "";
			
			canCreateFolder = false;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The description's top is passed as the title's bottom plus 6, so with the designer
		/// bounds that is 7 + 25 + 6 = 38.
		/// </summary>
		private void CodeErrorUserControl_Load(object sender, System.EventArgs e)
		{
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_TARGET_FOLDER_TITLE"),		
									this.lbl_Title, 
									380, 9, 10, 7);

			fix_string.PrintControl(LocManager.Instance().GetString("IDS_TARGET_FOLDER_DESC"),		
									this.lbl_Description, 420, 8, 21, lbl_Title.Top + lbl_Title.Height + 6);

			fix_string.PrintControl(LocManager.Instance().GetString("IDS_TARGETFOLDER_PAGE_ACTION_DIRECTORY"), 
									this.lbl_Action_Decription,
									380, 9, 13, 80);

			this.btn_Browse.Text = LocManager.Instance().GetString("IDS_BROWSE");
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_PROJECT_PATH_LABEL"),
									this.lbl_ProjectDesc,
									380, 8, this.lbl_ProjectDesc.Location.X, this.lbl_ProjectDesc.Location.Y);		

			fix_string.PrintControl(LocManager.Instance().GetString("IDS_PORTIONS"), this.lbl_Portions, 
									this.lbl_Portions.Size.Width, 8, this.lbl_Portions.Location.X, this.lbl_Portions.Location.Y);							
		}

		/// <summary>
		/// The dialog opens at the typed path, or at the process's current directory when the box
		/// is empty.
		/// </summary>
		private void btn_Browse_Click(object sender, System.EventArgs e)
		{
			if (this.edt_Folder.Text == "")
			{
				folderBrowserDialog.SelectedPath = Directory.GetCurrentDirectory();
			}
			else
			{
				folderBrowserDialog.SelectedPath = this.edt_Folder.Text;
			}

			// This overrides the designer setting, which hid the new-folder button.
			folderBrowserDialog.ShowNewFolderButton = true;

			// Only OK replaces the text, and that change raises TextChanged, which rebuilds the
			// preview.
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.edt_Folder.Text = folderBrowserDialog.SelectedPath;
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Any edit clears canCreateFolder, so an edited path is checked again. Text that is empty
		/// or only spaces clears the preview.
		/// </summary>
		private void edt_Folder_TextChanged(object sender, System.EventArgs e)
		{
			canCreateFolder = false;
			if (this.edt_Folder.Text.Trim().Length == 0)
			{
				this.lbl_NewProject.Text = "";
				return;
			}

			this.lbl_NewProject.Text = this.edt_Folder.Text;

			// The separator is added only when missing, so "C:\Out" and "C:\Out\" with project
			// "App" both give "C:\Out\App.csproj".
			if (!this.edt_Folder.Text.EndsWith("\\"))
				this.lbl_NewProject.Text += "\\";

			this.lbl_NewProject.Text += parentWizard.GetProjectName() + ".csproj";
		}

		/// <summary>
		/// The default is applied only while the box is empty, so a path the user typed is never
		/// overwritten.
		/// </summary>
		public void SetTargetFolder(string folder)
		{
			if (this.edt_Folder.Text == "")
			{
				this.edt_Folder.Text = folder + "\\OutDir";
			}
		}

		public string GetTargetFolder()
		{
			return edt_Folder.Text;
		}

		/// <summary>
		/// The checks run in order: path syntax first, then drive, then existence. Only files count
		/// toward "not empty", not subfolders. For a non-empty folder the user's answer is
		/// returned, but the flag stays false, so the same question comes back on the next call.
		/// </summary>
		public bool VerifyData(WizardForm wizard)
		{
			if (!WizardForm.IsValidFolder(this.edt_Folder.Text))
			{
				string strMessage = LocManager.Instance().GetString("IDS_INVALID_DESTINATION_FOLDER");
				wizard.ShowErrorMessage(strMessage);
				return false;
			}

			if (!canCreateFolder)
			{
				if (!WizardForm.FolderExists(this.edt_Folder.Text))
				{
					if (!WizardForm.DriveExists(this.edt_Folder.Text))
					{
						string strMessage = LocManager.Instance().GetString("IDS_INVALID_DESTINATION_DRIVE");
						wizard.ShowErrorMessage(strMessage);
						return false;
					}
					else if (!wizard.ShowQuestionMessage(LocManager.Instance().GetString("IDS_DESTINATION_FOLDER_DOESNOT_EXISTS", this.edt_Folder.Text)))
					{
						return false;
					}
					
					// the folder does not exist but can be created.
					canCreateFolder = true;
				}
				else if (Directory.GetFiles(this.edt_Folder.Text).Length > 0)
				{
					string strMessage = LocManager.Instance().GetString("IDS_DESTINATION_FOLDER_ISNOT_EMPTY", this.edt_Folder.Text);
					return wizard.ShowQuestionMessage(strMessage);
				}
			}

			return true;
		}

		#endregion

		private void link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("http://www.zenletia.com");
		}

		/// <summary>
		/// Rebuilding the preview on each show picks up a project name that may have changed on
		/// another page.
		/// </summary>
		private void TargetFolderUserControl_VisibleChanged(object sender, System.EventArgs e)
		{
			edt_Folder_TextChanged(this, new System.EventArgs());
		}

	}
}
