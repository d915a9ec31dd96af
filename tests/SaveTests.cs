/*
 * Runs three images of moving spots, saves tracks, velocities and both flowviz exports through the
 * file choosers, then expects exit to ask nothing. Expected contents are compared line by line.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class SaveTests
    {
        [Fact]
        public void TracksVelocitiesAndViewsAreSavedAndExitAsksNothing()
        {
            using (Ui ui = new Ui())
            {
                // Saving tracks stays disabled until there are results.
                Assert.False(ui.Get<System.Windows.Forms.ToolStripItem>("TSMenuSaveTracks").Enabled);
                ui.Initialize(ui.MovingSpots(), 3);
                ui.Click("TSStartButton");
                ui.Settle();

                string sTracks = Path.Combine(ui.Dir, "positions3D.flow"), sVels = Path.Combine(ui.Dir, "velocities.vels");
                ui.Choose(sTracks, () => ui.Click("TSMenuSaveTracks"));
                // Only the first eight columns are compared, with quality rounded to two places,
                // so extra columns or extra digits cannot break the match; the velocity file below
                // has no rows for image 1.
                Assert.Equal(new[]
                {
                    "image track x y z match_count reprojection_error baseline_angle overall_quality",
                    "1 0 -6.5 -2.5 2 5 0 1.13", "1 1 -6.5 2.5 3 5 0 0.80", "2 0 -5.5 -2.5 2 5 0 1.13",
                    "2 1 -5.5 2.5 3 5 0 0.80", "3 0 -4.5 -2.5 2 5 0 1.13", "3 1 -4.5 2.5 3 5 0 0.80"
                }, File.ReadAllLines(sTracks).Select(l => l.StartsWith("image") ? l : Columns(l, 8)));
                ui.Choose(sVels, () => ui.Click("TSMenuSaveVelocities"));
                Assert.Equal(new[] { "image track x y z dx dy dz", "2 0 -5.5 -2.5 2 1 0 0", "2 1 -5.5 2.5 3 1 0 0", "3 0 -4.5 -2.5 2 1 0 0", "3 1 -4.5 2.5 3 1 0 0" },
                    File.ReadAllLines(sVels));

                string sMovement = Path.Combine(ui.Dir, "movement.flowviz"), sPositions = Path.Combine(ui.Dir, "positions.flowviz");
                ui.Choose(sMovement, () => ui.Click("TSMenuExportMovement"));
                ui.Choose(sPositions, () => ui.Click("TSMenuExportPositions"));
                // Each movement line runs from an image-3 position to that position plus the (1,
                // 0, 0) velocity.
                Assert.Equal(new[] { "FLOWVIZ points 0 lines 2", "LINE -4.5 -2.5 2 -3.5 -2.5 2", "LINE -4.5 2.5 3 -3.5 2.5 3" }, File.ReadAllLines(sMovement));
                Assert.Equal(new[] { "FLOWVIZ points 2 lines 0", "POINT -4.5 -2.5 2", "POINT -4.5 2.5 3" }, File.ReadAllLines(sPositions));

                ui.Click("TSMenuExit");
                Assert.Empty(ui.Messages);
                Assert.False(ui.Form.Visible);
            }
        }

        /// <summary>The first n columns, the last one rounded to two places.</summary>
        private static string Columns(string sLine, int n)
        {
            // The line needs at least n space-separated fields, or the index on the next line is
            // out of range; with n of 8, a value of 1.1283 in the eighth field becomes 1.13,
            // parsed and printed in the invariant culture so no decimal comma appears.
            string[] a = sLine.Split(' ').Take(n).ToArray();
            a[n - 1] = double.Parse(a[n - 1], System.Globalization.CultureInfo.InvariantCulture).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            return string.Join(" ", a);
        }
    }
}
