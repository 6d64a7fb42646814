/*
 * Hands the executable provider classes to MEF as an explicit list of types. Composition builds
 * each listed type as a part and collects its exports, so each class that declares
 * [Export(typeof(IExecutableProvider))] becomes one of the IExecutableProvider instances that
 * importers receive. Adding a provider takes two steps: write the class with that export
 * attribute, and add its type to this list.
 */
using System.ComponentModel.Composition.Hosting;

namespace Cyteno.Emaroo.ExecutableProviders
{
    /// <summary>
    /// The executable providers the composition container sees: one per MRU provider that
    /// MruProviderCatalog lists, paired by id, and Notepad, which the "open in text editor"
    /// command uses. A provider class that is not listed here is never discovered.
    /// </summary>
    public class ExecutableProviderCatalog : TypeCatalog
    {
        /// <summary>
        /// The whole list goes to the base constructor once, so the set of providers is fixed when
        /// the catalog is created and no assembly is scanned at run time. Each release, edition and
        /// architecture that has its own class needs its own entry. The groups follow the provider
        /// namespaces, and within a group the classes differ only in what they pass to their shared
        /// base.
        /// </summary>
        public ExecutableProviderCatalog()
            : base(new[]
            {
                typeof(VisualStudio.VisualStudio2017CommunityExecutableProvider),
                typeof(VisualStudio.VisualStudio2017ProfessionalExecutableProvider),
                typeof(VisualStudio.VisualStudio2017EnterpriseExecutableProvider),
                typeof(VisualStudio.VisualStudio2019CommunityExecutableProvider),
                typeof(VisualStudio.VisualStudio2019ProfessionalExecutableProvider),
                typeof(VisualStudio.VisualStudio2019EnterpriseExecutableProvider),
                typeof(VisualStudio.VisualStudio2022CommunityExecutableProvider),
                typeof(VisualStudio.VisualStudio2022ProfessionalExecutableProvider),
                typeof(VisualStudio.VisualStudio2022EnterpriseExecutableProvider),
                typeof(VisualStudio.VisualStudio2026CommunityExecutableProvider),
                typeof(VisualStudio.VisualStudio2026ProfessionalExecutableProvider),
                typeof(VisualStudio.VisualStudio2026EnterpriseExecutableProvider),
                typeof(VisualStudio.VisualStudioCodeX64ExecutableProvider),

                typeof(Blend.Blend4ExecutableProvider),
                typeof(Blend.Blend5ExecutableProvider),
                typeof(Blend.Blend12ExecutableProvider),

                typeof(Office.Word2007ExecutableProvider),
                typeof(Office.Word2010x64ExecutableProvider),
                typeof(Office.Word2010x86ExecutableProvider),
                typeof(Office.Word2013x64ExecutableProvider),
                typeof(Office.Word2013x86ExecutableProvider),
                typeof(Office.Word2016x64ExecutableProvider),
                typeof(Office.Word2016x86ExecutableProvider),
                typeof(Office.Word2016Professionalx64ExecutableProvider),
                typeof(Office.Word2016Professionalx86ExecutableProvider),

                typeof(Office.Excel2007ExecutableProvider),
                typeof(Office.Excel2010x64ExecutableProvider),
                typeof(Office.Excel2010x86ExecutableProvider),
                typeof(Office.Excel2013x64ExecutableProvider),
                typeof(Office.Excel2013x86ExecutableProvider),
                typeof(Office.Excel2016x64ExecutableProvider),
                typeof(Office.Excel2016x86ExecutableProvider),
                typeof(Office.Excel2016Professionalx64ExecutableProvider),
                typeof(Office.Excel2016Professionalx86ExecutableProvider),

                typeof(Office.PowerPoint2007ExecutableProvider),
                typeof(Office.PowerPoint2010x64ExecutableProvider),
                typeof(Office.PowerPoint2010x86ExecutableProvider),
                typeof(Office.PowerPoint2013x64ExecutableProvider),
                typeof(Office.PowerPoint2013x86ExecutableProvider),
                typeof(Office.PowerPoint2016x64ExecutableProvider),
                typeof(Office.PowerPoint2016x86ExecutableProvider),
                typeof(Office.PowerPoint2016Professionalx64ExecutableProvider),
                typeof(Office.PowerPoint2016Professionalx86ExecutableProvider),

                typeof(Explorer.Explorerx64ExecutableProvider),
                typeof(Explorer.Explorerx86ExecutableProvider),

                typeof(Adobe.PhotoshopCC2026x64ExecutableProvider),
                typeof(Adobe.PhotoshopCC2025x64ExecutableProvider),
                typeof(Adobe.IllustratorCC2026x64ExecutableProvider),
                typeof(Adobe.IllustratorCC2025x64ExecutableProvider),
                typeof(Adobe.InDesignCC2025x64ExecutableProvider),
                typeof(Adobe.InDesignCC2026x64ExecutableProvider),

                typeof(Affinity.AffinityPhotoExecutableProvider),
                typeof(Affinity.AffinityDesignerExecutableProvider),

                typeof(Misc.NotepadPlusPlusExecutableProvider),
                typeof(Misc.TyporaExecutableProvider),
                typeof(Misc.NotepadExecutableProvider),
            })
        {
        }
    }
}
