/*
 * Exports an IMruProvider with id "powerpoint2013x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider, adding nothing else.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2013x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public PowerPoint2013x64MruProvider()
      : base("powerpoint2013x64", new ConstantApplicationIdProvider("4cc9bcff1a772a63")) {
    }
  }
}
