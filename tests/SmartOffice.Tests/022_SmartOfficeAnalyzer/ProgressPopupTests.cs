using SmartOffice.Tests.SmartBridgeDXO;
using ProgressBar = Tortaza.SmartOffice.Client.SmartOfficeAnalyzer.ProgressBar;
using Xunit;

namespace SmartOffice.Tests.SmartOfficeAnalyzer
{
    /// <summary>
    /// 022's progress popup ended right after Start, as /u does when its zip fails, while the popup's thread
    /// cannot make its form within Start's wait, as on a busy machine (BusyDisplay): the popup's thread must end.
    /// </summary>
    [Collection("ROT")]
    public class ProgressPopupTests
    {
        [Fact]
        public void EndRightAfterStartClosesThePopupMadeLater()
        {
            Assert.True(BusyDisplay.PopupThreadEnds(typeof(ProgressBar), () => ProgressBar.Start("Processing..."), ProgressBar.End), "the progress popup is still open");
        }
    }
}
