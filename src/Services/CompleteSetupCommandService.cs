/*
 * Holds the complete-setup commands that MEF supplies through the Commands import, and answers
 * lookups by product id from a dictionary that is rebuilt on every assignment. Lookups return null
 * before the import is set, or when no command has the requested id.
 */
namespace Cyteno.Emaroo.Services
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;

    using Cyteno.Emaroo.Commands.Implementations;

    [Export(typeof(ICompleteSetupCommandService))]
    public class CompleteSetupCommandService : ICompleteSetupCommandService
    {
        /// <summary>
        /// Keyed by each command's Id and rebuilt by the setter, so it always mirrors the last
        /// assigned sequence.
        /// </summary>
        private readonly Dictionary<string, CompleteSetupCommand> _commandById = new Dictionary<string, CompleteSetupCommand>();
        private IEnumerable<CompleteSetupCommand> _completeSetupCommands = null;

        [ImportMany(typeof(CompleteSetupCommand))]
        public IEnumerable<CompleteSetupCommand> Commands
        {
            get
            {
                return _completeSetupCommands;
            }
            set
            {
                _commandById.Clear();
                _completeSetupCommands = value;

                if (_completeSetupCommands == null) return;

                foreach (CompleteSetupCommand command in _completeSetupCommands)
                {
                    // Indexer assignment instead of Add means duplicate ids do not throw; the
                    // later command wins.
                    _commandById[command.Id] = command;
                }
            }
        }

        public CompleteSetupCommand GetCompleteSetupCommand(string productId)
        {
            // Leaves command null when the id is absent; a null productId throws
            // ArgumentNullException.
            _commandById.TryGetValue(productId, out CompleteSetupCommand command);
            return command;
        }
    }
}
