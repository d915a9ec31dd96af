using System;
using System.Linq;
using System.Windows.Forms;

namespace ParticleTrackingGUI
{
    /// <summary>
    /// Summary description for GridConfigDialog.
    /// </summary>
    public class GridConfigDialog : System.Windows.Forms.Form
    {
        #region Member variables
        public Button ButtonCancel;
        public Button ButtonOK;
        public Button ButtonApply;
        public System.Windows.Forms.Button ButtonAutoGen;
        /// <summary>
        /// stuff we communicate out
        /// </summary>
        public double m_dMaxPosX;
        public double m_dMaxPosY;
        public double m_dMaxPosZ;
        public double m_dMinPosX;
        public double m_dMinPosY;
        public double m_dMinPosZ;
        /// <summary>
        /// region of visualization data plus maxvelocity, exported so accessible for Tracker
        /// </summary>
        uint m_uAutoGen_MinMatchCount;
        double m_dAutoGen_MaxReprojError;
        double m_dAutoGen_MinBaselineAngle;
        double m_dAutoGen_MaxVelocity;

        /// <summary>
        /// the miststück we're actually shwoing in the property grid.
        /// Only on "APPLY" we copy it over to our grid config
        /// </summary>
        private CRxParticleTrackingGridConfiguration m_xConfigTable;
        /// <summary>
        /// the one Tracker knows
        /// </summary>
        private CRxParticleTrackingGridConfiguration m_xActiveConfig;

        private System.Windows.Forms.PropertyGrid PropertyGrid;
        private System.Windows.Forms.SplitContainer SplitterToplevel;

        /// <summary>
        /// did something change since last APPLY?
        /// </summary>
        bool m_bConfigChanged;
        bool m_bRedrawNeeded;
        /// <summary>
        /// display config change coming from outside should not trigger apply...
        /// </summary>
        bool m_bSkipNextCallback;

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public GridConfigDialog()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // instantiate our config Table for display in property grid
                m_xConfigTable = new CRxParticleTrackingGridConfiguration();
                // our active configuration (as used by Tracker)
                m_xActiveConfig = new CRxParticleTrackingGridConfiguration();

                // set our config as property for grid (display)
                PropertyGrid.SelectedObject = m_xConfigTable;
                PropertyGrid.PropertySort = PropertySort.Categorized;

                // init data
                // we have to do property by porperty since the grid bounds are arrays
                m_xActiveConfig.GridBoundsX[0] = m_xConfigTable.GridBoundsX[0];
                m_xActiveConfig.GridBoundsX[1] = m_xConfigTable.GridBoundsX[1];
                m_xActiveConfig.GridBoundsY[0] = m_xConfigTable.GridBoundsY[0];
                m_xActiveConfig.GridBoundsY[1] = m_xConfigTable.GridBoundsY[1];
                m_xActiveConfig.GridBoundsZ[0] = m_xConfigTable.GridBoundsZ[0];
                m_xActiveConfig.GridBoundsZ[1] = m_xConfigTable.GridBoundsZ[1];
                m_xActiveConfig.GridResX = m_xConfigTable.GridResX;
                m_xActiveConfig.GridResY = m_xConfigTable.GridResY;
                m_xActiveConfig.GridResZ = m_xConfigTable.GridResZ;

                // Apply stays disabled until a property changes, so a fresh dialog has nothing to
                // apply.
                ButtonApply.Enabled = false;
                // These default extents span -1 to 1 on each axis, so Auto Set works before real
                // data extents are supplied.
                m_dMaxPosX = 1.0;
                m_dMaxPosY = 1.0;
                m_dMaxPosZ = 1.0;
                m_dMinPosX = -1.0;
                m_dMinPosY = -1.0;
                m_dMinPosZ = -1.0;
                m_bConfigChanged = false;
                m_bRedrawNeeded = false;
                m_bSkipNextCallback = false;

                ToolTip ttip = new ToolTip();
                ttip.ShowAlways = true;
                ttip.SetToolTip(ButtonApply, "Applies changes and triggers grid/flowline computation.");
                ttip.SetToolTip(ButtonCancel, "Discards changes and closes frame.");
                ttip.SetToolTip(ButtonOK, "Applies changes, triggers grid/flowline computation and closes frame.");
                ttip.SetToolTip(ButtonAutoGen, "Generates grid configuration based on visualization constraints.\r\nIf grid bounds have to be adopted use context info dialog to\n\rget positions of extremal 3D particles.");

                // VisibleChanged fires on both show and hide. The handler only marks the config as
                // changed while the form is visible.
                this.VisibleChanged += new System.EventHandler(this.OnPropertyChangedFromExtern);

            }
            catch
            {
                // If construction fails, controls already created are released before the
                // exception propagates.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only from Dispose(true). The base call in finally
            // runs even if that throws.
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    	
        /// <summary>
        /// The setters below only store values. They reach the property grid on the next visibility
        /// change or Auto Set.
        /// </summary>
        public void SetMinMatchCount(uint uIn)
        {
            m_uAutoGen_MinMatchCount = uIn;
        }
        public void SetMaxReprojError(double dIn)
        {
            m_dAutoGen_MaxReprojError = dIn;
        }
        public void SetMinBaselineAngle(double dIn)
        {
            m_dAutoGen_MinBaselineAngle = dIn;
        }
        public void SetMaxVelocity(double dIn)
        {
            m_dAutoGen_MaxVelocity = dIn;
        }





        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SplitterToplevel = new System.Windows.Forms.SplitContainer();
            this.ButtonApply = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonAutoGen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.SplitterToplevel)).BeginInit();
            this.SplitterToplevel.Panel1.SuspendLayout();
            this.SplitterToplevel.Panel2.SuspendLayout();
            this.SplitterToplevel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonAutoGen
            // 
            this.ButtonAutoGen.Location = new System.Drawing.Point(12, 14);
            this.ButtonAutoGen.Name = "ButtonAutoGen";
            this.ButtonAutoGen.Size = new System.Drawing.Size(80, 23);
            this.ButtonAutoGen.TabIndex = 3;
            this.ButtonAutoGen.Text = "Auto Set";
            this.ButtonAutoGen.UseVisualStyleBackColor = true;
            this.ButtonAutoGen.Click += new System.EventHandler(this.OnButtonAutoGen);
            // 
            // PropertyGrid
            // 
            this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.PropertyGrid.Name = "PropertyGrid";
            this.PropertyGrid.Size = new System.Drawing.Size(388, 482);
            this.PropertyGrid.TabIndex = 0;
            this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.OnPropertyChanged);
            // 
            // SplitterToplevel
            // 
            this.SplitterToplevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitterToplevel.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.SplitterToplevel.Location = new System.Drawing.Point(0, 0);
            this.SplitterToplevel.Name = "SplitterToplevel";
            this.SplitterToplevel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitterToplevel.Panel1
            // 
            this.SplitterToplevel.Panel1.AutoScroll = true;
            this.SplitterToplevel.Panel1.Controls.Add(this.PropertyGrid);
            // 
            // SplitterToplevel.Panel2
            // 
            this.SplitterToplevel.Panel2.Controls.Add(this.ButtonAutoGen);
            this.SplitterToplevel.Panel2.Controls.Add(this.ButtonApply);
            this.SplitterToplevel.Panel2.Controls.Add(this.ButtonCancel);
            this.SplitterToplevel.Panel2.Controls.Add(this.ButtonOK);
            this.SplitterToplevel.Size = new System.Drawing.Size(388, 536);
            this.SplitterToplevel.SplitterDistance = 482;
            this.SplitterToplevel.TabIndex = 1;
            // 
            // ButtonApply
            // 
            this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonApply.Location = new System.Drawing.Point(106, 14);
            this.ButtonApply.MaximumSize = new System.Drawing.Size(80, 23);
            this.ButtonApply.MinimumSize = new System.Drawing.Size(80, 23);
            this.ButtonApply.Name = "ButtonApply";
            this.ButtonApply.Size = new System.Drawing.Size(80, 23);
            this.ButtonApply.TabIndex = 2;
            this.ButtonApply.Text = "Apply";
            this.ButtonApply.UseVisualStyleBackColor = true;
            this.ButtonApply.Click += new System.EventHandler(this.OnButtonApply);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.Location = new System.Drawing.Point(294, 14);
            this.ButtonCancel.MaximumSize = new System.Drawing.Size(80, 23);
            this.ButtonCancel.MinimumSize = new System.Drawing.Size(80, 23);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(80, 23);
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(200, 14);
            this.ButtonOK.MaximumSize = new System.Drawing.Size(80, 23);
            this.ButtonOK.MinimumSize = new System.Drawing.Size(80, 23);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(80, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "Done";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.OnButtonDone);
            // 
            // GridConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 680);
            this.ControlBox = false;
            this.Controls.Add(this.SplitterToplevel);
            this.Name = "GridConfigDialog";
            this.Text = "GridConfigDialog";
            this.Shown += new System.EventHandler(this.OnThisShown);
            this.SplitterToplevel.Panel1.ResumeLayout(false);
            this.SplitterToplevel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitterToplevel)).EndInit();
            this.SplitterToplevel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// //
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnThisShown(Object sender, EventArgs e)
        {
            // refresh properties from current settings which may have come in from Control Panel
            m_xConfigTable.Set(m_xActiveConfig);
            // Shown runs after VisibleChanged, so the filter limits handed in by the setters are
            // taken again, and the grid is reassigned to re-read what changed behind its back.
            OnPropertyChangedFromExtern(sender, e);

        }

        /// <summary>
        /// retrieve & clear flag indicating that for example new grid triggers r
        /// new flowline generation
        /// </summary>
        /// <returns></returns>
        public bool RedrawNeeded()
        {
            // Reading this clears the flag, so each change is reported to one caller only once.
            bool bRet = m_bRedrawNeeded;
            m_bRedrawNeeded = false;
            return bRet;
        }

        /// <summary>
        /// GUI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPropertyChanged(Object sender, PropertyValueChangedEventArgs e)
        {
            m_bConfigChanged = true;
            m_bRedrawNeeded = true;
            ButtonApply.Enabled = true;

        }
        public void OnPropertyChangedFromExtern(Object sender, EventArgs e)
        {
            // current values
            m_xConfigTable.MinBaselineAngle = m_dAutoGen_MinBaselineAngle;
            m_xConfigTable.MaxVelocity = m_dAutoGen_MaxVelocity;
            m_xConfigTable.MinMatchCount = m_uAutoGen_MinMatchCount;
            m_xConfigTable.MaxReprojError = m_dAutoGen_MaxReprojError;
            PropertyGrid.SelectedObject = m_xConfigTable;
            // This runs on every VisibleChanged, including hiding. Only a show marks the table
            // dirty, so a Hide after Apply or Cancel leaves the flags cleared.
            if (Visible)
            {
                m_bConfigChanged = true;
                m_bRedrawNeeded = true;
                ButtonApply.Enabled = true;
            }

        }

        /// <summary>
        /// Apply Button on GUI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnButtonApply(Object sender, EventArgs e)
        {
            // Only here does the edited table reach the configuration returned by
            // GetActiveGridConfig, so edits stay invisible to callers until Apply, Done or Auto
            // Set plus Apply.
            m_xActiveConfig.Set(m_xConfigTable);
            ButtonApply.Enabled = false;
            m_bConfigChanged = false;

        }

        /// <summary>
        /// Close Button on GUI if configuration changed it will auto apply
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnButtonDone(Object sender, EventArgs e)
        {
            if (m_bConfigChanged)
            {
                // This routes through the Apply handler, so Done and Apply stay identical in
                // effect. PerformClick does nothing when the button is disabled, and the button is
                // enabled whenever m_bConfigChanged is set.
                ButtonApply.PerformClick();
            }
            // else GUI will close
            Hide();
        }

        /// <summary>
        /// GUI Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnButtonCancel(Object sender, EventArgs e)
        {
            // Cancel discards edits by copying the active config back over the display table. A
            // redraw owed to a change already applied is still reported by RedrawNeeded.
            m_xConfigTable.Set(m_xActiveConfig);
            PropertyGrid.SelectedObject = m_xConfigTable;
            if (m_bConfigChanged) m_bRedrawNeeded = false;
            m_bConfigChanged = false;
            ButtonApply.Enabled = false;
            Hide();

        }




        /// <summary>
        /// undocumented internal, generate new grid specs based on some propoerties (minmatch, maxvelocity)
        /// and data contained in visualization (min and max object positions)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnButtonAutoGen(Object sender, EventArgs e)
        {
            // grab current values (velocity and reprojection might have changed in GUI)
            m_xConfigTable.MinMatchCount = m_uAutoGen_MinMatchCount;
            m_xConfigTable.MaxVelocity = m_dAutoGen_MaxVelocity;
            m_xConfigTable.MaxReprojError = m_dAutoGen_MaxReprojError;
            m_xConfigTable.MinBaselineAngle = m_dAutoGen_MinBaselineAngle;

            double dDiffX, dDiffY, dDiffZ;
            dDiffX = m_dMaxPosX - m_dMinPosX;
            dDiffY = m_dMaxPosY - m_dMinPosY;
            dDiffZ = m_dMaxPosZ - m_dMinPosZ;
            // All three extents must be nonzero. A zero diffY would make the ratio below infinite
            // or NaN. Negative extents (min above max) still pass this check.
            if (dDiffX != 0 && dDiffY != 0 && dDiffZ != 0)
            {
                // One array is reused for X, Y and Z. Each assignment must hand the values to the
                // configuration before the next axis overwrites them, so keep this order if the
                // setter keeps the reference.
                double[] dBounds = new double[2];

                double dSafety;
                // The margin is 5% of the extent on each side. Example: x from 0 to 10 gives
                // bounds -0.5 to 10.5.
                dSafety = dDiffX * 0.05;
                dBounds[0] = m_dMinPosX - dSafety;
                dBounds[1] = m_dMaxPosX + dSafety;
                m_xConfigTable.GridBoundsX = dBounds;// stupid Marshaling

                dSafety = dDiffY * 0.05;
                dBounds[0] = m_dMinPosY - dSafety;
                dBounds[1] = m_dMaxPosY + dSafety;
                m_xConfigTable.GridBoundsY = dBounds;

                dSafety = dDiffZ * 0.05;
                dBounds[0] = m_dMinPosZ - dSafety;
                dBounds[1] = m_dMaxPosZ + dSafety;
                m_xConfigTable.GridBoundsZ = dBounds;

                // and keep grid step size constant, but scale x & y according to aspect ratio
                double dRatio = dDiffX / dDiffY;
                // Resolution scales with the x/y aspect ratio around 20 cells. Example: diffX 4,
                // diffY 2 gives ratio 2, so ResX 40 and ResY 10. The cast to uint truncates, so a
                // very flat ratio can give a resolution of 0.
                m_xConfigTable.GridResX = (uint)(dRatio * 20);
                m_xConfigTable.GridResY = (uint)((1.0 / dRatio) * 20);
                // Z resolution is fixed and does not follow the data extent.
                m_xConfigTable.GridResZ = 10;	// this is too unspecific, lame (platform independent) attempt to take care of NANs in flowline computation


                // experimental
                m_xConfigTable.DistanceExponent = m_xConfigTable.GridStepSizeZ;

                // The grid is re-selected so the new bounds and resolutions display. The
                // OnPropertyChanged call then enables Apply without applying.
                PropertyGrid.SelectedObject = m_xConfigTable;
                // trigger as if user pressed apply
                OnPropertyChanged(null, null);
            }
            else
            {
                // This shows when any axis has zero extent, for example when all particles share a
                // coordinate.
                System.Windows.Forms.MessageBox.Show("No data for automatic grid configuration, please check maximal velocity etc. settings.");
            }
        }


        /// <summary>
        /// GUI, see above
        /// </summary>
        /// <returns></returns>
        public CRxParticleTrackingGridConfiguration GetActiveGridConfig()
        {
            return m_xActiveConfig;
        }
    };//end class

}//end namespace
