/*
 * Exported as CompleteSetupCommand so composition collects it with its siblings; pairs id
 * "vs2017ent" with the 2017 template.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export(typeof(CompleteSetupCommand))]
    public class CompleteSetupForVs2017EnterpriseCommand : CompleteSetupForVs2017Command
    {
        public CompleteSetupForVs2017EnterpriseCommand()
            : base("vs2017ent")
        {
        }
    }
}
