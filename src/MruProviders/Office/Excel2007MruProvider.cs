/*
 * Exports an IMruProvider with id "excel2007" that passes the 32-bit registry view and the strings
 * "12.0" and "Excel" to OfficeMruProvider.
 */
using System.ComponentModel.Composition;

using Microsoft.Win32;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2007MruProvider : OfficeMruProvider {
    public Excel2007MruProvider()
      : base("excel2007", RegistryView.Registry32, "12.0", "Excel") {
    }
  }
}
