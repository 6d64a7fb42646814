/*
 * Exported as CompleteSetupCommand so composition collects it with its siblings; pairs id
 * "vs2022ent" with the 2022 template.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export(typeof(CompleteSetupCommand))]
    public class CompleteSetupForVs2022EnterpriseCommand : CompleteSetupForVs2022Command
    {
        public CompleteSetupForVs2022EnterpriseCommand()
            : base("vs2022ent")
        {
        }
    }
}
