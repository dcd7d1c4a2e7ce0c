using Xunit;
namespace BelnoBex.Tests
{
    public class StartTests
    {
        [Fact]
        public void Dummy() { using (var t = new TempWorkingFolder()) { Assert.True(true); } }
    }
}
