using SmartOffice.Tests.SmartBridgeDXO;
using ProgressBar = Tortaza.SmartOffice.Client.OutlookAddin.SmartClientOLPlugin.ProgressBar;
using Xunit;

namespace SmartOffice.Tests.SmartClientOL
{
    /// <summary>
    /// 014's progress popup ended right after Start, as Mark Done does when nothing is selected, while the
    /// popup's thread cannot make its form within Start's wait, as on a busy machine (BusyDisplay): the popup's thread must end.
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
