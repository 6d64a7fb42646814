/*
 * Exported as CompleteSetupCommand so composition collects it with its siblings; pairs id
 * "vs2019com" with the 2019 template.
 */
using System.ComponentModel.Composition;

namespace Cyteno.Emaroo.Commands.Implementations
{
    [Export(typeof(CompleteSetupCommand))]
    public class CompleteSetupForVs2019CommunityCommand : CompleteSetupForVs2019Command
    {
        public CompleteSetupForVs2019CommunityCommand()
            : base("vs2019com")
        {
        }
    }
}
