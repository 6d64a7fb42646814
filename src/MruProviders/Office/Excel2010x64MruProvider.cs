/*
 * Exports an IMruProvider with id "excel2010x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Excel2010x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Excel2010x64MruProvider()
      : base("excel2010x64", new ConstantApplicationIdProvider("6e855c85de07bc6a")) {
    }
  }
}
