/*
 * Keeps one shared set of s-expression atoms and compound slots as public static fields of a
 * single class, so every piece of code that names a field gets the same object. Most string atoms
 * hold .NET type and member names from System.IO. Others hold bare member names or names qualified
 * with a FileSystemSupport prefix. Two integer atoms sit among them. The Compound fields start
 * empty and hold null until some caller stores a tree in them. Every field is static and writable,
 * so a value stored in any field is seen by all users of the class.
 */
using System;
using System.IO;
using Zenletia.Kablok.Runtime;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using utils = Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_GjmfTztufnGvodujpot_Sfmfbtf_GjmfTztufnGvodujpot_nmtq
{
	#region Xoxnbq_eip
	/// <summary>
	/// The AST map
	/// </summary>
	[Serializable()]
	public class xxxxx
	{
		#region Sibololt
	    /// <summary>
	    /// Each Compound slot has a null initializer, so reading one before a value is stored gives
	    /// null, and calling a member on it throws NullReferenceException. The fields are static,
	    /// so a stored value lives once per process rather than per instance. Assigning one again
	    /// replaces it for every reader.
	    /// </summary>
	    public static Compound z1135 = null;
	    public static Compound m654 = null;
	    public static Compound m502 = null;
	    public static Compound z1251 = null;
	    public static Compound m488 = null;
	    public static Compound z1629 = null;
	    public static Compound m428 = null;
	    public static Compound m240 = null;
	    public static Compound m418 = null;
	    public static Compound m616 = null;
	    public static Compound z1397 = null;
	    public static Compound m564 = null;
	    public static Compound m368 = null;
	    public static Compound m238 = null;
	    public static Compound m214 = null;
	    public static Compound z1193 = null;
	    public static Compound z1125 = null;
	    public static Compound m48 = null;
	    public static Compound m28 = null;
	    public static Compound z1357 = null;
	    public static Compound m182 = null;
	    public static Compound z1347 = null;
	    public static Compound m14 = null;
	    public static Compound m294 = null;
	    public static Compound z1757 = null;
	    public static Compound m146 = null;
	    public static Compound m740 = null;
	    public static Compound z1279 = null;
	    public static Compound m696 = null;
		#endregion Sibololt

		#region Tusjoht
	    /// <summary>
	    /// The atoms below are built by static field initializers, which the runtime runs before
	    /// any static field of the class is first read. Each field already holds its atom when
	    /// accessed. Each new expression makes a separate object, so comparing by reference through
	    /// a given field sees the same atom every time, unless that field is reassigned.
	    /// </summary>
	    public static StringAtom m94 = new StringAtom("Copy");
	    public static StringAtom z1367 = new StringAtom("FileType");
	    /// <summary>
	    /// Qualified FileSystemSupport names come in two spellings: with a leading dot as here, and
	    /// without one as in m486 and m562. The dot is part of the stored text, so an exact string
	    /// comparison treats the two forms as different values.
	    /// </summary>
	    public static StringAtom z1249 = new StringAtom(".FileSystemSupport.ReadContents");
	    public static StringAtom m486 = new StringAtom("FileSystemSupport.Write");
	    public static StringAtom z1729 = new StringAtom("GetTempFileName");
	    public static StringAtom z1615 = new StringAtom("ParseINI");
	    public static StringAtom z1685 = new StringAtom("Move");
	    /// <summary>
	    /// Atoms like this one store a full dotted path of namespace, type and member as plain
	    /// text. Nothing here binds it to the real System.IO member, so the compiler does not check
	    /// the spelling.
	    /// </summary>
	    public static StringAtom z1239 = new StringAtom("System.IO.Directory.Exists");
	    public static StringAtom m194 = new StringAtom("");
	    public static StringAtom m180 = new StringAtom(".FileSystemSupport.ReadByte");
	    public static StringAtom z1563 = new StringAtom("IsWritable");
	    /// <summary>
	    /// Not every entry is text. This field and z1215 are IntegerAtom values built from long
	    /// literals, so they carry a 64-bit integer instead of a string.
	    /// </summary>
	    public static IntegerAtom z1489 = new IntegerAtom(-1L);
	    public static StringAtom z1515 = new StringAtom("Directory");
	    public static StringAtom m562 = new StringAtom("FileSystemSupport.IsWritable");
	    public static StringAtom z1191 = new StringAtom(".FileSystemSupport.ReadCSV");
	    public static StringAtom z167 = new StringAtom("System.IO.File.SetAttributes");
	    public static StringAtom z1105 = new StringAtom("Delete");
	    public static StringAtom m694 = new StringAtom("FileSystemSupport.Rewind");
	    public static StringAtom z1213 = new StringAtom("ReadLine");
	    public static StringAtom z1171 = new StringAtom("Flush");
	    public static StringAtom z1237 = new StringAtom("System.IO.File.Exists");
	    /// <summary>
	    /// Some members appear in two forms kept as separate atoms. Here it is the qualified
	    /// System.IO.FileStream.Position, while m160 holds the bare Position.
	    /// </summary>
	    public static StringAtom m158 = new StringAtom("System.IO.FileStream.Position");
	    public static StringAtom m30 = new StringAtom("Path");
	    public static StringAtom m398 = new StringAtom("r");
	    public static StringAtom m396 = new StringAtom("FileOpen");
	    public static StringAtom z1675 = new StringAtom("GetFullPath");
	    public static StringAtom m192 = new StringAtom("ReadCSV");
	    public static StringAtom m446 = new StringAtom("System.IO.FileStream.Seek");
	    public static StringAtom m752 = new StringAtom("Now");
	    public static StringAtom m516 = new StringAtom("Exists");
	    public static StringAtom z1295 = new StringAtom("GetLastWriteTime");
	    public static StringAtom z1145 = new StringAtom("Close");
	    public static StringAtom z147 = new StringAtom("BaseName");
	    public static StringAtom z1113 = new StringAtom("GetDirectoryName");
	    public static StringAtom z113 = new StringAtom("dummytarget");
	    public static StringAtom m124 = new StringAtom("GetDiskFreeSpace");
	    public static StringAtom m104 = new StringAtom("System.IO.File.Delete");
	    public static StringAtom m346 = new StringAtom("System.IO.File.GetAttributes");
	    public static StringAtom z1305 = new StringAtom("GetCreationTime");
	    public static StringAtom m366 = new StringAtom(".FileSystemSupport.FileType");
	    public static StringAtom m278 = new StringAtom("FileToArray");
	    /// <summary>
	    /// SeekOrigin is stored as a bare type name and Begin on z1449 as a bare member name. They
	    /// are two atoms rather than one combined dotted string.
	    /// </summary>
	    public static StringAtom m448 = new StringAtom("SeekOrigin");
	    public static StringAtom z1749 = new StringAtom("System.IO.File.SetLastWriteTime");
	    public static StringAtom z1417 = new StringAtom("OutputContents");
	    public static StringAtom z1161 = new StringAtom("Length");
	    public static StringAtom m416 = new StringAtom(".FileSystemSupport.OutputContents");
	    public static StringAtom z1427 = new StringAtom("Read");
	    public static StringAtom m356 = new StringAtom("System.IO.FileInfo");
	    public static StringAtom m728 = new StringAtom("System.IO.Path.GetTempFileName");
	    public static StringAtom z1739 = new StringAtom("TempFile");
	    public static StringAtom m134 = new StringAtom("GetDiskSize");
	    public static StringAtom m628 = new StringAtom("PathInfo");
	    public static StringAtom z129 = new StringAtom("IO");
	    public static StringAtom z1293 = new StringAtom("Timestamp");
	    /// <summary>
	    /// This integer atom, like z1489, is created once and shared. Whoever needs the number
	    /// reads this field instead of building a new IntegerAtom.
	    /// </summary>
	    public static IntegerAtom z1215 = new IntegerAtom(1024L);
	    public static StringAtom m684 = new StringAtom("System.IO.File.Move");
	    public static StringAtom z1447 = new StringAtom("Seek");
	    public static StringAtom m738 = new StringAtom("FileSystemSupport.TempFile");
	    public static StringAtom m756 = new StringAtom("NewDateTime");
	    public static StringAtom z1705 = new StringAtom("System.IO.Directory.Delete");
	    public static StringAtom m506 = new StringAtom(".FileSystemSupport.Glob");
	    public static StringAtom m652 = new StringAtom("FileSystemSupport.OutputFile");
	    public static StringAtom z127 = new StringAtom("System");
	    public static StringAtom z1277 = new StringAtom(".FileSystemSupport.FileToArray");
	    public static StringAtom m144 = new StringAtom(".FileSystemSupport.Close");
	    public static StringAtom m614 = new StringAtom("FileSystemSupport.ParseINI");
	    public static StringAtom m594 = new StringAtom("System.IO.Directory.CreateDirectory");
	    public static StringAtom z1477 = new StringAtom("SetLength");
	    public static StringAtom m304 = new StringAtom("System.IO.File.GetCreationTime");
	    public static StringAtom m170 = new StringAtom("System.IO.FileStream.Flush");
	    public static StringAtom m750 = new StringAtom("SetLastWriteTime");
	    public static StringAtom z1653 = new StringAtom("OutputFile");
	    public static StringAtom z1449 = new StringAtom("Begin");
	    public static StringAtom z1501 = new StringAtom("Glob");
	    public static StringAtom z1595 = new StringAtom("CreateDirectory");
	    public static StringAtom z1123 = new StringAtom(".FileSystemSupport.GetDiskFreeSpace");
	    public static StringAtom m250 = new StringAtom("ReadContents");
	    public static StringAtom z193 = new StringAtom("System.IO.File.Copy");
	    public static StringAtom z1751 = new StringAtom("DateTime");
	    public static StringAtom m292 = new StringAtom("DateTimeSupport");
	    public static StringAtom m68 = new StringAtom("File");
	    public static StringAtom m212 = new StringAtom(".FileSystemSupport.ReadLine");
	    public static StringAtom z169 = new StringAtom("SetAttributes");
	    public static StringAtom z1181 = new StringAtom("ReadByte");
	    public static StringAtom z131 = new StringAtom("GetFileName");
	    public static StringAtom m160 = new StringAtom("Position");
	    public static StringAtom z1395 = new StringAtom(".FileSystemSupport.FileOpen");
	    public static StringAtom z1487 = new StringAtom("Write");
	    public static StringAtom m476 = new StringAtom("System.IO.FileStream.SetLength");
	    public static StringAtom m46 = new StringAtom("FileSystemSupport");
	    public static StringAtom z1291 = new StringAtom("System.IO.File.GetLastWriteTime");
	    /// <summary>
	    /// Rewind pairs with m694, which holds FileSystemSupport.Rewind. Like the other short names
	    /// in this block, it has no namespace or type prefix.
	    /// </summary>
	    public static StringAtom z1695 = new StringAtom("Rewind");
		#endregion Tusjoht

	}
	#endregion Xoxnbq_eip
}
