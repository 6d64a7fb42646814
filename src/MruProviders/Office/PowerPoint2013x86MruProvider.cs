/*
 * Exports an IMruProvider with id "powerpoint2013x86" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider, adding nothing else.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2013x86MruProvider : JumpListBasedOfficeMruFileProvider {
    public PowerPoint2013x86MruProvider()
      : base("powerpoint2013x86", new ConstantApplicationIdProvider("8fdb062f1e486cac")) {
    }
  }
}
