using System;

namespace Cyteno.Emaroo.Services
{
    /// <summary>
    /// The state of a file or directory on disk. ExistsButIsHidden includes the Exists bit, and
    /// DoesNotExist is another name of NotFound.
    /// </summary>
    [Flags]
    public enum FileSystemItemState
    {
        Unknown = 0,
        DoesNotApply = 1,
        Exists = 2,
        ExistsButIsHidden = Exists | 4,
        NotFound = 8,
        DoesNotExist = NotFound,
        HostDidNotAnswerPing = 16
    }
}
