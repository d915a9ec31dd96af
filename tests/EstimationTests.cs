/*
 * Drives estimation through the tool-strip buttons and checks the resulting state names, image
 * counter, per-image results and button enabling. Step and Start are each followed by Settle
 * before results are read, while Pause and Cancel are clicked before Settle so that they arrive
 * while an image is in work. Results are read through the Data pointer, so most tests are unsafe.
 */
using System.Linq;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class EstimationTests
    {
        [Fact]
        public unsafe void StepStartResetRunTheSequence()
        {
            using (Ui ui = new Ui())
            {
                ui.Initialize(ui.MovingSpots());
                Assert.True(ui.InState("eDATA_INITIALIZED"));
                Assert.False(ui.ToolEnabled("TSInitButton"));

                // Step computes only image 1: the label reads 1/5 and two 2D particles are found.
                ui.Click("TSStepButton");
                ui.Settle();
                Assert.True(ui.InState("eCOMPUTING_SINGLE_IMAGE"));
                Assert.Equal("1/5", ui.Text("LabelImageIndexDisplay"));
                Assert.Equal(2, ui.Data->GetImage(1).Particles2D.Count);

                ui.Click("TSStartButton");
                ui.Settle();
                // After Start all five images are done; both tracks move by DX 1.0 and keep IDs 0
                // and 1, and Start is disabled because nothing is left to run.
                Assert.True(ui.InState("eFINISHED"));
                Assert.Equal("5/5", ui.Text("LabelImageIndexDisplay"));
                Assert.Equal(100, ui.Get<System.Windows.Forms.ProgressBar>("ProgressBarImage").Value);
                RxFlow.Algo.CRxPTImageResult xLast = ui.Data->GetImage(5);
                Assert.Equal(new[] { 1.0, 1.0 }, xLast.Velocities.Select(v => v.DX));
                Assert.Equal(new[] { 0, 1 }, xLast.Particles3D.Select(p => p.TrackID));
                Assert.False(ui.ToolEnabled("TSStartButton"));

                ui.Click("TSResetButton");
                // Reset clears every image result but keeps the sequence, so the counter falls
                // back to 0/5 and Init is enabled again.
                Assert.True(ui.InState("eNOT_INITIALIZED"));
                Assert.Empty(ui.Data->Images);
                Assert.Equal("0/5", ui.Text("LabelImageIndexDisplay"));
                Assert.True(ui.ToolEnabled("TSInitButton"));
            }
        }

        [Fact]
        public unsafe void PauseAndCancelTakeEffectAfterTheImageInWork()
        {
            using (Ui ui = new Ui())
            {
                ui.Initialize(ui.MovingSpots());
                ui.Click("TSStartButton");
                // A Pause right after Start still lets the image in work finish: exactly one
                // result exists, and Start is enabled again for resuming.
                ui.Click("TSPauseButton");
                ui.Settle();
                Assert.True(ui.InState("eCOMPUTING_PAUSE"));
                Assert.Single(ui.Data->Images);
                Assert.True(ui.ToolEnabled("TSStartButton"));

                ui.Click("TSStartButton");
                // Resuming and then cancelling likewise stops after one more image, two in all,
                // and the run counts as finished with Step disabled.
                ui.Click("TSCancelButton");
                ui.Settle();
                Assert.True(ui.InState("eFINISHED"));
                Assert.Equal(2, ui.Data->Images.Count);
                Assert.False(ui.ToolEnabled("TSStepButton"));
            }
        }

        [Fact]
        public unsafe void LowerMinimumBrightnessBeforeInitializeFindsMoreParticles()
        {
            using (Ui ui = new Ui())
            {
                string sFile = ui.Sequence("dim.rays", 20, 12, new[] { (5, 5, 200), (12, 5, 24) });
                // At first only the spot with 200 is found; after Reset, typing 20 and then 15
                // leaves 15 as the minimum, which must let the spot with 24 through once Init runs
                // again.
                ui.Initialize(sFile, 1);
                ui.Click("TSStepButton");
                ui.Settle();
                Assert.Single(ui.Data->GetImage(1).Particles2D);

                ui.Click("TSResetButton");
                ui.Type("SliderMinParticleBrightness", "20");
                ui.Type("SliderMinParticleBrightness", "15");
                Assert.Equal(15.0, ui.Get<CRxParticleTrackingConfiguration>("m_xConfigTable").MinimumParticleBrightness);
                ui.Click("TSInitButton");
                ui.Click("TSStepButton");
                ui.Settle();
                Assert.Equal(2, ui.Data->GetImage(1).Particles2D.Count);
            }
        }

        [Fact]
        public unsafe void ClosestPairsContinueTracksBeforeAnAppearingParticle()
        {
            using (Ui ui = new Ui())
            {
                // A spot moves one pixel; a new one, first in scan order, appears 9 pixels away.
                ui.Initialize(ui.Sequence("appear.rays", 20, 12, new[] { (5, 8, 200) }, new[] { (14, 2, 200), (6, 8, 200) }), 2);
                ui.Click("TSStartButton");
                ui.Settle();
                RxFlow.Algo.CRxPTImageResult xLast = ui.Data->GetImage(2);
                // The appearing spot, first in the list, takes the new ID 1 while the moved spot
                // keeps 0, and only the continued track has a velocity.
                Assert.Equal(new[] { 1, 0 }, xLast.Particles3D.Select(p => p.TrackID));
                Assert.Equal(1.0, xLast.Velocities.Single().DX);
            }
        }

        [Fact]
        public void ExitWithUnsavedResultsAsks()
        {
            using (Ui ui = Ui.Estimated(2))
            {
                // Answering No to the unsaved-data warning keeps the form open; answering Yes
                // closes it.
                ui.Click("TSMenuExit", System.Windows.Forms.DialogResult.No);
                Assert.StartsWith("WARNING UNSAVED DATA!", ui.Messages.Single());
                Assert.True(ui.Form.Visible);
                ui.Click("TSMenuExit", System.Windows.Forms.DialogResult.Yes);
                Assert.False(ui.Form.Visible);
            }
        }
    }
}
