namespace Cyteno.Emaroo.Helpers
{
    // SKELETON: to be written for real
    public static class MacroSearchTextsByVersion
    {
        public static class Version4
        {
            public const string ExeFilePathWithParameters = "SKELETON1";
            public const string ExeDirPathWithParameters = "SKELETON2";
        }
    }
}
