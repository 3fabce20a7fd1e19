using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Zenletia.PHPCA
{
	/// <summary>
	/// The fixed GUID gives COM clients a stable identity for this interface, so it must not
	/// change.
	/// </summary>
	[GuidAttribute("698A07A7-21DC-41c8-8CF8-00FBAF00D654"),ComVisible(true)]
	public interface _AssemblyResources
	{

		int GetNumAssemblys();									//Number of assemblys to process(for hasp resource file 1)
																//gets the number of assemblies to process, for the indecated resource file index_
		int GetNumEwi(int i);									//Number of Errors, Warnings and Info messages for resource file index i
																//returns the number of ewi messages for the list i(starts at 0)_
		bool GetEwi (int i, string ID);							//Get the ewi message with ID=i for resource file index j
																//returns false if nexi is incorrectly set_
		int  GetEwiType();										//Returns the type (Error=1,Warning=2,Information=3)
																//of the current ewi
		string GetEwiText();									//Returns the text associated with the current ewi
		string GetEwiLink();									//Returns the ulr of the current ewi
		int GetEwiOffset();										//Returns the PHP line the ewi was created for
		string GetEwiDll();										//Returns the reference name the ewi was created for
		int GetNumRef (int i);									//Number of References for resource file id i
																//returns the number of References for resource file id i
		bool GetRef (int i, string ID);							//Get the reference with ID=i for resource file i
																//returns false if the requested id is incorrent
		int GetRefType();										//Returns the type of the requested rererence
																//(.NET=1, COM=2, COM-Ole=3, WS=4, Loose-File=5)
		string GetRefName();									//Returns the name of the requested reference
																//includes the file extension i.e "System.System.Xml" for Xml.Dll
		string GetRefGUID();									//Returns the GUID of the requested reference (if it is a COM-OLE reference)
		string GetRefVersion();									//Returns the version of the requEsted reference
																//(for WS-X.X returns "X.X"
		string GetRefLCID();									//Returns the LCID of the requested reference
																//(only for COM-OLE references, for others returns "")
		string GetRefAssemblyName();							//Returns the associated Assembly Name for the reference
					                                            //(for Loose File type, returns "")
    }
}
