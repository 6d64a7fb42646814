/*
 * Exports an IMruProvider with id "powerpoint2016x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider, adding nothing else.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2016x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public PowerPoint2016x64MruProvider()
      : base("powerpoint2016x64", new ConstantApplicationIdProvider("d00655d2aa12ff6d")) {
    }
  }
}
