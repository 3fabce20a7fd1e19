/*
 * A wizard page that reports upgrade progress. Load fills in the localized title, description,
 * first status message and footer text. After that the page keeps no state of its own. Callers
 * drive the progress through the status label and progress bar it exposes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleTia.PHPCA
{
	public class UpgradeProgressUserControl : System.Windows.Forms.UserControl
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
		private System.Windows.Forms.Label lbl_Status;
		/// <summary>
		/// Its Step is 1, so each PerformStep advances the bar by one unit toward Maximum.
		/// </summary>
		private System.Windows.Forms.ProgressBar pbr_state;
		private System.Windows.Forms.Label lbl_Portions;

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpgradeProgressUserControl));

			this.panel1 = new System.Windows.Forms.Panel();
			this.pbr_state = new System.Windows.Forms.ProgressBar();
			this.lbl_Status = new System.Windows.Forms.Label();
			this.link = new System.Windows.Forms.LinkLabel();
			this.lbl_Portions = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pct_SmallArt = new System.Windows.Forms.PictureBox();
			this.lbl_Description = new System.Windows.Forms.Label();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.pbr_state,
																				 this.lbl_Status,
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
			// pbr_state
			// 
			this.pbr_state.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.pbr_state.Location = new System.Drawing.Point(8, 128);
			this.pbr_state.Name = "pbr_state";
			this.pbr_state.Size = new System.Drawing.Size(480, 16);
			this.pbr_state.Step = 1;
			this.pbr_state.TabIndex = 24;
			// 
			// lbl_Status
			// 
			this.lbl_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Status.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lbl_Status.Location = new System.Drawing.Point(8, 72);
			this.lbl_Status.Name = "lbl_Status";
			this.lbl_Status.Size = new System.Drawing.Size(480, 15);
			this.lbl_Status.TabIndex = 23;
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
			// UpgradeProgressUserControl
			// 
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.Name = "UpgradeProgressUserControl";
			this.Size = new System.Drawing.Size(497, 315);
			this.Load += new System.EventHandler(this.CodeErrorUserControl_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Data Members

		// Required designer variable.
		private System.ComponentModel.Container components = null;
		
		#endregion

		#region Constructor

		public UpgradeProgressUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Each caption is placed at its control's designer position and width. The description's
		/// top is taken from the title's bottom plus 6 pixels.
		/// </summary>
		private void CodeErrorUserControl_Load(object sender, System.EventArgs e)
		{
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_MIGRATE_PROGRESS_TITLE"),		
									this.lbl_Title, 
									380, 9, 10, 7);

			fix_string.PrintControl(LocManager.Instance().GetString("IDS_MIGRATE_PROGRESS_DESC"),		
									this.lbl_Description, 420, 8, 21, lbl_Title.Top + lbl_Title.Height + 6);
						
			// This is only the first message; callers later overwrite it through GetStatusControl.
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_FIRST_STATUS_MESSAGE"), 
									this.lbl_Status,
									this.lbl_Status.Size.Width, 8, this.lbl_Status.Location.X, this.lbl_Status.Location.Y);

			fix_string.PrintControl(LocManager.Instance().GetString("IDS_PORTIONS"), this.lbl_Portions, 
									this.lbl_Portions.Size.Width, 8, this.lbl_Portions.Location.X, this.lbl_Portions.Location.Y);							
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// The live label itself is returned, so whatever the caller writes shows on the page at
		/// once.
		/// </summary>
		public System.Windows.Forms.Label GetStatusControl()
		{
			return this.lbl_Status;
		}

		/// <summary>
		/// The caller sets the range and performs the steps; this page never changes the bar's
		/// value itself.
		/// </summary>
		public System.Windows.Forms.ProgressBar GetProgressBar()
		{
			return this.pbr_state;
		}
		#endregion

		private void link_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.zenletia.com");
		}
	}
}
