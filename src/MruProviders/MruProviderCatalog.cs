/*
 * Composition catalog that names the MRU provider classes explicitly instead of scanning
 * assemblies. Visual Studio, Blend, Word, Excel, PowerPoint, Explorer, Adobe, Affinity and
 * miscellaneous editor providers are grouped in that order. TypeCatalog builds a part from each
 * listed type, and the Export attributes on those classes make them available as IMruProvider. A
 * provider class that is not listed here is not part of this catalog, even if it carries an Export
 * attribute. The options argument is accepted by the constructor.
 */
using System.ComponentModel.Composition.Hosting;

namespace Cyteno.Emaroo.MruProviders {
  public class MruProviderCatalog : TypeCatalog {
    /// <summary>
    /// To add a source, create the provider class with its Export attribute and add its type to
    /// this array. Only types listed here are known to the catalog, so forgetting either step
    /// leaves the provider undiscovered. Types are referenced by namespace-qualified name relative
    /// to MruProviders, e.g. Office.Excel2007MruProvider.
    /// </summary>
    public MruProviderCatalog(MruProviderCatalogOptions options)
      : base(new[] {
        typeof(Visual_Studio.VS2017CommunityMruProvider),
        typeof(Visual_Studio.VS2017ProfessionalMruProvider),
        typeof(Visual_Studio.VS2017EnterpriseMruProvider),
        typeof(Visual_Studio.VS2019CommunityMruProvider),
        typeof(Visual_Studio.VS2019ProfessionalMruProvider),
        typeof(Visual_Studio.VS2019EnterpriseMruProvider),
        typeof(Visual_Studio.VS2022CommunityMruProvider),
        typeof(Visual_Studio.VS2022ProfessionalMruProvider),
        typeof(Visual_Studio.VS2022EnterpriseMruProvider),
        typeof(Visual_Studio.VS2026CommunityMruProvider),
        typeof(Visual_Studio.VS2026ProfessionalMruProvider),
        typeof(Visual_Studio.VS2026EnterpriseMruProvider),
        typeof(Visual_Studio.VisualStudioCodeX64MruProvider),

        typeof(Blend.Blend4MruProvider),
        typeof(Blend.Blend5MruProvider),
        typeof(Blend.Blend12MruProvider),

        typeof(Office.Word2007MruProvider),
        typeof(Office.Word2010x64MruProvider),
        typeof(Office.Word2010x86MruProvider),
        typeof(Office.Word2013x64MruProvider),
        typeof(Office.Word2013x86MruProvider),
        typeof(Office.Word2016x64MruProvider),
        typeof(Office.Word2016x86MruProvider),
        typeof(Office.Word2016Professionalx64MruProvider),
        typeof(Office.Word2016Professionalx86MruProvider),

        typeof(Office.Excel2007MruProvider),
        typeof(Office.Excel2010x64MruProvider),
        typeof(Office.Excel2010x86MruProvider),
        typeof(Office.Excel2013x64MruProvider),
        typeof(Office.Excel2013x86MruProvider),
        typeof(Office.Excel2016x64MruProvider),
        typeof(Office.Excel2016x86MruProvider),
        typeof(Office.Excel2016Professionalx64MruProvider),
        typeof(Office.Excel2016Professionalx86MruProvider),
          
        typeof(Office.PowerPoint2007MruProvider),
        typeof(Office.PowerPoint2010x64MruProvider),
        typeof(Office.PowerPoint2010x86MruProvider),
        typeof(Office.PowerPoint2013x64MruProvider),
        typeof(Office.PowerPoint2013x86MruProvider),
        typeof(Office.PowerPoint2016x64MruProvider),
        typeof(Office.PowerPoint2016x86MruProvider),
        typeof(Office.PowerPoint2016Professionalx64MruProvider),
        typeof(Office.PowerPoint2016Professionalx86MruProvider),
        
        typeof(Explorer.Explorerx64MruProvider),
        typeof(Explorer.Explorerx86MruProvider),

        typeof(Adobe.PhotoshopCC2026x64MruProvider),
        typeof(Adobe.PhotoshopCC2025x64MruProvider),
        typeof(Adobe.IllustratorCC2026x64MruProvider),
        typeof(Adobe.IllustratorCC2025x64MruProvider),
        typeof(Adobe.InDesignCC2025x64MruProvider),
        typeof(Adobe.InDesignCC2026x64MruProvider),

        typeof(Affinity.AffinityPhotoMruProvider),
        typeof(Affinity.AffinityDesignerMruProvider),

        typeof(Misc.NotepadPlusPlusMruProvider),
        typeof(Misc.TyporaMruProvider),
      }) {
    }
  }
}
