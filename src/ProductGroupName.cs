using System;

namespace Cyteno.Emaroo
{
    /// <summary>
    /// Names of the groups the parameters of the executable macros are put in (the groupName of
    /// IMacroReplacementService.DefineMacro), shown as submenu headers in the order of
    /// <see cref="MacroId.GetIndex"/>'s blocks.
    /// </summary>
    public static class ProductGroupName
    {
        public const string VisualStudio = "Visual Studio";
        public const string Blend = "Blend";
        public const string Word = "Word";
        public const string Excel = "Excel";
        public const string PowerPoint = "PowerPoint";
        public const string Photoshop = "Photoshop";
        public const string Illustrator = "Illustrator";
        public const string InDesign = "InDesign";
        public const string Affinity = "Affinity";
        public const string IrfanView = "IrfanView";
        public const string NotepadPlusPlus = "Notepad++";
        public const string Notepad = "Notepad";
        public const string Explorer = "Explorer";
        public const string Typora = "Typora";

        private static readonly string[] s_groupNamesInOrder =
        {
            VisualStudio,
            Blend,
            Word,
            Excel,
            PowerPoint,
            Photoshop,
            Illustrator,
            InDesign,
            Affinity,
            IrfanView,
            NotepadPlusPlus,
            Notepad,
            Explorer,
            Typora
        };

        /// <summary>
        /// The position of the group; any other name sorts after all of them.
        /// </summary>
        public static int GetGroupIndex(string groupName)
        {
            var index = Array.IndexOf(s_groupNamesInOrder, groupName);
            return index == -1 ? s_groupNamesInOrder.Length : index;
        }
    }
}
