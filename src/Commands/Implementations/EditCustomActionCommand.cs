using System.ComponentModel.Composition;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    // SKELETON: to be written for real
    [Export]
    public class EditCustomActionCommand : Command<CustomActionViewModel>
    {
        protected override void DoExecute(CustomActionViewModel parameter) { throw new System.NotImplementedException(); }
        protected override bool DoCanExecute(CustomActionViewModel parameter) { throw new System.NotImplementedException(); }
    }
}
