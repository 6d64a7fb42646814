/*
 * Exports an IMruProvider with id "powerpoint2016Professionalx86" that hands a fixed application
 * id string to JumpListBasedOfficeMruFileProvider, with no other behaviour added.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2016Professionalx86MruProvider : JumpListBasedOfficeMruFileProvider {
    public PowerPoint2016Professionalx86MruProvider()
      : base("powerpoint2016Professionalx86", new ConstantApplicationIdProvider("bb334f6f3d6bab9f")) {
    }
  }
}
