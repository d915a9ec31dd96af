/*
 * A settings window that keeps a working set (the table edited in the property grid, the working
 * directory and the sequence file name) apart from a published set (the _ext fields), which the
 * owner reads through the public properties. ShowDialog loads the caller's values and shows the
 * form. Done checks the working table and publishes all three values; Cancel publishes nothing.
 * Load Config and Save Config move the working set to and from an XML file. LoadConfiguration
 * reads a file and publishes it at once, without showing the form. Both buttons hide the form
 * rather than close it, so one instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ParticleTrackingGUI
{
    public partial class ConfigDialog : Form
    {
        private bool m_bIoButtonsEnabled;
        /// <summary>
        /// Reset to false by each ShowDialog and set to true only by Cancel, so after Done it reads
        /// false.
        /// </summary>
        private bool m_bLastViewCanceled;
        private string m_sConfigFileName;
        /// <summary>
        /// Each name without _ext is a working value that the dialog edits; its _ext partner is
        /// what the public properties return. The two are synced only in Done and
        /// LoadConfiguration.
        /// </summary>
        private string m_sDirectoryName;
        private string m_sDirectoryName_ext;
        private string m_sSequenceFileName;
        private string m_sSequenceFileName_ext;
        /// <summary>
        /// The property grid edits this object directly, so grid changes stay out of ConfigTable
        /// until they are published.
        /// </summary>
        private CRxParticleTrackingConfiguration m_xConfigTable;
        private CRxParticleTrackingConfiguration m_xConfigTable_ext;
        private Button m_pxLoadCfgButton;
        private Button m_pxSaveCfgButton;
        private Label m_pxLabel1;
        private TextBox m_pxSelectWorkDir;
        private PropertyGrid m_pxPropertyGrid;
        public Button m_pxDoneButton;
        private OpenFileDialog OpenConfigDialog;
        private SaveFileDialog SaveConfigDialog;
        public Button m_pxCancelButton;
        private FolderBrowserDialog folderBrowserDialog1;
        private Label m_pxLabel2;
        private TextBox m_pxSelectSequence;
        private OpenFileDialog OpenSequenceDialog;
        private Container components;

        public ConfigDialog()
        {
            InitializeComponent();
            m_bLastViewCanceled = false;
            m_xConfigTable = new CRxParticleTrackingConfiguration();
            m_xConfigTable_ext = new CRxParticleTrackingConfiguration();
            // Both directories start at the user's documents folder until ShowDialog or a loaded
            // file replaces them.
            m_sDirectoryName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_sDirectoryName_ext = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_sSequenceFileName = "";
            m_sSequenceFileName_ext = "";
            ToolTip toolTip = new ToolTip();
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(m_pxLoadCfgButton, "Loads a previously created configuration.");
            toolTip.SetToolTip(m_pxSaveCfgButton, "Stores created configuration to file.");
            toolTip.SetToolTip(m_pxDoneButton, "Applies changes and closes frame.");
            toolTip.SetToolTip(m_pxCancelButton, "Cancels changes and closes frame.");
            toolTip.SetToolTip(m_pxLabel1, "Working directory for temporary data and default settings.");
            toolTip.SetToolTip(m_pxLabel2, "Filename of ray-sequence to process.");
            m_bIoButtonsEnabled = true;
        }

        /// <summary>
        /// The working directory becomes visible here only after Done or a successful
        /// LoadConfiguration.
        /// </summary>
        public string DirectoryName
        {
            get { return m_sDirectoryName_ext; }
        }

        public string SequenceFilename
        {
            get { return m_sSequenceFileName_ext; }
        }

        public CRxParticleTrackingConfiguration ConfigTable
        {
            get { return m_xConfigTable_ext; }
        }

        public bool LastCanceled
        {
            get { return m_bLastViewCanceled; }
        }

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            m_pxLoadCfgButton = new Button();
            m_pxSaveCfgButton = new Button();
            m_pxLabel1 = new Label();
            m_pxSelectWorkDir = new TextBox();
            m_pxPropertyGrid = new PropertyGrid();
            m_pxDoneButton = new Button();
            OpenConfigDialog = new OpenFileDialog();
            SaveConfigDialog = new SaveFileDialog();
            m_pxCancelButton = new Button();
            folderBrowserDialog1 = new FolderBrowserDialog();
            m_pxLabel2 = new Label();
            m_pxSelectSequence = new TextBox();
            OpenSequenceDialog = new OpenFileDialog();
            SuspendLayout();
            m_pxLoadCfgButton.Location = new Point(192, 12);
            m_pxLoadCfgButton.Name = "m_pxLoadCfgButton";
            m_pxLoadCfgButton.Size = new Size(83, 23);
            m_pxLoadCfgButton.TabIndex = 12;
            m_pxLoadCfgButton.Text = "Load Config";
            m_pxLoadCfgButton.UseVisualStyleBackColor = true;
            m_pxLoadCfgButton.Click += new EventHandler(m_pxLoadCfgButton_Click);
            m_pxSaveCfgButton.Location = new Point(281, 12);
            m_pxSaveCfgButton.Name = "m_pxSaveCfgButton";
            m_pxSaveCfgButton.Size = new Size(83, 23);
            m_pxSaveCfgButton.TabIndex = 11;
            m_pxSaveCfgButton.Text = "Save Config";
            m_pxSaveCfgButton.UseVisualStyleBackColor = true;
            m_pxSaveCfgButton.Click += new EventHandler(m_pxSaveCfgButton_Click);
            m_pxLabel1.AutoSize = true;
            m_pxLabel1.Location = new Point(15, 620);
            m_pxLabel1.Name = "m_pxLabel1";
            m_pxLabel1.Size = new Size(93, 13);
            m_pxLabel1.TabIndex = 10;
            m_pxLabel1.Text = "Working directory:";
            m_pxSelectWorkDir.Location = new Point(111, 616);
            m_pxSelectWorkDir.Name = "m_pxSelectWorkDir";
            m_pxSelectWorkDir.Size = new Size(254, 20);
            m_pxSelectWorkDir.TabIndex = 2;
            m_pxSelectWorkDir.Click += new EventHandler(m_pxSelectWorkDir_Click);
            m_pxPropertyGrid.Location = new Point(12, 12);
            m_pxPropertyGrid.Name = "m_pxPropertyGrid";
            m_pxPropertyGrid.Size = new Size(353, 587);
            m_pxPropertyGrid.TabIndex = 8;
            m_pxDoneButton.Location = new Point(92, 702);
            m_pxDoneButton.Name = "m_pxDoneButton";
            m_pxDoneButton.Size = new Size(75, 23);
            m_pxDoneButton.TabIndex = 15;
            m_pxDoneButton.Text = "Done";
            m_pxDoneButton.UseVisualStyleBackColor = true;
            m_pxDoneButton.Click += new EventHandler(DoneButton_Click);
            OpenConfigDialog.DefaultExt = "piv_cfg";
            OpenConfigDialog.FileName = "custom";
            OpenConfigDialog.Filter = "PIV config|*.piv_cfg";
            OpenConfigDialog.Title = "Select Configuration File";
            SaveConfigDialog.DefaultExt = "piv_cfg";
            SaveConfigDialog.FileName = "custom";
            SaveConfigDialog.Filter = "PIV config|*.piv_cfg";
            SaveConfigDialog.Title = "Select Configuration File";
            m_pxCancelButton.Location = new Point(211, 701);
            m_pxCancelButton.Name = "m_pxCancelButton";
            m_pxCancelButton.Size = new Size(75, 23);
            m_pxCancelButton.TabIndex = 16;
            m_pxCancelButton.Text = "Cancel";
            m_pxCancelButton.UseVisualStyleBackColor = true;
            m_pxCancelButton.Click += new EventHandler(m_pxCancelButton_Click);
            m_pxLabel2.AutoSize = true;
            m_pxLabel2.Location = new Point(15, 660);
            m_pxLabel2.Name = "m_pxLabel2";
            m_pxLabel2.Size = new Size(78, 13);
            m_pxLabel2.TabIndex = 17;
            m_pxLabel2.Text = "Sequence File:";
            m_pxSelectSequence.Location = new Point(110, 656);
            m_pxSelectSequence.Name = "m_pxSelectSequence";
            m_pxSelectSequence.Size = new Size(254, 20);
            m_pxSelectSequence.TabIndex = 18;
            m_pxSelectSequence.Click += new EventHandler(m_pxSelectSequence_Click);
            OpenSequenceDialog.DefaultExt = "rays";
            OpenSequenceDialog.FileName = "sequence";
            OpenSequenceDialog.Filter = "Ray Sequence|*.rays";
            OpenSequenceDialog.Title = "Select Ray-Image Sequence File";
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(385, 735);
            ControlBox = false;
            Controls.Add(m_pxSelectSequence);
            Controls.Add(m_pxLabel2);
            Controls.Add(m_pxCancelButton);
            Controls.Add(m_pxDoneButton);
            Controls.Add(m_pxLoadCfgButton);
            Controls.Add(m_pxSaveCfgButton);
            Controls.Add(m_pxLabel1);
            Controls.Add(m_pxSelectWorkDir);
            Controls.Add(m_pxPropertyGrid);
            Name = "ConfigDialog";
            Text = "Configuration Dialog";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Takes the caller's values and opens the form with Show, so the call returns at once and
        /// the outcome can be read later from LastCanceled. The incoming table is handed to the
        /// published table straight away, but the incoming directory and sequence name reach only
        /// the working fields. After a Cancel, ConfigTable therefore reflects this call while
        /// DirectoryName and SequenceFilename keep their earlier published values.
        /// </summary>
        public void ShowDialog(Form owner, CRxParticleTrackingConfiguration xConfigTable, string sWorkDir, string sSequenceFilename)
        {
            m_bLastViewCanceled = false;
            m_xConfigTable_ext.Set(xConfigTable);
            // Refills the working table from the incoming values before the grid shows it, so
            // edits left over from a cancelled earlier view do not carry into this one.
            m_xConfigTable.Set(m_xConfigTable_ext);
            m_pxPropertyGrid.SelectedObject = m_xConfigTable;
            m_pxPropertyGrid.Refresh();
            m_sDirectoryName = sWorkDir;
            m_pxSelectWorkDir.Text = sWorkDir;
            m_sSequenceFileName = sSequenceFilename;
            m_pxSelectSequence.Text = sSequenceFilename;
            Show(owner);
        }

        /// <summary>
        /// Publishes a file's contents without showing the dialog. If reading fails it returns
        /// false, and both sets stay as they were because ReadConfigFile assigns nothing until
        /// deserialization succeeds.
        /// </summary>
        public bool LoadConfiguration(string sFileName)
        {
            if (!ReadConfigFile(sFileName))
            {
                return false;
            }
            m_sDirectoryName_ext = m_sDirectoryName;
            m_sSequenceFileName_ext = m_sSequenceFileName;
            m_xConfigTable_ext.Set(m_xConfigTable);
            return true;
        }

        /// <summary>
        /// What a *.piv_cfg file holds, as XML: the configuration table, the working directory and
        /// the sequence file name.
        /// </summary>
        public class ConfigFile
        {
            public CRxParticleTrackingConfiguration ConfigTable;
            public string DirectoryName;
            public string SequenceFilename;
        }

        /// <summary>
        /// Reads a configuration file into the working table, directory and sequence name, which
        /// are published only by Done or LoadConfiguration. A missing or unreadable file changes
        /// nothing and returns false.
        /// </summary>
        private bool ReadConfigFile(string sFileName)
        {
            ConfigFile xFile;
            try
            {
                using (FileStream xStream = File.OpenRead(sFileName))
                {
                    // The catch below turns any failure (missing file, access error or malformed
                    // XML) into a plain false.
                    xFile = (ConfigFile)new XmlSerializer(typeof(ConfigFile)).Deserialize(xStream);
                }
            }
            catch (Exception)
            {
                return false;
            }
            // Assignments start only after the whole file has been read, so a bad file never
            // leaves the fields half updated.
            m_xConfigTable.Set(xFile.ConfigTable);
            m_sDirectoryName = xFile.DirectoryName;
            m_pxSelectWorkDir.Text = m_sDirectoryName;
            m_sSequenceFileName = xFile.SequenceFilename;
            m_pxSelectSequence.Text = m_sSequenceFileName;
            m_sConfigFileName = sFileName;
            // The grid's SelectedObject does not change, so it has to be refreshed to show the
            // values that were just loaded.
            m_pxPropertyGrid.Refresh();
            return true;
        }

        /// <summary>
        /// Writes the working table, directory and sequence name, the counterpart of ReadConfigFile.
        /// </summary>
        private void WriteConfigFile(string sFileName)
        {
            ConfigFile xFile = new ConfigFile();
            xFile.ConfigTable = m_xConfigTable;
            xFile.DirectoryName = m_sDirectoryName;
            xFile.SequenceFilename = m_sSequenceFileName;
            // File.Create replaces any existing file. Errors are not caught here; they reach the
            // Save button handler.
            using (FileStream xStream = File.Create(sFileName))
            {
                new XmlSerializer(typeof(ConfigFile)).Serialize(xStream, xFile);
            }
            m_sConfigFileName = sFileName;
        }

        private void m_pxLoadCfgButton_Click(object sender, EventArgs e)
        {
            // Because of short-circuiting, the file is read only after the user presses OK. A
            // cancelled open dialog does nothing and shows no message.
            if (OpenConfigDialog.ShowDialog(this) == DialogResult.OK && !ReadConfigFile(OpenConfigDialog.FileName))
            {
                MessageBox.Show("Error loading configuration file!");
            }
        }

        private void m_pxSaveCfgButton_Click(object sender, EventArgs e)
        {
            if (SaveConfigDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    WriteConfigFile(SaveConfigDialog.FileName);
                }
                catch (Exception ex)
                {
                    // Adds the exception text under the message so the cause of the failure is
                    // visible.
                    MessageBox.Show("Error saving configuration file!" + Environment.NewLine + ex.Message);
                }
            }
        }

        private void m_pxSelectWorkDir_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = folderBrowserDialog1.ShowDialog(this);
            // Cancel is ignored, OK applies the chosen folder, and any other result shows the
            // message below.
            if (dialogResult != DialogResult.Cancel)
            {
                if (dialogResult == DialogResult.OK)
                {
                    m_sDirectoryName = folderBrowserDialog1.SelectedPath;
                    OpenConfigDialog.InitialDirectory = m_sDirectoryName;
                    // Points the config dialogs at a default file named custom in the new folder,
                    // built with a backslash separator.
                    OpenConfigDialog.FileName = m_sDirectoryName + "\\custom";
                    SaveConfigDialog.InitialDirectory = m_sDirectoryName;
                    SaveConfigDialog.FileName = m_sDirectoryName + "\\custom";
                    OpenSequenceDialog.InitialDirectory = m_sDirectoryName;
                    m_pxSelectWorkDir.Text = m_sDirectoryName;
                }
                else
                {
                    MessageBox.Show("No valid folder name given!");
                }
            }
        }

        private void m_pxSelectSequence_Click(object sender, EventArgs e)
        {
            // Set again on every click because the working directory can also change through
            // ShowDialog or a loaded file, not only through the folder picker.
            OpenSequenceDialog.InitialDirectory = m_sDirectoryName;
            DialogResult dialogResult = OpenSequenceDialog.ShowDialog(this);
            if (dialogResult != DialogResult.Cancel)
            {
                if (dialogResult == DialogResult.OK)
                {
                    m_sSequenceFileName = OpenSequenceDialog.FileName;
                    m_pxSelectSequence.Text = m_sSequenceFileName;
                }
                else
                {
                    MessageBox.Show("No valid file name given!");
                }
            }
        }

        private void DoneButton_Click(object sender, EventArgs e)
        {
            // Rejects a manual calibration with no camera type. In that case the form stays open
            // and nothing is published, so the user can correct the grid.
            if (m_xConfigTable.CameraType == CRxParticleTrackingConfiguration.ERxPivCameraType.NOTYPE && m_xConfigTable.ManualCalibration)
            {
                MessageBox.Show("Configruation not valid, no camera type given for manual calibration.");
                return;
            }
            m_sDirectoryName_ext = m_sDirectoryName;
            m_sSequenceFileName_ext = m_sSequenceFileName;
            m_xConfigTable_ext.Set(m_xConfigTable);
            // The form is hidden, not closed, so the same instance and its controls can be shown
            // again by the next ShowDialog.
            Hide();
        }

        private void m_pxCancelButton_Click(object sender, EventArgs e)
        {
            // Publishes nothing. The working edits stay in place until the next ShowDialog
            // overwrites them, so LoadConfiguration would not see them either.
            m_bLastViewCanceled = true;
            Hide();
        }

        protected override void Dispose(bool disposing)
        {
            // A call from Dispose() releases the designer components before the base form, and the
            // finally block runs the base cleanup even if that release throws. A call from the
            // finalizer skips the components and runs only the base cleanup.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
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
    }
}
