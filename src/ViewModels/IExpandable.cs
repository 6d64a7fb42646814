using System;

namespace Cyteno.Emaroo.ViewModels
{
    /// <summary>
    /// An item that can be expanded in a tree, and whose expansion can be locked.
    /// </summary>
    public interface IExpandable
    {
        bool IsExpanded { get; set; }

        event EventHandler<EventArgs> IsExpandedChanged;

        bool IsExpandedLocked { get; set; }

        event EventHandler<EventArgs> IsExpandedLockedChanged;
    }
}
