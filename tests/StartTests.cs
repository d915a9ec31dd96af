using System.Windows.Forms;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsTitleToolbarAndClosesByExit()
        {
            using (Ui ui = new Ui())
            {
                Assert.Equal("RxFlow - Particle Tracking and Velocimetry", ui.Form.Text);
                Assert.True(ui.Get<ToolStrip>("ToolBar").Visible);
                Assert.True(ui.ToolEnabled("TSOpenSequenceButton"));
                Assert.False(ui.ToolEnabled("TSInitButton"));
                Assert.True(ui.InState("eNOT_INITIALIZED"));
                ui.Click("TSMenuExit");
                Assert.False(ui.Form.Visible);
            }
        }
    }
}
