/*
 * Exports an IMruProvider with id "word2013x64" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Word2013x64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Word2013x64MruProvider()
      : base("word2013x64", new ConstantApplicationIdProvider("47bb2136fda3f1ed")) {
    }
  }
}
