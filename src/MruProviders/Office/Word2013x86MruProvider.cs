/*
 * Exports an IMruProvider with id "word2013x86" that hands a fixed application id string to
 * JumpListBasedOfficeMruFileProvider.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Word2013x86MruProvider : JumpListBasedOfficeMruFileProvider {
    public Word2013x86MruProvider()
      : base("word2013x86", new ConstantApplicationIdProvider("a4a5324453625195")) {
    }
  }
}
