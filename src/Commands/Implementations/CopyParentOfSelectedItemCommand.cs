using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Puts the parent path of the selected item on the clipboard as text.
    /// </summary>
    [Export]
    public class CopyParentOfSelectedItemCommand : CopySelectedItemCommand
    {
        protected override string GetText(MruItemViewModel mruItem)
        {
            return mruItem.ParentPath;
        }
    }
}
