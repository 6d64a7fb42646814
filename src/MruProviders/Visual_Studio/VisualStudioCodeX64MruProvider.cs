/*
 * Exports a jump-list provider with a fixed application id and mixed item kinds. It overrides the
 * handling of custom jump-list entries. Every link name in every entry is checked on disk, and it
 * becomes a file or directory item only if it currently exists. Because the method uses yield,
 * these disk checks run lazily as the caller enumerates.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using JumpList;
using JumpList.Custom;
using Lnk;

namespace Cyteno.Emaroo.MruProviders.Visual_Studio
{
    [Export(typeof (IMruProvider))]
    public class VisualStudioCodeX64MruProvider : JumpListBasedMruProvider
    {
        public VisualStudioCodeX64MruProvider() : base("codeX64", new ConstantApplicationIdProvider("1CED32D74A95C7BC"), MruItemKind.Mixed)
        {
            // empty on purpose
        }


        protected override IEnumerable<JumpListEntry> DoProcessCustomJumpList(List<Entry> jumpListEntries)
        {
            foreach (Entry jumpListEntry in jumpListEntries)
            {
                foreach (LnkFile lnkFile in jumpListEntry.LnkFiles)
                {
                    string lnkPath = lnkFile.Name;

                    // Unknown marks a name that is neither an existing file nor an existing
                    // directory.
                    MruItemKind itemKind = MruItemKind.Unknown;

                    if (File.Exists(lnkPath))
                    {
                        itemKind = MruItemKind.File; 
                    }

                    // Checked after the file test, so a directory result overrides an earlier file
                    // result.
                    if (Directory.Exists(lnkPath))
                    {
                        itemKind = MruItemKind.Directory;
                    }

                    // Names that no longer exist on disk are silently dropped, with no pinned flag
                    // or link object attached.
                    if(itemKind != MruItemKind.Unknown)
                    {
                        yield return new JumpListEntry
                        {
                            IsPinned = false,
                            Lnk = null,
                            Path = lnkFile.Name,
                            Kind = itemKind
                        };
                    }
                }
            }
        }
    }
}
