/*
 * Static helpers for appending text to files and for turning hexadecimal integer strings into
 * signed values. The debug log keeps its file name in static state: InitDebugFile must run first
 * to create or truncate the file, and each AppendDebugFile then reopens it, writes one line and
 * closes it.
 */
using System;
using System.IO;

namespace Zenletia.PHPCA
{
	public class Utils
	{
		static private string FileName;
		static private StreamWriter NewFile;
		public Utils()
		{
		}

        public static int WriteProfilingResults (string FileName, string ProfilingResults)
        {
            StreamWriter NewFile;
            if (File.Exists(FileName))
            {
                NewFile = File.AppendText (FileName);
            }
            else
            {
                NewFile = File.CreateText (FileName);
            }
            NewFile.Write (ProfilingResults);
            NewFile.Close();
            return 0;
        }
        public static int InitDebugFile (String Name)
        {
            FileName = Name;
            NewFile = File.CreateText (Name);
            NewFile.Close();
            return 0;
        }
        public static int AppendDebugFile (String Line)
        {
            NewFile = File.AppendText (FileName);
            NewFile.WriteLine (Line);
            NewFile.Close();
            return 0;
        }
        // Given an hexadecimal string and an integer constant code for INT8,INT16 or INT32.
		// Returns the value using one's complement representation
		public static long GetDecimalOnesComplement (string HexValue, byte type)
		{
			string sign = "";
			// Decodes as two's complement of the given width: for type 2, "FF" is 255, bit 0x80 is
			// set, ~255+1 masked to 0xFF is 1, so the result is -1, while "7F" stays 127. Other
			// type codes skip masking and sign handling.
			ulong val = System.Convert.ToUInt64(HexValue, 16);
			switch (type)
			{
				case 2: // INT8
					if ((val & 0x80) > 0)
					{
						val = ~(val) + 0x1;
						sign = "-";
					}
					val = val & 0xFF;
					break;
				case 4: // INT16
					if ((val & 0x8000) > 0)
					{
						val = ~(val) + 0x1;
						sign = "-";
					}
					val = val & 0xFFFF;
					break;
				case 8: // INT32
					if ((val & 0x80000000) > 0)
					{
						val = ~(val) + 0x1;
						sign = "-";
					}
					val = val & 0xFFFFFFFF;
					break;
			}
			return Convert.ToInt64(sign+val.ToString());
		}
	}
}
