/*
 * Checks loading ray sequences by drop and by the open button, and the background image computed
 * from a sequence, which is exported, imported and discarded. Because the background changes what
 * estimation finds, the tests do Reset, then the background action, then Init, in that order,
 * before stepping. StillAndMoving writes the same file again on each call.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class SequenceTests
    {
        [Fact]
        public unsafe void DroppedSequenceShowsFirstImageAndAnUnreadableOneKeepsIt()
        {
            using (Ui ui = new Ui())
            {
                string sFile = ui.MovingSpots();
                // A dropped sequence has its first image drawn but is not initialized: the counter
                // shows 0/5 and Init is enabled.
                ui.Drop(sFile);
                Assert.Equal(sFile, ui.Text("TSLabelSeqFilenameDisplay"));
                Assert.Equal("0/5", ui.Text("LabelImageIndexDisplay"));
                Assert.True(ui.ToolEnabled("TSInitButton"));
                Assert.Equal(1, *(int*)ui.Native("m_piSequenceIndexLastDrawn"));
                ui.Click("TSResetButton");
                ui.Choose(sFile, () => ui.Click("TSOpenSequenceButton"));
                Assert.Equal(sFile, ui.Text("TSLabelSeqFilenameDisplay"));

                string sBad = Path.Combine(ui.Dir, "bad.rays");
                // The loader must refuse this short file, and the earlier sequence stays loaded.
                File.WriteAllText(sBad, "RAYS 2 2 1\nIMAGE\n1 2\n");
                ui.Drop(sBad);
                Assert.StartsWith("Error loading ray-sequence file!", ui.Messages.Single());
                Assert.Equal(sFile, ui.Text("TSLabelSeqFilenameDisplay"));
            }
        }

        /// <summary>A spot that stands still in every image is background; a moving one is not.</summary>
        private static string StillAndMoving(Ui ui)
        {
            // Four images: the still spot stays at (4, 4) while the other moves right by three
            // each time, from x 6 to 15.
            return ui.Sequence("still.rays", 20, 12, Enumerable.Range(0, 4).Select(i => new[] { (4, 4, 200), (6 + 3 * i, 8, 200) }).ToArray());
        }

        [Fact]
        public unsafe void BackgroundImageComputedExportedAndImportedChangesDetection()
        {
            using (Ui ui = new Ui())
            {
                ui.Drop(StillAndMoving(ui));
                CRxBgImageConfig xRange = ui.Get<CRxBgImageConfig>("m_xBgImageConfigTable");
                // Only images up to 3 go into the background, and the form must be enabled again
                // afterwards.
                xRange.StopImage = 3;
                ui.With("BgImageConfig", f => Ui.Press(f, "ButtonOK"), () => ui.Click("TSBgImageButton"));
                Assert.Equal("Background image computed.", ui.Text("TSLabelEstimationInfo"));
                Assert.True(ui.Form.Enabled);
                Assert.True(ui.ToolEnabled("TSBgImageDiscardButton"));

                string sBg = Path.Combine(ui.Dir, "bg.rays");
                ui.Choose(sBg, () => ui.Click("TSMenuExportBackgroundImage"));
                string[] asBg = File.ReadAllLines(sBg);
                Assert.Equal("RAYS 20 12 1", asBg[0]);
                // A 20 × 12 image exports as 2 + 2 × 12 = 26 lines, with the still spot's 200 in
                // the fifth field of line index 6.
                Assert.Equal(2 + 2 * 12, asBg.Length);
                Assert.Equal("200", asBg[2 + 4].Split(' ')[4]);

                ui.Initialize(StillAndMoving(ui), 1);
                ui.Click("TSStepButton");
                ui.Settle();
                // With the background in use, only the moving spot is found; after the discard,
                // both are found.
                Assert.Single(ui.Data->GetImage(1).Particles2D);

                ui.Click("TSResetButton");
                ui.Click("TSBgImageDiscardButton");
                Assert.False(ui.ToolEnabled("TSBgImageDiscardButton"));
                ui.Click("TSInitButton");
                ui.Click("TSStepButton");
                ui.Settle();
                Assert.Equal(2, ui.Data->GetImage(1).Particles2D.Count);

                ui.Click("TSResetButton");
                ui.Choose(sBg, () => ui.Click("TSMenuImportBgImage"));
                Assert.True(ui.ToolEnabled("TSBgImageDiscardButton"));
                // Importing and then exporting again must give the same lines as the first export.
                ui.Choose(sBg + "2.rays", () => ui.Click("TSMenuExportBackgroundImage"));
                Assert.Equal(asBg, File.ReadAllLines(sBg + "2.rays"));
            }
        }

        [Fact]
        public void CanceledBackgroundImageIsNotUsed()
        {
            using (Ui ui = new Ui())
            {
                ui.Drop(ui.Sequence("long.rays", 20, 12, Enumerable.Range(0, 60).Select(i => new[] { (4, 4, 200) }).ToArray()));
                ui.Get<CRxBgImageConfig>("m_xBgImageConfigTable").StopImage = 60;
                // Setting m_bCanceled on the progress window stops the 60-image computation, so no
                // background is kept and the form stays uninitialized.
                ui.With("ProgressWindow", f => ((ProgressWindow)f).m_bCanceled = true,
                    () => ui.With("BgImageConfig", f => Ui.Press(f, "ButtonOK"), () => ui.Click("TSBgImageButton")));
                Assert.Equal("Background image computation canceled.", ui.Text("TSLabelEstimationInfo"));
                Assert.False(ui.ToolEnabled("TSBgImageDiscardButton"));
                Assert.True(ui.InState("eNOT_INITIALIZED"));
            }
        }
    }
}
