using System.ComponentModel.Composition;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    // SKELETON: to be written for real
    [Export]
    public class GotoNextPageCommand : Command
    {
        protected override void DoExecute() { throw new System.NotImplementedException(); }
        protected override bool DoCanExecute() { throw new System.NotImplementedException(); }
    }
}
