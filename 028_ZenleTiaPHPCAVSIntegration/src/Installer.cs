using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;

namespace ZenleTia.PHPCA.VSIntegration
{
	/// <summary>
	/// Summary description for Installer.
	/// </summary>
	[RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Installer()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// The base install runs first; registration errors are shown in message boxes and never
		/// fail the install.
		/// </summary>
		public override void Install(System.Collections.IDictionary stateSaver)
		{
			base.Install(stateSaver);

			Connect.RegisterFunction(typeof(Connect), true);
		}

		/// <summary>
		/// The base uninstall runs first, then the convert.dir line and Converters value are
		/// removed. If the environment is no longer installed, nothing is removed.
		/// </summary>
		public override void Uninstall(System.Collections.IDictionary stateSaver)
		{
			base.Uninstall(stateSaver);

			Connect.RegisterFunction(typeof(Connect), false);
		}
	}
}
