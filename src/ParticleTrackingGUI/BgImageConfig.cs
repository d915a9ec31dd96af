/*
 * Modal editor for background-image settings, built around two CRxBgImageConfig copies. ShowDialog
 * copies the caller's table into the outer copy and from there into the working copy bound to the
 * property grid, so grid edits touch only the working copy. Done copies the working copy back into
 * the outer copy, while Cancel leaves the outer copy holding the values passed in. After the
 * dialog returns, the caller reads Apply once to learn whether Done was used and takes the result
 * from ConfigTable.
 */
using System;
using System.Windows.Forms;

// Runtime Marshalling libraries:
using System.Runtime.CompilerServices;

// Runtime exceptions:
using System.Runtime.ExceptionServices;


namespace ParticleTrackingGUI
{
    /// <summary>
    /// Summary for BgImageConfig
    /// </summary>
    public class BgImageConfig : System.Windows.Forms.Form
    {
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        // ------------------------------------------------
        // Background-image computation configuration class:
        // ------------------------------------------------

        private CRxBgImageConfig m_xBgImgConfig;		// Master config table instance
        private CRxBgImageConfig m_xBgImgConfig_ext;		// Slave config table instance

        /// <summary>
        /// Result flag: ShowDialog raises it, Cancel lowers it, Done leaves it raised, and each
        /// Apply read lowers it again.
        /// </summary>
        private bool bApplyChanges;


        // ------------------------------------------------
        // Standard Methods
        // ------------------------------------------------
        //
        // -------
        // Init
        // -------
        public BgImageConfig()
        {
            // If building the controls throws, the partly built form is disposed before the
            // exception is rethrown.
            try
            {
                // Required by VS.NET Designer
                InitializeComponent();
                m_xBgImgConfig = new CRxBgImageConfig();
                m_xBgImgConfig_ext = new CRxBgImageConfig();

                bApplyChanges = false;
            }
            catch
            {
                this.Dispose(true);
                throw;
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // base.Dispose sits in the finally, so the form is torn down even when disposing
                // components throws.
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BgImageConfig));
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(307, 166);
            this.propertyGrid1.TabIndex = 0;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ButtonOK.Location = new System.Drawing.Point(36, -1);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(93, 23);
            this.ButtonOK.TabIndex = 1;
            this.ButtonOK.Text = "Done";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.DoneButton_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.ButtonCancel.Location = new System.Drawing.Point(179, -1);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(93, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.propertyGrid1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ButtonOK);
            this.splitContainer1.Panel2.Controls.Add(this.ButtonCancel);
            this.splitContainer1.Size = new System.Drawing.Size(307, 195);
            this.splitContainer1.SplitterDistance = 166;
            this.splitContainer1.TabIndex = 3;
            // 
            // BgImageConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 195);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BgImageConfig";
            this.Text = "BgImageConfig";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// Commits the grid edits into the copy returned by ConfigTable; the flag stays raised from
        /// ShowDialog, so Apply then reads true.
        /// </summary>
        private void DoneButton_Click(object sender, EventArgs e)
        {
            // Copy main table object to external...
            this.m_xBgImgConfig_ext.Set(m_xBgImgConfig);
            // ... and get out
            this.Hide();
        }



        /// <summary>
        /// Edits stay in the working copy only, so ConfigTable still returns the values passed to
        /// ShowDialog.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.bApplyChanges = false;
            // Hiding ends the modal ShowDialog call without disposing the form.
            this.Hide();
        }


        /// <summary>
        /// Read-once: after Done the first read gives true, and later reads give false until the
        /// next ShowDialog.
        /// </summary>
        public bool Apply
        {
            get
            {
                bool tmp_ret = bApplyChanges;
                bApplyChanges = false;
                return tmp_ret;
            }
        }



        public CRxBgImageConfig ConfigTable
        {
            get
            {
                return m_xBgImgConfig_ext;
            }
        }



        public void ShowDialog(Form owner, CRxBgImageConfig xConfigTable)
        {
            this.bApplyChanges = true;
            // Both copies now hold the caller's values; the caller's object itself is only read.
            m_xBgImgConfig_ext.Set(xConfigTable);
            m_xBgImgConfig.Set(m_xBgImgConfig_ext);
            // Now bind main table object to property grid.
            this.propertyGrid1.SelectedObject = m_xBgImgConfig;
            propertyGrid1.Refresh();
            // Call Base-Class:
            base.ShowDialog(owner);
        }
    }
}
