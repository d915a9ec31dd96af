/*
 * Checks that a particle-tracking configuration reaches the main form through the dialog, a
 * dropped file and LoadConfiguration, and that a missing file or an incomplete dialog is refused.
 * Each test owns its window inside a using block, but the steps within a test depend on each other
 * in order: the file written in the first part is what the drop and the load restore later.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SavedConfigurationComesBackByLoadMenuAndDrop()
        {
            using (Ui ui = new Ui())
            {
                // The config file sits in the test's directory, so the later drop and load read
                // back the same values: brightness 50, radius 2.5, camera R11 and stop image 4.
                string sSequence = ui.MovingSpots(), sConfig = Path.Combine(ui.Dir, "custom.piv_cfg");
                ui.Click("TSConfigButton");
                ConfigDialog xDialog = ui.Get<ConfigDialog>("m_xConfigDialogFrame");
                Assert.True(xDialog.Visible);
                CRxParticleTrackingConfiguration xTable = Ui.Get<CRxParticleTrackingConfiguration>(xDialog, "m_xConfigTable");
                xTable.CameraType = CRxParticleTrackingConfiguration.ERxPivCameraType.R11;
                xTable.MinimumParticleBrightness = 50;
                xTable.MaximumParticleRadius = 2.5;
                xTable.StopImage = 4;
                // The label check below expects this exact path back once Done is accepted.
                Ui.Set(xDialog, "m_sSequenceFileName", sSequence);
                // The file is written before Done, so it holds the edited table.
                Ui.Call(xDialog, "WriteConfigFile", sConfig);
                ui.Answering(DialogResult.OK, () => Ui.Press(xDialog, "m_pxDoneButton"));
                Assert.False(xDialog.Visible);
                Assert.Equal(50m, ui.Slider("SliderMinParticleBrightness").Value);
                Assert.Equal(sSequence, ui.Text("TSLabelSeqFilenameDisplay"));

                // A slider move must reach the form's configuration table at once, as the 70.0
                // check shows; a radius of 1 differs from the saved 2.5, so the drop can be seen
                // to restore it.
                ui.Slider("SliderMinParticleBrightness").Value = 70;
                ui.Slider("SliderMaxRadius").Value = 1;
                Assert.Equal(70.0, ui.Get<CRxParticleTrackingConfiguration>("m_xConfigTable").MinimumParticleBrightness);
                ui.Drop(sConfig);
                Assert.Equal(50m, ui.Slider("SliderMinParticleBrightness").Value);
                Assert.Equal(2.5m, ui.Slider("SliderMaxRadius").Value);
                // The table is fetched again after the drop, so the check holds whether loading
                // edits the table or puts a new one in place.
                CRxParticleTrackingConfiguration xActive = ui.Get<CRxParticleTrackingConfiguration>("m_xConfigTable");
                Assert.Equal(CRxParticleTrackingConfiguration.ERxPivCameraType.R11, xActive.CameraType);
                Assert.Equal(4, xActive.StopImage);

                ui.Slider("SliderMinParticleBrightness").Value = 70;
                // Loading by LoadConfiguration with true and an OK answer must restore 50 over the
                // slider's 70, just as the drop did.
                ui.Answering(DialogResult.OK, () => ui.Call("LoadConfiguration", sConfig, true));
                Assert.Equal(50m, ui.Slider("SliderMinParticleBrightness").Value);
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public unsafe void VisualizationTurnedOnAgainDrawsTheSequenceOpenedWithoutIt()
        {
            using (Ui ui = Ui.Estimated())
            {
                ui.Click("TSVisualizationModeTracksButton");
                ui.Click("TSResetButton");
                string sShort = ui.Sequence("short.rays", 20, 12, new[] { (5, 5, 200) });
                // The first pass, with ShowViz off, initializes and resets short.rays; the second
                // turns ShowViz on for the same file, after which m_piSequenceIndexLastDrawn must
                // read 1.
                foreach (bool bShowViz in new[] { false, true })
                {
                    ui.Click("TSConfigButton");
                    ConfigDialog xDialog = ui.Get<ConfigDialog>("m_xConfigDialogFrame");
                    CRxParticleTrackingConfiguration xTable = Ui.Get<CRxParticleTrackingConfiguration>(xDialog, "m_xConfigTable");
                    xTable.CameraType = CRxParticleTrackingConfiguration.ERxPivCameraType.R5;
                    xTable.ShowViz = bShowViz;
                    Ui.Set(xDialog, "m_sSequenceFileName", sShort);
                    ui.Answering(DialogResult.OK, () => Ui.Press(xDialog, "m_pxDoneButton"));
                    if (!bShowViz) { ui.Click("TSInitButton"); ui.Click("TSResetButton"); }
                }
                Assert.Equal(sShort, ui.Text("TSLabelSeqFilenameDisplay"));
                // The value is native memory read through an int pointer, which is why the method
                // is unsafe.
                Assert.Equal(1, *(int*)ui.Native("m_piSequenceIndexLastDrawn"));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void MissingFileAndDoneWithoutCameraTypeAreRefused()
        {
            using (Ui ui = new Ui())
            {
                // A missing file must produce exactly one message.
                ui.Answering(DialogResult.OK, () => ui.Call("LoadConfiguration", Path.Combine(ui.Dir, "none.piv_cfg"), true));
                Assert.Equal("Error loading configuration file!", ui.Messages.Single());

                ui.Click("TSConfigButton");
                ConfigDialog xDialog = ui.Get<ConfigDialog>("m_xConfigDialogFrame");
                // A fresh dialog starts with manual calibration on and no camera type chosen, so
                // Done must be refused with a message, and the dialog stays open until Cancel
                // hides it.
                Assert.True(Ui.Get<CRxParticleTrackingConfiguration>(xDialog, "m_xConfigTable").ManualCalibration);
                ui.Answering(DialogResult.OK, () => Ui.Press(xDialog, "m_pxDoneButton"));
                Assert.StartsWith("Configruation not valid", ui.Messages.Last());
                Assert.True(xDialog.Visible);
                Ui.Press(xDialog, "m_pxCancelButton");
                Assert.False(xDialog.Visible);
            }
        }
    }
}
