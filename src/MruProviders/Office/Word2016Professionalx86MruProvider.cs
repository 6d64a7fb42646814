/*
 * Exports an IMruProvider with id "word2016Professionalx86" that hands a fixed application id
 * string to JumpListBasedOfficeMruFileProvider, with no other behaviour added.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Word2016Professionalx86MruProvider : JumpListBasedOfficeMruFileProvider {
    public Word2016Professionalx86MruProvider()
      : base("word2016Professionalx86", new ConstantApplicationIdProvider("a18df73203b0340e")) {
    }
  }
}
