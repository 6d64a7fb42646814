/*
 * Exports an IMruProvider with id "word2016Professionalx64" that hands a fixed application id
 * string to JumpListBasedOfficeMruFileProvider, with no other behaviour added.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.MruProviders.Office {
  [Export(typeof(IMruProvider))]
  public class Word2016Professionalx64MruProvider : JumpListBasedOfficeMruFileProvider {
    public Word2016Professionalx64MruProvider()
      : base("word2016Professionalx64", new ConstantApplicationIdProvider("4293e440ad719476")) {
    }
  }
}
