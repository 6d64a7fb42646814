namespace Cyteno.Emaroo
{
    // SKELETON: to be written for real
    public static class ProductName
    {
        public static string GetDisplayName(string productOrFamilyId) { throw new System.NotImplementedException(); }
    }
}
