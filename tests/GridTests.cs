/*
 * Checks the grid view of an estimated sequence: the grid dialog's automatic bounds, the vectors
 * and flow lines drawn from them, and the two save formats. Grid mode alone draws nothing; lines
 * appear only after the dialog's OK, and Cancel must leave the earlier grid as it was. Dialog
 * values are edited directly on its property table before OK.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ParticleTrackingGUI.Tests
{
    public class GridTests
    {
        [Fact]
        public void AutoSetGridDrawsVectorsAndFlowLinesAndSaves()
        {
            using (Ui ui = Ui.Estimated())
            {
                ui.Click("TSVisualizationModeGridButton");
                Assert.True(ui.InState("eFINISHED"));
                Assert.Equal(0u, ui.Counter("m_puNumDrawnLines"));

                ui.Get<TabControl>("TabConfigs").SelectedIndex = 2;
                ui.Click("ButtonConfigureGrid");
                GridConfigDialog xDialog = ui.Get<GridConfigDialog>("m_xConfigGridDialogFrame");
                Assert.True(xDialog.Visible);
                CRxParticleTrackingGridConfiguration xTable = Ui.Get<CRxParticleTrackingGridConfiguration>(xDialog, "m_xConfigTable");
                Assert.Equal(0.0, xTable.MinBaselineAngle);
                xTable.MaxVelocity = 5;
                // ResetValue goes through the property's declared default, so MaxVelocity must
                // fall back to 0.0 after being set to 5.
                TypeDescriptor.GetProperties(xTable)["MaxVelocity"].ResetValue(xTable);
                Assert.Equal(0.0, xTable.MaxVelocity);
                xDialog.ButtonAutoGen.PerformClick();
                xDialog.ButtonOK.PerformClick();
                Assert.False(xDialog.Visible);
                CRxParticleTrackingGridConfiguration xGrid = xDialog.GetActiveGridConfig();
                // Automatic generation must give x bounds of -6.7 to -2.3, rounded to six places
                // to absorb floating error, and a 16 × 25 × 10 grid; eight vectors, each (1, 0,
                // 0), are then drawn as both lines and points.
                Assert.Equal(new[] { -6.7, -2.3 }, xGrid.GridBoundsX.Select(v => System.Math.Round(v, 6)));
                Assert.Equal(new[] { 16u, 25u, 10u }, new[] { xGrid.GridResX, xGrid.GridResY, xGrid.GridResZ });
                Assert.Equal(8u, ui.Counter("m_puNumDrawnLines"));
                Assert.Equal(8u, ui.Counter("m_puNumDrawnPoints"));

                string sVtk = Path.Combine(ui.Dir, "flowgrid.vtk"), sRaw = Path.Combine(ui.Dir, "flowgrid.grid");
                ui.Choose(sVtk, () => ui.Click("TSMenuSaveGrid"));
                string[] asVtk = File.ReadAllLines(sVtk);
                // The fifth VTK line carries the grid size, and the raw file has 1 + 16 × 25 × 10
                // = 4001 lines.
                Assert.Equal("DIMENSIONS 16 25 10", asVtk[4]);
                Assert.Equal(8, asVtk.Count(l => l == "1 0 0"));
                ui.Choose(sRaw, () => ui.Click("TSMenuSaveGrid"));
                string[] asRaw = File.ReadAllLines(sRaw);
                Assert.Equal(1 + 4000, asRaw.Length);
                Assert.Equal(8, asRaw.Count(l => l.EndsWith(" 1 0 0")));

                ui.Click("TSGridConfigButton");
                // Flow lines on a 1 × 2 × 1 grid with at least two nodes per line only have to
                // give between 1 and 4000 drawn lines; the exact count is not pinned.
                xTable.VisualizationType = ERxPivGridVisualizationType.FLOWLINES;
                xTable.MinNumFlowLineNodes = 2;
                xTable.GridResX = xTable.GridResZ = 1;
                xTable.GridResY = 2;
                xDialog.ButtonOK.PerformClick();
                Assert.Equal(ERxPivGridVisualizationType.FLOWLINES, xGrid.VisualizationType);
                Assert.InRange(ui.Counter("m_puNumDrawnLines"), 1u, 4000u);
            }
        }

        [Fact]
        public void CancelKeepsTheGridAndSaveWithoutGridSaysSo()
        {
            using (Ui ui = Ui.Estimated(3))
            {
                // Saving before any grid exists must give a single message.
                ui.Click("TSMenuSaveGrid");
                Assert.Equal("No grid computed, please use grid visualization first.", ui.Messages.Single());

                ui.Click("TSVisualizationModeGridButton");
                ui.Get<TabControl>("TabConfigs").SelectedIndex = 2;
                ui.Click("ButtonConfigureGrid");
                GridConfigDialog xDialog = ui.Get<GridConfigDialog>("m_xConfigGridDialogFrame");
                xDialog.ButtonAutoGen.PerformClick();
                xDialog.ButtonCancel.PerformClick();
                // Cancel after automatic generation keeps the starting x bounds of -1 to 1 and
                // draws nothing.
                Assert.Equal(new[] { -1.0, 1.0 }, xDialog.GetActiveGridConfig().GridBoundsX);
                Assert.Equal(0u, ui.Counter("m_puNumDrawnLines"));
            }
        }
    }
}
