/*
 * Registers every known product id under the macro id of its version, together with the family and
 * group of that macro. The static constructor calls Add once per version, and Add fills four
 * collections that the public methods then only read. The order of the Add calls, and of the ids
 * within each call, is significant: GetPreference returns a product's position in that sequence,
 * so earlier means preferred among products sharing a macro id. GetMacroId and GetFamilyId return
 * null for unknown keys, while GetGroupName requires a registered macro id.
 */
using System.Collections.Generic;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// The <see cref="MacroId"/> by which the executable macros name a product, e.g. "word2016" for
    /// "word2016x64", with the <see cref="ProductFamilyId"/> of its family ("word") and its
    /// <see cref="ProductGroupName"/>. The editions and bitnesses of one version share its macro id;
    /// they are listed in the order in which one of them is taken for it, 64-bit first.
    /// </summary>
    public static class ProductMacroId
    {
        /// <summary>
        /// Every product id in the order it was registered; its index is the product's preference,
        /// starting at 0.
        /// </summary>
        private static readonly List<string> s_productIdsInOrder = new List<string>();
        /// <summary>
        /// Lets several product ids map to one macro id; if a product id were registered again, the
        /// later macro would replace the earlier one.
        /// </summary>
        private static readonly Dictionary<string, string> s_macroIdByProductId = new Dictionary<string, string>();
        /// <summary>
        /// Holds only macros registered with a non-null family, which is why GetFamilyId can return
        /// null.
        /// </summary>
        private static readonly Dictionary<string, string> s_familyIdByMacroId = new Dictionary<string, string>();
        /// <summary>
        /// Has an entry for every macro id passed to Add, even those without a family.
        /// </summary>
        private static readonly Dictionary<string, string> s_groupNameByMacroId = new Dictionary<string, string>();

        /// <summary>
        /// Within each group, versions are added newest first. Within a version, x64 comes before
        /// x86 and plain editions before Professional, so these calls produce the preference order.
        /// </summary>
        static ProductMacroId()
        {
            // Community is listed first, so it gets the lowest position of the three Visual Studio
            // 2026 editions: positions 0, 1 and 2.
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2026,
                ProductId.VisualStudio2026Community, ProductId.VisualStudio2026Professional, ProductId.VisualStudio2026Enterprise);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2022,
                ProductId.VisualStudio2022Community, ProductId.VisualStudio2022Professional, ProductId.VisualStudio2022Enterprise);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2019,
                ProductId.VisualStudio2019Community, ProductId.VisualStudio2019Professional, ProductId.VisualStudio2019Enterprise);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2017,
                ProductId.VisualStudio2017Community, ProductId.VisualStudio2017Professional, ProductId.VisualStudio2017Enterprise);
            // Versions from 2015 down to 2008 each have a single product id, at positions 12
            // through 16.
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2015, ProductId.VisualStudio2015);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2013, ProductId.VisualStudio2013);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2012, ProductId.VisualStudio2012);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2010, ProductId.VisualStudio2010);
            Add(ProductGroupName.VisualStudio, ProductFamilyId.VisualStudio, MacroId.VisualStudio2008, ProductId.VisualStudio2008);
            // Code is shown with Visual Studio but is no version of it.
            Add(ProductGroupName.VisualStudio, null, MacroId.VisualStudioCode, ProductId.VisualStudioCodeX64, ProductId.VisualStudioCodeX86);

            // Blend and Expression Blend share the "blend" family; a family id is stored per macro
            // id, so each version carries it separately.
            Add(ProductGroupName.Blend, ProductFamilyId.Blend, MacroId.BlendForVisualStudio2015, ProductId.BlendForVisualStudio2015);
            Add(ProductGroupName.Blend, ProductFamilyId.Blend, MacroId.BlendForVisualStudio2013, ProductId.BlendForVisualStudio2013);
            Add(ProductGroupName.Blend, ProductFamilyId.Blend, MacroId.ExpressionBlend5, ProductId.ExpressionBlend5);
            Add(ProductGroupName.Blend, ProductFamilyId.Blend, MacroId.ExpressionBlend4, ProductId.ExpressionBlend4);

            // All four products map to "word2016". Counting the ids registered before them,
            // Word2016X64 is at position 23, X86 at 24, ProfessionalX64 at 25 and ProfessionalX86
            // at 26. A plain x86 install is therefore preferred over a Professional x64 one.
            Add(ProductGroupName.Word, ProductFamilyId.Word, MacroId.Word2016,
                ProductId.Word2016X64, ProductId.Word2016X86, ProductId.Word2016ProfessionalX64, ProductId.Word2016ProfessionalX86);
            Add(ProductGroupName.Word, ProductFamilyId.Word, MacroId.Word2013, ProductId.Word2013X64, ProductId.Word2013X86);
            Add(ProductGroupName.Word, ProductFamilyId.Word, MacroId.Word2010, ProductId.Word2010X64, ProductId.Word2010X86);
            Add(ProductGroupName.Word, ProductFamilyId.Word, MacroId.Word2007, ProductId.Word2007);

            Add(ProductGroupName.Excel, ProductFamilyId.Excel, MacroId.Excel2016,
                ProductId.Excel2016X64, ProductId.Excel2016X86, ProductId.Excel2016ProfessionalX64, ProductId.Excel2016ProfessionalX86);
            Add(ProductGroupName.Excel, ProductFamilyId.Excel, MacroId.Excel2013, ProductId.Excel2013X64, ProductId.Excel2013X86);
            Add(ProductGroupName.Excel, ProductFamilyId.Excel, MacroId.Excel2010, ProductId.Excel2010X64, ProductId.Excel2010X86);
            Add(ProductGroupName.Excel, ProductFamilyId.Excel, MacroId.Excel2007, ProductId.Excel2007);

            Add(ProductGroupName.PowerPoint, ProductFamilyId.PowerPoint, MacroId.PowerPoint2016,
                ProductId.PowerPoint2016X64, ProductId.PowerPoint2016X86, ProductId.PowerPoint2016ProfessionalX64, ProductId.PowerPoint2016ProfessionalX86);
            Add(ProductGroupName.PowerPoint, ProductFamilyId.PowerPoint, MacroId.PowerPoint2013, ProductId.PowerPoint2013X64, ProductId.PowerPoint2013X86);
            Add(ProductGroupName.PowerPoint, ProductFamilyId.PowerPoint, MacroId.PowerPoint2010, ProductId.PowerPoint2010X64, ProductId.PowerPoint2010X86);
            Add(ProductGroupName.PowerPoint, ProductFamilyId.PowerPoint, MacroId.PowerPoint2007, ProductId.PowerPoint2007);

            // Photoshop CC 2023 and later register only an x64 product, so each of those macro ids
            // has exactly one candidate.
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2026, ProductId.PhotoshopCC2026x64);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2025, ProductId.PhotoshopCC2025x64);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2024, ProductId.PhotoshopCC2024x64);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2023, ProductId.PhotoshopCC2023x64);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2022, ProductId.PhotoshopCC2022x64, ProductId.PhotoshopCC2022x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2021, ProductId.PhotoshopCC2021x64, ProductId.PhotoshopCC2021x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2020, ProductId.PhotoshopCC2020x64, ProductId.PhotoshopCC2020x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2019, ProductId.PhotoshopCC2019x64, ProductId.PhotoshopCC2019x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2018, ProductId.PhotoshopCC2018x64, ProductId.PhotoshopCC2018x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2017, ProductId.PhotoshopCC2017x64, ProductId.PhotoshopCC2017x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2015_5, ProductId.PhotoshopCC2015_5x64, ProductId.PhotoshopCC2015_5x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC2015, ProductId.PhotoshopCC2015x64, ProductId.PhotoshopCC2015x86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCC, ProductId.PhotoshopCCx64, ProductId.PhotoshopCCx86);
            Add(ProductGroupName.Photoshop, ProductFamilyId.Photoshop, MacroId.PhotoshopCS6, ProductId.PhotoshopCS6x64, ProductId.PhotoshopCS6x86);

            // Illustrator follows the same pattern as Photoshop: single x64 products for CC 2023
            // to 2026, and x64 before x86 for older versions.
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2026, ProductId.IllustratorCC2026x64);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2025, ProductId.IllustratorCC2025x64);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2024, ProductId.IllustratorCC2024x64);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2023, ProductId.IllustratorCC2023x64);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2022, ProductId.IllustratorCC2022x64, ProductId.IllustratorCC2022x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2021, ProductId.IllustratorCC2021x64, ProductId.IllustratorCC2021x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2020, ProductId.IllustratorCC2020x64, ProductId.IllustratorCC2020x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2019, ProductId.IllustratorCC2019x64, ProductId.IllustratorCC2019x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2018, ProductId.IllustratorCC2018x64, ProductId.IllustratorCC2018x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2017, ProductId.IllustratorCC2017x64, ProductId.IllustratorCC2017x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2015_5, ProductId.IllustratorCC2015_5x64, ProductId.IllustratorCC2015_5x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC2015, ProductId.IllustratorCC2015x64, ProductId.IllustratorCC2015x86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCC, ProductId.IllustratorCCx64, ProductId.IllustratorCCx86);
            Add(ProductGroupName.Illustrator, ProductFamilyId.Illustrator, MacroId.IllustratorCS6, ProductId.IllustratorCS6x64, ProductId.IllustratorCS6x86);

            // InDesign registrations go back only to CC 2018.
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2026, ProductId.InDesignCC2026x64);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2025, ProductId.InDesignCC2025x64);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2024, ProductId.InDesignCC2024x64);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2023, ProductId.InDesignCC2023x64);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2022, ProductId.InDesignCC2022x64, ProductId.InDesignCC2022x86);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2021, ProductId.InDesignCC2021x64, ProductId.InDesignCC2021x86);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2020, ProductId.InDesignCC2020x64, ProductId.InDesignCC2020x86);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2019, ProductId.InDesignCC2019x64, ProductId.InDesignCC2019x86);
            Add(ProductGroupName.InDesign, ProductFamilyId.InDesign, MacroId.InDesignCC2018, ProductId.InDesignCC2018x64, ProductId.InDesignCC2018x86);

            // These products pass a null family, so GetFamilyId returns null for them, but
            // GetGroupName still works.
            Add(ProductGroupName.Affinity, null, MacroId.AffinityPhoto, ProductId.AffinityPhoto);
            Add(ProductGroupName.Affinity, null, MacroId.AffinityDesigner, ProductId.AffinityDesigner);
            Add(ProductGroupName.IrfanView, null, MacroId.IrfanView, ProductId.IrfanView);
            Add(ProductGroupName.NotepadPlusPlus, null, MacroId.NotepadPlusPlus, ProductId.NotepadPlusPlus);
            Add(ProductGroupName.Notepad, null, MacroId.Notepad, ProductId.Notepad);
            // Explorer has two products and no family, so "explorer" resolves through its macro id
            // alone.
            Add(ProductGroupName.Explorer, null, MacroId.Explorer, ProductId.ExplorerX64, ProductId.ExplorerX86);
            Add(ProductGroupName.Typora, null, MacroId.Typora, ProductId.Typora);
        }

        /// <summary>
        /// Appends each product id to the preference list in the order given and maps it to the
        /// macro id. The group name is then set once per macro, and the family only when it is
        /// non-null. Passing the same product id twice would give it two positions; IndexOf reports
        /// the first.
        /// </summary>
        private static void Add(string groupName, string familyId, string macroId, params string[] productIds)
        {
            foreach (var productId in productIds)
            {
                s_productIdsInOrder.Add(productId);
                s_macroIdByProductId[productId] = macroId;
            }
            // This is overwritten if a macro id is registered again; each macro id appears in
            // exactly one call above.
            s_groupNameByMacroId[macroId] = groupName;
            if (familyId != null)
            {
                s_familyIdByMacroId[macroId] = familyId;
            }
        }

        /// <summary>
        /// Null for a product without one.
        /// </summary>
        public static string GetMacroId(string productId)
        {
            // TryGetValue throws on a null key, so productId must not be null; an unregistered id
            // gives null.
            string macroId;
            return s_macroIdByProductId.TryGetValue(productId, out macroId) ? macroId : null;
        }

        /// <summary>
        /// Null for a product that belongs to no family, e.g. Notepad.
        /// </summary>
        public static string GetFamilyId(string macroId)
        {
            // The same null rule applies as in GetMacroId. Macro ids registered with a null family
            // give null here, for example Notepad or Visual Studio Code.
            string familyId;
            return s_familyIdByMacroId.TryGetValue(macroId, out familyId) ? familyId : null;
        }

        public static string GetGroupName(string macroId)
        {
            // The indexer throws KeyNotFoundException for a macro id that Add never received,
            // instead of returning null like the two lookups above.
            return s_groupNameByMacroId[macroId];
        }

        /// <summary>
        /// The position of the product in the list above: of the products sharing a macro id, the
        /// one with the lower position is taken.
        /// </summary>
        public static int GetPreference(string productId)
        {
            // This is a linear search that returns -1 for an id that was never registered, which
            // is below every real position; for example, Word2016X64 gives 23.
            return s_productIdsInOrder.IndexOf(productId);
        }
    }
}
