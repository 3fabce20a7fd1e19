using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using ZenleTia.PHPCA;
using EnvDTE;

namespace ZenleTia.PHPCA.VSIntegration
{
	/// <summary>
	///   The object for implementing an Add-in.
	/// </summary>
	/// <seealso class='IDTWizard' />
	[GuidAttribute("1DFB7550-C19D-41b1-85E8-0D862C6479B6"), ProgId("ZenleTia.PHPCA.VSIntegration.Connect"), ComVisible(true)]
	public class Connect : IDTWizard
	{
        /// <summary>
        /// Set by Execute from the host application object; only valid after the environment has
        /// called Execute.
        /// </summary>
        internal _DTE			 dte;
		internal System.Threading.AutoResetEvent m_ConversionDoneEvent;

        public Connect()
        {
            m_ConversionDoneEvent = new System.Threading.AutoResetEvent(false);
            wizResult = wizardResult.wizardResultCancel;
        }


		#region Registration

		/// <summary>
		/// Name of the environment global through which the path of the converted project is handed
		/// back; an empty string means no project was produced.
		/// </summary>
		private static readonly string m_strConvertedProjectFullPathVariable = "converters_FullPathToNewProjectFile";

		private static readonly string VS2003_REGKEY = "Software\\Microsoft\\VisualStudio\\7.1\\Setup\\VS";
		private static readonly string VS2003_ENVDIR_KEYVAL = "EnvironmentDirectory";
		private static readonly string VS2003_CONVERTDIR_FILENAME = "convert.dir";

		private static readonly string VS2003_ASP2NET_VSZFILE = "PhpToNet.vsz";
		private static readonly string VS2003_ASP2NET_IMGFILE = "PhpToNet.bmp";
		private static readonly string VS2003_ASP2NET_NAME = "PHP to ASP.NET Migration Wizard";
		private static readonly string VS2003_ASP2NET_DESCRIPTION = "Converts PHP files to an ASP.NET Web Application";

		private static readonly string VS2003_71_REGKEY = @"SOFTWARE\Microsoft\VisualStudio\7.1";
		private static readonly string VS2003_71_CONVERTERS = "Converters";

		[ComRegisterFunctionAttribute]
		public static void RegisterFunction(Type type)
		{
			RegisterFunction(type, true);
		}

		[ComUnregisterFunctionAttribute]
		public static void UnRegisterFunction(Type type)
		{
			RegisterFunction(type, false);
		}

		/// <summary>
		/// Shared by COM registration and the installer. Reg true adds the convert.dir line and the
		/// Converters value, false removes them. Returns silently when the environment key or value
		/// cannot be read.
		/// </summary>
		public static void RegisterFunction(Type type, bool reg)
		{
			string path = LocManager.Instance().GetType().Assembly.CodeBase;
			path = path.Substring(0, path.LastIndexOf("/"));
			// Eliminates the leading 'file:///'
			path = path.Replace("file:///","");
			// Replaces slashes by backslashes
			path = path.Replace("/","\\");
			// Gets the rest of the registry keys to setup the vsz wizard.
			RegistryKey environmentKey = null;
			string environmentDir = "";
			try
			{
				environmentKey = Registry.LocalMachine.OpenSubKey(VS2003_REGKEY);
				// A missing key makes OpenSubKey return null, so the next call throws and the
				// catch below ends registration.
				environmentDir = (string)environmentKey.GetValue(VS2003_ENVDIR_KEYVAL);
				environmentKey.Close();
			}
			catch
			{
				// Vs2003 is not installed. 
				return;
			}

			Guid	guid			= Marshal.GenerateGuidForType( type );
			string	strFriendlyName = Marshal.GenerateProgIdForType( type );
			
			string convertDirFile = environmentDir + "\\" + VS2003_CONVERTDIR_FILENAME;
			// Without convert.dir nothing is written, not even the registry value below.
			if (File.Exists(convertDirFile))
			{
				// Registers the wizard in convert.dir
				try
				{
					ConvertDirManager converter = new ConvertDirManager(convertDirFile);
					// The entry must match the existing line exactly for Remove to find it on
					// uninstall, so the path and text must stay the same between install and
					// uninstall.
					string entry = String.Format("{0}|{1}|{2}|{3}|1", path + "\\" + VS2003_ASP2NET_VSZFILE, path + "\\" + VS2003_ASP2NET_IMGFILE, VS2003_ASP2NET_NAME, VS2003_ASP2NET_DESCRIPTION);

					if (reg)
					{
						converter.Add(entry);
					}
					else
					{
						converter.Remove(entry);
					}
				}
				catch (System.Exception excep)
				{
					// Failures are reported but not rethrown, so the registry step below still
					// runs.
					if (reg)
					{
						System.Windows.Forms.MessageBox.Show("Cannot register into file convert.dir. " + excep.Message, "Installer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Cannot unregister from file convert.dir. " + excep.Message, "Installer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}

				// Registers the wizard in the registry
				try
				{
					RegistryKey rootReg = Registry.LocalMachine.OpenSubKey(VS2003_71_REGKEY, true);
					RegistryKey reg71 = rootReg.CreateSubKey(VS2003_71_CONVERTERS);
					// The old value is always deleted first (false means no error if absent), so
					// registering twice leaves one value and unregistering reduces to this delete.
					reg71.DeleteValue("{" + guid.ToString() + "}", false);
					if (reg)
					{
						reg71.SetValue("{" + guid.ToString() + "}", strFriendlyName);
					}
					reg71.Close();
					rootReg.Close();
				}
				catch (System.Exception excep)
				{
					if (reg)
					{
						System.Windows.Forms.MessageBox.Show("Cannot set AddIn registry key." + excep.Message, "Installer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Cannot remove AddIn registry key." + excep.Message, "Installer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
		}
		#endregion


		/// <summary>
		///		Implements the Execute method of the IDTWizard interface.
		///		Receives notification that the Wizard should be executed.
		/// </summary>
		/// <param term='ApplicationObj'>
		///		The root object of the host application.
		///	</param>
		/// <param term='hwndOwner'>
		///		The window handle of the host application.
		///	</param>
		/// <param term='ContextParams'>
		///		The custom parameters passed by the host application. 
		/// </param>
		/// <param term='CustomParams'>
		///		Each item in __Custom_Wizard section of a vsz file is an item in this array.
		///		It is an array of Name=Value pairs (format Name;Value)
		/// </param>
		/// <param term='retval'>
		///		Return parameter. This must be set by your Wizard. Use one of the constants defined
		///		in the wizardResult enum. 
		///	</param>
		public void Execute(object ApplicationObj, System.IntPtr hwndOwner, ref object[] ContextParams, ref object[] CustomParams, ref EnvDTE.wizardResult retval)
		{
			dte = (_DTE)ApplicationObj;

			Control owner = Control.FromHandle(hwndOwner);
			string convertedProjectFullPath = "";
			StartMigrationProcess(owner, ref convertedProjectFullPath, ref retval);
	
			// Written even on cancel or failure, when the path is empty, so no path from an
			// earlier run is left in the global.
			dte.Globals[m_strConvertedProjectFullPathVariable] = convertedProjectFullPath;
		}

        internal EnvDTE.wizardResult wizResult;
		/// <summary>
		/// This parameter hides the wizResult field, so the assignments below set only the caller's
		/// retval and never the field.
		/// </summary>
		public void StartMigrationProcess(IWin32Window owner, ref string projectPath, ref EnvDTE.wizardResult wizResult)
		{ 
            try
            {
                WizardForm mwForm = new WizardForm();
                DialogResult result = mwForm.ShowDialog(owner);

                if (result == DialogResult.OK)
                {
					projectPath = mwForm.GetProjectFilePath();
                    wizResult = EnvDTE.wizardResult.wizardResultSuccess;
                }
                else
                {
                    // A cancelled dialog is also reported as success, with an empty project path.
                    wizResult = EnvDTE.wizardResult.wizardResultSuccess;
                    projectPath = "";
                }
            }
            catch
            {
                // ProjectPath is left as passed in, which is empty when called from Execute.
                wizResult = EnvDTE.wizardResult.wizardResultFailure;
            }
        }
    }
}
