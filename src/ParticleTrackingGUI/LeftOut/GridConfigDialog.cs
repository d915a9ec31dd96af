/*
 * Lets the user edit flow-grid settings in a PropertyGrid bound to a working table, while a second
 * configuration object holds the settings last applied. Apply copies the table into the active
 * object. Cancel copies the active object back into the table. Done applies any pending edit and
 * hides the form. Filter limits handed in through the setters are pushed into the table on every
 * visibility change and when the form is shown. Auto Set derives bounds and resolution from the
 * public min/max position fields. The owner polls RedrawNeeded, which reads and clears a flag that
 * edits set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ParticleTrackingGUI
{
   public class GridConfigDialog : Form
   {
      public Button ButtonCancel;

      public Button ButtonOK;

      public Button ButtonApply;

      public Button ButtonAutoGen;


      /// <summary>
      /// Extent of the data that Auto Set fits the grid around; the constructor sets ±1 on every
      /// axis, and callers overwrite them before Auto Set is used.
      /// </summary>
      public double m_dMaxPosX;

      public double m_dMaxPosY;

      public double m_dMaxPosZ;

      public double m_dMinPosX;

      public double m_dMinPosY;

      public double m_dMinPosZ;



      private CRxParticleTrackingGridConfiguration m_xConfigTable;

      private CRxParticleTrackingGridConfiguration m_xActiveConfig;

      private PropertyGrid PropertyGrid;

      private SplitContainer SplitterToplevel;

      /// <summary>
      /// Filter limits stored by the setters and copied into the table by
      /// OnPropertyChangedFromExtern and OnButtonAutoGen; they hold the field defaults of 0 until a
      /// setter runs.
      /// </summary>
      private uint m_uAutoGen_MinMatchCount;

      private double m_dAutoGen_MaxReprojError;

      private double m_dAutoGen_MinBaselineAngle;

      private double m_dAutoGen_MaxVelocity;

      /// <summary>
      /// True while the table holds edits not yet copied to the active config; Done applies only
      /// when it is set.
      /// </summary>
      private bool m_bConfigChanged;

      /// <summary>
      /// Set by every edit; cleared only by reading it through RedrawNeeded or by Cancel after a
      /// pending edit.
      /// </summary>
      private bool m_bRedrawNeeded;

      private bool m_bSkipNextCallback;

      private System.ComponentModel.Container components;


      public GridConfigDialog()
      {
         // If setup throws, the partly built form is disposed before the exception is rethrown.
         try
         {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Setup initial grid config
            m_xConfigTable = new CRxParticleTrackingGridConfiguration();
            // The active config starts as a copy of the table's bounds and resolutions, assigned
            // element by element, so Cancel before any Apply restores these values.
            m_xActiveConfig = new CRxParticleTrackingGridConfiguration();
            PropertyGrid.SelectedObject = m_xConfigTable;
            PropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            m_xActiveConfig.GridBoundsX[0] = m_xConfigTable.GridBoundsX[0];
            m_xActiveConfig.GridBoundsX[1] = m_xConfigTable.GridBoundsX[1];
            m_xActiveConfig.GridBoundsY[0] = m_xConfigTable.GridBoundsY[0];
            m_xActiveConfig.GridBoundsY[1] = m_xConfigTable.GridBoundsY[1];
            m_xActiveConfig.GridBoundsZ[0] = m_xConfigTable.GridBoundsZ[0];
            m_xActiveConfig.GridBoundsZ[1] = m_xConfigTable.GridBoundsZ[1];
            m_xActiveConfig.GridResX = (uint)m_xConfigTable.GridResX;
            m_xActiveConfig.GridResY = (uint)m_xConfigTable.GridResY;
            m_xActiveConfig.GridResZ = (uint)m_xConfigTable.GridResZ;
            // Apply stays disabled until an edit, an external limit push while visible, or Auto
            // Set enables it.
            ButtonApply.Enabled = false;

            m_dMaxPosX = 1.0;
            m_dMaxPosY = 1.0;
            m_dMaxPosZ = 1.0;
            m_dMinPosX = -1.0;
            m_dMinPosY = -1.0;
            m_dMinPosZ = -1.0;

            m_bConfigChanged = false;
            m_bRedrawNeeded = false;
            m_bSkipNextCallback = false;

            ToolTip xTT = new ToolTip();
            xTT.ShowAlways = true;
            xTT.SetToolTip(this.ButtonApply, "Applies changes and triggers grid/flowline computation.");
            xTT.SetToolTip(this.ButtonCancel, "Discards changes and closes frame.");
            xTT.SetToolTip(this.ButtonOK, "Applies changes, triggers grid/flowline computation and closes frame.");
            xTT.SetToolTip(this.ButtonAutoGen, "Generates grid configuration based on visualization constraints."
               + "\r\nIf grid bounds have to be adopted use context info dialog to"
               + "\n\rget positions of extremal 3D particles.");

            // VisibleChanged fires on both show and hide, so the stored limits reach the table
            // each time the form opens or closes.
            VisibleChanged += OnPropertyChangedFromExtern;

         }
         catch
         {
            base.Dispose(true);
            throw;
         }
      }


      #region Windows Form Designer generated code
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
         this.ButtonAutoGen.Click += new System.EventHandler(OnButtonAutoGen);
         // 
         // PropertyGrid
         // 
         this.PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.PropertyGrid.Location = new System.Drawing.Point(0, 0);
         this.PropertyGrid.Name = "PropertyGrid";
         this.PropertyGrid.Size = new System.Drawing.Size(388, 482);
         this.PropertyGrid.TabIndex = 0;
         this.PropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(OnPropertyChanged);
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
         this.ButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Right));
         this.ButtonApply.Location = new System.Drawing.Point(106, 14);
         this.ButtonApply.MaximumSize = new System.Drawing.Size(80, 23);
         this.ButtonApply.MinimumSize = new System.Drawing.Size(80, 23);
         this.ButtonApply.Name = "ButtonApply";
         this.ButtonApply.Size = new System.Drawing.Size(80, 23);
         this.ButtonApply.TabIndex = 2;
         this.ButtonApply.Text = "Apply";
         this.ButtonApply.UseVisualStyleBackColor = true;
         this.ButtonApply.Click += new System.EventHandler(OnButtonApply);
         // 
         // ButtonCancel
         // 
         this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Right));
         this.ButtonCancel.Location = new System.Drawing.Point(294, 14);
         this.ButtonCancel.MaximumSize = new System.Drawing.Size(80, 23);
         this.ButtonCancel.MinimumSize = new System.Drawing.Size(80, 23);
         this.ButtonCancel.Name = "ButtonCancel";
         this.ButtonCancel.Size = new System.Drawing.Size(80, 23);
         this.ButtonCancel.TabIndex = 1;
         this.ButtonCancel.Text = "Cancel";
         this.ButtonCancel.UseVisualStyleBackColor = true;
         this.ButtonCancel.Click += new System.EventHandler(OnButtonCancel);
         // 
         // ButtonOK
         // 
         this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Right));
         this.ButtonOK.Location = new System.Drawing.Point(200, 14);
         this.ButtonOK.MaximumSize = new System.Drawing.Size(80, 23);
         this.ButtonOK.MinimumSize = new System.Drawing.Size(80, 23);
         this.ButtonOK.Name = "ButtonOK";
         this.ButtonOK.Size = new System.Drawing.Size(80, 23);
         this.ButtonOK.TabIndex = 0;
         this.ButtonOK.Text = "Done";
         this.ButtonOK.UseVisualStyleBackColor = true;
         this.ButtonOK.Click += new System.EventHandler(OnButtonDone);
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
         this.SplitterToplevel.Panel1.ResumeLayout(false);
         this.SplitterToplevel.Panel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.SplitterToplevel)).EndInit();
         this.SplitterToplevel.ResumeLayout(false);
         this.ResumeLayout(false);
         this.Shown += new System.EventHandler(this.OnThisShown);

      }

      #endregion

      /// <summary>
      /// Discards any unapplied edits from an earlier hidden session by reloading the table from
      /// the active config. Shown runs after VisibleChanged, so the filter limits handed in by the
      /// setters are taken again.
      /// </summary>
      public void OnThisShown(Object sender, EventArgs e)
      {
         m_xConfigTable.Set(m_xActiveConfig);
         OnPropertyChangedFromExtern(sender, e);
      }

      /// <summary>
      /// The setters only store the value; it reaches the table on the next visibility change, Show
      /// or Auto Set.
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

      /// <summary>
      /// Read-and-clear: a second call returns false until another change sets the flag again.
      /// </summary>
      public bool RedrawNeeded()
      {
         bool bRVal = m_bRedrawNeeded;
         m_bRedrawNeeded = false;
         return bRVal;
      }

      /// <summary>
      /// The arguments are not read, which lets OnButtonAutoGen call it with nulls.
      /// </summary>
      public void OnPropertyChanged(Object sender, PropertyValueChangedEventArgs e)
      {
         m_bConfigChanged = true;
         m_bRedrawNeeded = true;
         ButtonApply.Enabled = true;
      }

      /// <summary>
      /// On hide, Visible is already false, so only the table is updated. On show, the change is
      /// marked pending, so pressing Done right after opening applies the pushed limits.
      /// </summary>
      public void OnPropertyChangedFromExtern(Object sender, EventArgs e)
      {
         m_xConfigTable.MinBaselineAngle = m_dAutoGen_MinBaselineAngle;
         m_xConfigTable.MaxVelocity = m_dAutoGen_MaxVelocity;
         m_xConfigTable.MinMatchCount = m_uAutoGen_MinMatchCount;
         m_xConfigTable.MaxReprojError = m_dAutoGen_MaxReprojError;
         PropertyGrid.SelectedObject = m_xConfigTable;

         if (Visible)
         {
            m_bConfigChanged = true;
            m_bRedrawNeeded = true;
            ButtonApply.Enabled = true;
         }
      }

      /// <summary>
      /// Clears the pending flag but leaves m_bRedrawNeeded set, so the owner still sees that a
      /// redraw is due.
      /// </summary>
      public void OnButtonApply(Object sender, EventArgs e)
      {
         m_xActiveConfig.Set(m_xConfigTable);
         ButtonApply.Enabled = false;
         m_bConfigChanged = false;
      }

      /// <summary>
      /// Apply is enabled whenever m_bConfigChanged is set, so PerformClick reaches OnButtonApply
      /// through its Click handler before the form hides.
      /// </summary>
      public void OnButtonDone(Object sender, EventArgs e)
      {
         if (m_bConfigChanged)
         {
            ButtonApply.PerformClick();
         }

         Hide();
      }

      /// <summary>
      /// Copies the active config back over the table and rebinds the grid so the reverted values
      /// are displayed.
      /// </summary>
      public void OnButtonCancel(Object sender, EventArgs e)
      {
         m_xConfigTable.Set(m_xActiveConfig);
         PropertyGrid.SelectedObject = m_xConfigTable;

         // A redraw owed to a change already applied is still reported by RedrawNeeded.
         if (m_bConfigChanged) m_bRedrawNeeded = false;
         m_bConfigChanged = false;
         ButtonApply.Enabled = false;
         Hide();
      }

      /// <summary>
      /// Example: with X from -1 to 3 and Y from -1 to 1, the X extent is 4, the margin is 0.2 and
      /// the bounds are [-1.2, 3.2]. The aspect ratio is 4/2 = 2, which gives GridResX 40 and
      /// GridResY 10. GridResZ is always 10; the uint casts truncate any fractions.
      /// </summary>
      public void OnButtonAutoGen(Object sender, EventArgs e)
      {
         m_xConfigTable.MinMatchCount = m_uAutoGen_MinMatchCount;
         m_xConfigTable.MaxVelocity = m_dAutoGen_MaxVelocity;
         m_xConfigTable.MaxReprojError = m_dAutoGen_MaxReprojError;
         m_xConfigTable.MinBaselineAngle = m_dAutoGen_MinBaselineAngle;

        double dTmpX;
        double dTmpY;
        double dTmpZ;
        dTmpX = m_dMaxPosX - m_dMinPosX;
        dTmpY = m_dMaxPosY - m_dMinPosY;
        dTmpZ = m_dMaxPosZ - m_dMinPosZ;

         // Any axis with an exact zero extent stops the auto setup; with the constructor's ±1
         // defaults every extent is 2, so it proceeds.
         if ((dTmpX != 0.0) && (dTmpY != 0.0) && (dTmpZ != 0.0))
         {
            double dAspect;
            double[] adBounds;
            double dEx;
            double dEy;
            double dEz;
            adBounds = new double[2];
            // Each axis is widened by 5% of its extent on both sides.
            dEx = dTmpX * 0.05;
            adBounds[0] = m_dMinPosX - dEx;
            adBounds[1] = m_dMaxPosX + dEx;
            m_xConfigTable.GridBoundsX = adBounds;
            dEy = dTmpY * 0.05;
            adBounds[0] = m_dMinPosY - dEy;
            adBounds[1] = m_dMaxPosY + dEy;
            m_xConfigTable.GridBoundsY = adBounds;
            dEz = dTmpZ * 0.05;
            adBounds[0] = m_dMinPosZ - dEz;
            adBounds[1] = m_dMaxPosZ + dEz;
            m_xConfigTable.GridBoundsZ = adBounds;
            dAspect = dTmpX / dTmpY;
            m_xConfigTable.GridResX = (uint)(dAspect * 20.0);
            m_xConfigTable.GridResY = (uint)((1.0 / dAspect) * 20.0);
            m_xConfigTable.GridResZ = 10;

            // This is read after the Z bounds and resolution above have been assigned to the
            // table.
            m_xConfigTable.DistanceExponent = m_xConfigTable.GridStepSizeZ;

            PropertyGrid.SelectedObject = m_xConfigTable;

            // Called directly because assigning properties in code does not raise
            // PropertyValueChanged, so otherwise the change would not be marked pending.
            OnPropertyChanged(null, null);
         }
         else
         {
            MessageBox.Show("No data for automatic grid configuration, please check maximal velocity etc. settings.");
         }
      }

      /// <summary>
      /// Returns the same instance that OnButtonApply updates through Set, so a caller holding it
      /// sees later applied changes.
      /// </summary>
      public CRxParticleTrackingGridConfiguration GetActiveGridConfig()
      {
         return m_xActiveConfig;
      }

      /// <summary>
      /// Disposes the designer component container when present, and always disposes the base form
      /// through finally.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         try
         {
            if (disposing)
            {
               if (components != null)
               {
                  components.Dispose();
               }
            }
         }
         finally
         {
            base.Dispose(disposing);
         }
      }
   }
}
