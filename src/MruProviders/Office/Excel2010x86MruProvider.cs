/*
 * Exports an IMruProvider with id "excel2010x86" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2010x86MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2010x86MruProvider()
      : base("excel2010x86", new ConstantApplicationIdProvider("9839aec31243a928")) {
    }
  }
}
