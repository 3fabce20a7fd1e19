/*
 * Holds string atoms naming session members and paths, plus compound slots, shared as public
 * static fields by the session closures. The string atoms are created when the class is
 * initialised. Each `Kcompound` field starts null; code that needs one builds a one-element
 * compound and assigns it on first use, as the unset closure does with `SessionCompound` and
 * `HttpContextCompound`. Later callers then reuse that stored instance.
 */
using System;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Kcompound = Zenletia.Kablok.Runtime.parser.sexpressions.compounds.Compound;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.exceptions;
using Zenletia.Kablok.Utils;
using Zenletia.Kablok.Runtime.utils;
namespace Zenletia.PHPCA.Maps.pH__Sftdvf_QIQNBQT_TfttjpoGvodujpot_Sfmfbtf_TfttjpoGvodujpot_nmtq
{
[Serializable]
public class SessionConstants
{
  public static StringAtom AbandonString = new StringAtom("Abandon");
  public static StringAtom SessionSupportString = new StringAtom("SessionSupport");
  public static StringAtom ThisString = new StringAtom("this");
  public static StringAtom HttpContextString = new StringAtom("HttpContext");
  /// <summary>
  /// Null until first assigned; the unset closure fills it with a one-element compound holding
  /// `SessionString` and reuses it afterwards.
  /// </summary>
  public static Kcompound SessionCompound = null;
  public static StringAtom SessionIdString = new StringAtom("SessionID");
  public static StringAtom SessionString = new StringAtom("Session");
  public static StringAtom RegisterString = new StringAtom("Register");
  /// <summary>
  /// The whole dotted path as one atom, whereas the unset closure combines separate `HttpContext`,
  /// `Current` and `Session` atoms through `%dot`.
  /// </summary>
  public static StringAtom HttpSessionPathString = new StringAtom("HttpContext.Current.Session");
  public static StringAtom DummyTargetString = new StringAtom("dummytarget");
  public static StringAtom RemoveString = new StringAtom("Remove");
  public static StringAtom RemoveAllString = new StringAtom("RemoveAll");
  /// <summary>
  /// Null here; it holds a value only if some caller assigns one.
  /// </summary>
  public static Kcompound LookupCompound = null;
  public static Kcompound ReserveCompound = null;
  /// <summary>
  /// Filled on first use with a compound holding `HttpContextString`, in the same way as
  /// `SessionCompound`.
  /// </summary>
  public static Kcompound HttpContextCompound = null;
  public static StringAtom TimeoutString = new StringAtom("Timeout");
  public static StringAtom CurrentString = new StringAtom("Current");
  public static Kcompound SpareCompound = null;
  public static StringAtom SessionDestroyString = new StringAtom("session_destroy");
  public static Kcompound PendingCompound = null;
}
}
