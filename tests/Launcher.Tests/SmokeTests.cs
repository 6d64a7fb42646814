using Xunit;

namespace Cyteno.Emaroo.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void DpiInfoComparesByValue()
        {
            Assert.True(new DpiInfo(96, 96) == new DpiInfo(96, 96));
        }
    }
}
