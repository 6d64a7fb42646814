/*
 * Exports an IMruProvider with id "excel2013x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2013x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2013x64MruProvider()
      : base("excel2013x64", new ConstantApplicationIdProvider("69bacc0499d41c4")) {
    }
  }
}
