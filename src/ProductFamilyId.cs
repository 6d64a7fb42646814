namespace Cyteno.Emaroo
{
    // SKELETON: to be written for real
    public static class ProductFamilyId
    {
        public static bool IsFamilyId(string id) { throw new System.NotImplementedException(); }
        public static string GetDisplayName(string familyId) { throw new System.NotImplementedException(); }
    }
}
