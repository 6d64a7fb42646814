/*
 * Chooses whether search text is used as typed or with wildcards added.
 */
namespace Cyteno.Emaroo.Helpers
{
    public enum TextSearchType
    {
        AsSpecified,
        AutoWildcards
    }
}
