/*
 * Exports an IMruProvider with id "word2016x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Word2016x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Word2016x64MruProvider()
      : base("word2016x64", new ConstantApplicationIdProvider("fb3b0dbfee58fac8")) {
    }
  }
}
