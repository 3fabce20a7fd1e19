/*
 * Builds a welcome page as a WinForms user control, with layout, images and default text read from
 * its resource file in InitializeComponent. On Load, four labels are refilled with strings looked
 * up by key and passed to fix_string.PrintControl.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenleTia.PHPCA
{
	public class WelcomeUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Holds the four labels and the picture box, while groupBox1 is added straight to the
		/// control.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lbl_Purpose;
		private System.Windows.Forms.Label lbl_Next;
		private System.Windows.Forms.PictureBox pct_Art;
		private System.Windows.Forms.Label lbl_WelcomeTitle;
		private System.Windows.Forms.Label lbl_Welcome;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public WelcomeUserControl()
		{
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on the disposing path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WelcomeUserControl));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lbl_Welcome = new System.Windows.Forms.Label();
			this.pct_Art = new System.Windows.Forms.PictureBox();
			this.lbl_Purpose = new System.Windows.Forms.Label();
			this.lbl_Next = new System.Windows.Forms.Label();
			this.lbl_WelcomeTitle = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.lbl_Welcome);
			this.panel1.Controls.Add(this.pct_Art);
			this.panel1.Controls.Add(this.lbl_Purpose);
			this.panel1.Controls.Add(this.lbl_Next);
			this.panel1.Controls.Add(this.lbl_WelcomeTitle);
			this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// lbl_Welcome
			// 
			this.lbl_Welcome.AccessibleDescription = resources.GetString("lbl_Welcome.AccessibleDescription");
			this.lbl_Welcome.AccessibleName = resources.GetString("lbl_Welcome.AccessibleName");
			this.lbl_Welcome.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Welcome.Anchor")));
			this.lbl_Welcome.AutoSize = ((bool)(resources.GetObject("lbl_Welcome.AutoSize")));
			this.lbl_Welcome.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Welcome.Dock")));
			this.lbl_Welcome.Enabled = ((bool)(resources.GetObject("lbl_Welcome.Enabled")));
			this.lbl_Welcome.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Welcome.Font")));
			this.lbl_Welcome.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Welcome.Image")));
			this.lbl_Welcome.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Welcome.ImageAlign")));
			this.lbl_Welcome.ImageIndex = ((int)(resources.GetObject("lbl_Welcome.ImageIndex")));
			this.lbl_Welcome.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Welcome.ImeMode")));
			this.lbl_Welcome.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Welcome.Location")));
			this.lbl_Welcome.Name = "lbl_Welcome";
			this.lbl_Welcome.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Welcome.RightToLeft")));
			this.lbl_Welcome.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Welcome.Size")));
			this.lbl_Welcome.TabIndex = ((int)(resources.GetObject("lbl_Welcome.TabIndex")));
			this.lbl_Welcome.Text = resources.GetString("lbl_Welcome.Text");
			this.lbl_Welcome.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Welcome.TextAlign")));
			this.lbl_Welcome.Visible = ((bool)(resources.GetObject("lbl_Welcome.Visible")));
			// 
			// pct_Art
			// 
			this.pct_Art.AccessibleDescription = resources.GetString("pct_Art.AccessibleDescription");
			this.pct_Art.AccessibleName = resources.GetString("pct_Art.AccessibleName");
			this.pct_Art.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pct_Art.Anchor")));
			this.pct_Art.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pct_Art.BackgroundImage")));
			this.pct_Art.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pct_Art.Dock")));
			this.pct_Art.Enabled = ((bool)(resources.GetObject("pct_Art.Enabled")));
			this.pct_Art.Font = ((System.Drawing.Font)(resources.GetObject("pct_Art.Font")));
			this.pct_Art.Image = ((System.Drawing.Image)(resources.GetObject("pct_Art.Image")));
			this.pct_Art.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pct_Art.ImeMode")));
			this.pct_Art.Location = ((System.Drawing.Point)(resources.GetObject("pct_Art.Location")));
			this.pct_Art.Name = "pct_Art";
			this.pct_Art.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pct_Art.RightToLeft")));
			this.pct_Art.Size = ((System.Drawing.Size)(resources.GetObject("pct_Art.Size")));
			this.pct_Art.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pct_Art.SizeMode")));
			this.pct_Art.TabIndex = ((int)(resources.GetObject("pct_Art.TabIndex")));
			this.pct_Art.TabStop = false;
			this.pct_Art.Text = resources.GetString("pct_Art.Text");
			this.pct_Art.Visible = ((bool)(resources.GetObject("pct_Art.Visible")));
			// 
			// lbl_Purpose
			// 
			this.lbl_Purpose.AccessibleDescription = resources.GetString("lbl_Purpose.AccessibleDescription");
			this.lbl_Purpose.AccessibleName = resources.GetString("lbl_Purpose.AccessibleName");
			this.lbl_Purpose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Purpose.Anchor")));
			this.lbl_Purpose.AutoSize = ((bool)(resources.GetObject("lbl_Purpose.AutoSize")));
			this.lbl_Purpose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Purpose.Dock")));
			this.lbl_Purpose.Enabled = ((bool)(resources.GetObject("lbl_Purpose.Enabled")));
			this.lbl_Purpose.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Purpose.Font")));
			this.lbl_Purpose.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Purpose.Image")));
			this.lbl_Purpose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Purpose.ImageAlign")));
			this.lbl_Purpose.ImageIndex = ((int)(resources.GetObject("lbl_Purpose.ImageIndex")));
			this.lbl_Purpose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Purpose.ImeMode")));
			this.lbl_Purpose.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Purpose.Location")));
			this.lbl_Purpose.Name = "lbl_Purpose";
			this.lbl_Purpose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Purpose.RightToLeft")));
			this.lbl_Purpose.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Purpose.Size")));
			this.lbl_Purpose.TabIndex = ((int)(resources.GetObject("lbl_Purpose.TabIndex")));
			this.lbl_Purpose.Text = resources.GetString("lbl_Purpose.Text");
			this.lbl_Purpose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Purpose.TextAlign")));
			this.lbl_Purpose.Visible = ((bool)(resources.GetObject("lbl_Purpose.Visible")));
			// 
			// lbl_Next
			// 
			this.lbl_Next.AccessibleDescription = resources.GetString("lbl_Next.AccessibleDescription");
			this.lbl_Next.AccessibleName = resources.GetString("lbl_Next.AccessibleName");
			this.lbl_Next.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_Next.Anchor")));
			this.lbl_Next.AutoSize = ((bool)(resources.GetObject("lbl_Next.AutoSize")));
			this.lbl_Next.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_Next.Dock")));
			this.lbl_Next.Enabled = ((bool)(resources.GetObject("lbl_Next.Enabled")));
			this.lbl_Next.Font = ((System.Drawing.Font)(resources.GetObject("lbl_Next.Font")));
			this.lbl_Next.Image = ((System.Drawing.Image)(resources.GetObject("lbl_Next.Image")));
			this.lbl_Next.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Next.ImageAlign")));
			this.lbl_Next.ImageIndex = ((int)(resources.GetObject("lbl_Next.ImageIndex")));
			this.lbl_Next.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_Next.ImeMode")));
			this.lbl_Next.Location = ((System.Drawing.Point)(resources.GetObject("lbl_Next.Location")));
			this.lbl_Next.Name = "lbl_Next";
			this.lbl_Next.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_Next.RightToLeft")));
			this.lbl_Next.Size = ((System.Drawing.Size)(resources.GetObject("lbl_Next.Size")));
			this.lbl_Next.TabIndex = ((int)(resources.GetObject("lbl_Next.TabIndex")));
			this.lbl_Next.Text = resources.GetString("lbl_Next.Text");
			this.lbl_Next.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_Next.TextAlign")));
			this.lbl_Next.Visible = ((bool)(resources.GetObject("lbl_Next.Visible")));
			// 
			// lbl_WelcomeTitle
			// 
			this.lbl_WelcomeTitle.AccessibleDescription = resources.GetString("lbl_WelcomeTitle.AccessibleDescription");
			this.lbl_WelcomeTitle.AccessibleName = resources.GetString("lbl_WelcomeTitle.AccessibleName");
			this.lbl_WelcomeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbl_WelcomeTitle.Anchor")));
			this.lbl_WelcomeTitle.AutoSize = ((bool)(resources.GetObject("lbl_WelcomeTitle.AutoSize")));
			this.lbl_WelcomeTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbl_WelcomeTitle.Dock")));
			this.lbl_WelcomeTitle.Enabled = ((bool)(resources.GetObject("lbl_WelcomeTitle.Enabled")));
			this.lbl_WelcomeTitle.Font = ((System.Drawing.Font)(resources.GetObject("lbl_WelcomeTitle.Font")));
			this.lbl_WelcomeTitle.Image = ((System.Drawing.Image)(resources.GetObject("lbl_WelcomeTitle.Image")));
			this.lbl_WelcomeTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_WelcomeTitle.ImageAlign")));
			this.lbl_WelcomeTitle.ImageIndex = ((int)(resources.GetObject("lbl_WelcomeTitle.ImageIndex")));
			this.lbl_WelcomeTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbl_WelcomeTitle.ImeMode")));
			this.lbl_WelcomeTitle.Location = ((System.Drawing.Point)(resources.GetObject("lbl_WelcomeTitle.Location")));
			this.lbl_WelcomeTitle.Name = "lbl_WelcomeTitle";
			this.lbl_WelcomeTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbl_WelcomeTitle.RightToLeft")));
			this.lbl_WelcomeTitle.Size = ((System.Drawing.Size)(resources.GetObject("lbl_WelcomeTitle.Size")));
			this.lbl_WelcomeTitle.TabIndex = ((int)(resources.GetObject("lbl_WelcomeTitle.TabIndex")));
			this.lbl_WelcomeTitle.Text = resources.GetString("lbl_WelcomeTitle.Text");
			this.lbl_WelcomeTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbl_WelcomeTitle.TextAlign")));
			this.lbl_WelcomeTitle.Visible = ((bool)(resources.GetObject("lbl_WelcomeTitle.Visible")));
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// WelcomeUserControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.panel1);
			this.Cursor = System.Windows.Forms.Cursors.No;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WelcomeUserControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.UserControl1_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Hooked to Load in InitializeComponent, so it runs after the resource values are set and
		/// replaces the label texts.
		/// </summary>
		private void UserControl1_Load(object sender, System.EventArgs e)
		{
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_WELCOME_TITLE", null),this.lbl_WelcomeTitle,293,14, 168,8);
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_WELCOME", null),this.lbl_Welcome,293,9, 168, 88);
			// Reads lbl_Welcome's Top and Height after the call above, and lbl_Next reads
			// lbl_Purpose the same way, so reordering these calls changes the values passed.
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_ABOUT", null),this.lbl_Purpose,310,9, 168, lbl_Welcome.Top + lbl_Welcome.Height + 11.44);
			fix_string.PrintControl(LocManager.Instance().GetString("IDS_CONTINUENEXT", null),this.lbl_Next,296,9, 168, lbl_Purpose.Top + lbl_Purpose.Height + 11.44);
		}
	}
}
