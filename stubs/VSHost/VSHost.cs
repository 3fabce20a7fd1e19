// Stand-in for Visual Studio (the host program of part 028, which is not rebuilt). It does the
// host's part only: an application object whose Globals keeps what is set on it, a main window,
// Connect.Execute called on an STA thread with that window as owner, and the global
// converters_FullPathToNewProjectFile printed afterwards.
// Run: mono bin/VSHost.exe   (xvfb-run -a mono bin/VSHost.exe where there is no display)
using System;
using System.Collections;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Windows.Forms;
using EnvDTE;
using ZenleTia.PHPCA.VSIntegration;

class VSHost
{
	/// <summary>
	/// The application object (_DTE) and its Globals: only get_Globals and the Globals
	/// indexer (VariableValue) are answered.
	/// </summary>
	class HostObject : RealProxy
	{
		Hashtable globals;

		public HostObject(Type type, Hashtable globals) : base(type) { this.globals = globals; }

		public override IMessage Invoke(IMessage msg)
		{
			IMethodCallMessage call = (IMethodCallMessage)msg;
			object result = null;
			if (call.MethodName == "get_Globals")
				result = new HostObject(typeof(Globals), globals).GetTransparentProxy();
			else if (call.MethodName == "get_VariableValue")
				result = globals[call.Args[0]];
			else if (call.MethodName == "set_VariableValue")
				globals[call.Args[0]] = call.Args[1];
			else
				throw new NotImplementedException(call.MethodName);
			return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
		}
	}

	static void Main()
	{
		Hashtable globals = new Hashtable();
		wizardResult result = wizardResult.wizardResultCancel;
		System.Threading.Thread ui = new System.Threading.Thread(delegate()
		{
			object application = new HostObject(typeof(_DTE), globals).GetTransparentProxy();
			Form mainWindow = new Form();
			mainWindow.Text = "Visual Studio (stand-in)";
			mainWindow.Size = new System.Drawing.Size(640, 480);
			mainWindow.Show();
			object[] contextParams = new object[0];
			object[] customParams = new object[0];
			new Connect().Execute(application, mainWindow.Handle, ref contextParams, ref customParams, ref result);
			mainWindow.Close();
		});
		ui.SetApartmentState(ApartmentState.STA);
		ui.Start();
		ui.Join();
		Console.WriteLine("wizardResult: " + result);
		Console.WriteLine("converters_FullPathToNewProjectFile: " + globals["converters_FullPathToNewProjectFile"]);
	}
}
