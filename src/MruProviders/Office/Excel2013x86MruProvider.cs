/*
 * Exports an IMruProvider with id "excel2013x86" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2013x86MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2013x86MruProvider()
      : base("excel2013x86", new ConstantApplicationIdProvider("f0275e8685d95486")) {
    }
  }
}
