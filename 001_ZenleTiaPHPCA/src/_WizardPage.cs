using System;

namespace ZenleTia.PHPCA
{
	/// <summary>
	/// A wizard page whose input is checked before the wizard leaves it.
	/// </summary>
	public interface _WizardPage
	{
		/// <summary>
		/// Returns false to keep the wizard on the page; the page shows its own message.
		/// </summary>
		bool VerifyData(WizardForm wizard);
	}
}
