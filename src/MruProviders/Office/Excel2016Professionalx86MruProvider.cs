/*
 * Exports an IMruProvider with id "excel2016Professionalx86" that hands a fixed application id
 * string to JumpListBasedOfficeMruFileProvider, with no other behaviour added.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2016Professionalx86MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2016Professionalx86MruProvider()
      : base("excel2016Professionalx86", new ConstantApplicationIdProvider("48044e483d765274")) {
    }
  }
}
