/*
 * Defines string identifiers for desktop applications and their releases, and maps each
 * identifier, plus eight family keys, to an integer sort position. Family keys get multiples of
 * ten from 10 to 80. Releases in those families mostly sit in the hundred range named by the
 * family's tens digit, for example word at 30 and Word2013 at 302. Identifiers match only by
 * exact, case-sensitive comparison, and any other string maps to -1.
 */
namespace Cyteno.Emaroo {
    /// <summary>
    /// Because the values are const, C# copies them into every compiled caller, so changing one
    /// means rebuilding those callers. Being constant is also what lets GetIndex use them as case
    /// labels.
    /// </summary>
    public static class MacroId {
        /// <summary>
        /// Visual Studio releases are listed newest first, but listing order has no effect on
        /// sorting, which comes from GetIndex alone.
        /// </summary>
        public const string VisualStudio2026                      = "vs2026";
        public const string VisualStudio2022                      = "vs2022";
        public const string VisualStudio2019                      = "vs2019";
        public const string VisualStudio2017                      = "vs2017";
        public const string VisualStudio2015                      = "vs2015";
        public const string VisualStudio2013                      = "vs2013";
        public const string VisualStudio2012                      = "vs2012";
        public const string VisualStudio2010                      = "vs2010";
        public const string VisualStudio2008                      = "vs2008";
        /// <summary>
        /// Shares the Visual Studio range in GetIndex (109) even though its identifier carries no
        /// year.
        /// </summary>
        public const string VisualStudioCode                      = "code";
        /// <summary>
        /// Identifiers are case-sensitive: "blendForVS2015" and "blendforvs2015" are different keys
        /// to GetIndex.
        /// </summary>
        public const string BlendForVisualStudio2015              = "blendForVS2015";
        public const string BlendForVisualStudio2013              = "blendForVS2013";
        public const string ExpressionBlend5                      = "blend5";
        public const string ExpressionBlend4                      = "blend4";
        /// <summary>
        /// Office identifiers run from 2016 down to 2007 for each of PowerPoint, Excel and Word,
        /// yet GetIndex orders these families Word, Excel, PowerPoint, unlike this listing.
        /// </summary>
        public const string PowerPoint2016                        = "powerPoint2016";
        public const string PowerPoint2013                        = "powerPoint2013";
        public const string PowerPoint2010                        = "powerPoint2010";
        public const string PowerPoint2007                        = "powerPoint2007";
        public const string Excel2016                             = "excel2016";
        public const string Excel2013                             = "excel2013";
        public const string Excel2010                             = "excel2010";
        public const string Excel2007                             = "excel2007";
        public const string Word2016                              = "word2016";
        public const string Word2013                              = "word2013";
        public const string Word2010                              = "word2010";
        public const string Word2007                              = "word2007";
        /// <summary>
        /// Declared among the Office ids but sorted in the 1000 range next to the small utilities,
        /// at 1003.
        /// </summary>
        public const string Explorer                              = "explorer";
        /// <summary>
        /// Declaration order is mixed here, with 2024 to 2026 placed after CC2015. That has no
        /// effect, because GetIndex assigns 601 to 614 newest first.
        /// </summary>
        public const string PhotoshopCC2023                       = "photoshopCC2023";
        public const string PhotoshopCC2022                       = "photoshopCC2022";
        public const string PhotoshopCC2021                       = "photoshopCC2021";
        public const string PhotoshopCC2020                       = "photoshopCC2020";
        public const string PhotoshopCC2019                       = "photoshopCC2019";
        public const string PhotoshopCC2018                       = "photoshopCC2018";
        public const string PhotoshopCC2017                       = "photoshopCC2017";
        public const string PhotoshopCC2015_5                     = "photoshopCC2015_5";
        public const string PhotoshopCC2015                       = "photoshopCC2015";
        public const string PhotoshopCC2024                       = "photoshopCC2024";
        public const string PhotoshopCC2025                       = "photoshopCC2025";
        public const string PhotoshopCC2026                       = "photoshopCC2026";
        /// <summary>
        /// The undated CC and CS6 ids sort after every dated CC release, at 613 and 614.
        /// </summary>
        public const string PhotoshopCC                           = "photoshopCC";
        public const string PhotoshopCS6                          = "photoshopCS6";
        /// <summary>
        /// Illustrator ids mirror the Photoshop set release for release, so GetIndex gives each one
        /// the same offset in the 700 range that its Photoshop twin has in the 600 range, e.g.
        /// CC2015_5 at 611 and 711.
        /// </summary>
        public const string IllustratorCC2026                     = "illustratorCC2026";
        public const string IllustratorCC2025                     = "illustratorCC2025";
        public const string IllustratorCC2024                     = "illustratorCC2024";
        public const string IllustratorCC2023                     = "illustratorCC2023";
        public const string IllustratorCC2022                     = "illustratorCC2022";
        public const string IllustratorCC2021                     = "illustratorCC2021";
        public const string IllustratorCC2020                     = "illustratorCC2020";
        public const string IllustratorCC2019                     = "illustratorCC2019";
        public const string IllustratorCC2018                     = "illustratorCC2018";
        public const string IllustratorCC2017                     = "illustratorCC2017";
        public const string IllustratorCC2015_5                   = "illustratorCC2015_5";
        public const string IllustratorCC2015                     = "illustratorCC2015";
        public const string IllustratorCC                         = "illustratorCC";
        public const string IllustratorCS6                        = "illustratorCS6";
        /// <summary>
        /// InDesign ids start at CC2018, so the 800 range ends at 809.
        /// </summary>
        public const string InDesignCC2026                        = "indesignCC2026";
        public const string InDesignCC2025                        = "indesignCC2025";
        public const string InDesignCC2024                        = "indesignCC2024";
        public const string InDesignCC2023                        = "indesignCC2023";
        public const string InDesignCC2022                        = "indesignCC2022";
        public const string InDesignCC2021                        = "indesignCC2021";
        public const string InDesignCC2020                        = "indesignCC2020";
        public const string InDesignCC2019                        = "indesignCC2019";
        public const string InDesignCC2018                        = "indesignCC2018";
        /// <summary>
        /// Neither the Affinity ids nor the viewer and editor ids below have a family key in
        /// GetIndex.
        /// </summary>
        public const string AffinityPhoto                         = "affinityPhoto";
        public const string AffinityDesigner                      = "affinityDesigner";
        public const string IrfanView                             = "irfanview";
        public const string NotepadPlusPlus                       = "notepadPlusPlus";
        public const string Notepad                               = "notepad";
        public const string Typora                                = "typora";

        /// <summary>
        /// Finds the sort position by exact ordinal string match, and a null argument matches no
        /// case and falls to default. Adding an id means adding both a constant and a case here.
        /// Two constants with the same value stop the switch from compiling, since duplicate case
        /// labels are an error.
        /// </summary>
        public static int GetIndex(string macroId) {
            switch (macroId) {
                // Family keys are plain literals, not constants of this class. At 10 to 80 each is
                // below every release value, so a family key sorts ahead of all releases, e.g.
                // "word" (30) before Word2016 (301).
                case "visualStudio"                         : return 10;
                case "blend"                                : return 20;
                case "word"                                 : return 30;
                case "excel"                                : return 40;
                case "powerPoint"                           : return 50;
                case "photoshop"                            : return 60;
                case "illustrator"                          : return 70;
                case "inDesign"                             : return 80;
                // Within a family, lower numbers come first, so newer releases are listed before
                // older ones.
                // 99 sorts VisualStudio2026 ahead of VisualStudio2022.
                case VisualStudio2026                       : return 99;
                // Visual Studio releases descend by year from 100, with VisualStudioCode last in
                // this family at 109.
                case VisualStudio2022                       : return 100;
                case VisualStudio2019                       : return 101;
                case VisualStudio2017                       : return 103;
                case VisualStudio2015                       : return 104;
                case VisualStudio2013                       : return 105;
                case VisualStudio2012                       : return 106;
                case VisualStudio2010                       : return 107;
                case VisualStudio2008                       : return 108;
                case VisualStudioCode                       : return 109;
                // Blend ids take 201 to 204, with the two Blend for Visual Studio releases ahead
                // of the two Expression Blend ones.
                case BlendForVisualStudio2015               : return 201;
                case BlendForVisualStudio2013               : return 202;
                case ExpressionBlend5                       : return 203;
                case ExpressionBlend4                       : return 204;
                // Word runs 301 to 304, newest first, and Excel and PowerPoint repeat the pattern
                // in the 400 and 500 ranges.
                case Word2016                               : return 301;
                case Word2013                               : return 302;
                case Word2010                               : return 303;
                case Word2007                               : return 304;
                case Excel2016                              : return 401;
                case Excel2013                              : return 402;
                case Excel2010                              : return 403;
                case Excel2007                              : return 404;
                case PowerPoint2016                         : return 501;
                case PowerPoint2013                         : return 502;
                case PowerPoint2010                         : return 503;
                case PowerPoint2007                         : return 504;
                // Photoshop runs from 601 (CC2026) to 614 (CS6), and the half-step CC2015_5 sits
                // between CC2017 and CC2015 at 611.
                case PhotoshopCC2026                        : return 601;
                case PhotoshopCC2025                        : return 602;
                case PhotoshopCC2024                        : return 603;
                case PhotoshopCC2023                        : return 604;
                case PhotoshopCC2022                        : return 605;
                case PhotoshopCC2021                        : return 606;
                case PhotoshopCC2020                        : return 607;
                case PhotoshopCC2019                        : return 608;
                case PhotoshopCC2018                        : return 609;
                case PhotoshopCC2017                        : return 610;
                case PhotoshopCC2015_5                      : return 611;
                case PhotoshopCC2015                        : return 612;
                // The undated CC sorts after CC2015 and before CS6.
                case PhotoshopCC                            : return 613;
                case PhotoshopCS6                           : return 614;
                // Same order as Photoshop, shifted up by 100.
                case IllustratorCC2026                      : return 701;
                case IllustratorCC2025                      : return 702;
                case IllustratorCC2024                      : return 703;
                case IllustratorCC2023                      : return 704;
                case IllustratorCC2022                      : return 705;
                case IllustratorCC2021                      : return 706;
                case IllustratorCC2020                      : return 707;
                case IllustratorCC2019                      : return 708;
                case IllustratorCC2018                      : return 709;
                case IllustratorCC2017                      : return 710;
                case IllustratorCC2015_5                    : return 711;
                case IllustratorCC2015                      : return 712;
                case IllustratorCC                          : return 713;
                case IllustratorCS6                         : return 714;
                // InDesign takes 801 to 809, newest first.
                case InDesignCC2026                         : return 801;
                case InDesignCC2025                         : return 802;
                case InDesignCC2024                         : return 803;
                case InDesignCC2023                         : return 804;
                case InDesignCC2022                         : return 805;
                case InDesignCC2021                         : return 806;
                case InDesignCC2020                         : return 807;
                case InDesignCC2019                         : return 808;
                case InDesignCC2018                         : return 809;
                // Affinity has no family key in this switch, and Photo sorts before Designer.
                case AffinityPhoto                          : return 900;
                case AffinityDesigner                       : return 901;
                // The utilities share the 1000 range and sort after every other id in this class.
                case IrfanView                              : return 1000;
                case NotepadPlusPlus                        : return 1001;
                case Notepad                                : return 1002;
                case Explorer                               : return 1003;
                case Typora                                 : return 1004;
                // Unknown ids, including misspelled or wrongly cased family keys, return -1. That
                // is lower than every other value here, so an ascending sort on this value puts
                // them first.
                default                                     : return -1;
            }
        }
    }
}
