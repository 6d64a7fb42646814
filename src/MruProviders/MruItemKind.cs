/*
 * Kinds of entries a recent-items provider can report.
 */
namespace Cyteno.Emaroo.MruProviders
{
    public enum MruItemKind
    {
        Unknown,
        File,
        Directory,
        Mixed
    }
}
