/*
 * Exports an IMruProvider with id "excel2016Professionalx64" that hands a fixed application id
 * string to JumpListBasedOfficeMruFileProvider, with no other behaviour added.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2016Professionalx64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2016Professionalx64MruProvider()
      : base("excel2016Professionalx64", new ConstantApplicationIdProvider("beb8bc0ef1324736")) {
    }
  }
}
