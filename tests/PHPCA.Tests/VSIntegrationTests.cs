// Tests of part 028, the Visual Studio add-in: Connect.Execute as the host calls it, and the
// registration in convert.dir and the registry (Mono emulates the registry in files under
// MONO_REGISTRY_PATH). The Execute test needs a display (xvfb-run -a).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.Win32;
using Xunit;
using ZenleTia.PHPCA;
using ZenleTia.PHPCA.VSIntegration;

namespace PHPCA.Tests
{
	[Collection("WinForms")]
	public class VSIntegrationTests : IDisposable
	{
		private const string VSKey = @"Software\Microsoft\VisualStudio\7.1";
		private const string SetupKey = VSKey + @"\Setup\VS";
		private const string ConvertersKey = VSKey + @"\Converters";
		private const string ConnectValue = "{1dfb7550-c19d-41b1-85e8-0d862c6479b6}";
		private const string WizardLineEnd = "|PHP to ASP.NET Migration Wizard|Converts PHP files to an ASP.NET Web Application|1";

		private readonly string envDir;
		private readonly bool vsKeyExisted;

		public VSIntegrationTests()
		{
			envDir = Path.Combine(Path.GetTempPath(), "vsenv-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(envDir);
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(VSKey))
				vsKeyExisted = key != null;
		}

		public void Dispose()
		{
			if (!vsKeyExisted)
				Registry.LocalMachine.DeleteSubKeyTree(VSKey, false);
			Directory.Delete(envDir, true);
			if (File.Exists(envDir + "\\convert.dir"))
				File.Delete(envDir + "\\convert.dir");
		}

		/// <summary>
		/// The file Connect reads as EnvironmentDirectory + "\convert.dir": without MONO_IOMAP
		/// Mono takes the backslash as part of the name.
		/// </summary>
		private string ConvertDir
		{
			get
			{
				if (Path.DirectorySeparatorChar == '/' && Environment.GetEnvironmentVariable("MONO_IOMAP") == null)
					return envDir + "\\convert.dir";
				return Path.Combine(envDir, "convert.dir");
			}
		}

		private void SeedEnvironmentKey()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SetupKey))
				key.SetValue("EnvironmentDirectory", envDir);
		}

		private static object ConvertersValue()
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(ConvertersKey))
				return key == null ? null : key.GetValue(ConnectValue);
		}

		private string[] Lines()
		{
			return File.ReadAllLines(ConvertDir);
		}

		private static void Install()
		{
			new ZenleTia.PHPCA.VSIntegration.Installer().Install(new Hashtable());
		}

		private static void Uninstall()
		{
			new ZenleTia.PHPCA.VSIntegration.Installer().Uninstall(new Hashtable());
		}

		/// <summary>The application object: Globals and its indexer store what is set.</summary>
		class FakeDTE : RealProxy
		{
			private readonly Hashtable globals;

			public FakeDTE(Type type, Hashtable globals) : base(type) { this.globals = globals; }

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				object result = null;
				if (call.MethodName == "get_Globals")
					result = new FakeDTE(typeof(Globals), globals).GetTransparentProxy();
				else if (call.MethodName == "set_VariableValue")
					globals[call.Args[0]] = call.Args[1];
				else
					throw new NotImplementedException(call.MethodName);
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void ExecuteOpensTheWizardAndHandsBackAnEmptyPathAfterCancel()
		{
			Hashtable globals = new Hashtable();
			globals["converters_FullPathToNewProjectFile"] = "from an earlier run";
			object application = new FakeDTE(typeof(_DTE), globals).GetTransparentProxy();
			object[] contextParams = new object[0];
			object[] customParams = new object[0];
			wizardResult result = wizardResult.wizardResultFailure;
			bool opened = false;

			// Cancels the wizard once its modal loop runs.
			EventHandler cancel = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (form is WizardForm && form.Visible)
					{
						opened = true;
						((Button)form.Controls.Find("btn_Cancel", true)[0]).PerformClick();
					}
				}
			};
			Application.Idle += cancel;
			try
			{
				new Connect().Execute(application, IntPtr.Zero, ref contextParams, ref customParams, ref result);
			}
			finally
			{
				Application.Idle -= cancel;
			}

			Assert.True(opened);
			Assert.Equal(wizardResult.wizardResultSuccess, result);
			Assert.Equal("", globals["converters_FullPathToNewProjectFile"]);
		}

		[Fact]
		public void InstallAddsTheWizardOnceAndUninstallRemovesIt()
		{
			SeedEnvironmentKey();
			File.WriteAllLines(ConvertDir, new[] { "other.vsz|other.bmp|Other|Other converter|1" });

			Install();
			Install();
			string[] lines = Lines();
			Assert.Equal(2, lines.Length);
			Assert.Equal("other.vsz|other.bmp|Other|Other converter|1", lines[0]);
			Assert.EndsWith(WizardLineEnd, lines[1]);
			Assert.Contains("PhpToNet.vsz|", lines[1]);
			Assert.Equal("ZenleTia.PHPCA.VSIntegration.Connect", ConvertersValue());

			Uninstall();
			Assert.Equal(new[] { "other.vsz|other.bmp|Other|Other converter|1" }, Lines());
			Assert.Null(ConvertersValue());
		}

		[Fact]
		public void ConvertDirDropsDuplicatesAndKeepsOtherLines()
		{
			SeedEnvironmentKey();
			File.WriteAllLines(ConvertDir, new string[0]);
			Install();
			string wizardLine = Lines()[0];

			File.WriteAllLines(ConvertDir, new[] { "a", wizardLine, "b", wizardLine, "c" });
			Install();
			Assert.Equal(new[] { "a", "b", "c", wizardLine }, Lines());

			File.WriteAllLines(ConvertDir, new[] { wizardLine, "a", wizardLine, "b" });
			Uninstall();
			Assert.Equal(new[] { "a", "b" }, Lines());
		}

		[Fact]
		public void MissingKeyOrConvertDirLeavesEverythingUnchanged()
		{
			if (vsKeyExisted)
				return;
			File.WriteAllLines(ConvertDir, new[] { "a" });
			Install();
			Assert.Equal(new[] { "a" }, Lines());
			Assert.Null(Registry.LocalMachine.OpenSubKey(VSKey));

			// With the key but without convert.dir not even the registry value is written.
			File.Delete(ConvertDir);
			SeedEnvironmentKey();
			Install();
			Assert.False(File.Exists(ConvertDir));
			Assert.Null(ConvertersValue());
		}
	}
}
