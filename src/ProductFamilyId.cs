/*
 * Gives display names to the ids that the executable macros accept as a product family parameter.
 * A static constructor fills one private table once, keyed both by the family constants declared
 * here and by selected MacroId values. IsFamilyId and GetDisplayName only read that table, and
 * both return a plain negative result for null or unknown ids instead of throwing. Only ids added
 * in the constructor count, so a MacroId that is not listed there, such as VisualStudio2015, is
 * not treated as a family id.
 */
using System.Collections.Generic;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// Ids that stand for the newest installed version among several products: the families of
    /// <see cref="MacroId.GetIndex"/> (e.g. "word" for any Word) and the ids of <see cref="MacroId"/>
    /// that are no product id themselves (e.g. "word2016" for the editions and bitnesses of Word 2016).
    /// Used as parameters of the executable macros, e.g. "$(ExeFilePath:word)".
    /// </summary>
    public static class ProductFamilyId
    {
        /// <summary>
        /// These strings are table keys and are also what ProductMacroId records as family ids. The
        /// default string comparer is ordinal and case-sensitive, so "word" matches and "Word" does
        /// not.
        /// </summary>
        public const string VisualStudio = "visualStudio";
        public const string Blend = "blend";
        public const string Word = "word";
        public const string Excel = "excel";
        public const string PowerPoint = "powerPoint";
        public const string Photoshop = "photoshop";
        public const string Illustrator = "illustrator";
        public const string InDesign = "inDesign";

        /// <summary>
        /// Maps each accepted id to its display name; it is written only by the static constructor,
        /// so later reads see a fixed set of keys.
        /// </summary>
        private static readonly Dictionary<string, string> s_displayNameByFamilyId = new Dictionary<string, string>();

        /// <summary>
        /// Runs once before the class is first used. Assigning through the indexer means a repeated
        /// key replaces the earlier name instead of throwing. Entry order is irrelevant here, so
        /// the later Photoshop years listed after CC 2015 change nothing.
        /// </summary>
        static ProductFamilyId()
        {
            s_displayNameByFamilyId[VisualStudio] = "Visual Studio";
            s_displayNameByFamilyId[Blend] = "Blend";
            s_displayNameByFamilyId[Word] = "Word";
            s_displayNameByFamilyId[Excel] = "Excel";
            s_displayNameByFamilyId[PowerPoint] = "PowerPoint";
            s_displayNameByFamilyId[Photoshop] = "Photoshop";
            s_displayNameByFamilyId[Illustrator] = "Illustrator";
            s_displayNameByFamilyId[InDesign] = "InDesign";
            s_displayNameByFamilyId[MacroId.VisualStudio2026] = "Visual Studio 2026";
            s_displayNameByFamilyId[MacroId.VisualStudio2022] = "Visual Studio 2022";
            s_displayNameByFamilyId[MacroId.VisualStudio2019] = "Visual Studio 2019";
            s_displayNameByFamilyId[MacroId.VisualStudio2017] = "Visual Studio 2017";
            s_displayNameByFamilyId[MacroId.VisualStudioCode] = "Visual Studio Code";
            s_displayNameByFamilyId[MacroId.PowerPoint2016] = "PowerPoint 2016";
            s_displayNameByFamilyId[MacroId.PowerPoint2013] = "PowerPoint 2013";
            s_displayNameByFamilyId[MacroId.PowerPoint2010] = "PowerPoint 2010";
            s_displayNameByFamilyId[MacroId.PowerPoint2007] = "PowerPoint 2007";
            s_displayNameByFamilyId[MacroId.Excel2016] = "Excel 2016";
            s_displayNameByFamilyId[MacroId.Excel2013] = "Excel 2013";
            s_displayNameByFamilyId[MacroId.Excel2010] = "Excel 2010";
            s_displayNameByFamilyId[MacroId.Word2016] = "Word 2016";
            s_displayNameByFamilyId[MacroId.Word2013] = "Word 2013";
            s_displayNameByFamilyId[MacroId.Word2010] = "Word 2010";
            s_displayNameByFamilyId[MacroId.Explorer] = "Explorer";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2023] = "Photoshop CC 2023";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2022] = "Photoshop CC 2022";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2021] = "Photoshop CC 2021";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2020] = "Photoshop CC 2020";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2019] = "Photoshop CC 2019";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2018] = "Photoshop CC 2018";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2017] = "Photoshop CC 2017";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2015_5] = "Photoshop CC 2015.5";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2015] = "Photoshop CC 2015";
            // Order does not matter in this table, unlike the registration order in
            // ProductMacroId, which sets preference.
            s_displayNameByFamilyId[MacroId.PhotoshopCC2024] = "Photoshop CC 2024";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2025] = "Photoshop CC 2025";
            s_displayNameByFamilyId[MacroId.PhotoshopCC2026] = "Photoshop CC 2026";
            s_displayNameByFamilyId[MacroId.PhotoshopCC] = "Photoshop CC";
            s_displayNameByFamilyId[MacroId.PhotoshopCS6] = "Photoshop CS6";
            s_displayNameByFamilyId[MacroId.IllustratorCC2026] = "Illustrator CC 2026";
            s_displayNameByFamilyId[MacroId.IllustratorCC2025] = "Illustrator CC 2025";
            s_displayNameByFamilyId[MacroId.IllustratorCC2024] = "Illustrator CC 2024";
            s_displayNameByFamilyId[MacroId.IllustratorCC2023] = "Illustrator CC 2023";
            s_displayNameByFamilyId[MacroId.IllustratorCC2022] = "Illustrator CC 2022";
            s_displayNameByFamilyId[MacroId.IllustratorCC2021] = "Illustrator CC 2021";
            s_displayNameByFamilyId[MacroId.IllustratorCC2020] = "Illustrator CC 2020";
            s_displayNameByFamilyId[MacroId.IllustratorCC2019] = "Illustrator CC 2019";
            s_displayNameByFamilyId[MacroId.IllustratorCC2018] = "Illustrator CC 2018";
            s_displayNameByFamilyId[MacroId.IllustratorCC2017] = "Illustrator CC 2017";
            s_displayNameByFamilyId[MacroId.IllustratorCC2015_5] = "Illustrator CC 2015.5";
            s_displayNameByFamilyId[MacroId.IllustratorCC2015] = "Illustrator CC 2015";
            s_displayNameByFamilyId[MacroId.IllustratorCC] = "Illustrator CC";
            s_displayNameByFamilyId[MacroId.IllustratorCS6] = "Illustrator CS6";
            s_displayNameByFamilyId[MacroId.InDesignCC2026] = "InDesign CC 2026";
            s_displayNameByFamilyId[MacroId.InDesignCC2025] = "InDesign CC 2025";
            s_displayNameByFamilyId[MacroId.InDesignCC2024] = "InDesign CC 2024";
            s_displayNameByFamilyId[MacroId.InDesignCC2023] = "InDesign CC 2023";
            s_displayNameByFamilyId[MacroId.InDesignCC2022] = "InDesign CC 2022";
            s_displayNameByFamilyId[MacroId.InDesignCC2021] = "InDesign CC 2021";
            s_displayNameByFamilyId[MacroId.InDesignCC2020] = "InDesign CC 2020";
            s_displayNameByFamilyId[MacroId.InDesignCC2019] = "InDesign CC 2019";
            s_displayNameByFamilyId[MacroId.InDesignCC2018] = "InDesign CC 2018";
            s_displayNameByFamilyId[MacroId.NotepadPlusPlus] = "Notepad++";
        }

        /// <summary>
        /// The null check is needed because Dictionary.ContainsKey throws ArgumentNullException for
        /// a null key.
        /// </summary>
        public static bool IsFamilyId(string id)
        {
            return id != null && s_displayNameByFamilyId.ContainsKey(id);
        }

        /// <summary>
        /// Null for an id that is no family id.
        /// </summary>
        public static string GetDisplayName(string familyId)
        {
            // For example, "word" gives "Word", MacroId.Word2016 gives "Word 2016", and an
            // unlisted id gives null.
            string displayName;
            // TryGetValue also throws on a null key, so null is rejected first and reported the
            // same way as an unknown id.
            if (familyId == null || !s_displayNameByFamilyId.TryGetValue(familyId, out displayName))
            {
                return null;
            }
            return displayName;
        }
    }
}
