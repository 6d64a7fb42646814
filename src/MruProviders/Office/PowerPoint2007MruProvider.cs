/*
 * Exports an IMruProvider with id "powerpoint2007" that passes the 32-bit registry view and the
 * strings "12.0" and "PowerPoint" to OfficeMruProvider.
 */
using System.ComponentModel.Composition;

using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class PowerPoint2007MruProvider : OfficeMruProvider {
    public PowerPoint2007MruProvider()
      : base("powerpoint2007", RegistryView.Registry32, "12.0", "PowerPoint") {
    }
  }
}
