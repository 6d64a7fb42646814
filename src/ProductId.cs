/*
 * Maps short product id strings to dense integer indexes. The constants are the ids. The static
 * constructor registers each of them into a dictionary, numbering them by registration order
 * rather than declaration order, and records the final count. GetIndex looks an id up and returns
 * -1 for anything not registered, so callers can size arrays by Count and treat 0 to Count - 1 as
 * the valid range.
 */
using System.Collections.Generic;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// After type initialization nothing writes to the dictionary again, so GetIndex gives the same
    /// answer for the same id for the life of the process.
    /// </summary>
    public static class ProductId
    {
        /// <summary>
        /// The string values, not the constant names, are the dictionary keys, and lookups compare
        /// them case-sensitively: "vs2026com" finds 0, but "VS2026COM" returns -1.
        /// </summary>
        public const string VisualStudio2026Community = "vs2026com";
        public const string VisualStudio2026Professional = "vs2026pro";
        public const string VisualStudio2026Enterprise = "vs2026ent";
        public const string VisualStudio2022Community = "vs2022com";
        public const string VisualStudio2022Professional = "vs2022pro";
        public const string VisualStudio2022Enterprise = "vs2022ent";
        public const string VisualStudio2019Community = "vs2019com";
        public const string VisualStudio2019Professional = "vs2019pro";
        public const string VisualStudio2019Enterprise = "vs2019ent";
        public const string VisualStudio2017Community = "vs2017com";
        public const string VisualStudio2017Professional = "vs2017pro";
        public const string VisualStudio2017Enterprise = "vs2017ent";
        /// <summary>
        /// From 2015 down to 2008 there is one id per year with no edition suffix, and these take
        /// indexes 12 to 16 in registration order.
        /// </summary>
        public const string VisualStudio2015 = "vs2015";
        public const string VisualStudio2013 = "vs2013";
        public const string VisualStudio2012 = "vs2012";
        public const string VisualStudio2010 = "vs2010";
        public const string VisualStudio2008 = "vs2008";
        /// <summary>
        /// The Code ids end in a mixed-case "X64" or "X86", unlike the lowercase "x64" used by most
        /// other ids, so callers must pass exactly these spellings. They are registered at 17 and
        /// 18.
        /// </summary>
        public const string VisualStudioCodeX64 = "codeX64";
        public const string VisualStudioCodeX86 = "codeX86";
        /// <summary>
        /// The Blend ids also use mixed case, as in "blendForVS2015". They are registered at 19 to
        /// 22 and close the first block.
        /// </summary>
        public const string BlendForVisualStudio2015 = "blendForVS2015";
        public const string BlendForVisualStudio2013 = "blendForVS2013";
        public const string ExpressionBlend5 = "blend5";
        public const string ExpressionBlend4 = "blend4";
        /// <summary>
        /// PowerPoint is declared before Excel and Word here, yet it is registered after both of
        /// them, at 105 to 113.
        /// </summary>
        public const string PowerPoint2016X64 = "powerpoint2016x64";
        public const string PowerPoint2016X86 = "powerpoint2016x86";
        /// <summary>
        /// The Professional variants of the Office ids have a capital P inside an otherwise
        /// lowercase value, and that letter must match exactly for the lookup to succeed.
        /// </summary>
        public const string PowerPoint2016ProfessionalX64 = "powerpoint2016Professionalx64";
        public const string PowerPoint2016ProfessionalX86 = "powerpoint2016Professionalx86";
        public const string PowerPoint2013X64 = "powerpoint2013x64";
        public const string PowerPoint2013X86 = "powerpoint2013x86";
        public const string PowerPoint2010X64 = "powerpoint2010x64";
        public const string PowerPoint2010X86 = "powerpoint2010x86";
        public const string PowerPoint2007 = "powerpoint2007";
        /// <summary>
        /// The Excel ids are registered at 96 to 104, between Word and PowerPoint.
        /// </summary>
        public const string Excel2016X64 = "excel2016x64";
        public const string Excel2016X86 = "excel2016x86";
        public const string Excel2016ProfessionalX64 = "excel2016Professionalx64";
        public const string Excel2016ProfessionalX86 = "excel2016Professionalx86";
        public const string Excel2013X64 = "excel2013x64";
        public const string Excel2013X86 = "excel2013x86";
        public const string Excel2010X64 = "excel2010x64";
        public const string Excel2010X86 = "excel2010x86";
        public const string Excel2007 = "excel2007";
        /// <summary>
        /// The Word ids come first among the Office products, at 87 to 95, directly after Notepad++
        /// at 86.
        /// </summary>
        public const string Word2016X64 = "word2016x64";
        public const string Word2016X86 = "word2016x86";
        public const string Word2016ProfessionalX64 = "word2016Professionalx64";
        public const string Word2016ProfessionalX86 = "word2016Professionalx86";
        public const string Word2013X64 = "word2013x64";
        public const string Word2013X86 = "word2013x86";
        public const string Word2010X64 = "word2010x64";
        public const string Word2010X86 = "word2010x86";
        public const string Word2007 = "word2007";
        /// <summary>
        /// The Explorer ids are registered at 114 and 115, right after PowerPoint2007.
        /// </summary>
        public const string ExplorerX64 = "explorerx64";
        public const string ExplorerX86 = "explorerx86";
        /// <summary>
        /// The Photoshop ids run from 23 to 46, newest first. From 2022 down, each year has an x64
        /// id followed by an x86 id in registration order.
        /// </summary>
        public const string PhotoshopCC2026x64 = "photoshopcc2026x64";
        public const string PhotoshopCC2025x64 = "photoshopcc2025x64";
        public const string PhotoshopCC2024x64 = "photoshopcc2024x64";
        public const string PhotoshopCC2023x64 = "photoshopcc2023x64";
        public const string PhotoshopCC2022x64 = "photoshopcc2022x64";
        public const string PhotoshopCC2022x86 = "photoshopcc2022x86";
        public const string PhotoshopCC2021x64 = "photoshopcc2021x64";
        public const string PhotoshopCC2021x86 = "photoshopcc2021x86";
        public const string PhotoshopCC2020x64 = "photoshopcc2020x64";
        public const string PhotoshopCC2020x86 = "photoshopcc2020x86";
        public const string PhotoshopCC2019x64 = "photoshopcc2019x64";
        public const string PhotoshopCC2019x86 = "photoshopcc2019x86";
        public const string PhotoshopCC2018x64 = "photoshopcc2018x64";
        public const string PhotoshopCC2018x86 = "photoshopcc2018x86";
        public const string PhotoshopCC2017x64 = "photoshopcc2017x64";
        public const string PhotoshopCC2017x86 = "photoshopcc2017x86";
        /// <summary>
        /// PhotoshopCC2015_5x64 is registered at 39 and its x86 twin at 40. The "_5" is literal key
        /// text.
        /// </summary>
        public const string PhotoshopCC2015_5x64 = "photoshopcc2015_5x64";
        public const string PhotoshopCC2015_5x86 = "photoshopcc2015_5x86";
        public const string PhotoshopCC2015x64 = "photoshopcc2015x64";
        public const string PhotoshopCC2015x86 = "photoshopcc2015x86";
        /// <summary>
        /// The plain CC ids without a year sit at 43 and 44, ahead of the CS6 ids at 45 and 46.
        /// </summary>
        public const string PhotoshopCCx64 = "photoshopccx64";
        public const string PhotoshopCCx86 = "photoshopccx86";
        public const string PhotoshopCS6x64 = "photoshopcs6x64";
        public const string PhotoshopCS6x86 = "photoshopcs6x86";
        /// <summary>
        /// Illustrator repeats the Photoshop layout one block later: 24 ids at 47 to 70, with the
        /// same year and platform order.
        /// </summary>
        public const string IllustratorCC2026x64 = "illustratorcc2026x64";
        public const string IllustratorCC2025x64 = "illustratorcc2025x64";
        public const string IllustratorCC2024x64 = "illustratorcc2024x64";
        public const string IllustratorCC2023x64 = "illustratorcc2023x64";
        public const string IllustratorCC2022x64 = "illustratorcc2022x64";
        public const string IllustratorCC2022x86 = "illustratorcc2022x86";
        public const string IllustratorCC2021x64 = "illustratorcc2021x64";
        public const string IllustratorCC2021x86 = "illustratorcc2021x86";
        public const string IllustratorCC2020x64 = "illustratorcc2020x64";
        public const string IllustratorCC2020x86 = "illustratorcc2020x86";
        public const string IllustratorCC2019x64 = "illustratorcc2019x64";
        public const string IllustratorCC2019x86 = "illustratorcc2019x86";
        public const string IllustratorCC2018x64 = "illustratorcc2018x64";
        public const string IllustratorCC2018x86 = "illustratorcc2018x86";
        public const string IllustratorCC2017x64 = "illustratorcc2017x64";
        public const string IllustratorCC2017x86 = "illustratorcc2017x86";
        public const string IllustratorCC2015_5x64 = "illustratorcc2015_5x64";
        public const string IllustratorCC2015_5x86 = "illustratorcc2015_5x86";
        public const string IllustratorCC2015x64 = "illustratorcc2015x64";
        public const string IllustratorCC2015x86 = "illustratorcc2015x86";
        public const string IllustratorCCx64 = "illustratorccx64";
        public const string IllustratorCCx86 = "illustratorccx86";
        public const string IllustratorCS6x64 = "illustratorcs6x64";
        public const string IllustratorCS6x86 = "illustratorcs6x86";
        /// <summary>
        /// The InDesign ids are split into two runs. The 2024 to 2018 ids fill 71 to 82, while 2025
        /// and 2026 are the last two registrations of all.
        /// </summary>
        public const string InDesignCC2026x64 = "indesigncc2026x64";
        public const string InDesignCC2025x64 = "indesigncc2025x64";
        public const string InDesignCC2024x64 = "indesigncc2024x64";
        public const string InDesignCC2023x64 = "indesigncc2023x64";
        /// <summary>
        /// Declared here with x86 before x64 but registered with x64 first, so InDesignCC2022x64
        /// gets 73 and InDesignCC2022x86 gets 74.
        /// </summary>
        public const string InDesignCC2022x86 = "indesigncc2022x86";
        public const string InDesignCC2022x64 = "indesigncc2022x64";
        public const string InDesignCC2021x86 = "indesigncc2021x86";
        public const string InDesignCC2021x64 = "indesigncc2021x64";
        public const string InDesignCC2020x86 = "indesigncc2020x86";
        public const string InDesignCC2020x64 = "indesigncc2020x64";
        public const string InDesignCC2019x86 = "indesigncc2019x86";
        public const string InDesignCC2019x64 = "indesigncc2019x64";
        public const string InDesignCC2018x86 = "indesigncc2018x86";
        public const string InDesignCC2018x64 = "indesigncc2018x64";
        /// <summary>
        /// The Affinity ids take 83 and 84, right after the last InDesign CC 2018 entry.
        /// </summary>
        public const string AffinityPhoto = "affinityPhoto";
        public const string AffinityDesigner = "affinityDesigner";
        /// <summary>
        /// IrfanView is 85 and Notepad++ is 86. The two plus signs in "notepad++" are ordinary key
        /// text.
        /// </summary>
        public const string IrfanView = "irfanview";
        public const string NotepadPlusPlus = "notepad++";
        public const string Typora = "typora";
        /// <summary>
        /// Notepad is declared last but registered at 116, one place before Typora.
        /// </summary>
        public const string Notepad = "notepad";

        /// <summary>
        /// The static constructor is the only code that fills this. The type initializer finishes
        /// before the first access to Count or GetIndex, so the dictionary is never null when it is
        /// read.
        /// </summary>
        private static readonly Dictionary<string, int> s_indexById;

        /// <summary>
        /// Registration order decides the index. Visual Studio, Code and Blend come first (0..22),
        /// so PhotoshopCC2026x64 is 23. Word, Excel and PowerPoint come after the other products
        /// even though they are declared earlier. Typora is at 117; InDesign CC 2025 and 2026 were
        /// appended after it, at 118 and 119.
        /// </summary>
        static ProductId()
        {
            // All indexes come from one shared counter, so a registration's index equals the
            // number of registrations before it.
            s_indexById = new Dictionary<string, int>();
            var index = 0;
            // index++ stores the current value and then advances the counter, so
            // VisualStudio2026Community gets 0 and the next line gets 1.
            s_indexById[VisualStudio2026Community] = index++;
            s_indexById[VisualStudio2026Professional] = index++;
            s_indexById[VisualStudio2026Enterprise] = index++;
            s_indexById[VisualStudio2022Community] = index++;
            s_indexById[VisualStudio2022Professional] = index++;
            s_indexById[VisualStudio2022Enterprise] = index++;
            s_indexById[VisualStudio2019Community] = index++;
            s_indexById[VisualStudio2019Professional] = index++;
            s_indexById[VisualStudio2019Enterprise] = index++;
            s_indexById[VisualStudio2017Community] = index++;
            s_indexById[VisualStudio2017Professional] = index++;
            s_indexById[VisualStudio2017Enterprise] = index++;
            s_indexById[VisualStudio2015] = index++;
            s_indexById[VisualStudio2013] = index++;
            s_indexById[VisualStudio2012] = index++;
            s_indexById[VisualStudio2010] = index++;
            s_indexById[VisualStudio2008] = index++;
            // VisualStudioCodeX64 is 17 and VisualStudioCodeX86 is 18, directly after
            // VisualStudio2008 at 16.
            s_indexById[VisualStudioCodeX64] = index++;
            s_indexById[VisualStudioCodeX86] = index++;
            s_indexById[BlendForVisualStudio2015] = index++;
            s_indexById[BlendForVisualStudio2013] = index++;
            s_indexById[ExpressionBlend5] = index++;
            s_indexById[ExpressionBlend4] = index++;
            // Inserting a registration anywhere above this line shifts this index and every later
            // one by one. Appending after the last line leaves all existing indexes unchanged.
            s_indexById[PhotoshopCC2026x64] = index++;
            s_indexById[PhotoshopCC2025x64] = index++;
            s_indexById[PhotoshopCC2024x64] = index++;
            s_indexById[PhotoshopCC2023x64] = index++;
            s_indexById[PhotoshopCC2022x64] = index++;
            s_indexById[PhotoshopCC2022x86] = index++;
            s_indexById[PhotoshopCC2021x64] = index++;
            s_indexById[PhotoshopCC2021x86] = index++;
            s_indexById[PhotoshopCC2020x64] = index++;
            s_indexById[PhotoshopCC2020x86] = index++;
            s_indexById[PhotoshopCC2019x64] = index++;
            s_indexById[PhotoshopCC2019x86] = index++;
            s_indexById[PhotoshopCC2018x64] = index++;
            s_indexById[PhotoshopCC2018x86] = index++;
            s_indexById[PhotoshopCC2017x64] = index++;
            s_indexById[PhotoshopCC2017x86] = index++;
            s_indexById[PhotoshopCC2015_5x64] = index++;
            s_indexById[PhotoshopCC2015_5x86] = index++;
            s_indexById[PhotoshopCC2015x64] = index++;
            s_indexById[PhotoshopCC2015x86] = index++;
            s_indexById[PhotoshopCCx64] = index++;
            s_indexById[PhotoshopCCx86] = index++;
            s_indexById[PhotoshopCS6x64] = index++;
            s_indexById[PhotoshopCS6x86] = index++;
            // IllustratorCC2026x64 is 47, which is 23 plus the 24 Photoshop entries.
            s_indexById[IllustratorCC2026x64] = index++;
            s_indexById[IllustratorCC2025x64] = index++;
            s_indexById[IllustratorCC2024x64] = index++;
            s_indexById[IllustratorCC2023x64] = index++;
            s_indexById[IllustratorCC2022x64] = index++;
            s_indexById[IllustratorCC2022x86] = index++;
            s_indexById[IllustratorCC2021x64] = index++;
            s_indexById[IllustratorCC2021x86] = index++;
            s_indexById[IllustratorCC2020x64] = index++;
            s_indexById[IllustratorCC2020x86] = index++;
            s_indexById[IllustratorCC2019x64] = index++;
            s_indexById[IllustratorCC2019x86] = index++;
            s_indexById[IllustratorCC2018x64] = index++;
            s_indexById[IllustratorCC2018x86] = index++;
            s_indexById[IllustratorCC2017x64] = index++;
            s_indexById[IllustratorCC2017x86] = index++;
            s_indexById[IllustratorCC2015_5x64] = index++;
            s_indexById[IllustratorCC2015_5x86] = index++;
            s_indexById[IllustratorCC2015x64] = index++;
            s_indexById[IllustratorCC2015x86] = index++;
            s_indexById[IllustratorCCx64] = index++;
            s_indexById[IllustratorCCx86] = index++;
            s_indexById[IllustratorCS6x64] = index++;
            s_indexById[IllustratorCS6x86] = index++;
            // The InDesign block starts at 71 with the 2024 id. The 2025 and 2026 ids are not part
            // of this block.
            s_indexById[InDesignCC2024x64] = index++;
            s_indexById[InDesignCC2023x64] = index++;
            s_indexById[InDesignCC2022x64] = index++;
            s_indexById[InDesignCC2022x86] = index++;
            s_indexById[InDesignCC2021x64] = index++;
            s_indexById[InDesignCC2021x86] = index++;
            s_indexById[InDesignCC2020x64] = index++;
            s_indexById[InDesignCC2020x86] = index++;
            s_indexById[InDesignCC2019x64] = index++;
            s_indexById[InDesignCC2019x86] = index++;
            s_indexById[InDesignCC2018x64] = index++;
            s_indexById[InDesignCC2018x86] = index++;
            // AffinityPhoto is 71 plus the 12 InDesign entries above, which gives 83.
            s_indexById[AffinityPhoto] = index++;
            s_indexById[AffinityDesigner] = index++;
            s_indexById[IrfanView] = index++;
            s_indexById[NotepadPlusPlus] = index++;
            // Word2016X64 is 87: 83 plus the two Affinity ids, IrfanView and Notepad++.
            s_indexById[Word2016X64] = index++;
            s_indexById[Word2016X86] = index++;
            s_indexById[Word2016ProfessionalX64] = index++;
            s_indexById[Word2016ProfessionalX86] = index++;
            s_indexById[Word2013X64] = index++;
            s_indexById[Word2013X86] = index++;
            s_indexById[Word2010X64] = index++;
            s_indexById[Word2010X86] = index++;
            s_indexById[Word2007] = index++;
            // Excel2016X64 is 96, which is 87 plus the nine Word ids.
            s_indexById[Excel2016X64] = index++;
            s_indexById[Excel2016X86] = index++;
            s_indexById[Excel2016ProfessionalX64] = index++;
            s_indexById[Excel2016ProfessionalX86] = index++;
            s_indexById[Excel2013X64] = index++;
            s_indexById[Excel2013X86] = index++;
            s_indexById[Excel2010X64] = index++;
            s_indexById[Excel2010X86] = index++;
            s_indexById[Excel2007] = index++;
            // PowerPoint2016X64 is 105, which is 96 plus the nine Excel ids.
            s_indexById[PowerPoint2016X64] = index++;
            s_indexById[PowerPoint2016X86] = index++;
            s_indexById[PowerPoint2016ProfessionalX64] = index++;
            s_indexById[PowerPoint2016ProfessionalX86] = index++;
            s_indexById[PowerPoint2013X64] = index++;
            s_indexById[PowerPoint2013X86] = index++;
            s_indexById[PowerPoint2010X64] = index++;
            s_indexById[PowerPoint2010X86] = index++;
            s_indexById[PowerPoint2007] = index++;
            // ExplorerX64 is 114, which is 105 plus the nine PowerPoint ids.
            s_indexById[ExplorerX64] = index++;
            s_indexById[ExplorerX86] = index++;
            s_indexById[Notepad] = index++;
            s_indexById[Typora] = index++;
            // The dictionary indexer overwrites an existing key instead of throwing. Registering
            // an id a second time would keep only the later index while the counter still
            // advances.
            s_indexById[InDesignCC2025x64] = index++;
            s_indexById[InDesignCC2026x64] = index++;
            // After the 120 registrations above, Count is 120.
            Count = index;
        }

        /// <summary>
        /// Set once in the static constructor and read-only afterwards. It equals the number of
        /// registrations, so the valid indexes are 0 to Count - 1.
        /// </summary>
        public static int Count { get; }

        /// <summary>
        /// Returns the registration position of productId, or -1 when the id is unknown. A null id
        /// makes TryGetValue throw ArgumentNullException instead of returning -1.
        /// </summary>
        public static int GetIndex(string productId)
        {
            int index;
            // Example: "excel2007" finds 104, but "Excel2007" differs in case and is not found.
            if (!s_indexById.TryGetValue(productId, out index))
            {
                // -1 lies outside 0 to Count - 1, so callers can check for it before using the
                // result as an index.
                return -1;
            }
            return index;
        }
    }
}
