/*
 * Runs the main window of a particle tracking tool. The window holds native pointers to the
 * backend objects and to shared counters, three view controls with their drawing tools, and
 * sliders that mirror a configuration table. LoadConfiguration reads a file through the
 * configuration dialog. SetConfigFromDialog then copies the table, loads the sliders while their
 * change callbacks are suppressed, rebuilds or removes the views and loads the ray sequence.
 * GotoVisMode switches the visualization mode, checked against the current GUI state, and sets
 * menu checks, toolbar colours and slider enables to match. Form_FormClosing frees the native
 * objects in a fixed order, or turns the close into a cancel while work is running.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

using Jalrono.Net;
using Jalrono.Net.GUI;

using CLUViz.Net;

namespace ParticleTrackingGUI
{
	//------------------------------------------------------------------------------------------------
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Current GUI state. GotoVisMode, InitEnable_Event and Form_FormClosing each compare it
		/// against lists of states before they act.
		/// </summary>
		ERxParticleTrackingGuiState m_eGuiState;
		/// <summary>
		/// Last mode GotoVisMode accepted. A request for a different mode clears both 3D views
		/// before the new mode is applied.
		/// </summary>
		ERxParticleTrackingVisualizationMode m_eVisMode;

		CRxBgImageConfig m_xBgImageConfigTable;		
		/// <summary>
		/// Working copy of the configuration, filled from the dialog's table by
		/// SetConfigFromDialog. It supplies the slider values, ShowViz and DeltaTime.
		/// </summary>
		CRxParticleTrackingConfiguration m_xConfigTable;
		/// <summary>
		/// Native visualization settings passed to VisualizationResult3D. OnRedrawCommand does
		/// nothing while this pointer is null.
		/// </summary>
		unsafe SRxPTVisualizationConfig* m_pxVisualizationConfig;

		/// <summary>
		/// Closing deletes its m_xPtData and m_xPtParameters members before deleting the object
		/// itself.
		/// </summary>
		unsafe CRxParticleTrackingIO* m_pxDataIO; 

		/// <summary>
		/// Name of the loaded sequence. SetConfigFromDialog compares it with the dialog's sequence
		/// name so the same file is not loaded twice.
		/// </summary>
		string m_sFileName;
		/// <summary>
		/// Set only after a configuration file has loaded successfully.
		/// </summary>
		string m_sConfigFileName;
		/// <summary>
		/// Directory taken from the configuration dialog and used as the starting folder of the
		/// file dialogs.
		/// </summary>
		string m_sDirectoryName;
		string m_sReReadFileName;

		unsafe long* m_piLastDataFlushCycleCount; 
		unsafe long* m_piCycleFrequency; 
		
		/// <summary>
		/// Set to true before each slider write in SetConfigFromDialog, then cleared after the last
		/// one.
		/// </summary>
		bool m_bSkipNextConfigCallback;
		/// <summary>
		/// When true, closing skips the unsaved-data prompt.
		/// </summary>
		bool m_bCloseFromException;
		/// <summary>
		/// If any of the three unsaved flags is true, closing asks for confirmation first.
		/// </summary>
		bool m_bUnsavedTrackData;
		bool m_bUnsavedVelocityData;
		bool m_bUnsavedGridData;
		bool m_bConfigChanged;
		bool m_bLastVisualizationReprojection;

		/// <summary>
		/// Shared counter of drawn lines. It is passed by pointer to VisualizationResult3D and
		/// reset to 0 whenever the movement view is created, destroyed or cleared.
		/// </summary>
		unsafe uint* m_puNumDrawnLines;
		/// <summary>
		/// Counter of drawn points, handled like the line counter but for the positions view.
		/// </summary>
		unsafe uint* m_puNumDrawnPoints;
		/// <summary>
		/// OnRedrawCommand dereferences this when the redraw runs, so it draws whichever image is
		/// active at that moment.
		/// </summary>
		unsafe int* m_piActiveImg;
		unsafe int* m_piActiveImgIndex;
		unsafe int* m_piSequenceIndexLastDrawn;
		bool m_bProcessedImageDrawnLast;
		bool m_bCancelNext_OnVisualizationConfig_Changed;

		unsafe Jalrono.CRxCuda* m_pxCuda; 

		/// <summary>
		/// CLU engine. Closing disposes it only after every view tool has been detached.
		/// </summary>
		EngineCtrl m_xCluEngine;
		/// <summary>
		/// Hosts for the three views. Each is docked to fill its tab page: Image, Positions or
		/// Movement.
		/// </summary>
		ViewCtrl m_xCluViewImage;
		ViewCtrl m_xCluViewPositions;
		ViewCtrl m_xCluViewMovements;

		/// <summary>
		/// Drawing tools that wrap the host controls. Each tool is detached from its control before
		/// either one is disposed.
		/// </summary>
		ViewImageTool m_xViewImage;
		View3dTool m_xViewPositions;
		View3dTool m_xViewMovements;

		/// <summary>
		/// Draws the 3D results into the positions and movement views. Closing disposes it first.
		/// </summary>
		CRxParticleTrackingVisualizationManager m_xVisManager;

		//backend processing
		unsafe RxFlow.Algo.CRxPIVmainframeGUInterface* m_pxPivMainFrame;
		/// <summary>
		/// Closing frees these two native objects, like the mainframe, with a type-specific delete
		/// followed by the generic delete.
		/// </summary>
		unsafe Jalrono.CRxLFCameraFormat* m_pxCameraFormatLF;
		unsafe Jalrono.CRxEvent* m_pxFinishEvent;

		ProgressWindow m_xProgressWindow;
		/// <summary>
		/// Reads configuration files and supplies ConfigTable, DirectoryName and SequenceFilename
		/// to SetConfigFromDialog.
		/// </summary>
		ConfigDialog m_xConfigDialogFrame;
		/// <summary>
		/// OnGridConfigFrameClose reads its Visible flag.
		/// </summary>
		GridConfigDialog m_xConfigGridDialogFrame;
		ContextInfoWindow m_xContextInfoFrame;

		/// <summary>
		/// These five estimation sliders call OnEstimationConfig_Changed. InitEnable_Event and
		/// SetEnableEstimationSliders enable or disable them as a group.
		/// </summary>
		RxPropertySlider SliderBackgroundBrightness;
		RxPropertySlider SliderMinParticleBrightness;
		RxPropertySlider SliderMaxEpilineDistance;
		RxPropertySlider SliderMinRadius;
		RxPropertySlider SliderMaxRadius;
		/// <summary>
		/// The remaining sliders call OnVisualizationConfig_Changed. GotoVisMode enables or
		/// disables them per visualization mode.
		/// </summary>
		RxPropertySlider SliderMinBaselineAngle;
		RxPropertySlider SliderMaxReprojection;
		RxPropertySlider SliderMinMatchCount;
		RxPropertySlider SliderMinTrackLength;
		RxPropertySlider SliderMaxVelocity;
		RxPropertySlider SliderTrackIndex;
		RxPropertySlider SliderVelScale;
		RxPropertySlider SliderMinOverallQuality;
		private MessageBox messageBox1;
		private OpenFileDialog LoadSequenceFileDialog;
		private TabControl TabViz3D;
		private TabPage TabPositions;
		private TabPage TabMovement;
		private SplitContainer ContainerViz;
		private MenuStrip MenuBar;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem TSMenuOpenSequence;
		private ToolStripMenuItem TSMenuExit;
		private SplitContainer splitContainer1;
		private ToolStripMenuItem TSMenuLoadConfig;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripContainer toolStripContainer1;
		private StatusStrip SStripProgress;
		private ToolStripStatusLabel TSImageProgressLabel;
		private ToolStrip ToolBar;
		private ToolStripButton TSConfigButton;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton TSStartButton;
		private ToolStripButton TSStepButton;
		private ToolStripButton TSPauseButton;
		private ToolStripButton TSResetButton;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton TSCancelButton;
		private ToolStripButton TSInitButton;
		private OpenFileDialog LoadConfigurationDialog;
		private ToolStripButton TSOpenSequenceButton;
		private SplitContainer SidePanelInfo;
		private Label LabelImageIndexDisplay;
		private Label LabelImageIndex;
		private ToolStripSeparator toolStripSeparator6;
		private TabControl TabVizImage;
		private TabPage TabImage;
		private Panel SidePanelInfo1sub;
		private ToolStripMenuItem viewToolStripMenuItem;
		private ToolStripMenuItem TSInfoWindowButton;
		private ProgressBar ProgressBar3D;
		private ProgressBar ProgressBar2D;
		private ProgressBar ProgressBarImage;
		private Label Label3DProgress;
		private Label Label2DProgress;
		private Label LabelImageProgress;
		private ToolStripStatusLabel TSLabelSeqFilename;
		private ToolStripStatusLabel TSLabelSeqFilenameDisplay;
		private ToolStripStatusLabel TSSeqFileNameSplitter;
		private ToolStripMenuItem TSVisualizationModeSwitch;
		private ToolStripMenuItem TSVisualizationModeSingleImage;
		private ToolStripMenuItem TSVisualizationModeTracks;
		private ToolStripMenuItem TSVisualizationModeSingleTrack;
		private ToolStripMenuItem TSVisualizationModeNone;
		private ToolStripMenuItem TSVisualizationModeGrid;
		private TabControl TabConfigs;
		private TabPage TabConfigEstimation;
		private CheckBox CheckBoxProcessedImage;
		private TabPage TabConfigPositions;
		private TabPage TabConfigMovement;
		private CheckBox CheckBoxAnimation;
		private Button ButtonConfigureGrid;
		private ToolStripMenuItem TSGridConfigButton;
		private ToolStripMenuItem TSMenuSaveTracks;
		private ToolStripSeparator toolStripSeparator5;
		private SaveFileDialog SaveResultsFileDialog;
		private ToolStripMenuItem TSMenuSaveGrid;
		private SaveFileDialog SaveGridFileDialog;
		private ToolStripButton TSVisualizationModeGridButton;
		private ToolStripButton TSVisualizationModeTracksButton;
		private ToolStripButton TSVisualizationModeSingleTrackButton;
		private ToolStripButton TSVisualizationModeSingleImageButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton TSVisualizationClearButton;
		private ToolStripMenuItem TSMenuSaveVelocities;
		private ToolStripMenuItem TSMenuExportMovement;
		private ToolStripMenuItem TSMenuExportPositions;
		private ToolStripSeparator toolStripSeparator7;
		private SaveFileDialog ExportVisTabDialog;
		private ToolStripButton TSBgImageButton;
		private ToolStripButton TSBgImageDiscardButton;
		private OpenFileDialog LoadResultsFileDialog;
		private ToolStripMenuItem TSMenuExportBackgroundImage;
		private SaveFileDialog SaveBackgroundSequenceDialog;
		private ToolStripStatusLabel TSLabelEstimationInfo;
		private ToolStripMenuItem TSMenuImportBgImage;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// These static fields keep the callback delegates reachable, so the garbage collector does
		/// not reclaim a delegate whose function pointer native code may still call. The
		/// BgImageProgress return value is marshalled as a one-byte bool.
		/// </summary>
		public static MessageHandler_BgImageProgress m_xNativeDelegate_BgImageProgress;
		public static MessageHandler_Finished m_xNativeDelegate_Finished;
		public static MessageHandler_Progress m_xNativeDelegate_Progress;

		//********************************************************************************************
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe delegate bool MessageHandler_BgImageProgress(int iValue, void* pvCallbackObject); 

		/// <summary>
		/// Signature for the finished callback. It receives the mainframe pointer and the opaque
		/// callback object.
		/// </summary>
		public unsafe delegate void MessageHandler_Finished(RxFlow.Algo.CRxPIVmainframeGUInterface* pxMainframe, void* pvCallbackObject); 

		public unsafe delegate void MessageHandler_Progress(RxFlow.Algo.EPivProgressType.ID eProgressType, int iValue, void* pvCallbackObject); 

		/// <summary>
		/// Takes no arguments. OnRedrawCommand has this signature.
		/// </summary>
		public delegate void MessageHandler_RedrawCommand(); 
		//********************************************************************************************

//------------------------------------------------------------------------------------------------
protected override void Dispose( bool disposing )
{
	try
	{
		// disposing is true only on an explicit Dispose, so the designer components are released
		// only on that path.
		if( disposing )
		{					
			if ( components != null ) 
			{												
				components.Dispose();
			}
		}		
	}
	finally
	{
		// The base class is disposed in finally, so it still runs if disposing the components
		// throws.
		base.Dispose( disposing );
	}
}

/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.LoadSequenceFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.TabViz3D = new System.Windows.Forms.TabControl();
			this.TabPositions = new System.Windows.Forms.TabPage();
			this.TabMovement = new System.Windows.Forms.TabPage();
			this.ContainerViz = new System.Windows.Forms.SplitContainer();
			this.TabVizImage = new System.Windows.Forms.TabControl();
			this.TabImage = new System.Windows.Forms.TabPage();
			this.MenuBar = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuOpenSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuImportBgImage = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuLoadConfig = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.TSMenuSaveTracks = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuSaveVelocities = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuSaveGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.TSMenuExportMovement = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuExportPositions = new System.Windows.Forms.ToolStripMenuItem();
			this.TSMenuExportBackgroundImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.TSMenuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.TSInfoWindowButton = new System.Windows.Forms.ToolStripMenuItem();
			this.TSVisualizationModeSwitch = new System.Windows.Forms.ToolStripMenuItem();
			this.TSVisualizationModeTracks = new System.Windows.Forms.ToolStripMenuItem();
			this.TSVisualizationModeGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.TSVisualizationModeSingleImage = new System.Windows.Forms.ToolStripMenuItem();
			this.TSVisualizationModeSingleTrack = new System.Windows.Forms.ToolStripMenuItem();
			this.TSVisualizationModeNone = new System.Windows.Forms.ToolStripMenuItem();
			this.TSGridConfigButton = new System.Windows.Forms.ToolStripMenuItem();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.SidePanelInfo = new System.Windows.Forms.SplitContainer();
			this.SidePanelInfo1sub = new System.Windows.Forms.Panel();
			this.ProgressBar3D = new System.Windows.Forms.ProgressBar();
			this.ProgressBar2D = new System.Windows.Forms.ProgressBar();
			this.ProgressBarImage = new System.Windows.Forms.ProgressBar();
			this.Label3DProgress = new System.Windows.Forms.Label();
			this.Label2DProgress = new System.Windows.Forms.Label();
			this.LabelImageProgress = new System.Windows.Forms.Label();
			this.LabelImageIndexDisplay = new System.Windows.Forms.Label();
			this.LabelImageIndex = new System.Windows.Forms.Label();
			this.TabConfigs = new System.Windows.Forms.TabControl();
			this.TabConfigEstimation = new System.Windows.Forms.TabPage();
			this.CheckBoxProcessedImage = new System.Windows.Forms.CheckBox();
			this.SliderBackgroundBrightness = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMinParticleBrightness = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMaxEpilineDistance = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMinRadius = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMaxRadius = new Jalrono.Net.GUI.RxPropertySlider();
			this.TabConfigPositions = new System.Windows.Forms.TabPage();
			this.SliderMinOverallQuality = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMinBaselineAngle = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMaxReprojection = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMinMatchCount = new Jalrono.Net.GUI.RxPropertySlider();
			this.TabConfigMovement = new System.Windows.Forms.TabPage();
			this.CheckBoxAnimation = new System.Windows.Forms.CheckBox();
			this.ButtonConfigureGrid = new System.Windows.Forms.Button();
			this.SliderMinTrackLength = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderMaxVelocity = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderTrackIndex = new Jalrono.Net.GUI.RxPropertySlider();
			this.SliderVelScale = new Jalrono.Net.GUI.RxPropertySlider();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.SStripProgress = new System.Windows.Forms.StatusStrip();
			this.TSLabelEstimationInfo = new System.Windows.Forms.ToolStripStatusLabel();
			this.TSImageProgressLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.TSSeqFileNameSplitter = new System.Windows.Forms.ToolStripStatusLabel();
			this.TSLabelSeqFilename = new System.Windows.Forms.ToolStripStatusLabel();
			this.TSLabelSeqFilenameDisplay = new System.Windows.Forms.ToolStripStatusLabel();
			this.ToolBar = new System.Windows.Forms.ToolStrip();
			this.TSOpenSequenceButton = new System.Windows.Forms.ToolStripButton();
			this.TSConfigButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.TSInitButton = new System.Windows.Forms.ToolStripButton();
			this.TSResetButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.TSStartButton = new System.Windows.Forms.ToolStripButton();
			this.TSStepButton = new System.Windows.Forms.ToolStripButton();
			this.TSPauseButton = new System.Windows.Forms.ToolStripButton();
			this.TSCancelButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.TSVisualizationClearButton = new System.Windows.Forms.ToolStripButton();
			this.TSVisualizationModeGridButton = new System.Windows.Forms.ToolStripButton();
			this.TSVisualizationModeTracksButton = new System.Windows.Forms.ToolStripButton();
			this.TSVisualizationModeSingleTrackButton = new System.Windows.Forms.ToolStripButton();
			this.TSVisualizationModeSingleImageButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.TSBgImageButton = new System.Windows.Forms.ToolStripButton();
			this.TSBgImageDiscardButton = new System.Windows.Forms.ToolStripButton();
			this.LoadConfigurationDialog = new System.Windows.Forms.OpenFileDialog();
			this.SaveResultsFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.SaveGridFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.ExportVisTabDialog = new System.Windows.Forms.SaveFileDialog();
			this.LoadResultsFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SaveBackgroundSequenceDialog = new System.Windows.Forms.SaveFileDialog();
			this.TabViz3D.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ContainerViz)).BeginInit();
			this.ContainerViz.Panel1.SuspendLayout();
			this.ContainerViz.Panel2.SuspendLayout();
			this.ContainerViz.SuspendLayout();
			this.TabVizImage.SuspendLayout();
			this.MenuBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SidePanelInfo)).BeginInit();
			this.SidePanelInfo.Panel1.SuspendLayout();
			this.SidePanelInfo.Panel2.SuspendLayout();
			this.SidePanelInfo.SuspendLayout();
			this.SidePanelInfo1sub.SuspendLayout();
			this.TabConfigs.SuspendLayout();
			this.TabConfigEstimation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SliderBackgroundBrightness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinParticleBrightness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxEpilineDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinRadius)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxRadius)).BeginInit();
			this.TabConfigPositions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinOverallQuality)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinBaselineAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxReprojection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinMatchCount)).BeginInit();
			this.TabConfigMovement.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinTrackLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxVelocity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderTrackIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderVelScale)).BeginInit();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.SStripProgress.SuspendLayout();
			this.ToolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// LoadSequenceFileDialog
			// 
			this.LoadSequenceFileDialog.DefaultExt = "rays";
			this.LoadSequenceFileDialog.Filter = "RaySequence|*.rays";
			this.LoadSequenceFileDialog.Title = "Select RaySequence File";
			// 
			// TabViz3D
			// 
			this.TabViz3D.Controls.Add(this.TabPositions);
			this.TabViz3D.Controls.Add(this.TabMovement);
			this.TabViz3D.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabViz3D.Location = new System.Drawing.Point(0, 0);
			this.TabViz3D.Name = "TabViz3D";
			this.TabViz3D.SelectedIndex = 0;
			this.TabViz3D.Size = new System.Drawing.Size(696, 558);
			this.TabViz3D.TabIndex = 10;
			this.TabViz3D.SelectedIndexChanged += new System.EventHandler(this.TabViz3D_SelectedIndexChanged);
			// 
			// TabPositions
			// 
			this.TabPositions.Location = new System.Drawing.Point(4, 22);
			this.TabPositions.Name = "TabPositions";
			this.TabPositions.Size = new System.Drawing.Size(688, 532);
			this.TabPositions.TabIndex = 0;
			this.TabPositions.Text = "Positions";
			this.TabPositions.UseVisualStyleBackColor = true;
			// 
			// TabMovement
			// 
			this.TabMovement.Location = new System.Drawing.Point(4, 22);
			this.TabMovement.Name = "TabMovement";
			this.TabMovement.Size = new System.Drawing.Size(688, 532);
			this.TabMovement.TabIndex = 1;
			this.TabMovement.Text = "Movement";
			this.TabMovement.UseVisualStyleBackColor = true;
			// 
			// ContainerViz
			// 
			this.ContainerViz.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContainerViz.Location = new System.Drawing.Point(4, 8);
			this.ContainerViz.Name = "ContainerViz";
			// 
			// ContainerViz.Panel1
			// 
			this.ContainerViz.Panel1.Controls.Add(this.TabVizImage);
			// 
			// ContainerViz.Panel2
			// 
			this.ContainerViz.Panel2.Controls.Add(this.TabViz3D);
			this.ContainerViz.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.ContainerViz.Size = new System.Drawing.Size(1398, 558);
			this.ContainerViz.SplitterDistance = 695;
			this.ContainerViz.TabIndex = 12;
			// 
			// TabVizImage
			// 
			this.TabVizImage.Controls.Add(this.TabImage);
			this.TabVizImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabVizImage.Location = new System.Drawing.Point(0, 0);
			this.TabVizImage.Name = "TabVizImage";
			this.TabVizImage.SelectedIndex = 0;
			this.TabVizImage.Size = new System.Drawing.Size(695, 558);
			this.TabVizImage.TabIndex = 0;
			// 
			// TabImage
			// 
			this.TabImage.Location = new System.Drawing.Point(4, 22);
			this.TabImage.Name = "TabImage";
			this.TabImage.Size = new System.Drawing.Size(687, 532);
			this.TabImage.TabIndex = 0;
			this.TabImage.Text = "Image";
			this.TabImage.UseVisualStyleBackColor = true;
			// 
			// MenuBar
			// 
			this.MenuBar.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem});
			this.MenuBar.Location = new System.Drawing.Point(0, 0);
			this.MenuBar.Name = "MenuBar";
			this.MenuBar.Size = new System.Drawing.Size(1402, 24);
			this.MenuBar.TabIndex = 13;
			this.MenuBar.Text = "Menu Bar";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSMenuOpenSequence,
            this.TSMenuImportBgImage,
            this.TSMenuLoadConfig,
            this.toolStripSeparator4,
            this.TSMenuSaveTracks,
            this.TSMenuSaveVelocities,
            this.TSMenuSaveGrid,
            this.toolStripSeparator5,
            this.TSMenuExportMovement,
            this.TSMenuExportPositions,
            this.TSMenuExportBackgroundImage,
            this.toolStripSeparator7,
            this.TSMenuExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// TSMenuOpenSequence
			// 
			this.TSMenuOpenSequence.Image = ((System.Drawing.Image)(resources.GetObject("TSMenuOpenSequence.Image")));
			this.TSMenuOpenSequence.Name = "TSMenuOpenSequence";
			this.TSMenuOpenSequence.Size = new System.Drawing.Size(177, 22);
			this.TSMenuOpenSequence.Text = "Open Sequence";
			this.TSMenuOpenSequence.ToolTipText = "Open ray-squence file for processing.\r\nLoading a configuration overrides load seq" +
				"uence. Use\r\nfor creating new configurations or altering previously\r\nloaded config" +
				"urations.";
			this.TSMenuOpenSequence.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSMenuImportBgImage
			// 
			this.TSMenuImportBgImage.Image = ((System.Drawing.Image)(resources.GetObject("TSMenuImportBgImage.Image")));
			this.TSMenuImportBgImage.Name = "TSMenuImportBgImage";
			this.TSMenuImportBgImage.Size = new System.Drawing.Size(177, 22);
			this.TSMenuImportBgImage.Text = "Import BG image";
			this.TSMenuImportBgImage.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSMenuLoadConfig
			// 
			this.TSMenuLoadConfig.Image = ((System.Drawing.Image)(resources.GetObject("TSMenuLoadConfig.Image")));
			this.TSMenuLoadConfig.Name = "TSMenuLoadConfig";
			this.TSMenuLoadConfig.Size = new System.Drawing.Size(177, 22);
			this.TSMenuLoadConfig.Text = "Load Configuration";
			this.TSMenuLoadConfig.ToolTipText = "Show configuration dialog.\r\nAllows to setup algorithms properties,\r\nworking dire" +
				"ctory and ray-sequence file.";
			this.TSMenuLoadConfig.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(174, 6);
			// 
			// TSMenuSaveTracks
			// 
			this.TSMenuSaveTracks.Name = "TSMenuSaveTracks";
			this.TSMenuSaveTracks.Size = new System.Drawing.Size(177, 22);
			this.TSMenuSaveTracks.Text = "Save Tracks";
			this.TSMenuSaveTracks.ToolTipText = "Save all detected tracks (3D particles with descriptions and track ID) to text f" +
				"ile.";
			this.TSMenuSaveTracks.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSMenuSaveVelocities
			// 
			this.TSMenuSaveVelocities.Name = "TSMenuSaveVelocities";
			this.TSMenuSaveVelocities.Size = new System.Drawing.Size(177, 22);
			this.TSMenuSaveVelocities.Text = "Save Velocities";
			this.TSMenuSaveVelocities.ToolTipText = "Save all estimated velocitites (positions + displacements) to text file.";
			this.TSMenuSaveVelocities.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSMenuSaveGrid
			// 
			this.TSMenuSaveGrid.Name = "TSMenuSaveGrid";
			this.TSMenuSaveGrid.Size = new System.Drawing.Size(177, 22);
			this.TSMenuSaveGrid.Text = "Save Grid";
			this.TSMenuSaveGrid.ToolTipText = "Save estimated grid to text file.\r\nAll positions in regular grid and the respec" +
				"tive\r\ndisplacements are stored to text file.";
			this.TSMenuSaveGrid.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(174, 6);
			// 
			// TSMenuExportMovement
			// 
			this.TSMenuExportMovement.Name = "TSMenuExportMovement";
			this.TSMenuExportMovement.Size = new System.Drawing.Size(177, 22);
			this.TSMenuExportMovement.Text = "Export \'Movement\'";
			this.TSMenuExportMovement.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSMenuExportPositions
			// 
			this.TSMenuExportPositions.Name = "TSMenuExportPositions";
			this.TSMenuExportPositions.Size = new System.Drawing.Size(177, 22);
			this.TSMenuExportPositions.Text = "Export \'Positions\'";
			this.TSMenuExportPositions.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSMenuExportBackgroundImage
			// 
			this.TSMenuExportBackgroundImage.Name = "TSMenuExportBackgroundImage";
			this.TSMenuExportBackgroundImage.Size = new System.Drawing.Size(177, 22);
			this.TSMenuExportBackgroundImage.Text = "Export BG image";
			this.TSMenuExportBackgroundImage.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(174, 6);
			// 
			// TSMenuExit
			// 
			this.TSMenuExit.Name = "TSMenuExit";
			this.TSMenuExit.Size = new System.Drawing.Size(177, 22);
			this.TSMenuExit.Text = "Exit";
			this.TSMenuExit.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSInfoWindowButton,
            this.TSVisualizationModeSwitch,
            this.TSGridConfigButton});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// TSInfoWindowButton
			// 
			this.TSInfoWindowButton.Name = "TSInfoWindowButton";
			this.TSInfoWindowButton.Size = new System.Drawing.Size(174, 22);
			this.TSInfoWindowButton.Text = "Context Info";
			this.TSInfoWindowButton.ToolTipText = "Displays a frame for context information.\r\nAllows for color picking in images a" +
				"nd visualizations\r\nof 3D particle re-projections for parameter tuning.";
			this.TSInfoWindowButton.Click += new System.EventHandler(this.OnViewSubframe_Click);
			// 
			// TSVisualizationModeSwitch
			// 
			this.TSVisualizationModeSwitch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSVisualizationModeTracks,
            this.TSVisualizationModeGrid,
            this.TSVisualizationModeSingleImage,
            this.TSVisualizationModeSingleTrack,
            this.TSVisualizationModeNone});
			this.TSVisualizationModeSwitch.Name = "TSVisualizationModeSwitch";
			this.TSVisualizationModeSwitch.Size = new System.Drawing.Size(174, 22);
			this.TSVisualizationModeSwitch.Text = "Visualization Mode";
			this.TSVisualizationModeSwitch.ToolTipText = "Choose type of visualization.";
			// 
			// TSVisualizationModeTracks
			// 
			this.TSVisualizationModeTracks.Name = "TSVisualizationModeTracks";
			this.TSVisualizationModeTracks.Size = new System.Drawing.Size(142, 22);
			this.TSVisualizationModeTracks.Text = "All Tracks";
			this.TSVisualizationModeTracks.ToolTipText = "Starts visualization of all tracks.\r\nAll particle tracks, that fulfill the const" +
				"aints\r\ngiven by property sliders, are visualized.";
			this.TSVisualizationModeTracks.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeGrid
			// 
			this.TSVisualizationModeGrid.Name = "TSVisualizationModeGrid";
			this.TSVisualizationModeGrid.Size = new System.Drawing.Size(142, 22);
			this.TSVisualizationModeGrid.Text = "Grid";
			this.TSVisualizationModeGrid.ToolTipText = "Starts grid computation mode.\r\nUse the \"Configure Grid\" or \"View->Grid Configura" +
				"tion\"\r\nbuttons to alter the actual configuration.";
			this.TSVisualizationModeGrid.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeSingleImage
			// 
			this.TSVisualizationModeSingleImage.Name = "TSVisualizationModeSingleImage";
			this.TSVisualizationModeSingleImage.Size = new System.Drawing.Size(142, 22);
			this.TSVisualizationModeSingleImage.Text = "Single Image";
			this.TSVisualizationModeSingleImage.ToolTipText = "Start visualization for the last estimated image.\r\nShows detected 2D particles, " +
				"and estimated 3D particles\r\nand position increments.";
			this.TSVisualizationModeSingleImage.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeSingleTrack
			// 
			this.TSVisualizationModeSingleTrack.Name = "TSVisualizationModeSingleTrack";
			this.TSVisualizationModeSingleTrack.Size = new System.Drawing.Size(142, 22);
			this.TSVisualizationModeSingleTrack.Text = "Single Track";
			this.TSVisualizationModeSingleTrack.ToolTipText = "Starts visualization of a single particle track.\r\nThe track can be selected usin" +
				"g the \"Track Index\" slider.";
			this.TSVisualizationModeSingleTrack.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeNone
			// 
			this.TSVisualizationModeNone.Name = "TSVisualizationModeNone";
			this.TSVisualizationModeNone.Size = new System.Drawing.Size(142, 22);
			this.TSVisualizationModeNone.Text = "None";
			this.TSVisualizationModeNone.ToolTipText = "Clears all view controls and deactivates visualization.";
			this.TSVisualizationModeNone.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSGridConfigButton
			// 
			this.TSGridConfigButton.Name = "TSGridConfigButton";
			this.TSGridConfigButton.Size = new System.Drawing.Size(174, 22);
			this.TSGridConfigButton.Text = "Grid Configuration";
			this.TSGridConfigButton.ToolTipText = "Displays frame for configuration of volumetric grid.\r\nWhen the flow, that is  t" +
				"o be estimated, can be considered\r\nconstant, a volumetric averaging can be per" +
				"formed.";
			this.TSGridConfigButton.Click += new System.EventHandler(this.OnViewSubframe_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.splitContainer1.IsSplitterFixed = true;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainer1.Panel1.Controls.Add(this.ContainerViz);
			this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(4, 8, 0, 0);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.SidePanelInfo);
			this.splitContainer1.Size = new System.Drawing.Size(1402, 694);
			this.splitContainer1.SplitterDistance = 566;
			this.splitContainer1.TabIndex = 16;
			// 
			// SidePanelInfo
			// 
			this.SidePanelInfo.BackColor = System.Drawing.SystemColors.Control;
			this.SidePanelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SidePanelInfo.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.SidePanelInfo.IsSplitterFixed = true;
			this.SidePanelInfo.Location = new System.Drawing.Point(0, 0);
			this.SidePanelInfo.Name = "SidePanelInfo";
			// 
			// SidePanelInfo.Panel1
			// 
			this.SidePanelInfo.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.SidePanelInfo.Panel1.Controls.Add(this.SidePanelInfo1sub);
			this.SidePanelInfo.Panel1.Padding = new System.Windows.Forms.Padding(4, 0, 0, 4);
			// 
			// SidePanelInfo.Panel2
			// 
			this.SidePanelInfo.Panel2.AutoScroll = true;
			this.SidePanelInfo.Panel2.AutoScrollMinSize = new System.Drawing.Size(980, 0);
			this.SidePanelInfo.Panel2.Controls.Add(this.TabConfigs);
			this.SidePanelInfo.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.SidePanelInfo.Size = new System.Drawing.Size(1402, 124);
			this.SidePanelInfo.SplitterDistance = 291;
			this.SidePanelInfo.TabIndex = 0;
			// 
			// SidePanelInfo1sub
			// 
			this.SidePanelInfo1sub.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.SidePanelInfo1sub.Controls.Add(this.ProgressBar3D);
			this.SidePanelInfo1sub.Controls.Add(this.ProgressBar2D);
			this.SidePanelInfo1sub.Controls.Add(this.ProgressBarImage);
			this.SidePanelInfo1sub.Controls.Add(this.Label3DProgress);
			this.SidePanelInfo1sub.Controls.Add(this.Label2DProgress);
			this.SidePanelInfo1sub.Controls.Add(this.LabelImageProgress);
			this.SidePanelInfo1sub.Controls.Add(this.LabelImageIndexDisplay);
			this.SidePanelInfo1sub.Controls.Add(this.LabelImageIndex);
			this.SidePanelInfo1sub.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SidePanelInfo1sub.Location = new System.Drawing.Point(4, 0);
			this.SidePanelInfo1sub.Name = "SidePanelInfo1sub";
			this.SidePanelInfo1sub.Size = new System.Drawing.Size(287, 120);
			this.SidePanelInfo1sub.TabIndex = 0;
			// 
			// ProgressBar3D
			// 
			this.ProgressBar3D.Location = new System.Drawing.Point(98, 94);
			this.ProgressBar3D.Name = "ProgressBar3D";
			this.ProgressBar3D.Size = new System.Drawing.Size(174, 12);
			this.ProgressBar3D.Step = 1;
			this.ProgressBar3D.TabIndex = 10;
			// 
			// ProgressBar2D
			// 
			this.ProgressBar2D.Location = new System.Drawing.Point(98, 70);
			this.ProgressBar2D.Name = "ProgressBar2D";
			this.ProgressBar2D.Size = new System.Drawing.Size(174, 12);
			this.ProgressBar2D.Step = 1;
			this.ProgressBar2D.TabIndex = 9;
			// 
			// ProgressBarImage
			// 
			this.ProgressBarImage.Location = new System.Drawing.Point(98, 47);
			this.ProgressBarImage.Name = "ProgressBarImage";
			this.ProgressBarImage.Size = new System.Drawing.Size(174, 12);
			this.ProgressBarImage.Step = 1;
			this.ProgressBarImage.TabIndex = 8;
			// 
			// Label3DProgress
			// 
			this.Label3DProgress.AutoSize = true;
			this.Label3DProgress.Location = new System.Drawing.Point(11, 93);
			this.Label3DProgress.Name = "Label3DProgress";
			this.Label3DProgress.Size = new System.Drawing.Size(65, 13);
			this.Label3DProgress.TabIndex = 7;
			this.Label3DProgress.Text = "3D Progress";
			// 
			// Label2DProgress
			// 
			this.Label2DProgress.AutoSize = true;
			this.Label2DProgress.Location = new System.Drawing.Point(11, 69);
			this.Label2DProgress.Name = "Label2DProgress";
			this.Label2DProgress.Size = new System.Drawing.Size(65, 13);
			this.Label2DProgress.TabIndex = 6;
			this.Label2DProgress.Text = "2D Progress";
			// 
			// LabelImageProgress
			// 
			this.LabelImageProgress.AutoSize = true;
			this.LabelImageProgress.Location = new System.Drawing.Point(11, 47);
			this.LabelImageProgress.Name = "LabelImageProgress";
			this.LabelImageProgress.Size = new System.Drawing.Size(80, 13);
			this.LabelImageProgress.TabIndex = 5;
			this.LabelImageProgress.Text = "Image Progress";
			// 
			// LabelImageIndexDisplay
			// 
			this.LabelImageIndexDisplay.AutoSize = true;
			this.LabelImageIndexDisplay.BackColor = System.Drawing.Color.Transparent;
			this.LabelImageIndexDisplay.Location = new System.Drawing.Point(170, 14);
			this.LabelImageIndexDisplay.Name = "LabelImageIndexDisplay";
			this.LabelImageIndexDisplay.Size = new System.Drawing.Size(24, 13);
			this.LabelImageIndexDisplay.TabIndex = 4;
			this.LabelImageIndexDisplay.Text = "0/0";
			// 
			// LabelImageIndex
			// 
			this.LabelImageIndex.AutoSize = true;
			this.LabelImageIndex.Location = new System.Drawing.Point(10, 14);
			this.LabelImageIndex.Name = "LabelImageIndex";
			this.LabelImageIndex.Size = new System.Drawing.Size(125, 13);
			this.LabelImageIndex.TabIndex = 3;
			this.LabelImageIndex.Text = "Proccesing image index :";
			// 
			// TabConfigs
			// 
			this.TabConfigs.Controls.Add(this.TabConfigEstimation);
			this.TabConfigs.Controls.Add(this.TabConfigPositions);
			this.TabConfigs.Controls.Add(this.TabConfigMovement);
			this.TabConfigs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TabConfigs.Location = new System.Drawing.Point(0, 0);
			this.TabConfigs.Name = "TabConfigs";
			this.TabConfigs.SelectedIndex = 0;
			this.TabConfigs.Size = new System.Drawing.Size(1104, 121);
			this.TabConfigs.TabIndex = 0;
			// 
			// TabConfigEstimation
			// 
			this.TabConfigEstimation.BackColor = System.Drawing.SystemColors.Control;
			this.TabConfigEstimation.Controls.Add(this.CheckBoxProcessedImage);
			this.TabConfigEstimation.Controls.Add(this.SliderBackgroundBrightness);
			this.TabConfigEstimation.Controls.Add(this.SliderMinParticleBrightness);
			this.TabConfigEstimation.Controls.Add(this.SliderMaxEpilineDistance);
			this.TabConfigEstimation.Controls.Add(this.SliderMinRadius);
			this.TabConfigEstimation.Controls.Add(this.SliderMaxRadius);
			this.TabConfigEstimation.Location = new System.Drawing.Point(4, 22);
			this.TabConfigEstimation.Name = "TabConfigEstimation";
			this.TabConfigEstimation.Padding = new System.Windows.Forms.Padding(3);
			this.TabConfigEstimation.Size = new System.Drawing.Size(1096, 95);
			this.TabConfigEstimation.TabIndex = 0;
			this.TabConfigEstimation.Text = "Estimation";
			// 
			// CheckBoxProcessedImage
			// 
			this.CheckBoxProcessedImage.AutoSize = true;
			this.CheckBoxProcessedImage.Checked = true;
			this.CheckBoxProcessedImage.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.CheckBoxProcessedImage.Location = new System.Drawing.Point(668, 64);
			this.CheckBoxProcessedImage.Name = "CheckBoxProcessedImage";
			this.CheckBoxProcessedImage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.CheckBoxProcessedImage.Size = new System.Drawing.Size(138, 17);
			this.CheckBoxProcessedImage.TabIndex = 5;
			this.CheckBoxProcessedImage.Text = "Use Processed Image";
			this.CheckBoxProcessedImage.UseVisualStyleBackColor = true;
			this.CheckBoxProcessedImage.CheckedChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
			// 
			// SliderBackgroundBrightness
			// 
			this.SliderBackgroundBrightness.BackColor = System.Drawing.SystemColors.Control;
			this.SliderBackgroundBrightness.Caption = "Bgd. Brightness";
			this.SliderBackgroundBrightness.DecimalPlaces = ((uint)(0u));
			this.SliderBackgroundBrightness.Location = new System.Drawing.Point(340, 60);
			this.SliderBackgroundBrightness.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.SliderBackgroundBrightness.Name = "SliderBackgroundBrightness";
			this.SliderBackgroundBrightness.Size = new System.Drawing.Size(320, 25);
			this.SliderBackgroundBrightness.TabIndex = 4;
			this.SliderBackgroundBrightness.ToolTipText = "Initial value for background brightness of lens patches.\r\nRecommended is to use a" +
				"verage brightness of pixels not\r\nassumed as particles.";
			this.SliderBackgroundBrightness.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.SliderBackgroundBrightness.ValueChangedEventDelay = ((uint)(0u));
			this.SliderBackgroundBrightness.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
			// 
			// SliderMinParticleBrightness
			// 
			this.SliderMinParticleBrightness.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMinParticleBrightness.Caption = "Min. Brightness";
			this.SliderMinParticleBrightness.DecimalPlaces = ((uint)(0u));
			this.SliderMinParticleBrightness.Location = new System.Drawing.Point(340, 22);
			this.SliderMinParticleBrightness.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
			this.SliderMinParticleBrightness.Name = "SliderMinParticleBrightness";
			this.SliderMinParticleBrightness.Size = new System.Drawing.Size(320, 25);
			this.SliderMinParticleBrightness.TabIndex = 3;
			this.SliderMinParticleBrightness.ToolTipText = "Minimum brightness of particles. Use this as threshold\r\nto avoid image noise to be" +
				" classified as particle.";
			this.SliderMinParticleBrightness.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.SliderMinParticleBrightness.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMinParticleBrightness.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
			// 
			// SliderMaxEpilineDistance
			// 
			this.SliderMaxEpilineDistance.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMaxEpilineDistance.Caption = "Max. Epi-Distance";
			this.SliderMaxEpilineDistance.DecimalPlaces = ((uint)(2u));
			this.SliderMaxEpilineDistance.Location = new System.Drawing.Point(668, 22);
			this.SliderMaxEpilineDistance.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.SliderMaxEpilineDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.SliderMaxEpilineDistance.Name = "SliderMaxEpilineDistance";
			this.SliderMaxEpilineDistance.Size = new System.Drawing.Size(320, 25);
			this.SliderMaxEpilineDistance.Step = 0.05;
			this.SliderMaxEpilineDistance.TabIndex = 2;
			this.SliderMaxEpilineDistance.ToolTipText = "Maximal distance between particle and epipolar line of matched particle.\r\nParticl" +
				"e pairs with higher distance won\'t be classified as the same 3D particle.";
			this.SliderMaxEpilineDistance.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.SliderMaxEpilineDistance.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMaxEpilineDistance.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
			// 
			// SliderMinRadius
			// 
			this.SliderMinRadius.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMinRadius.Caption = "Minimal Radius";
			this.SliderMinRadius.DecimalPlaces = ((uint)(2u));
			this.SliderMinRadius.Location = new System.Drawing.Point(14, 60);
			this.SliderMinRadius.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.SliderMinRadius.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            131072});
			this.SliderMinRadius.Name = "SliderMinRadius";
			this.SliderMinRadius.Size = new System.Drawing.Size(320, 25);
			this.SliderMinRadius.Step = 0.05;
			this.SliderMinRadius.TabIndex = 1;
			this.SliderMinRadius.ToolTipText = "Minimum radius of particles. Larger particles will be rejected in 2D processing." +
				"";
			this.SliderMinRadius.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.SliderMinRadius.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMinRadius.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
			// 
			// SliderMaxRadius
			// 
			this.SliderMaxRadius.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMaxRadius.Caption = "Maximal Radius";
			this.SliderMaxRadius.DecimalPlaces = ((uint)(2u));
			this.SliderMaxRadius.Location = new System.Drawing.Point(14, 22);
			this.SliderMaxRadius.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.SliderMaxRadius.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
			this.SliderMaxRadius.Name = "SliderMaxRadius";
			this.SliderMaxRadius.Size = new System.Drawing.Size(320, 25);
			this.SliderMaxRadius.Step = 0.05;
			this.SliderMaxRadius.TabIndex = 0;
			this.SliderMaxRadius.ToolTipText = "Maximum radius of particles. Smaller particles will be rejected in 2D processing" +
				".";
			this.SliderMaxRadius.Value = new decimal(new int[] {
            35,
            0,
            0,
            65536});
			this.SliderMaxRadius.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMaxRadius.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
			// 
			// TabConfigPositions
			// 
			this.TabConfigPositions.BackColor = System.Drawing.SystemColors.Control;
			this.TabConfigPositions.Controls.Add(this.SliderMinOverallQuality);
			this.TabConfigPositions.Controls.Add(this.SliderMinBaselineAngle);
			this.TabConfigPositions.Controls.Add(this.SliderMaxReprojection);
			this.TabConfigPositions.Controls.Add(this.SliderMinMatchCount);
			this.TabConfigPositions.Location = new System.Drawing.Point(4, 22);
			this.TabConfigPositions.Name = "TabConfigPositions";
			this.TabConfigPositions.Padding = new System.Windows.Forms.Padding(0, 2, 2, 1);
			this.TabConfigPositions.Size = new System.Drawing.Size(1096, 95);
			this.TabConfigPositions.TabIndex = 1;
			this.TabConfigPositions.Text = "Positions";
			// 
			// SliderMinOverallQuality
			// 
			this.SliderMinOverallQuality.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMinOverallQuality.Caption = "Min. overall quality";
			this.SliderMinOverallQuality.DecimalPlaces = ((uint)(2u));
			this.SliderMinOverallQuality.Location = new System.Drawing.Point(340, 60);
			this.SliderMinOverallQuality.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.SliderMinOverallQuality.Name = "SliderMinOverallQuality";
			this.SliderMinOverallQuality.Size = new System.Drawing.Size(320, 25);
			this.SliderMinOverallQuality.Step = 0.01;
			this.SliderMinOverallQuality.TabIndex = 3;
			this.SliderMinOverallQuality.ToolTipText = "Minimum overall quality measure of 3D particles to display.";
			this.SliderMinOverallQuality.ToolTipTitle = "Threshold";
			this.SliderMinOverallQuality.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.SliderMinOverallQuality.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMinOverallQuality.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// SliderMinBaselineAngle
			// 
			this.SliderMinBaselineAngle.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMinBaselineAngle.Caption = "Min. baseline angle";
			this.SliderMinBaselineAngle.DecimalPlaces = ((uint)(2u));
			this.SliderMinBaselineAngle.Location = new System.Drawing.Point(340, 22);
			this.SliderMinBaselineAngle.Maximum = new decimal(new int[] {
            1517,
            0,
            0,
            196608});
			this.SliderMinBaselineAngle.Name = "SliderMinBaselineAngle";
			this.SliderMinBaselineAngle.Size = new System.Drawing.Size(320, 25);
			this.SliderMinBaselineAngle.Step = 0.01;
			this.SliderMinBaselineAngle.TabIndex = 2;
			this.SliderMinBaselineAngle.ToolTipText = resources.GetString("SliderMinBaselineAngle.ToolTipText");
			this.SliderMinBaselineAngle.ToolTipTitle = "Threshold";
			this.SliderMinBaselineAngle.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			this.SliderMinBaselineAngle.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMinBaselineAngle.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// SliderMaxReprojection
			// 
			this.SliderMaxReprojection.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMaxReprojection.Caption = "Re-projection error";
			this.SliderMaxReprojection.DecimalPlaces = ((uint)(2u));
			this.SliderMaxReprojection.Location = new System.Drawing.Point(14, 22);
			this.SliderMaxReprojection.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.SliderMaxReprojection.Name = "SliderMaxReprojection";
			this.SliderMaxReprojection.Size = new System.Drawing.Size(320, 25);
			this.SliderMaxReprojection.Step = 0.01;
			this.SliderMaxReprojection.TabIndex = 0;
			this.SliderMaxReprojection.ToolTipText = "Maximum re-projection error of 3D particles to display.\r\nAlso effects movement v" +
				"isualizations.";
			this.SliderMaxReprojection.ToolTipTitle = "Threshold";
			this.SliderMaxReprojection.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.SliderMaxReprojection.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMaxReprojection.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// SliderMinMatchCount
			// 
			this.SliderMinMatchCount.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMinMatchCount.Caption = "Match count";
			this.SliderMinMatchCount.DecimalPlaces = ((uint)(0u));
			this.SliderMinMatchCount.Location = new System.Drawing.Point(14, 60);
			this.SliderMinMatchCount.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.SliderMinMatchCount.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.SliderMinMatchCount.Name = "SliderMinMatchCount";
			this.SliderMinMatchCount.Size = new System.Drawing.Size(320, 25);
			this.SliderMinMatchCount.TabIndex = 1;
			this.SliderMinMatchCount.ToolTipText = "Minimal number of 2D matches for 3D particles to display.\r\nAlso effects movement" +
				" visualizations.";
			this.SliderMinMatchCount.ToolTipTitle = "Threshold";
			this.SliderMinMatchCount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.SliderMinMatchCount.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMinMatchCount.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// TabConfigMovement
			// 
			this.TabConfigMovement.BackColor = System.Drawing.SystemColors.Control;
			this.TabConfigMovement.Controls.Add(this.CheckBoxAnimation);
			this.TabConfigMovement.Controls.Add(this.ButtonConfigureGrid);
			this.TabConfigMovement.Controls.Add(this.SliderMinTrackLength);
			this.TabConfigMovement.Controls.Add(this.SliderMaxVelocity);
			this.TabConfigMovement.Controls.Add(this.SliderTrackIndex);
			this.TabConfigMovement.Controls.Add(this.SliderVelScale);
			this.TabConfigMovement.Location = new System.Drawing.Point(4, 22);
			this.TabConfigMovement.Name = "TabConfigMovement";
			this.TabConfigMovement.Size = new System.Drawing.Size(1096, 95);
			this.TabConfigMovement.TabIndex = 2;
			this.TabConfigMovement.Text = "Movement";
			// 
			// CheckBoxAnimation
			// 
			this.CheckBoxAnimation.AutoSize = true;
			this.CheckBoxAnimation.Font = new System.Drawing.Font("Segoe UI", 8.25F);
			this.CheckBoxAnimation.Location = new System.Drawing.Point(669, 64);
			this.CheckBoxAnimation.Name = "CheckBoxAnimation";
			this.CheckBoxAnimation.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.CheckBoxAnimation.Size = new System.Drawing.Size(137, 17);
			this.CheckBoxAnimation.TabIndex = 13;
			this.CheckBoxAnimation.Text = "     Enable Animation";
			this.CheckBoxAnimation.UseVisualStyleBackColor = true;
			this.CheckBoxAnimation.CheckedChanged += new System.EventHandler(this.OnCheckBoxAnimation_CheckedChange);
			// 
			// ButtonConfigureGrid
			// 
			this.ButtonConfigureGrid.Location = new System.Drawing.Point(677, 22);
			this.ButtonConfigureGrid.Name = "ButtonConfigureGrid";
			this.ButtonConfigureGrid.Size = new System.Drawing.Size(122, 23);
			this.ButtonConfigureGrid.TabIndex = 14;
			this.ButtonConfigureGrid.Text = "Configure Grid";
			this.ButtonConfigureGrid.UseVisualStyleBackColor = true;
			this.ButtonConfigureGrid.Click += new System.EventHandler(this.OnViewSubframe_Click);
			// 
			// SliderMinTrackLength
			// 
			this.SliderMinTrackLength.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMinTrackLength.Caption = "Min. Track Length";
			this.SliderMinTrackLength.DecimalPlaces = ((uint)(0u));
			this.SliderMinTrackLength.Location = new System.Drawing.Point(340, 60);
			this.SliderMinTrackLength.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.SliderMinTrackLength.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.SliderMinTrackLength.Name = "SliderMinTrackLength";
			this.SliderMinTrackLength.Size = new System.Drawing.Size(320, 25);
			this.SliderMinTrackLength.TabIndex = 10;
			this.SliderMinTrackLength.ToolTipText = "Threshold for number of 3D particles in a track.\r\n \'Shorter\' tracks will be hid" +
				"den. Applies to single-/all-tracks visualization modes.";
			this.SliderMinTrackLength.ToolTipTitle = "Threshold";
			this.SliderMinTrackLength.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.SliderMinTrackLength.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMinTrackLength.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// SliderMaxVelocity
			// 
			this.SliderMaxVelocity.BackColor = System.Drawing.SystemColors.Control;
			this.SliderMaxVelocity.Caption = "Max. Velocity mm/s";
			this.SliderMaxVelocity.DecimalPlaces = ((uint)(4u));
			this.SliderMaxVelocity.Location = new System.Drawing.Point(14, 22);
			this.SliderMaxVelocity.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.SliderMaxVelocity.Name = "SliderMaxVelocity";
			this.SliderMaxVelocity.Size = new System.Drawing.Size(320, 25);
			this.SliderMaxVelocity.Step = 0.1;
			this.SliderMaxVelocity.TabIndex = 7;
			this.SliderMaxVelocity.ToolTipTitle = "Threshold";
			this.SliderMaxVelocity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.SliderMaxVelocity.ValueChangedEventDelay = ((uint)(0u));
			this.SliderMaxVelocity.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// SliderTrackIndex
			// 
			this.SliderTrackIndex.BackColor = System.Drawing.SystemColors.Control;
			this.SliderTrackIndex.Caption = "Track Index";
			this.SliderTrackIndex.DecimalPlaces = ((uint)(0u));
			this.SliderTrackIndex.Location = new System.Drawing.Point(340, 22);
			this.SliderTrackIndex.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.SliderTrackIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.SliderTrackIndex.Name = "SliderTrackIndex";
			this.SliderTrackIndex.Size = new System.Drawing.Size(320, 25);
			this.SliderTrackIndex.TabIndex = 9;
			this.SliderTrackIndex.ToolTipText = "Index of track to display in \'Movement\' visualization.\r\nOnly applicable in sing" +
				"le-track visualization mode.";
			this.SliderTrackIndex.ToolTipTitle = "Selector";
			this.SliderTrackIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.SliderTrackIndex.ValueChangedEventDelay = ((uint)(0u));
			this.SliderTrackIndex.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// SliderVelScale
			// 
			this.SliderVelScale.BackColor = System.Drawing.SystemColors.Control;
			this.SliderVelScale.Caption = "Velocity Scale";
			this.SliderVelScale.DecimalPlaces = ((uint)(4u));
			this.SliderVelScale.Location = new System.Drawing.Point(14, 60);
			this.SliderVelScale.Name = "SliderVelScale";
			this.SliderVelScale.Size = new System.Drawing.Size(320, 25);
			this.SliderVelScale.Step = 0.001;
			this.SliderVelScale.TabIndex = 8;
			this.SliderVelScale.ToolTipText = "Scale velocities in \'Movement\' visualization.\r\nEffects single-image and grid vi" +
				"sualizations.";
			this.SliderVelScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.SliderVelScale.ValueChangedEventDelay = ((uint)(0u));
			this.SliderVelScale.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.SStripProgress);
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1402, 694);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(1402, 755);
			this.toolStripContainer1.TabIndex = 18;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.ToolBar);
			// 
			// SStripProgress
			// 
			this.SStripProgress.Dock = System.Windows.Forms.DockStyle.None;
			this.SStripProgress.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSLabelEstimationInfo,
            this.TSImageProgressLabel,
            this.TSSeqFileNameSplitter,
            this.TSLabelSeqFilename,
            this.TSLabelSeqFilenameDisplay});
			this.SStripProgress.Location = new System.Drawing.Point(0, 0);
			this.SStripProgress.Name = "SStripProgress";
			this.SStripProgress.Size = new System.Drawing.Size(1402, 22);
			this.SStripProgress.TabIndex = 0;
			// 
			// TSLabelEstimationInfo
			// 
			this.TSLabelEstimationInfo.Name = "TSLabelEstimationInfo";
			this.TSLabelEstimationInfo.Size = new System.Drawing.Size(68, 17);
			this.TSLabelEstimationInfo.Text = "";
			// 
			// TSImageProgressLabel
			// 
			this.TSImageProgressLabel.Name = "TSImageProgressLabel";
			this.TSImageProgressLabel.Size = new System.Drawing.Size(1181, 17);
			this.TSImageProgressLabel.Spring = true;
			// 
			// TSSeqFileNameSplitter
			// 
			this.TSSeqFileNameSplitter.BackColor = System.Drawing.SystemColors.Control;
			this.TSSeqFileNameSplitter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TSSeqFileNameSplitter.Image = ((System.Drawing.Image)(resources.GetObject("TSSeqFileNameSplitter.Image")));
			this.TSSeqFileNameSplitter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSSeqFileNameSplitter.Name = "TSSeqFileNameSplitter";
			this.TSSeqFileNameSplitter.Size = new System.Drawing.Size(16, 17);
			this.TSSeqFileNameSplitter.Text = "a";
			// 
			// TSLabelSeqFilename
			// 
			this.TSLabelSeqFilename.Name = "TSLabelSeqFilename";
			this.TSLabelSeqFilename.Size = new System.Drawing.Size(88, 17);
			this.TSLabelSeqFilename.Text = "Sequence File : ";
			// 
			// TSLabelSeqFilenameDisplay
			// 
			this.TSLabelSeqFilenameDisplay.Name = "TSLabelSeqFilenameDisplay";
			this.TSLabelSeqFilenameDisplay.Size = new System.Drawing.Size(34, 17);
			this.TSLabelSeqFilenameDisplay.Text = "none";
			// 
			// ToolBar
			// 
			this.ToolBar.BackColor = System.Drawing.SystemColors.Control;
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.None;
			this.ToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TSOpenSequenceButton,
            this.TSConfigButton,
            this.toolStripSeparator6,
            this.TSInitButton,
            this.TSResetButton,
            this.toolStripSeparator2,
            this.TSStartButton,
            this.TSStepButton,
            this.TSPauseButton,
            this.TSCancelButton,
            this.toolStripSeparator3,
            this.TSVisualizationClearButton,
            this.TSVisualizationModeGridButton,
            this.TSVisualizationModeTracksButton,
            this.TSVisualizationModeSingleTrackButton,
            this.TSVisualizationModeSingleImageButton,
            this.toolStripSeparator1,
            this.TSBgImageButton,
            this.TSBgImageDiscardButton});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.Size = new System.Drawing.Size(1402, 39);
			this.ToolBar.Stretch = true;
			this.ToolBar.TabIndex = 14;
			this.ToolBar.Text = "Tool Bar";
			// 
			// TSOpenSequenceButton
			// 
			this.TSOpenSequenceButton.Image = ((System.Drawing.Image)(resources.GetObject("TSOpenSequenceButton.Image")));
			this.TSOpenSequenceButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSOpenSequenceButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSOpenSequenceButton.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			this.TSOpenSequenceButton.Name = "TSOpenSequenceButton";
			this.TSOpenSequenceButton.Size = new System.Drawing.Size(126, 36);
			this.TSOpenSequenceButton.Text = "Open Sequence";
			this.TSOpenSequenceButton.ToolTipText = "Open ray-squence file for processing.\r\nLoading a configuration overrides load seq" +
				"uence. Use\r\nfor creating new configurations or altering previously\r\nloaded config" +
				"urations.";
			this.TSOpenSequenceButton.Click += new System.EventHandler(this.OnFile_Click);
			// 
			// TSConfigButton
			// 
			this.TSConfigButton.Image = ((System.Drawing.Image)(resources.GetObject("TSConfigButton.Image")));
			this.TSConfigButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSConfigButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSConfigButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSConfigButton.Name = "TSConfigButton";
			this.TSConfigButton.Size = new System.Drawing.Size(96, 36);
			this.TSConfigButton.Text = "Configure";
			this.TSConfigButton.ToolTipText = "Show configuration dialog.\r\nAllows to setup algorithms properties,\r\nworking dire" +
				"ctory and ray-sequence file.";
			this.TSConfigButton.Click += new System.EventHandler(this.OnViewSubframe_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 36);
			// 
			// TSInitButton
			// 
			this.TSInitButton.Image = ((System.Drawing.Image)(resources.GetObject("TSInitButton.Image")));
			this.TSInitButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSInitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSInitButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSInitButton.Name = "TSInitButton";
			this.TSInitButton.Size = new System.Drawing.Size(86, 36);
			this.TSInitButton.Text = "Initialize";
			this.TSInitButton.ToolTipText = "Initializes estimation system after setting configuration and loading ray-sequen" +
				"ce.";
			this.TSInitButton.Click += new System.EventHandler(this.OnTSButton_Click);
			this.TSInitButton.EnabledChanged += new System.EventHandler(this.InitEnable_Event);
			// 
			// TSResetButton
			// 
			this.TSResetButton.Image = ((System.Drawing.Image)(resources.GetObject("TSResetButton.Image")));
			this.TSResetButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSResetButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSResetButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSResetButton.Name = "TSResetButton";
			this.TSResetButton.Size = new System.Drawing.Size(71, 36);
			this.TSResetButton.Text = "Reset";
			this.TSResetButton.ToolTipText = "Performs a full system reset.\r\nATTENTION:  System reset causes unsaved data to b" +
				"e lost!";
			this.TSResetButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 36);
			// 
			// TSStartButton
			// 
			this.TSStartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TSStartButton.Image = ((System.Drawing.Image)(resources.GetObject("TSStartButton.Image")));
			this.TSStartButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSStartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSStartButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSStartButton.Name = "TSStartButton";
			this.TSStartButton.Size = new System.Drawing.Size(36, 36);
			this.TSStartButton.Text = "Start";
			this.TSStartButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.TSStartButton.ToolTipText = "Start continuous estimation.\r\nAutomatically performes estimation for all images" +
				"\r\nin sub sequence given in configuration.";
			this.TSStartButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// TSStepButton
			// 
			this.TSStepButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TSStepButton.Image = ((System.Drawing.Image)(resources.GetObject("TSStepButton.Image")));
			this.TSStepButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSStepButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSStepButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSStepButton.Name = "TSStepButton";
			this.TSStepButton.Size = new System.Drawing.Size(36, 36);
			this.TSStepButton.Text = "Step";
			this.TSStepButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.TSStepButton.ToolTipText = "Performs estimation for next image.";
			this.TSStepButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// TSPauseButton
			// 
			this.TSPauseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TSPauseButton.Image = ((System.Drawing.Image)(resources.GetObject("TSPauseButton.Image")));
			this.TSPauseButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSPauseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSPauseButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSPauseButton.Name = "TSPauseButton";
			this.TSPauseButton.Size = new System.Drawing.Size(36, 36);
			this.TSPauseButton.Text = "Pause";
			this.TSPauseButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.TSPauseButton.ToolTipText = "Pauses estimation after actual image in continuous mode.";
			this.TSPauseButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// TSCancelButton
			// 
			this.TSCancelButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.TSCancelButton.Image = ((System.Drawing.Image)(resources.GetObject("TSCancelButton.Image")));
			this.TSCancelButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSCancelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSCancelButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSCancelButton.Name = "TSCancelButton";
			this.TSCancelButton.Size = new System.Drawing.Size(36, 36);
			this.TSCancelButton.Text = "Cancel";
			this.TSCancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.TSCancelButton.ToolTipText = resources.GetString("TSCancelButton.ToolTipText");
			this.TSCancelButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 36);
			// 
			// TSVisualizationClearButton
			// 
			this.TSVisualizationClearButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.TSVisualizationClearButton.BackColor = System.Drawing.SystemColors.Control;
			this.TSVisualizationClearButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.TSVisualizationClearButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TSVisualizationClearButton.Image = ((System.Drawing.Image)(resources.GetObject("TSVisualizationClearButton.Image")));
			this.TSVisualizationClearButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSVisualizationClearButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSVisualizationClearButton.Margin = new System.Windows.Forms.Padding(0, 1, 20, 2);
			this.TSVisualizationClearButton.Name = "TSVisualizationClearButton";
			this.TSVisualizationClearButton.Size = new System.Drawing.Size(39, 36);
			this.TSVisualizationClearButton.Text = "Clear";
			this.TSVisualizationClearButton.ToolTipText = "Clears all view controls and deactivates visualization.\r\n";
			this.TSVisualizationClearButton.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeGridButton
			// 
			this.TSVisualizationModeGridButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.TSVisualizationModeGridButton.Image = ((System.Drawing.Image)(resources.GetObject("TSVisualizationModeGridButton.Image")));
			this.TSVisualizationModeGridButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSVisualizationModeGridButton.Margin = new System.Windows.Forms.Padding(0, 1, 20, 2);
			this.TSVisualizationModeGridButton.Name = "TSVisualizationModeGridButton";
			this.TSVisualizationModeGridButton.Size = new System.Drawing.Size(49, 36);
			this.TSVisualizationModeGridButton.Text = "Grid";
			this.TSVisualizationModeGridButton.ToolTipText = "Starts grid computation mode.\r\nUse the \"Configure Grid\" or \"View->Grid Configura" +
				"tion\"\r\nbuttons to alter the actual configuration.";
			this.TSVisualizationModeGridButton.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeTracksButton
			// 
			this.TSVisualizationModeTracksButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.TSVisualizationModeTracksButton.Image = ((System.Drawing.Image)(resources.GetObject("TSVisualizationModeTracksButton.Image")));
			this.TSVisualizationModeTracksButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSVisualizationModeTracksButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSVisualizationModeTracksButton.Name = "TSVisualizationModeTracksButton";
			this.TSVisualizationModeTracksButton.Size = new System.Drawing.Size(77, 36);
			this.TSVisualizationModeTracksButton.Text = "All Tracks";
			this.TSVisualizationModeTracksButton.ToolTipText = "Starts visualization of all tracks.\r\nAll particle tracks, that fulfill the const" +
				"aints\r\ngiven by property sliders, are visualized.";
			this.TSVisualizationModeTracksButton.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeSingleTrackButton
			// 
			this.TSVisualizationModeSingleTrackButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.TSVisualizationModeSingleTrackButton.Image = ((System.Drawing.Image)(resources.GetObject("TSVisualizationModeSingleTrackButton.Image")));
			this.TSVisualizationModeSingleTrackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSVisualizationModeSingleTrackButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSVisualizationModeSingleTrackButton.Name = "TSVisualizationModeSingleTrackButton";
			this.TSVisualizationModeSingleTrackButton.Size = new System.Drawing.Size(55, 36);
			this.TSVisualizationModeSingleTrackButton.Text = "Track";
			this.TSVisualizationModeSingleTrackButton.ToolTipText = "Starts visualization of a single particle track.\r\nThe track can be selected usin" +
				"g the \"Track Index\" slider.";
			this.TSVisualizationModeSingleTrackButton.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// TSVisualizationModeSingleImageButton
			// 
			this.TSVisualizationModeSingleImageButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.TSVisualizationModeSingleImageButton.Image = ((System.Drawing.Image)(resources.GetObject("TSVisualizationModeSingleImageButton.Image")));
			this.TSVisualizationModeSingleImageButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSVisualizationModeSingleImageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSVisualizationModeSingleImageButton.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
			this.TSVisualizationModeSingleImageButton.Name = "TSVisualizationModeSingleImageButton";
			this.TSVisualizationModeSingleImageButton.Size = new System.Drawing.Size(76, 36);
			this.TSVisualizationModeSingleImageButton.Text = "Image";
			this.TSVisualizationModeSingleImageButton.ToolTipText = "Start visualization for the last estimated image.\r\nShows detected 2D particles, " +
				"and estimated 3D particles\r\nand position increments.";
			this.TSVisualizationModeSingleImageButton.Click += new System.EventHandler(this.OnVisualizationType_Clicked);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
			// 
			// TSBgImageButton
			// 
			this.TSBgImageButton.Image = ((System.Drawing.Image)(resources.GetObject("TSBgImageButton.Image")));
			this.TSBgImageButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSBgImageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSBgImageButton.Name = "TSBgImageButton";
			this.TSBgImageButton.Size = new System.Drawing.Size(147, 36);
			this.TSBgImageButton.Text = "Compute BG Image";
			this.TSBgImageButton.ToolTipText = "Start computation of background image. It will be subtracted from all images to " +
				"be processed.";
			this.TSBgImageButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// TSBgImageDiscardButton
			// 
			this.TSBgImageDiscardButton.Image = ((System.Drawing.Image)(resources.GetObject("TSBgImageDiscardButton.Image")));
			this.TSBgImageDiscardButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.TSBgImageDiscardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.TSBgImageDiscardButton.Name = "TSBgImageDiscardButton";
			this.TSBgImageDiscardButton.Size = new System.Drawing.Size(136, 36);
			this.TSBgImageDiscardButton.Text = "Discard BG Image";
			this.TSBgImageDiscardButton.ToolTipText = "Discard the background image and don\'t use BG substraction anymore";
			this.TSBgImageDiscardButton.Click += new System.EventHandler(this.OnTSButton_Click);
			// 
			// LoadConfigurationDialog
			// 
			this.LoadConfigurationDialog.DefaultExt = "piv_cfg";
			this.LoadConfigurationDialog.FileName = "default.piv_cfg";
			this.LoadConfigurationDialog.Filter = "PIV config|*.piv_cfg";
			// 
			// SaveResultsFileDialog
			// 
			this.SaveResultsFileDialog.DefaultExt = "flow";
			this.SaveResultsFileDialog.FileName = "positions3D.flow";
			this.SaveResultsFileDialog.Filter = "flow-estimation result output|*.flow";
			// 
			// SaveGridFileDialog
			// 
			this.SaveGridFileDialog.DefaultExt = "grid";
			this.SaveGridFileDialog.FileName = "flowgrid.vtk";
			this.SaveGridFileDialog.Filter = "vtk grid|*.vtk|raw grid|*.grid";
			// 
			// ExportVisTabDialog
			// 
			this.ExportVisTabDialog.DefaultExt = "flowviz";
			this.ExportVisTabDialog.Filter = "CluViz flow visualization|*.flowviz";
			// 
			// LoadResultsFileDialog
			// 
			this.LoadResultsFileDialog.DefaultExt = "vels";
			this.LoadResultsFileDialog.FileName = "velocities";
			this.LoadResultsFileDialog.Filter = "velocities|*.vels";
			this.LoadResultsFileDialog.Title = "Select Velocity List File";
			// 
			// SaveBackgroundSequenceDialog
			// 
			this.SaveBackgroundSequenceDialog.DefaultExt = "rays";
			this.SaveBackgroundSequenceDialog.Filter = "RaySequence|*.rays";
			this.SaveBackgroundSequenceDialog.Title = "Select RaySequence File";
			// 
			// Form1
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1402, 779);
			this.Controls.Add(this.toolStripContainer1);
			this.Controls.Add(this.MenuBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.MenuBar;
			this.Name = "Form1";
			this.Text = "RxFlow - Particle Tracking and Velocimetry";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
			this.Shown += new System.EventHandler(this.Form_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
			this.TabViz3D.ResumeLayout(false);
			this.ContainerViz.Panel1.ResumeLayout(false);
			this.ContainerViz.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ContainerViz)).EndInit();
			this.ContainerViz.ResumeLayout(false);
			this.TabVizImage.ResumeLayout(false);
			this.MenuBar.ResumeLayout(false);
			this.MenuBar.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.SidePanelInfo.Panel1.ResumeLayout(false);
			this.SidePanelInfo.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SidePanelInfo)).EndInit();
			this.SidePanelInfo.ResumeLayout(false);
			this.SidePanelInfo1sub.ResumeLayout(false);
			this.SidePanelInfo1sub.PerformLayout();
			this.TabConfigs.ResumeLayout(false);
			this.TabConfigEstimation.ResumeLayout(false);
			this.TabConfigEstimation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SliderBackgroundBrightness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinParticleBrightness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxEpilineDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinRadius)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxRadius)).EndInit();
			this.TabConfigPositions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SliderMinOverallQuality)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinBaselineAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxReprojection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinMatchCount)).EndInit();
			this.TabConfigMovement.ResumeLayout(false);
			this.TabConfigMovement.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SliderMinTrackLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderMaxVelocity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderTrackIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SliderVelScale)).EndInit();
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.SStripProgress.ResumeLayout(false);
			this.SStripProgress.PerformLayout();
			this.ToolBar.ResumeLayout(false);
			this.ToolBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

}

/// <summary>
/// Loads a configuration file and applies it to the form. A null or empty name, or a file the
/// dialog cannot load, shows a message and changes nothing.
/// </summary>
unsafe public void LoadConfiguration( string sConfigFilename, bool bDrawImage )
{
	// A null name is tested first, so Length is never read on null.
	if ( sConfigFilename == null || sConfigFilename.Length == 0 )
		System.Windows.Forms.MessageBox.Show("No valid configuration filename given!");
	else if ( !m_xConfigDialogFrame.LoadConfiguration(sConfigFilename) )
		System.Windows.Forms.MessageBox.Show("Error loading configuration file!");
	else
	{
		// The configuration name is stored only after the dialog has loaded the file successfully.
		// A null, empty or unreadable file leaves the previous name and settings in place.
		m_sConfigFileName = sConfigFilename;
		// Applies the table the dialog has just loaded. This also rebuilds the views and may load
		// a sequence.
		SetConfigFromDialog(bDrawImage);
	}
}

/// <summary>
/// Reads the dialog's Visible flag rather than the event arguments, so it acts only when the dialog
/// is already hidden.
/// </summary>
private void OnGridConfigFrameClose( object sender, EventArgs e ) // handle frame Closing event (just clicking "x")
{
	// Once the grid dialog is hidden, the main form is brought back to the front.
	if ( !m_xConfigGridDialogFrame.Visible )
		this.BringToFront();
}


/// <summary>
/// Has the MessageHandler_RedrawCommand signature. It redraws the positions and movement views for
/// the active image and writes the drawn counts into the shared counters.
/// </summary>
unsafe private void OnRedrawCommand()
{ 
   // Every native pointer is checked first, because this may run before they are allocated or
   // after the views are gone. The active image is read when the redraw runs, not when it was
   // requested.
   if ( m_xVisManager != null && m_puNumDrawnPoints != null && m_puNumDrawnLines != null && m_piActiveImg != null && m_pxVisualizationConfig != null )
	   m_xVisManager.VisualizationResult3D(m_puNumDrawnPoints, m_puNumDrawnLines, m_xViewPositions, m_xViewMovements, *m_piActiveImg, m_pxVisualizationConfig );
}


/// <summary>
/// Handles EnabledChanged of the Initialize button. In a non-busy state it reloads the five
/// estimation sliders from the configuration and gives them the button's enabled state. Any
/// exception is shown as a message box.
/// </summary>
private void InitEnable_Event(object sender, System.EventArgs e)
{
	try
	{
      // These start at zero but are read only inside the state check, after they have been
      // assigned from the configuration.
      decimal fMaxRadius=0;
      decimal fMinRadius=0;
      decimal fMaxEpiDist=0;
      decimal fMinParticleBrightness=0; 
      decimal fBackgroundBrightness=0;

      // The sliders are synchronized from the configuration only outside the initialized and
      // computing states. In those states this handler changes nothing.
      if ( m_eGuiState != ERxParticleTrackingGuiState.eDATA_INITIALIZED 
		  && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_SINGLE_IMAGE 
		  && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS 
		  && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_CANCEL
		  && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_PAUSE ) 
      {
         // Each configuration value is converted to decimal, because the sliders take decimal
         // values.
         fMaxRadius = Convert.ToDecimal(m_xConfigTable.MaximumParticleRadius);
         fMinRadius = Convert.ToDecimal(m_xConfigTable.MinimumParticleRadius);
         fMaxEpiDist = Convert.ToDecimal(m_xConfigTable.MaxEpilineDist);
         fMinParticleBrightness = Convert.ToDecimal(m_xConfigTable.MinimumParticleBrightness);
         fBackgroundBrightness = Convert.ToDecimal(m_xConfigTable.InitialBackgroundBrightness);

		 // The handlers are removed while the values are written, so loading them from the
		 // configuration does not count as a user change.
		 SliderMaxRadius.ValueChanged -= new System.EventHandler(this.OnEstimationConfig_Changed);
		 // Removing a handler built from the same method and target removes the earlier
		 // subscription, because delegates with equal target and method compare equal.
		 SliderMinRadius.ValueChanged -= new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderMaxEpilineDistance.ValueChanged -= new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderMinParticleBrightness.ValueChanged -= new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderBackgroundBrightness.ValueChanged -= new System.EventHandler(this.OnEstimationConfig_Changed);
		 {
            SliderMaxRadius.Value = fMaxRadius;
            SliderMinRadius.Value = fMinRadius;
            SliderMaxEpilineDistance.Value = fMaxEpiDist;
            SliderMinParticleBrightness.Value = fMinParticleBrightness;
            SliderBackgroundBrightness.Value = fBackgroundBrightness;
		 }
		 // The handlers are attached again only after all five values are set. A throw in between
		 // skips this step.
		 SliderMaxRadius.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderMinRadius.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderMaxEpilineDistance.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderMinParticleBrightness.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
		 SliderBackgroundBrightness.ValueChanged += new System.EventHandler(this.OnEstimationConfig_Changed);
         {
            // The estimation sliders follow the Initialize button: they can be edited exactly when
            // initialization is possible.
            SliderMaxRadius.Enabled = TSInitButton.Enabled;
            SliderMinRadius.Enabled = TSInitButton.Enabled;
            SliderMaxEpilineDistance.Enabled = TSInitButton.Enabled;
            SliderMinParticleBrightness.Enabled = TSInitButton.Enabled;
            SliderBackgroundBrightness.Enabled = TSInitButton.Enabled;
		 }
      }   
   }
	catch( System.Exception ex )
	{
		// Any failure here, including a conversion or slider error, is reported and not rethrown.
		MessageBox.Show( ex.Message );
	}	   
}


/// <summary>
/// Enables or disables the same five estimation sliders that InitEnable_Event sets.
/// </summary>
private void SetEnableEstimationSliders(bool bActivate)
{
	SliderMaxRadius.Enabled = bActivate;
	SliderMinRadius.Enabled = bActivate;
	SliderMinParticleBrightness.Enabled = bActivate;
	SliderBackgroundBrightness.Enabled = bActivate;
	SliderMaxEpilineDistance.Enabled = bActivate;
}


/// <summary>
/// Builds the image view and its tool. Unlike the position and movement Create methods, this one
/// does not destroy an existing view first.
/// </summary>
private void CreateImageViz()
{
	m_xCluViewImage = new ViewCtrl(false);
	TabImage.Controls.Add(m_xCluViewImage);
	m_xCluViewImage.Dock = System.Windows.Forms.DockStyle.Fill;	
	m_xCluViewImage.FocusOnMouseOver = false;
	// Mouse events from the image view go to OnViewImageMouseEvent. They take effect only after
	// EnableViewMouseEvents(true).
	m_xCluViewImage.ViewMouseEvent += new CLUViz.Net.ViewMouseEventHandler(OnViewImageMouseEvent);
	m_xCluViewImage.EnableViewMouseEvents(true);
	m_xViewImage = new ViewImageTool(m_xCluViewImage);
}


/// <summary>
/// Takes the image view apart in this order: remove from the tab, detach the tool, dispose the
/// tool, dispose the control. The fields are nulled, so a second call does nothing.
/// </summary>
private void DestroyImageViz()
{
	if ( m_xCluViewImage != null ) TabImage.Controls.Remove(m_xCluViewImage);
	if ( m_xViewImage != null ) m_xViewImage.Detach();		
	if ( m_xViewImage != null ) m_xViewImage.Dispose();
	m_xViewImage = null;	
	if ( m_xCluViewImage != null ) m_xCluViewImage.Dispose();
	m_xCluViewImage = null;
}

unsafe private void CreatePositionViz()
{	
	// Calling Destroy first makes repeated creation replace the old control instead of stacking a
	// second one in the tab.
	DestroyPositionViz();
	// The view is created only after the old one has been removed, so the tab holds one positions
	// view at a time.
	m_xCluViewPositions = new ViewCtrl(false);
	TabPositions.Controls.Add(m_xCluViewPositions);
	m_xCluViewPositions.Dock = System.Windows.Forms.DockStyle.Fill;	
	m_xCluViewPositions.FocusOnMouseOver = false;
	// Positions view mouse events go to OnViewPositionMouseEvent.
	m_xCluViewPositions.ViewMouseEvent += new CLUViz.Net.ViewMouseEventHandler(OnViewPositionMouseEvent);
	m_xCluViewPositions.EnableViewMouseEvents(true);

	m_xViewPositions = new View3dTool(m_xCluViewPositions);			
	// At 0.05 units per millimetre, a 20 mm distance spans one view unit.
	m_xViewPositions.UnitsPerMM = 0.05;				
	*m_puNumDrawnPoints = 0;
}


/// <summary>
/// Unlike DestroyImageViz, this also resets the shared point counter.
/// </summary>
unsafe private void DestroyPositionViz()
{	
	// The control is removed from the tab before it is disposed, and the tool is detached from the
	// control before either is disposed.
	if ( m_xCluViewPositions != null ) TabPositions.Controls.Remove(m_xCluViewPositions);
	// The tool is detached before it is disposed, and the control is disposed last, after the tool
	// is gone.
	if ( m_xViewPositions != null ) m_xViewPositions.Detach();
	if ( m_xViewPositions != null ) m_xViewPositions.Dispose();
	m_xViewPositions = null;
	if ( m_xCluViewPositions != null ) m_xCluViewPositions.Dispose();
	m_xCluViewPositions = null;	
	*m_puNumDrawnPoints = 0;
}


/// <summary>
/// Builds the movement view the same way as the positions view, resetting the line counter instead
/// of the point counter.
/// </summary>
unsafe private void CreateMovementViz()
{
	DestroyMovementViz();
	// Unlike the positions view, this view gets no mouse event handler.
	m_xCluViewMovements = new ViewCtrl(false);
	TabMovement.Controls.Add(m_xCluViewMovements);
	m_xCluViewMovements.Dock = System.Windows.Forms.DockStyle.Fill;	
	m_xCluViewMovements.FocusOnMouseOver = false;

	m_xViewMovements = new View3dTool(m_xCluViewMovements);			
	// Uses the same scale as the positions view, so both 3D views use the same scale.
	m_xViewMovements.UnitsPerMM = 0.05;				
	*m_puNumDrawnLines = 0;
}


/// <summary>
/// Same teardown order as DestroyPositionViz, resetting the line counter.
/// </summary>
unsafe private void DestroyMovementViz()
{
	if ( m_xCluViewMovements != null ) TabMovement.Controls.Remove(m_xCluViewMovements);
	if ( m_xViewMovements != null ) m_xViewMovements.Detach();
	if ( m_xViewMovements != null ) m_xViewMovements.Dispose();
	m_xViewMovements = null;
	if ( m_xCluViewMovements != null ) m_xCluViewMovements.Dispose();
	m_xCluViewMovements = null;
	*m_puNumDrawnLines = 0;
}


/// <summary>
/// Handles tab changes in the 3D view area and calls the handler for the newly shown tab.
/// </summary>
private void TabViz3D_SelectedIndexChanged(object sender, System.EventArgs e)
{
	try
	{
		// Tab 0 is Positions and tab 1 is Movement. Any other index throws, and the catch below
		// shows the message.
		if ( TabViz3D.SelectedIndex == 0 )
			TabPositions_Shown( sender, e );
		else if ( TabViz3D.SelectedIndex == 1 )
			TabMovment_Shown( sender, e );
		else throw new System.Exception("TabVizImage_TabIndexChanged : Invalid tab-select!");
	}
	catch ( Exception ex )
	{
		MessageBox.Show( ex.Message );
	}
}

unsafe private void Form_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
{	
	// Closing is allowed only while no long-running job is active; during continuous, grid,
	// background-image, saving or cancelling work the close is refused further down.
	if ( m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS 
		 && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_GRID 
		 && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_BG_IMAGE
         && m_eGuiState != ERxParticleTrackingGuiState.eSAVING_DATA
		 && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_CANCEL )
	{
		// The unsaved-data prompt is skipped when the close comes from an exception; answering No
		// keeps the form open and frees nothing.
		if ( (m_bUnsavedTrackData || m_bUnsavedVelocityData || m_bUnsavedGridData) 
			 && !m_bCloseFromException
			 && MessageBox.Show( this, "WARNING UNSAVED DATA!" + Environment.NewLine + "Exit nevertheless?", "UNSAVED DATA!", MessageBoxButtons.YesNo ) == DialogResult.No )
		{
			e.Cancel = true;
            return;
		}

      // The visualization manager is disposed before the native objects and views it draws into.
      m_xVisManager?.Dispose();
		m_xVisManager = null;

		// Each native pointer is tested before deletion, so closing works even if the object was
		// never created.
		if ( m_pxPivMainFrame != null )
		{
			// Each native object is released in two calls: first its type-specific delete routine,
			// then the generic MyRx delete on the same pointer.
			MyRxFlow.Algo.Algorithm.AlgorithmMod.delete_CRxPivMainFrame(m_pxPivMainFrame);
         MyRx.MyRx.delete(m_pxPivMainFrame);
      }
		// The pointer is nulled after deletion, so later code that tests it sees nothing left to
		// free.
		m_pxPivMainFrame = null;

		if ( m_pxFinishEvent != null )
		{
			MyRx.Threads.MyRx_Threads.delete_CRxEvent( m_pxFinishEvent );
         MyRx.MyRx.delete(m_pxFinishEvent);
      }
		m_pxFinishEvent = null;

		if ( m_pxCameraFormatLF != null )
		{
			MyRx.MyRx.delete_CRxLFCameraFormat(m_pxCameraFormatLF);
         MyRx.MyRx.delete(m_pxCameraFormatLF);
      }
		m_pxCameraFormatLF = null;

		if ( m_pxDataIO != null )
		{
			// The data and parameter members inside m_pxDataIO are deleted before the object that
			// contains them.
			MyRx.Common.MyRx_Common.delete_CRxParticleTrackingData( &m_pxDataIO->m_xPtData );	
         // The parameters are deleted after the data, and both before the containing object.
         MyRx.Common.MyRx_Common.delete_CRxParticleTrackingParameters(&m_pxDataIO->m_xPtParameters);
         MyRx.MyRx.delete(m_pxDataIO);
      }

		// The view tools are detached here, and the CLU engine is disposed only after all of them.
		if ( m_xViewImage != null ) 
		{
            // The tools are only detached here. The CLU engine is then disposed.
            m_xViewImage.Detach();
		}

		if ( m_xViewMovements != null )
		{
            m_xViewMovements.Detach();
		}

		if ( m_xViewPositions != null )
		{
            m_xViewPositions.Detach();
		}

      if ( m_xCluEngine != null )
         {
            m_xCluEngine.Dispose(); 
            m_xCluEngine = null;
         }
	}
    else
	{
		// A close request during active work is turned into a cancel request and the close is
		// refused, so the user must close again once the state has left these busy states.
		this.GotoState(ERxParticleTrackingGuiState.eCOMPUTING_CANCEL);
		// Cancelling the event keeps the form open. GotoState has already been asked to cancel the
		// running work.
		e.Cancel = true;		
	}
}


/// <summary>
/// true shows the wait cursor and false restores the arrow. Only this form's cursor changes.
/// </summary>
private void SetCursorWaitLayout(bool bWaiting)
{
	if (bWaiting)
	{
		this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
	}
	else
	{
		this.Cursor = System.Windows.Forms.Cursors.Arrow;
	}
}


/// <summary>
/// Applies the dialog's configuration. It copies the table, points the file dialogs at the
/// configured directory, loads the sliders while their callbacks are suppressed, rebuilds or
/// removes the views by ShowViz, and then loads or asks for the sequence.
/// </summary>
private void SetConfigFromDialog(bool bDrawImage)
{
	// Copies the dialog's table into this form's table through Set, so later reads use this copy.
	m_xConfigTable.Set( m_xConfigDialogFrame.ConfigTable );

	// The chained assignment stores the directory in m_sDirectoryName and sets the sequence
	// dialog's folder in one step. The other dialogs then read the field.
	LoadSequenceFileDialog.InitialDirectory = m_sDirectoryName = m_xConfigDialogFrame.DirectoryName;
	LoadConfigurationDialog.InitialDirectory = m_sDirectoryName;
	SaveResultsFileDialog.InitialDirectory = m_sDirectoryName;
	LoadResultsFileDialog.InitialDirectory = m_sDirectoryName;
	SaveGridFileDialog.InitialDirectory = m_sDirectoryName;	
	ExportVisTabDialog.InitialDirectory = m_sDirectoryName;		

	{
		// The flag is set again before each of the five slider assignments, so each one carries
		// its own skip, even if the flag is reset after a single change.
		m_bSkipNextConfigCallback = true;
		decimal fMaxEpiDist = Convert.ToDecimal(m_xConfigTable.MaxEpilineDist);
		SliderMaxEpilineDistance.Value = fMaxEpiDist;
		m_bSkipNextConfigCallback = true;
		decimal fMinRadius = Convert.ToDecimal(m_xConfigTable.MinimumParticleRadius);
		SliderMinRadius.Value = fMinRadius;
		m_bSkipNextConfigCallback = true;
		decimal fMaxRadius = Convert.ToDecimal(m_xConfigTable.MaximumParticleRadius);
		SliderMaxRadius.Value = fMaxRadius;
		m_bSkipNextConfigCallback = true;
		// This value is converted with Convert.ToInt32, which rounds to the nearest even integer,
		// so 30.5 becomes 30, 31.5 becomes 32, and the slider never gets a fraction.
		decimal fIniBgd = Convert.ToInt32( m_xConfigTable.InitialBackgroundBrightness );
		SliderBackgroundBrightness.Value = fIniBgd;
		m_bSkipNextConfigCallback = true;
		decimal fMinBrigntness = Convert.ToDecimal(m_xConfigTable.MinimumParticleBrightness);
		SliderMinParticleBrightness.Value = fMinBrigntness;
		// A slider that already showed its value raised no change, so its skip must not last.
		m_bSkipNextConfigCallback = false;
        {
            // The handler is detached so that rescaling the slider does not raise
            // OnVisualizationConfig_Changed.
            SliderVelScale.ValueChanged -= new System.EventHandler(this.OnVisualizationConfig_Changed);
            // Maximum, step and value all follow DeltaTime: 0.01 gives maximum 1, step 0.0001 and
            // value 0.01. Maximum is set before Value so the new value is not checked against the
            // old maximum.
            decimal fVelScaleMax = Convert.ToDecimal(m_xConfigTable.DeltaTime*100.0);
            // Because DeltaTime sets the maximum, a configuration with DeltaTime 0.001 gives
            // maximum 0.1 and step 0.00001.
            SliderVelScale.Maximum = fVelScaleMax;
            SliderVelScale.Step = m_xConfigTable.DeltaTime/100.0;
            decimal fVelScale = Convert.ToDecimal(m_xConfigTable.DeltaTime);
            SliderVelScale.Value = fVelScale;
            SliderVelScale.ValueChanged += new System.EventHandler(this.OnVisualizationConfig_Changed);
        }
	}

	// With visualization off, all three views are torn down; otherwise Form_Shown is called again
	// with null event arguments.
	if ( m_xConfigTable.ShowViz == false )
	{
		// The fields are nulled, so a later mode change or redraw finds no view tools.
		DestroyImageViz();
		DestroyPositionViz();
		DestroyMovementViz();
	}
	else
	{
		Form_Shown( this, null );
	}
	
	// An empty sequence name opens the file dialog. A name equal to the loaded one is not
	// reloaded.
	if ( m_xConfigDialogFrame.SequenceFilename == null || m_xConfigDialogFrame.SequenceFilename.Length == 0 )
	{
		System.Windows.Forms.MessageBox.Show("No ray-sequence configured, please select file.");
		// Passes the toolbar button as the sender, the same sender its own Open Sequence click
		// uses.
		OnFile_Click( TSOpenSequenceButton, null );
	}
	else if ( m_xConfigDialogFrame.SequenceFilename != m_sFileName )
		LoadSequence(m_xConfigDialogFrame.SequenceFilename);
}


/// <summary>
/// Shorthand that always passes false.
/// </summary>
private bool UpdateVisualizationConfig()
{
	return UpdateVisualizationConfig( false );
}

/// <summary>
/// Shorthand that passes true for bDoNONEclear, so eNONE requested here also clears the drawn
/// content.
/// </summary>
private void GotoVisMode( ERxParticleTrackingVisualizationMode eVisMode, bool bHideControls )
{
	GotoVisMode( eVisMode, bHideControls, true );
}


/// <summary>
/// Three cases. With bHideControls true it only disables the visualization controls. In the
/// uninitialized state it does nothing, not even store the mode. Otherwise it checks ShowViz and
/// the GUI state, clears the views on a mode change, sets the menu, toolbar and sliders for the
/// mode and stores it.
/// </summary>
unsafe private void GotoVisMode( ERxParticleTrackingVisualizationMode eVisMode, bool bHideControls, bool bDoNONEclear )
{
	// Hiding the controls only disables them. The mode, the views and m_eVisMode stay as they are.
	if ( bHideControls )
	{
		// CheckBoxAnimation is not changed when controls are hidden. It keeps its current enabled
		// state.
		SliderMinBaselineAngle.Enabled = false;
		SliderMaxVelocity.Enabled = false;
		SliderMinTrackLength.Enabled = false;
		SliderTrackIndex.Enabled = false;
		SliderMaxReprojection.Enabled = false;
		SliderMinOverallQuality.Enabled = false;
		SliderVelScale.Enabled = false;
		SliderMinMatchCount.Enabled = false;
		TSGridConfigButton.Enabled = false;
		ButtonConfigureGrid.Enabled = false;
	}
	else if ( m_eGuiState != ERxParticleTrackingGuiState.eNOT_INITIALIZED )
	{
		// With visualization switched off in the configuration, only eNONE is accepted.
		if ( m_xConfigTable.ShowViz == false && eVisMode != ERxParticleTrackingVisualizationMode.eNONE )
			throw Jalrono.Net.RxException.CreateFirst( "Changing visualization mode not allowed when visualization is NO in system configuration!", "Form1.cpp", "ParticleTrackingGUI::Form1::GotoVisMode", 2767);

		// The mode may change only in the initialized, finished, single-image and paused states.
		// In every other initialized state this throws and leaves m_eVisMode unchanged.
		if ( m_eGuiState != ERxParticleTrackingGuiState.eDATA_INITIALIZED 
			 && m_eGuiState != ERxParticleTrackingGuiState.eFINISHED
			 && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_SINGLE_IMAGE
             && m_eGuiState != ERxParticleTrackingGuiState.eCOMPUTING_PAUSE )
			throw Jalrono.Net.RxException.CreateFirst( "Changing visualization mode allowed only in non-active states (PAUSED/FINISHED)!", "Form1.cpp", "ParticleTrackingGUI::Form1::GotoVisMode", 2774);

		// Switching to a different mode empties both 3D views and resets the drawn counters. With
		// visualization off in the configuration, the view tools are gone.
		if ( eVisMode != m_eVisMode ) 
		{
			if ( m_xViewPositions != null ) m_xViewPositions.Clear();
			*m_puNumDrawnPoints = 0;
			if ( m_xViewMovements != null ) m_xViewMovements.Clear();
			*m_puNumDrawnLines = 0;
		}


		// Each case checks its own menu item, highlights its own toolbar button and resets all
		// others. For example, eIMAGE2D enables the velocity scale but not the track index or
		// minimum track length, while eSINGLETRACK3D enables the track index and disables the
		// velocity scale.
		switch ( eVisMode )
		{
		case ERxParticleTrackingVisualizationMode.eNONE:
		{
			// With bDoNONEclear false, eNONE only resets the menu and toolbar state and leaves the
			// drawn content in place.
			if ( bDoNONEclear )
			{
				if ( m_xViewImage != null ) m_xViewImage.ClearObjectsAndText();

				if ( m_xViewPositions != null )
				{					
					m_xViewPositions.Clear();
					*m_puNumDrawnPoints = 0;
				}
				if ( m_xViewMovements != null ) 
				{
					m_xViewMovements.Clear();
					*m_puNumDrawnLines = 0;
				}
			}

			{
				// eNONE marks only the None item and the Clear button as active, and disables
				// every visualization slider, both grid buttons and the animation box.
				TSVisualizationModeTracks.Checked = false;
				TSVisualizationModeTracksButton.BackColor = System.Drawing.SystemColors.Control;
				TSVisualizationModeSingleImage.Checked = false;
				TSVisualizationModeSingleImageButton.BackColor = System.Drawing.SystemColors.Control;
				TSVisualizationModeSingleTrack.Checked = false;
				TSVisualizationModeSingleTrackButton.BackColor = System.Drawing.SystemColors.Control;
				TSVisualizationModeNone.Checked = true;
				TSVisualizationClearButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
				TSVisualizationModeGrid.Checked = false;
				TSVisualizationModeGridButton.BackColor = System.Drawing.SystemColors.Control;

				SliderMinBaselineAngle.Enabled = false;
				SliderVelScale.Enabled = false;
				SliderTrackIndex.Enabled = false;
				SliderMinTrackLength.Enabled = false;
				SliderMaxVelocity.Enabled = false;
				SliderMinMatchCount.Enabled = false;
				SliderMaxReprojection.Enabled = false;
				SliderMinOverallQuality.Enabled = false;
				TSGridConfigButton.Enabled = false;
				ButtonConfigureGrid.Enabled = false;
				CheckBoxAnimation.Enabled = false;
			}
			break;
		}
		// Single-image mode leaves the selected 3D tab unchanged. It turns off the track index,
		// minimum track length, grid buttons and animation.
		case ERxParticleTrackingVisualizationMode.eIMAGE2D:
		{			
			TSVisualizationModeTracks.Checked = false;
			TSVisualizationModeTracksButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeSingleImage.Checked = true;
			TSVisualizationModeSingleImageButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			TSVisualizationModeSingleTrack.Checked = false;
			TSVisualizationModeSingleTrackButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeNone.Checked = false;
			TSVisualizationClearButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeGrid.Checked = false;
			TSVisualizationModeGridButton.BackColor = System.Drawing.SystemColors.Control;

			SliderMinBaselineAngle.Enabled = true;
			SliderVelScale.Enabled = true;
			// The track index applies only to single-track mode, so it is disabled here.
			SliderTrackIndex.Enabled = false;
			SliderMinTrackLength.Enabled = false;
			SliderMaxVelocity.Enabled = true;
			SliderMinMatchCount.Enabled = true;
			SliderMaxReprojection.Enabled = true;
			SliderMinOverallQuality.Enabled = true;
			TSGridConfigButton.Enabled = false;
			ButtonConfigureGrid.Enabled = false;
			CheckBoxAnimation.Enabled = false;						
			break;
		}
		case ERxParticleTrackingVisualizationMode.eSINGLETRACK3D:
		{
			TSVisualizationModeTracks.Checked = false;
			TSVisualizationModeTracksButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeSingleImage.Checked = false;
			TSVisualizationModeSingleImageButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeSingleTrack.Checked = true;
			TSVisualizationModeSingleTrackButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			TSVisualizationModeNone.Checked = false;
			TSVisualizationClearButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeGrid.Checked = false;
			TSVisualizationModeGridButton.BackColor = System.Drawing.SystemColors.Control;

			SliderMinBaselineAngle.Enabled = true;
			// The velocity scale is disabled in both track modes and enabled in single-image and
			// grid modes.
			SliderVelScale.Enabled = false;
			SliderTrackIndex.Enabled = true;
			SliderMinTrackLength.Enabled = true;
			SliderMaxVelocity.Enabled = true;
			SliderMinMatchCount.Enabled = true;
			SliderMaxReprojection.Enabled = true;
			SliderMinOverallQuality.Enabled = true;
			TSGridConfigButton.Enabled = false;
			ButtonConfigureGrid.Enabled = false;
			CheckBoxAnimation.Enabled = true;			
			
			// Setting SelectedIndex to 1 raises TabViz3D_SelectedIndexChanged, which shows the
			// Movement tab.
			TabViz3D.SelectedIndex = 1;			
			break;
		}
		// All-tracks mode matches single-track mode except that the track index slider stays
		// disabled.
		case ERxParticleTrackingVisualizationMode.eTRACK3D:
		{
			TSVisualizationModeTracks.Checked = true;
			TSVisualizationModeTracksButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			TSVisualizationModeSingleImage.Checked = false;
			TSVisualizationModeSingleImageButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeSingleTrack.Checked = false;
			TSVisualizationModeSingleTrackButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeNone.Checked = false;
			TSVisualizationClearButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeGrid.Checked = false;
			TSVisualizationModeGridButton.BackColor = System.Drawing.SystemColors.Control;
			
			SliderMinBaselineAngle.Enabled = true;
			SliderVelScale.Enabled = false;
			SliderTrackIndex.Enabled = false;
			SliderMinTrackLength.Enabled = true;
			SliderMaxVelocity.Enabled = true;
			SliderMinMatchCount.Enabled = true;
			SliderMaxReprojection.Enabled = true;
			SliderMinOverallQuality.Enabled = true;
			TSGridConfigButton.Enabled = false;
			ButtonConfigureGrid.Enabled = false;
			CheckBoxAnimation.Enabled = true;
			// Assigning the index raises SelectedIndexChanged only if the index actually changes.
			// If Movement is already selected, no tab handler runs.
			TabViz3D.SelectedIndex = 1;		
			break;
		}
		// Grid mode is the only mode that enables TSGridConfigButton and ButtonConfigureGrid.
		// Every slider except the track index is enabled.
		case ERxParticleTrackingVisualizationMode.eGRID3D:
		{
			TSVisualizationModeTracks.Checked = false;
			TSVisualizationModeTracksButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeSingleImage.Checked = false;
			TSVisualizationModeSingleImageButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeSingleTrack.Checked = false;
			TSVisualizationModeSingleTrackButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeNone.Checked = false;
			TSVisualizationClearButton.BackColor = System.Drawing.SystemColors.Control;
			TSVisualizationModeGrid.Checked = true;
			TSVisualizationModeGridButton.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			
			SliderMinBaselineAngle.Enabled = true;
			SliderVelScale.Enabled = true;
			SliderTrackIndex.Enabled = false;
			SliderMinTrackLength.Enabled = true;
			SliderMaxVelocity.Enabled = true;
			SliderMinMatchCount.Enabled = true;
			SliderMaxReprojection.Enabled = true;
			SliderMinOverallQuality.Enabled = true;
			TSGridConfigButton.Enabled = true;
			ButtonConfigureGrid.Enabled = true;
			CheckBoxAnimation.Enabled = true;			
			TabViz3D.SelectedIndex = 1;		
			break;
		}
		// An undefined enum value throws here, before m_eVisMode is updated. The menu items and
		// sliders keep the state the earlier steps gave them, including any view clearing.
		default:
			throw Jalrono.Net.RxException.CreateFirst( "Unknown visualization mode requested!", "Form1.cpp", "ParticleTrackingGUI::Form1::GotoVisMode", 2937);
		}
		// The mode is stored only after the switch, so an unknown mode throws before it is
		// recorded.
		m_eVisMode = eVisMode;
	}
}

};
}
