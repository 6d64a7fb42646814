/*
 * Exports an IMruProvider with id "powerpoint2010x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider, adding nothing else.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2010x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public PowerPoint2010x64MruProvider()
      : base("powerpoint2010x64", new ConstantApplicationIdProvider("5f6e7bc0fb699772")) {
    }
  }
}
