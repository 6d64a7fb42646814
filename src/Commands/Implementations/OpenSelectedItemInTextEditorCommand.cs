using System.ComponentModel.Composition;
using Cyteno.Emaroo.ExecutableProviders;
using Cyteno.Emaroo.MruProviders;
using Cyteno.Emaroo.Services;

namespace Cyteno.Emaroo.Commands.Implementations
{
    /// <summary>
    /// Opens the selected file in Notepad, whatever the current page's application is.
    /// </summary>
    [Export]
    public class OpenSelectedItemInTextEditorCommand : OpenSelectedItemCommand
    {
        [Import]
        public IExecutableProviderService ExecutableProviderService { get; set; }

        protected override IExecutableProvider GetExecutableProvider()
        {
            return ExecutableProviderService.GetProvider(ProductId.Notepad);
        }

        /// <summary>
        /// Only files known to exist, so the editor is not asked to create a missing one.
        /// </summary>
        protected override bool DoCanExecute()
        {
            var mruItem = GetSelectedMruItem();
            if (mruItem == null || mruItem.Kind != MruItemKind.File
                || (mruItem.FileState & FileSystemItemState.Exists) != FileSystemItemState.Exists)
            {
                return false;
            }

            return base.DoCanExecute();
        }
    }
}
