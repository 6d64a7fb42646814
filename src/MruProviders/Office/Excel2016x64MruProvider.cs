/*
 * Exports an IMruProvider with id "excel2016x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2016x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2016x64MruProvider()
      : base("excel2016x64", new ConstantApplicationIdProvider("b8ab77100df80ab2")) {
    }
  }
}
