namespace Cyteno.Emaroo
{
    // SKELETON: to be written for real
    public static class ProductGroupName
    {
        public static int GetGroupIndex(string groupName) { throw new System.NotImplementedException(); }
    }
}
