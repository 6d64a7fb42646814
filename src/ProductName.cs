/*
 * Looks up the text the program shows for a product id. The static constructor fills one table
 * once, and GetDisplayName only reads it. Family ids and unknown strings have no entry and yield
 * null, so callers must handle null. A name gives the version and, where a product has both
 * builds, the suffix "(64-bit)" or "(32-bit)".
 */
using System.Collections.Generic;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// Display names of the products, e.g. "Word 2016 (64-bit)", without access keys.
    /// </summary>
    public static class ProductName
    {
        /// <summary>
        /// Uses the default string comparer of Dictionary, which is ordinal and case-sensitive, so
        /// an id that differs from a key only in letter case finds nothing. Only the static
        /// constructor writes to the map; after it finishes the map is only read.
        /// </summary>
        private static readonly Dictionary<string, string> s_displayNameById = new Dictionary<string, string>();

        /// <summary>
        /// The runtime runs this once, before the class is first used, so GetDisplayName never sees
        /// a partly filled map. Entries are set through the indexer rather than Add. If two
        /// ProductId constants held the same string, the later line would replace the earlier name
        /// without any error at type initialization. An id with no line here yields null from
        /// GetDisplayName.
        /// </summary>
        static ProductName()
        {
            // Visual Studio from 2017 on has one id per edition (Community, Professional,
            // Enterprise). 2015 and older have one id per release, with no edition in the name.
            s_displayNameById[ProductId.VisualStudio2026Community] = "Visual Studio 2026 Community";
            s_displayNameById[ProductId.VisualStudio2026Professional] = "Visual Studio 2026 Professional";
            s_displayNameById[ProductId.VisualStudio2026Enterprise] = "Visual Studio 2026 Enterprise";
            s_displayNameById[ProductId.VisualStudio2022Community] = "Visual Studio 2022 Community";
            s_displayNameById[ProductId.VisualStudio2022Professional] = "Visual Studio 2022 Professional";
            s_displayNameById[ProductId.VisualStudio2022Enterprise] = "Visual Studio 2022 Enterprise";
            s_displayNameById[ProductId.VisualStudio2019Community] = "Visual Studio 2019 Community";
            s_displayNameById[ProductId.VisualStudio2019Professional] = "Visual Studio 2019 Professional";
            s_displayNameById[ProductId.VisualStudio2019Enterprise] = "Visual Studio 2019 Enterprise";
            s_displayNameById[ProductId.VisualStudio2017Community] = "Visual Studio 2017 Community";
            s_displayNameById[ProductId.VisualStudio2017Professional] = "Visual Studio 2017 Professional";
            s_displayNameById[ProductId.VisualStudio2017Enterprise] = "Visual Studio 2017 Enterprise";
            s_displayNameById[ProductId.VisualStudio2015] = "Visual Studio 2015";
            s_displayNameById[ProductId.VisualStudio2013] = "Visual Studio 2013";
            s_displayNameById[ProductId.VisualStudio2012] = "Visual Studio 2012";
            s_displayNameById[ProductId.VisualStudio2010] = "Visual Studio 2010";
            s_displayNameById[ProductId.VisualStudio2008] = "Visual Studio 2008";
            // Visual Studio Code has one id per bitness, like the Office products below, while the
            // Visual Studio names carry no bitness.
            s_displayNameById[ProductId.VisualStudioCodeX64] = "Visual Studio Code (64-bit)";
            s_displayNameById[ProductId.VisualStudioCodeX86] = "Visual Studio Code (32-bit)";
            // The Blend names give the matching Visual Studio release, so the shown text need not
            // follow the wording of the id constant.
            s_displayNameById[ProductId.BlendForVisualStudio2015] = "Blend VS2015";
            s_displayNameById[ProductId.BlendForVisualStudio2013] = "Blend VS2013";
            s_displayNameById[ProductId.ExpressionBlend5] = "Blend VS2012";
            s_displayNameById[ProductId.ExpressionBlend4] = "Blend 4";
            // The Office products share one pattern: 2010 to 2016 have a 64-bit and a 32-bit id,
            // each named with its suffix, and 2007 has a single id with no suffix. Professional
            // ids exist only for 2016.
            s_displayNameById[ProductId.PowerPoint2016X64] = "PowerPoint 2016 (64-bit)";
            s_displayNameById[ProductId.PowerPoint2016X86] = "PowerPoint 2016 (32-bit)";
            s_displayNameById[ProductId.PowerPoint2016ProfessionalX64] = "PowerPoint 2016 Professional (64-bit)";
            s_displayNameById[ProductId.PowerPoint2016ProfessionalX86] = "PowerPoint 2016 Professional (32-bit)";
            s_displayNameById[ProductId.PowerPoint2013X64] = "PowerPoint 2013 (64-bit)";
            s_displayNameById[ProductId.PowerPoint2013X86] = "PowerPoint 2013 (32-bit)";
            s_displayNameById[ProductId.PowerPoint2010X64] = "PowerPoint 2010 (64-bit)";
            s_displayNameById[ProductId.PowerPoint2010X86] = "PowerPoint 2010 (32-bit)";
            s_displayNameById[ProductId.PowerPoint2007] = "PowerPoint 2007";
            s_displayNameById[ProductId.Excel2016X64] = "Excel 2016 (64-bit)";
            s_displayNameById[ProductId.Excel2016X86] = "Excel 2016 (32-bit)";
            s_displayNameById[ProductId.Excel2016ProfessionalX64] = "Excel 2016 Professional (64-bit)";
            s_displayNameById[ProductId.Excel2016ProfessionalX86] = "Excel 2016 Professional (32-bit)";
            s_displayNameById[ProductId.Excel2013X64] = "Excel 2013 (64-bit)";
            s_displayNameById[ProductId.Excel2013X86] = "Excel 2013 (32-bit)";
            s_displayNameById[ProductId.Excel2010X64] = "Excel 2010 (64-bit)";
            s_displayNameById[ProductId.Excel2010X86] = "Excel 2010 (32-bit)";
            s_displayNameById[ProductId.Excel2007] = "Excel 2007";
            s_displayNameById[ProductId.Word2016X64] = "Word 2016 (64-bit)";
            s_displayNameById[ProductId.Word2016X86] = "Word 2016 (32-bit)";
            s_displayNameById[ProductId.Word2016ProfessionalX64] = "Word 2016 Professional (64-bit)";
            s_displayNameById[ProductId.Word2016ProfessionalX86] = "Word 2016 Professional (32-bit)";
            s_displayNameById[ProductId.Word2013X64] = "Word 2013 (64-bit)";
            s_displayNameById[ProductId.Word2013X86] = "Word 2013 (32-bit)";
            s_displayNameById[ProductId.Word2010X64] = "Word 2010 (64-bit)";
            s_displayNameById[ProductId.Word2010X86] = "Word 2010 (32-bit)";
            s_displayNameById[ProductId.Word2007] = "Word 2007";
            // Explorer has both bitnesses and no version.
            s_displayNameById[ProductId.ExplorerX64] = "Explorer (64-bit)";
            s_displayNameById[ProductId.ExplorerX86] = "Explorer (32-bit)";
            // Photoshop runs newest first. From 2023 on only a 64-bit id is registered, so any
            // other string for those years finds no entry and yields null. A dotted version such
            // as 2015.5 has an underscore in the constant and a dot in the name.
            s_displayNameById[ProductId.PhotoshopCC2026x64] = "Photoshop CC 2026 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2025x64] = "Photoshop CC 2025 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2024x64] = "Photoshop CC 2024 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2023x64] = "Photoshop CC 2023 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2022x64] = "Photoshop CC 2022 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2022x86] = "Photoshop CC 2022 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2021x64] = "Photoshop CC 2021 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2021x86] = "Photoshop CC 2021 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2020x64] = "Photoshop CC 2020 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2020x86] = "Photoshop CC 2020 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2019x64] = "Photoshop CC 2019 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2019x86] = "Photoshop CC 2019 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2018x64] = "Photoshop CC 2018 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2018x86] = "Photoshop CC 2018 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2017x64] = "Photoshop CC 2017 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2017x86] = "Photoshop CC 2017 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2015_5x64] = "Photoshop CC 2015.5 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2015_5x86] = "Photoshop CC 2015.5 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCC2015x64] = "Photoshop CC 2015 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCC2015x86] = "Photoshop CC 2015 (32-bit)";
            s_displayNameById[ProductId.PhotoshopCCx64] = "Photoshop CC (64-bit)";
            s_displayNameById[ProductId.PhotoshopCCx86] = "Photoshop CC (32-bit)";
            s_displayNameById[ProductId.PhotoshopCS6x64] = "Photoshop CS6 (64-bit)";
            s_displayNameById[ProductId.PhotoshopCS6x86] = "Photoshop CS6 (32-bit)";
            // Illustrator follows the Photoshop list: the same years, only 64-bit from 2023 on,
            // and the same underscore-for-dot rule for 2015.5.
            s_displayNameById[ProductId.IllustratorCC2026x64] = "Illustrator CC 2026 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2025x64] = "Illustrator CC 2025 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2024x64] = "Illustrator CC 2024 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2023x64] = "Illustrator CC 2023 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2022x64] = "Illustrator CC 2022 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2022x86] = "Illustrator CC 2022 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2021x64] = "Illustrator CC 2021 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2021x86] = "Illustrator CC 2021 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2020x64] = "Illustrator CC 2020 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2020x86] = "Illustrator CC 2020 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2019x64] = "Illustrator CC 2019 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2019x86] = "Illustrator CC 2019 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2018x64] = "Illustrator CC 2018 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2018x86] = "Illustrator CC 2018 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2017x64] = "Illustrator CC 2017 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2017x86] = "Illustrator CC 2017 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2015_5x64] = "Illustrator CC 2015.5 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2015_5x86] = "Illustrator CC 2015.5 (32-bit)";
            s_displayNameById[ProductId.IllustratorCC2015x64] = "Illustrator CC 2015 (64-bit)";
            s_displayNameById[ProductId.IllustratorCC2015x86] = "Illustrator CC 2015 (32-bit)";
            s_displayNameById[ProductId.IllustratorCCx64] = "Illustrator CC (64-bit)";
            s_displayNameById[ProductId.IllustratorCCx86] = "Illustrator CC (32-bit)";
            s_displayNameById[ProductId.IllustratorCS6x64] = "Illustrator CS6 (64-bit)";
            s_displayNameById[ProductId.IllustratorCS6x86] = "Illustrator CS6 (32-bit)";
            // InDesign starts at 2018, and for 2018 to 2022 the 32-bit line comes before the
            // 64-bit one. The order of these lines has no effect on lookups.
            s_displayNameById[ProductId.InDesignCC2026x64] = "InDesign CC 2026 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2025x64] = "InDesign CC 2025 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2024x64] = "InDesign CC 2024 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2023x64] = "InDesign CC 2023 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2022x86] = "InDesign CC 2022 (32-bit)";
            s_displayNameById[ProductId.InDesignCC2022x64] = "InDesign CC 2022 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2021x86] = "InDesign CC 2021 (32-bit)";
            s_displayNameById[ProductId.InDesignCC2021x64] = "InDesign CC 2021 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2020x86] = "InDesign CC 2020 (32-bit)";
            s_displayNameById[ProductId.InDesignCC2020x64] = "InDesign CC 2020 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2019x86] = "InDesign CC 2019 (32-bit)";
            s_displayNameById[ProductId.InDesignCC2019x64] = "InDesign CC 2019 (64-bit)";
            s_displayNameById[ProductId.InDesignCC2018x86] = "InDesign CC 2018 (32-bit)";
            s_displayNameById[ProductId.InDesignCC2018x64] = "InDesign CC 2018 (64-bit)";
            // The remaining products have one id each, with neither a version nor a bitness in the
            // name.
            s_displayNameById[ProductId.AffinityPhoto] = "Affinity Photo";
            s_displayNameById[ProductId.AffinityDesigner] = "Affinity Designer";
            s_displayNameById[ProductId.IrfanView] = "IrfanView";
            s_displayNameById[ProductId.NotepadPlusPlus] = "Notepad++";
            s_displayNameById[ProductId.Typora] = "Typora";
            s_displayNameById[ProductId.Notepad] = "Notepad";
        }

        /// <summary>
        /// Null for a family id (see <see cref="ProductFamilyId"/>) and for any other id that is no
        /// product id.
        /// </summary>
        public static string GetDisplayName(string productOrFamilyId)
        {
            // Receives the name only when the lookup succeeds.
            string displayName;
            // The null check comes first because Dictionary.TryGetValue throws
            // ArgumentNullException for a null key; with the check, GetDisplayName(null) returns
            // null like any unknown id. Example: GetDisplayName(ProductId.Excel2013X86) returns
            // "Excel 2013 (32-bit)", while a string that differs from that id only in letter case
            // returns null.
            if (productOrFamilyId == null || !s_displayNameById.TryGetValue(productOrFamilyId, out displayName))
            {
                return null;
            }
            return displayName;
        }
    }
}
