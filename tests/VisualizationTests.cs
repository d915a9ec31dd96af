/*
 * Drives the main window over loaded data and checks what the viewer draws in each visualization
 * mode and how the filter sliders change it. It also checks that mode changes are refused while
 * processing runs, and what the context info window reports for mouse events.
 */
using System.Linq;
using System.Windows.Forms;
using CLUViz.Net;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class VisualizationTests
    {
        /// <summary>
        /// Formats the two drawing counters as one string, for example 10 and 2 become "10 points,
        /// 2 lines", so a failed assertion shows both numbers.
        /// </summary>
        private static string Drawn(Ui ui) { return ui.Counter("m_puNumDrawnPoints") + " points, " + ui.Counter("m_puNumDrawnLines") + " lines"; }

        [Fact]
        public void EachModeDrawsWhatItNames()
        {
            using (Ui ui = Ui.Estimated())
            {
                Assert.Equal("2 points, 2 lines", Drawn(ui));
                ui.Click("TSVisualizationModeTracksButton");
                Assert.Equal("10 points, 2 lines", Drawn(ui));
                ui.Click("TSVisualizationModeSingleTrackButton");
                // The track index slider tops out at 1, which matches the two lines drawn in
                // tracks mode.
                Assert.Equal(1m, ui.Slider("SliderTrackIndex").Maximum);
                Assert.Equal("5 points, 1 lines", Drawn(ui));
                ui.Click("TSVisualizationClearButton");
                Assert.Equal("0 points, 0 lines", Drawn(ui));
                ui.Click("TSVisualizationModeSingleImage");
                Assert.Equal("2 points, 2 lines", Drawn(ui));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void FilterSlidersChangeWhatIsDrawn()
        {
            using (Ui ui = Ui.Estimated())
            {
                // Each filter is set, checked and then reset before the next, so every count
                // reflects one filter at a time against the baseline of 2 points and 2 lines.
                ui.Slider("SliderMinBaselineAngle").Value = 1;
                Assert.Equal("1 points, 1 lines", Drawn(ui));
                ui.Slider("SliderMinBaselineAngle").Value = 0;
                ui.Slider("SliderMaxVelocity").Value = 0.5m;
                Assert.Equal("2 points, 0 lines", Drawn(ui));
                ui.Slider("SliderMaxVelocity").Value = 0;
                // A minimum of 6 matches leaves nothing drawn. The value is set to 3 before the
                // tracks checks.
                ui.Slider("SliderMinMatchCount").Value = 6;
                Assert.Equal("0 points, 0 lines", Drawn(ui));
                ui.Slider("SliderMinMatchCount").Value = 3;

                ui.Click("TSVisualizationModeTracksButton");
                // Tracks mode draws 10 points in 2 lines, so a minimum length of 5 is expected to
                // keep both tracks.
                ui.Slider("SliderMinTrackLength").Value = 5;
                Assert.Equal("10 points, 2 lines", Drawn(ui));
                ui.Click("TSVisualizationModeSingleTrackButton");
                ui.Slider("SliderTrackIndex").Value = 1;
                Assert.Equal("5 points, 1 lines", Drawn(ui));
            }
        }

        [Fact]
        public void ModeChangeWhileRunningIsRefused()
        {
            using (Ui ui = new Ui())
            {
                ui.Initialize(ui.MovingSpots());
                ui.Click("TSStartButton");
                ui.Click("TSVisualizationModeTracksButton");
                // The refusal is read only after Settle, and the single-image mode must stay
                // checked.
                ui.Settle();
                Assert.Equal("Changing visualization mode allowed only in non-active states (PAUSED/FINISHED)!", ui.Messages.Single());
                Assert.True(ui.Get<ToolStripMenuItem>("TSVisualizationModeSingleImage").Checked);
            }
        }

        [Fact]
        public void ClicksInImageAndPositionsFillTheContextInfo()
        {
            using (Ui ui = Ui.Estimated())
            {
                ui.Click("TSInfoWindowButton");
                ContextInfoWindow xInfo = ui.Get<ContextInfoWindow>("m_xContextInfoFrame");
                Assert.True(xInfo.Visible);
                // Handlers are called directly with a null sender. Y = 8.2 is expected to show as
                // pixel y = 8.
                ui.Call("OnViewImageMouseEvent", null, new ViewMouseEventArgs { X = 7, Y = 8.2 });
                Assert.Equal("Image 5\nPixel x = 7, y = 8\nBrightness: 200\nProcessed brightness: 200", xInfo.TBRichTextDisplay.Text);
                // The reported position -2.5, 2.5, 3 differs from the clicked coordinates.
                ui.Call("OnViewPositionMouseEvent", null, new ViewMouseEventArgs { X = -2, Y = 2 });
                Assert.Contains("Position [mm]: -2.5, 2.5, 3", xInfo.TBRichTextDisplay.Text);
                Assert.Contains("Match count: 5", xInfo.TBRichTextDisplay.Text);
                ui.Click("TSVisualizationModeTracksButton");
                ui.Call("OnViewPositionMouseEvent", null, new ViewMouseEventArgs { X = -6.4, Y = 2 });
                Assert.StartsWith("Image 1, track 1\nPosition [mm]: -6.5, 2.5, 3", xInfo.TBRichTextDisplay.Text);
                // After the window is closed, pressing the button again must show it once more.
                xInfo.Close();
                ui.Click("TSInfoWindowButton");
                Assert.True(ui.Get<ContextInfoWindow>("m_xContextInfoFrame").Visible);
            }
        }
    }
}
