using Xunit;

namespace TelmeRel.Tests
{
    public class ControllerLinkTests
    {
        [Fact]
        public void ControllerAnswersTheLinkTest()
        {
            PlcLink.Open();
            Assert.Equal(0, ComPort.TestComPort());
        }
    }
}
