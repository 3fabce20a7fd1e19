/*
 * Exposes a COM-visible engine that wraps one evaluator, created and initialized in the
 * constructor and then registered with MapManager. Eval passes each string to that evaluator. When
 * evaluation throws, the message and stack trace are kept for GetFatalErrorString and the
 * exception is rethrown to the caller.
 */
using System;
using System.Runtime.InteropServices;
using Zenletia.Kablok.Runtime.utils;

[assembly: CLSCompliant(false)]
namespace Zenletia.PHPCA
{
	/// <summary>
	/// PHP Converter Engine
	/// </summary>

    [Guid("4AA46D2A-D13A-4150-B601-3C155E70EFDE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Zenletia.PHPConvert.Kablok.Engine")]
    [ComVisible(true)]
    public class Engine : _Engine
    {
		private mainclass m_evaluator;
        /// <summary>
        /// Stays null until an Eval call fails. Each later failure overwrites it, and a successful
        /// Eval does not clear it.
        /// </summary>
        private String m_strFatalErrorString;		

        void Log(String str)
        {
        }

        public Engine()
        {
            m_evaluator = new mainclass();
            m_evaluator.initialize();

            MapManager.SetMain(m_evaluator);
        }

        public void GetMaps(bool useExtMaps)
        {
            MapManager.LoadVJMapsAssembly(useExtMaps);
        }

		public String GetFatalErrorString()
		{
			return m_strFatalErrorString;
		}

		public void Eval(String strEval)
		{
            Log("Start Eval");
			try
			{
				m_evaluator.evaluate(strEval);
			}
			catch(Exception e)
			{
				// The message and stack trace are joined with no separator between them.
				m_strFatalErrorString = e.Message + e.StackTrace;
				throw e;
			}
            Log("End Eval");
		}	
    }

	[Guid("DC3729D4-475E-4060-A998-D9F757D9AD6E")]
    [ComVisible(true)]
    public interface _Engine
    {
        void Eval(String strEval);
		String GetFatalErrorString();
        void GetMaps(bool useExtMaps);
    }
}
