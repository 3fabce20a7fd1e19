// Symbol fields that callers in this module use and no file of the module defines.
// Texts marked "placeholder" could not be derived from any use or definition.
using System;
using Zenletia.Kablok.Runtime.parser;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
namespace Zenletia.PHPCA.pH__Sftdvf_Usbotmbups_WK___Vujmt_Tubufnfou_Dpouspm_mtq {
  public partial class ExpressionSource {
    public static IntegerAtom m22590 = new IntegerAtom(1); // from use: the step enable-inhibit-requests adds to the counter
  }
}
