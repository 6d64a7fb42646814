/*
 * Exported as CompleteSetupCommand so composition collects it with its siblings; pairs id
 * "vs2026pro" with the 2026 template.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export(typeof(CompleteSetupCommand))]
    public class CompleteSetupForVs2026ProfessionalCommand : CompleteSetupForVs2026Command
    {
        public CompleteSetupForVs2026ProfessionalCommand()
            : base("vs2026pro")
        {
        }
    }
}
