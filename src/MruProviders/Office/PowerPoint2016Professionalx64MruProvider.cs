/*
 * Exports an IMruProvider with id "powerpoint2016Professionalx64" that hands a fixed application
 * id string to JumpListBasedOfficeMruFileProvider, with no other behaviour added.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2016Professionalx64MruProvider : JumpListBasedOfficeMruFileProvider {
    public PowerPoint2016Professionalx64MruProvider()
      : base("powerpoint2016Professionalx64", new ConstantApplicationIdProvider("7821f5bf3954ed50")) {
    }
  }
}
