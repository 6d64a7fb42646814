using System.ComponentModel.Composition;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Commands.Implementations
{
    // SKELETON: to be written for real
    [Export]
    public class RunCustomActionByIndexCommand : Command<int>
    {
        protected override void DoExecute(int parameter) { throw new System.NotImplementedException(); }
        protected override bool DoCanExecute(int parameter) { throw new System.NotImplementedException(); }
    }
}
