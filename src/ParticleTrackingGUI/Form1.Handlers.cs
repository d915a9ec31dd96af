/*
 * Event handlers of the particle-tracking main window. The constructor builds the configuration
 * tables, dialogs, native callback delegates and a native block of display counters. Menu, toolbar
 * and drag & drop load sequences and configurations and write results. GotoState runs the
 * estimation as a state machine: Initialize sets up the native mainframe, Start and Step call
 * ComputeNextImage, and each finished image comes back from the worker thread, is posted to the UI
 * thread and is handled in OnImageFinished, which either starts the next image or finishes.
 * m_eGuiState, m_pxFinishEvent (a signaled event means no image is in work), the results in
 * m_pxDataIO and the counters are shared by all handlers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Jalrono.Net;
using CLUViz.Net;
using RxFlow.Algo;
using RxFlow.Tools;

namespace ParticleTrackingGUI
{
	//------------------------------------------------------------------------------------------------
	public partial class Form1
	{
//------------------------------------------------------------------------------------------------
unsafe public Form1()
{
	// This must come first, because the GotoState calls at the end of the constructor touch
	// designer-created controls such as the progress bars and toolbar buttons.
	InitializeComponent();

	// The tables must exist before GotoState runs, because the reset and initialize branches read
	// them.
	m_xConfigTable = new CRxParticleTrackingConfiguration();
	m_xBgImageConfigTable = new CRxBgImageConfig();
	m_pxVisualizationConfig = SRxPTVisualizationConfig.New();

	// The drawn counters and image indices live in one native block.
	int* piCounters = (int*)Marshal.AllocHGlobal(5 * sizeof(int));
	// AllocHGlobal does not zero its memory, so all five ints are cleared here. With a last-drawn
	// index of 0, DrawImage returns at once until a sequence is loaded.
	for (int i = 0; i < 5; i++) piCounters[i] = 0;
	// The two uint pointers alias the first two ints of the same block, so all five counters are
	// freed together.
	m_puNumDrawnLines = (uint*)piCounters;
	m_puNumDrawnPoints = (uint*)(piCounters + 1);
	m_piActiveImg = piCounters + 2;
	m_piActiveImgIndex = piCounters + 3;
	m_piSequenceIndexLastDrawn = piCounters + 4;

	m_xConfigDialogFrame = new ConfigDialog();
	// VisibleChanged fires on both show and hide; OnConfigFrameClose acts only on a hide that was
	// not a cancel.
	m_xConfigDialogFrame.VisibleChanged += new EventHandler(OnConfigFrameClose);
	m_sDirectoryName = m_xConfigDialogFrame.DirectoryName;
	m_xConfigGridDialogFrame = new GridConfigDialog();
	m_xConfigGridDialogFrame.VisibleChanged += new EventHandler(OnGridConfigFrameClose);
	// Hiding the grid dialog runs both handlers in the order they were added, and Apply routes to
	// the same handler. That handler tells the cases apart by sender and visibility.
	m_xConfigGridDialogFrame.VisibleChanged += new EventHandler(OnGridConfigApplied);
	m_xConfigGridDialogFrame.ButtonApply.Click += new EventHandler(OnGridConfigApplied);
	m_xContextInfoFrame = new ContextInfoWindow();
	m_xCluEngine = new EngineCtrl();

	// The managed delegates are kept in fields so they stay reachable for as long as native code
	// holds the function pointers that GetFunctionPointerForDelegate makes from them.
	m_xNativeDelegate_Progress = new ProgressDelegateHandle(new MessageHandler_Progress(OnEstimationProgress)).Delegate;
	m_xNativeDelegate_Finished = new FinishedDelegateHandle(new MessageHandler_Finished(OnEstimationFinished)).Delegate;
	m_xNativeDelegate_BgImageProgress = new BgImageProgressDelegateHandle(new MessageHandler_BgImageProgress(OnBgImageProgress)).Delegate;

	m_pxPivMainFrame = CRxPIVmainframeGUInterface.New();
	// The finish event must exist before the GotoState below, because EnableStateControls polls it
	// with Wait(0).
	m_pxFinishEvent = Jalrono.CRxEvent.New();
	// The IO block lives in unmanaged memory, which the garbage collector never moves. Its
	// parameter and data members can therefore be handed to native code as fixed addresses in
	// GotoState.
	m_pxDataIO = (CRxParticleTrackingIO*)Marshal.AllocHGlobal(sizeof(CRxParticleTrackingIO));
	*m_pxDataIO = default(CRxParticleTrackingIO);

	m_eVisMode = ERxParticleTrackingVisualizationMode.eNONE;
	// Setting the field first makes eLast in GotoState a non-passing state. The reset branch then
	// runs in full and leaves every view, flag and progress bar in its starting condition.
	m_eGuiState = ERxParticleTrackingGuiState.eNOT_INITIALIZED;
	GotoState(ERxParticleTrackingGuiState.eNOT_INITIALIZED);
	GotoVisMode(ERxParticleTrackingVisualizationMode.eNONE, true);
}


unsafe private void Form_Shown(object sender, System.EventArgs e)
{
	// Views are built only when visualization is enabled. The image view is built only once, while
	// the position and movement views are built on every show.
	if ( m_xConfigTable.ShowViz )
	{
		if ( m_xCluViewImage == null ) CreateImageViz();
		CreatePositionViz();
		CreateMovementViz();
		// This redraws the last shown image. It is 0 before any sequence is loaded, and DrawImage
		// then returns without drawing.
		DrawImage(*m_piSequenceIndexLastDrawn);
		OnRedrawCommand();
	}
}


/// <summary>
/// Handles the configuration dialog being hidden: Done hands the accepted values on, Cancel
/// leaves everything as it was.
/// </summary>
private void OnConfigFrameClose(object sender, EventArgs e)
{
	// The event also fires when the dialog is shown, so both conditions are needed to apply only a
	// hide that was not canceled.
	if ( !m_xConfigDialogFrame.Visible && !m_xConfigDialogFrame.LastCanceled )
		SetConfigFromDialog(true);
}


//------------------------------------------------------------------------------------------------
// File menu, toolbar and drag & drop
//------------------------------------------------------------------------------------------------
unsafe private void OnFile_Click(object sender, System.EventArgs e)
{
	// Exceptions from any loader, saver or export are shown as a message box, and the window stays
	// open.
	try
	{
		if ( sender == TSMenuOpenSequence || sender == TSOpenSequenceButton )
		{
			if ( LoadSequenceFileDialog.ShowDialog(this) == DialogResult.OK )
				LoadSequence(LoadSequenceFileDialog.FileName);
		}
		else if ( sender == TSMenuLoadConfig )
		{
			if ( LoadConfigurationDialog.ShowDialog(this) == DialogResult.OK )
				LoadConfiguration(LoadConfigurationDialog.FileName, true);
		}
		else if ( sender == TSMenuImportBgImage )
		{
			// Importing a background image reuses the sequence open dialog for picking the file.
			if ( LoadSequenceFileDialog.ShowDialog(this) == DialogResult.OK )
				ImportBgImage(LoadSequenceFileDialog.FileName);
		}
		else if ( sender == TSMenuExportBackgroundImage )
		{
			if ( SaveBackgroundSequenceDialog.ShowDialog(this) == DialogResult.OK )
				m_pxPivMainFrame->ExportBgImage(SaveBackgroundSequenceDialog.FileName);
		}
		else if ( sender == TSMenuSaveTracks )
		{
			if ( SaveResultsFileDialog.ShowDialog(this) == DialogResult.OK )
				SaveResults(SaveResultsFileDialog.FileName, false);
		}
		else if ( sender == TSMenuSaveVelocities )
		{
			// Velocity files follow the velocity list files of LoadResultsFileDialog.
			using ( SaveFileDialog xDialog = new SaveFileDialog() )
			{
				// The extension, name and filter come from the results load dialog; the start
				// directory comes from the configuration dialog.
				xDialog.DefaultExt = LoadResultsFileDialog.DefaultExt;
				xDialog.FileName = LoadResultsFileDialog.FileName;
				xDialog.Filter = LoadResultsFileDialog.Filter;
				xDialog.InitialDirectory = m_sDirectoryName;
				if ( xDialog.ShowDialog(this) == DialogResult.OK )
					SaveResults(xDialog.FileName, true);
			}
		}
		else if ( sender == TSMenuSaveGrid )
		{
			// A grid exists only after grid visualization has computed one, so saving is refused
			// before that.
			if ( m_xVisManager == null || m_xVisManager.GetGrid() == null )
				MessageBox.Show("No grid computed, please use grid visualization first.");
			else if ( SaveGridFileDialog.ShowDialog(this) == DialogResult.OK )
				SaveGrid(SaveGridFileDialog.FileName);
		}
		else if ( sender == TSMenuExportMovement || sender == TSMenuExportPositions )
		{
			// The chosen view is null when it was never created, which is the case with
			// visualization turned off.
			View3dTool xTool = sender == TSMenuExportMovement ? m_xViewMovements : m_xViewPositions;
			if ( xTool == null )
				MessageBox.Show("Visualization is disabled in the configuration.");
			else if ( ExportVisTabDialog.ShowDialog(this) == DialogResult.OK )
				xTool.SaveToFile(ExportVisTabDialog.FileName);
		}
		else if ( sender == TSMenuExit )
		{
			Close();
		}
	}
	catch ( Exception ex )
	{
		MessageBox.Show( ex.Message );
	}
}


private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
{
	// Only file drops are offered the Copy effect; any other dragged data is refused.
	e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
}


/// <summary>
/// A dropped *.rays file is opened as the sequence, a *.piv_cfg file loaded as the configuration;
/// both only while no estimation is initialized.
/// </summary>
private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
{
	string[] asFiles = e.Data.GetData(DataFormats.FileDrop) as string[];
	// Drops are ignored once an estimation is initialized, and only the first of several dropped
	// files is used.
	if ( asFiles == null || asFiles.Length == 0 || m_eGuiState != ERxParticleTrackingGuiState.eNOT_INITIALIZED )
		return;
	// The extension is compared in lower case, so "RUN.RAYS" gives ".rays" and is opened.
	string sExtension = Path.GetExtension(asFiles[0]).ToLowerInvariant();
	if ( sExtension == ".rays" )
		LoadSequence(asFiles[0]);
	else if ( sExtension == ".piv_cfg" )
		LoadConfiguration(asFiles[0], true);
}


/// <summary>
/// Opens a ray sequence and shows its first image. A file that can't be read leaves the previous
/// sequence in place.
/// </summary>
unsafe private void LoadSequence(string sFileName)
{
	Jalrono.CRxLFCameraFormat* pxSequence;
	try
	{
		// Opening happens before anything is released, so a failing file returns here with the old
		// sequence still loaded.
		pxSequence = Jalrono.CRxLFCameraFormat.Open(sFileName);
	}
	catch ( Exception ex )
	{
		MessageBox.Show("Error loading ray-sequence file!" + Environment.NewLine + ex.Message);
		return;
	}
	if ( m_pxCameraFormatLF != null )
	{
		// The previous sequence is released only after the new one opened.
		MyRx.MyRx.delete_CRxLFCameraFormat(m_pxCameraFormatLF);
		MyRx.MyRx.delete(m_pxCameraFormatLF);
	}
	m_pxCameraFormatLF = pxSequence;
	m_sFileName = sFileName;
	TSLabelSeqFilenameDisplay.Text = sFileName;
	// Open is enabled only while not initialized, so the reset branch runs here. It drops the old
	// results and sets the image label to "0/N" for the new sequence.
	GotoState(ERxParticleTrackingGuiState.eNOT_INITIALIZED);
	*m_piSequenceIndexLastDrawn = 1;
	DrawImage(1);
}


/// <summary>
/// Shows image iImage (1-based) of the sequence, processed when "Use Processed Image" is checked,
/// with the 2D particles found in it.
/// </summary>
unsafe private void DrawImage(int iImage)
{
	// Nothing is drawn without a view (visualization off), without a sequence, or for an index
	// below 1, such as the starting value 0.
	if ( m_xViewImage == null || m_pxCameraFormatLF == null || iImage < 1 )
		return;
	// Remembered so that estimation slider changes redraw only while the processed image is shown.
	m_bProcessedImageDrawnLast = CheckBoxProcessedImage.Checked;
	byte[] aPixels = m_bProcessedImageDrawnLast
		? m_pxPivMainFrame->GetProcessedImage(m_xConfigTable.GetConfig(), m_xConfigTable.InvertImage, m_pxCameraFormatLF, iImage)
		: m_pxCameraFormatLF->GetBrightness(iImage);
	m_xViewImage.SetImage(aPixels, m_pxCameraFormatLF->GetWidth(), m_pxCameraFormatLF->GetHeight());
	m_xViewImage.ClearObjectsAndText();
	// Circles are drawn only for images that already have a result; GetImage gives null for the
	// others.
	CRxPTImageResult xResult = m_pxDataIO->m_xPtData.GetImage(iImage);
	if ( xResult != null )
		foreach ( CRxParticle2D p in xResult.Particles2D )
			m_xViewImage.AddCircle(p.X, p.Y, p.Radius);
	*m_piSequenceIndexLastDrawn = iImage;
}


//------------------------------------------------------------------------------------------------
// Background image
//------------------------------------------------------------------------------------------------
unsafe private void ComputeBgImage()
{
	using ( BgImageConfig xDialog = new BgImageConfig() )
	{
		xDialog.ShowDialog(this, m_xBgImageConfigTable);
		// The dialog ends by hiding itself, which under mono leaves its owner disabled.
		Enabled = true;
		// On cancel the background configuration table keeps its previous values.
		if ( !xDialog.Apply )
			return;
		m_xBgImageConfigTable.Set(xDialog.ConfigTable);
	}
	// The state is saved for the return. eCOMPUTING_BG_IMAGE is a passing state, so going back to
	// eState repeats none of its work.
	ERxParticleTrackingGuiState eState = m_eGuiState;
	GotoState(ERxParticleTrackingGuiState.eCOMPUTING_BG_IMAGE);
	// The window must exist before the native call, because OnBgImageProgress writes to it on
	// every callback.
	m_xProgressWindow = new ProgressWindow();
	m_xProgressWindow.GetProgressBar().Maximum = 100;
	m_xProgressWindow.Show(this);
	bool bDone = false;
	try
	{
		// The native call runs on the UI thread and blocks until done. The window stays responsive
		// only through the DoEvents in the progress callback, and a false result from that
		// callback ends the run early.
		bDone = m_pxPivMainFrame->ComputeBgImage(m_pxCameraFormatLF, m_xBgImageConfigTable.StartImage, m_xBgImageConfigTable.StopImage, m_xBgImageConfigTable.Tolerance,
			Marshal.GetFunctionPointerForDelegate(m_xNativeDelegate_BgImageProgress), null);
	}
	finally
	{
		// Closing the window and restoring the state also happen on an exception, which then
		// propagates to the catch in OnTSButton_Click.
		m_xProgressWindow.Close();
		m_xProgressWindow = null;
		GotoState(eState);
	}
	// This label is set only when the computation returned without throwing.
	TSLabelEstimationInfo.Text = bDone ? "Background image computed." : "Background image computation canceled.";
	DrawImage(*m_piSequenceIndexLastDrawn);
}


/// <summary>
/// Progress of the background image, called per image on the UI thread; answers false once the
/// progress window was canceled.
/// </summary>
unsafe private bool OnBgImageProgress(int iValue, void* pvCallbackObject)
{
	// ProgressBar.Value throws outside its Minimum..Maximum range, so the value is clamped: 130
	// becomes 100 and -5 becomes 0. The label shows the unclamped value.
	m_xProgressWindow.GetProgressBar().Value = Math.Max(0, Math.Min(100, iValue));
	m_xProgressWindow.SetLabelText("Processing images: " + iValue + " %");
	// DoEvents processes pending window messages, which is how a click on the progress window's
	// Cancel is seen during the native loop.
	Application.DoEvents();
	// Returning false is the signal to stop, and it follows the window's cancel flag.
	return !m_xProgressWindow.m_bCanceled;
}


unsafe private void ImportBgImage(string sFileName)
{
	m_pxPivMainFrame->ImportBgImage(sFileName);
	// The discard and export controls follow HasBgImage, so they are refreshed after the import.
	EnableStateControls();
	DrawImage(*m_piSequenceIndexLastDrawn);
}


//------------------------------------------------------------------------------------------------
// Estimation
//------------------------------------------------------------------------------------------------
unsafe private void OnTSButton_Click(object sender, System.EventArgs e)
{
	try
	{
		// Each estimation button only picks a target state; GotoState does the work for it.
		if ( sender == TSInitButton ) GotoState(ERxParticleTrackingGuiState.eDATA_INITIALIZED);
		else if ( sender == TSResetButton ) GotoState(ERxParticleTrackingGuiState.eNOT_INITIALIZED);
		else if ( sender == TSStartButton ) GotoState(ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS);
		else if ( sender == TSStepButton ) GotoState(ERxParticleTrackingGuiState.eCOMPUTING_SINGLE_IMAGE);
		else if ( sender == TSPauseButton ) GotoState(ERxParticleTrackingGuiState.eCOMPUTING_PAUSE);
		else if ( sender == TSCancelButton ) GotoState(ERxParticleTrackingGuiState.eCOMPUTING_CANCEL);
		else if ( sender == TSBgImageButton ) ComputeBgImage();
		else if ( sender == TSBgImageDiscardButton )
		{
			// Refreshing after the discard disables the discard and export controls again.
			m_pxPivMainFrame->DiscardBgImage();
			EnableStateControls();
			DrawImage(*m_piSequenceIndexLastDrawn);
		}
	}
	catch ( Exception ex )
	{
		MessageBox.Show( ex.Message );
	}
}


/// <summary>
/// The one place that enables the toolbar, menu and sliders for a state, and starts or stops the
/// work: Reset drops the results, Initialize sets up the estimation, Start and Step start the next
/// image, Pause and Cancel take effect after the image in work. The grid, background and saving
/// states are passing: going back from them to the state before repeats none of its work.
/// </summary>
unsafe private void GotoState(ERxParticleTrackingGuiState eState)
{
	ERxParticleTrackingGuiState eLast = m_eGuiState;
	// Grid, background and saving are passing states, entered and left around a piece of work. For
	// example, saving during continuous computing goes to eSAVING_DATA and back, and bReturning
	// keeps the return from starting ComputeNextImage again.
	bool bReturning = eLast == ERxParticleTrackingGuiState.eCOMPUTING_GRID || eLast == ERxParticleTrackingGuiState.eCOMPUTING_BG_IMAGE || eLast == ERxParticleTrackingGuiState.eSAVING_DATA;
	m_eGuiState = eState;

	switch ( eState )
	{
	case ERxParticleTrackingGuiState.eNOT_INITIALIZED:
		// The reset runs only on a real return to the start, not when coming back from a passing
		// state entered while uninitialized.
		if ( !bReturning )
		{
			m_xVisManager?.Dispose();
			m_xVisManager = null;
			m_pxDataIO->m_xPtData.Images.Clear();
			m_bUnsavedTrackData = m_bUnsavedVelocityData = m_bUnsavedGridData = false;
			m_xViewImage?.ClearObjectsAndText();
			m_xViewPositions?.Clear();
			m_xViewMovements?.Clear();
			ProgressBarImage.Value = ProgressBar2D.Value = ProgressBar3D.Value = 0;
			// The label gets the form "0/N", with N the image count of the sequence or 0 when none
			// is loaded.
			LabelImageIndexDisplay.Text = "0/" + (m_pxCameraFormatLF == null ? 0 : m_pxCameraFormatLF->GetImageCount());
			GotoVisMode(ERxParticleTrackingVisualizationMode.eNONE, true);
		}
		break;
	case ERxParticleTrackingGuiState.eDATA_INITIALIZED:
		// Initialize acts only from the uninitialized state; from any other state it only
		// refreshes the controls.
		if ( eLast == ERxParticleTrackingGuiState.eNOT_INITIALIZED )
		{
			// The configuration is copied by value into the native parameters. Later edits to
			// m_xConfigTable therefore do not reach an estimation that is already initialized.
			m_pxDataIO->m_xPtParameters.Config = *m_xConfigTable.GetConfig();
			m_pxDataIO->m_xPtParameters.InvertImage = m_xConfigTable.InvertImage;
			m_pxPivMainFrame->Initialize(&m_pxDataIO->m_xPtParameters, m_pxCameraFormatLF, &m_pxDataIO->m_xPtData, m_pxFinishEvent,
				Marshal.GetFunctionPointerForDelegate(m_xNativeDelegate_Progress), Marshal.GetFunctionPointerForDelegate(m_xNativeDelegate_Finished), null);
			int nImages = m_pxCameraFormatLF->GetImageCount();
			m_xVisManager = new CRxParticleTrackingVisualizationManager((ulong)nImages, m_pxVisualizationConfig);
			// The minimum track length slider goes up to the image count but never below 2; one
			// image gives a maximum of 2.
			SliderMinTrackLength.Maximum = Math.Max(2, nImages);
			*m_piActiveImg = -1;
			TSLabelEstimationInfo.Text = "Estimation initialized.";
			// With visualization off the mode becomes none. Otherwise the previous mode is kept,
			// and 2D image mode is used when there was none.
			GotoVisMode(m_xConfigTable.ShowViz == false ? ERxParticleTrackingVisualizationMode.eNONE
				: m_eVisMode == ERxParticleTrackingVisualizationMode.eNONE ? ERxParticleTrackingVisualizationMode.eIMAGE2D : m_eVisMode, false);
			UpdateVisualizationConfig();
		}
		break;
	case ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS:
	case ERxParticleTrackingGuiState.eCOMPUTING_SINGLE_IMAGE:
		// The next image is started only when none is in work. Pressing Start during a Step run
		// just changes the state, and OnImageFinished then continues.
		if ( !bReturning && m_pxFinishEvent->Wait(0) )
			m_pxPivMainFrame->ComputeNextImage();
		break;
	case ERxParticleTrackingGuiState.eCOMPUTING_CANCEL:
		// With no image in work the cancel finishes at once. The inner call already refreshed the
		// controls, so the return skips a second refresh. Otherwise OnImageFinished sees the
		// cancel state and finishes.
		if ( m_pxFinishEvent->Wait(0) )
		{
			GotoState(ERxParticleTrackingGuiState.eFINISHED);
			return;
		}
		break;
	}
	EnableStateControls();
}


/// <summary>
/// Enables the toolbar, menu and sliders for the state; while an image is in work, only what
/// stops the work.
/// </summary>
unsafe private void EnableStateControls()
{
	ERxParticleTrackingGuiState eState = m_eGuiState;
	// A signaled finish event means no image is in work.
	bool bIdle = m_pxFinishEvent->Wait(0);
	bool bNotInitialized = eState == ERxParticleTrackingGuiState.eNOT_INITIALIZED;
	// Halted means idle in a state that waits for the user; continuous and cancel states are never
	// halted.
	bool bHalted = bIdle && ( eState == ERxParticleTrackingGuiState.eDATA_INITIALIZED || eState == ERxParticleTrackingGuiState.eCOMPUTING_SINGLE_IMAGE
		|| eState == ERxParticleTrackingGuiState.eCOMPUTING_PAUSE || eState == ERxParticleTrackingGuiState.eFINISHED );
	// Saving and export need a halted estimation with at least one processed image.
	bool bResults = bHalted && m_pxDataIO->m_xPtData.Images.Count > 0;
	bool bBgImage = m_pxPivMainFrame->HasBgImage();

	TSOpenSequenceButton.Enabled = TSMenuOpenSequence.Enabled = bNotInitialized;
	TSConfigButton.Enabled = TSMenuLoadConfig.Enabled = bNotInitialized;
	TSBgImageButton.Enabled = bNotInitialized && m_pxCameraFormatLF != null;
	TSMenuImportBgImage.Enabled = bNotInitialized;
	TSBgImageDiscardButton.Enabled = TSMenuExportBackgroundImage.Enabled = bNotInitialized && bBgImage;
	TSInitButton.Enabled = bNotInitialized && m_pxCameraFormatLF != null;
	// Start and Step also need the mainframe to have images left.
	TSStartButton.Enabled = TSStepButton.Enabled = bHalted && eState != ERxParticleTrackingGuiState.eFINISHED && !m_pxPivMainFrame->IsFinished();
	TSPauseButton.Enabled = eState == ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS;
	// Cancel is offered while running continuously, or when halted midway after at least one step,
	// but not directly after Initialize.
	TSCancelButton.Enabled = eState == ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS || ( bHalted && TSStartButton.Enabled && eState != ERxParticleTrackingGuiState.eDATA_INITIALIZED );
	TSResetButton.Enabled = bHalted;
	TSMenuSaveTracks.Enabled = TSMenuSaveVelocities.Enabled = TSMenuSaveGrid.Enabled = bResults;
	TSMenuExportMovement.Enabled = TSMenuExportPositions.Enabled = bResults;
	// Before initialization the estimation sliders follow the Initialize button (InitEnable_Event).
	if ( !bNotInitialized )
		SetEnableEstimationSliders(false);
}


/// <summary>
/// Progress of the estimation, called on the worker thread: handed to the UI thread.
/// </summary>
unsafe private void OnEstimationProgress(EPivProgressType.ID eProgressType, int iValue, void* pvCallbackObject)
{
	try
	{
		// BeginInvoke posts the call without waiting, so the worker thread is not blocked by UI
		// work. It throws InvalidOperationException when the window handle no longer exists.
		BeginInvoke(new MethodInvoker(() => ShowProgress(eProgressType, iValue)));
	}
	catch ( InvalidOperationException )
	{
		// The window is gone.
	}
}


unsafe private void ShowProgress(EPivProgressType.ID eProgressType, int iValue)
{
	if ( eProgressType == EPivProgressType.ID.IMAGE )
	{
		// A start frame below 1 counts as 1. The percentage is then integer math: first 1, last
		// 50, image 25 gives 100*25/50 = 50.
		int iFirst = Math.Max(1, m_pxDataIO->m_xPtParameters.Config.start_frame_first_img);
		int iLast = m_pxPivMainFrame->GetStopImageIndex();
		// The Max(1, ...) keeps the divisor positive when the stop index is not above the first
		// image.
		ProgressBarImage.Value = Math.Max(0, Math.Min(100, 100 * (iValue - iFirst + 1) / Math.Max(1, iLast - iFirst + 1)));
		// Both stage bars start again at 0 for each new image.
		ProgressBar2D.Value = ProgressBar3D.Value = 0;
		LabelImageIndexDisplay.Text = iValue + "/" + m_pxCameraFormatLF->GetImageCount();
		TSLabelEstimationInfo.Text = "Processing image " + iValue + " ...";
	}
	else if ( eProgressType == EPivProgressType.ID.ESTIMATION_2D )
		ProgressBar2D.Value = Math.Max(0, Math.Min(100, iValue));
	else
		ProgressBar3D.Value = Math.Max(0, Math.Min(100, iValue));
}


/// <summary>
/// An image is done, called on the worker thread: handed to the UI thread.
/// </summary>
unsafe private void OnEstimationFinished(CRxPIVmainframeGUInterface* pxMainframe, void* pvCallbackObject)
{
	try
	{
		// The finish notice is posted the same way, so OnImageFinished always runs on the UI
		// thread.
		BeginInvoke(new MethodInvoker(OnImageFinished));
	}
	catch ( InvalidOperationException )
	{
		// The window is gone.
	}
}


/// <summary>
/// Hands the results of the image just done to the visualization, draws them, and goes on by
/// the state: the next image when continuous, finished after the last image or a cancel.
/// </summary>
unsafe private void OnImageFinished()
{
	// A notice posted before a reset can arrive after the visualization manager was disposed and
	// set to null; it is then dropped.
	if ( m_pxPivMainFrame == null || m_xVisManager == null )
		return;
	int iImage = m_pxPivMainFrame->GetLastImageIndex();
	CRxPTImageResult xResult = m_pxDataIO->m_xPtData.GetImage(iImage);
	// The newest result sits in the last slot, which can differ from the image index. With start
	// frame 5, the first finished image has index 5 and slot 0.
	int iSlot = m_pxDataIO->m_xPtData.Images.Count - 1;
	*m_piActiveImg = iSlot;
	*m_piActiveImgIndex = iImage;
	// The visualization vectors are grown to the slot count before the slot is written.
	m_xVisManager.Resize((ulong)iSlot + 1);
	(*m_xVisManager.GetParticles3DVector())[iSlot] = xResult.Particles3D.ToArray();
	(*m_xVisManager.GetVelocities3DVector())[iSlot] = xResult.Velocities.ToArray();
	// The old grid no longer matches the data. UpdateGrid recomputes it only in grid mode.
	m_xVisManager.ClearGrid();
	m_bUnsavedTrackData = m_bUnsavedVelocityData = true;
	TSLabelEstimationInfo.Text = string.Format("Image {0}: {1} 2D particles, {2} 3D particles, {3} velocities", iImage, xResult.Particles2D.Count, xResult.Particles3D.Count, xResult.Velocities.Count);
	DrawImage(iImage);
	UpdateGrid();
	RedrawResults();

	// The estimation finishes after the last image or on a pending cancel. Continuous mode
	// re-enters its own state, which starts the next image. Step and pause only refresh the
	// controls and wait for the user.
	if ( m_pxPivMainFrame->IsFinished() || m_eGuiState == ERxParticleTrackingGuiState.eCOMPUTING_CANCEL )
		GotoState(ERxParticleTrackingGuiState.eFINISHED);
	else if ( m_eGuiState == ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS )
		GotoState(ERxParticleTrackingGuiState.eCOMPUTING_CONTINUOUS);
	else
		EnableStateControls();
}


//------------------------------------------------------------------------------------------------
// Results
//------------------------------------------------------------------------------------------------
/// <summary>
/// Writes all tracks (one 3D particle a line, with its description and track ID) or all velocities
/// (position and displacement) as text, and clears the matching unsaved flag.
/// </summary>
unsafe private void SaveResults(string sFileName, bool bVelocities)
{
	ERxParticleTrackingGuiState eState = m_eGuiState;
	// The passing state disables the controls while writing, and the finally restores the state
	// saved before.
	GotoState(ERxParticleTrackingGuiState.eSAVING_DATA);
	try
	{
		using ( StreamWriter xWriter = new StreamWriter(sFileName) )
		{
			// The first line is a header naming the columns; the data lines follow in that order.
			xWriter.WriteLine(bVelocities ? "image track x y z dx dy dz" : "image track x y z match_count reprojection_error baseline_angle overall_quality");
			foreach ( CRxPTImageResult xResult in m_pxDataIO->m_xPtData.Images )
			{
				if ( bVelocities )
					foreach ( CRxVelocity3D v in xResult.Velocities )
						xWriter.WriteLine(FormattableString.Invariant($"{xResult.ImageIndex} {v.Particle.TrackID} {v.Particle.X} {v.Particle.Y} {v.Particle.Z} {v.DX} {v.DY} {v.DZ}"));
				else
					foreach ( CRxParticle3D p in xResult.Particles3D )
						xWriter.WriteLine(FormattableString.Invariant($"{p.ImageIndex} {p.TrackID} {p.X} {p.Y} {p.Z} {p.MatchCount} {p.ReprojectionError} {p.BaselineAngle} {p.OverallQuality}"));
			}
		}
		// The unsaved flag is cleared only when the file was written and closed without an
		// exception.
		if ( bVelocities ) m_bUnsavedVelocityData = false;
		else m_bUnsavedTrackData = false;
	}
	catch ( Exception ex )
	{
		// Write errors are shown here and not rethrown, so the state is restored and the flags
		// stay set.
		MessageBox.Show("Error saving file!" + Environment.NewLine + ex.Message);
	}
	finally
	{
		GotoState(eState);
	}
}


/// <summary>
/// Writes the grid: *.vtk as legacy VTK structured points, else one line a cell.
/// </summary>
unsafe private void SaveGrid(string sFileName)
{
	ERxParticleTrackingGuiState eState = m_eGuiState;
	GotoState(ERxParticleTrackingGuiState.eSAVING_DATA);
	try
	{
		// The extension is compared in lower case, so "grid.VTK" is also written as VTK.
		if ( Path.GetExtension(sFileName).ToLowerInvariant() == ".vtk" )
			m_xVisManager.GetGrid()->SaveVTK(sFileName);
		else
			m_xVisManager.GetGrid()->SaveRaw(sFileName);
		// Exceptions are not caught here; they reach the message box in OnFile_Click after the
		// finally has restored the state.
		m_bUnsavedGridData = false;
	}
	finally
	{
		GotoState(eState);
	}
}


//------------------------------------------------------------------------------------------------
// Configuration and visualization
//------------------------------------------------------------------------------------------------
unsafe private void OnViewSubframe_Click(object sender, System.EventArgs e)
{
	if ( sender == TSConfigButton )
	{
		// The dialog is modal; its result is applied in OnConfigFrameClose when it hides.
		m_xConfigDialogFrame.ShowDialog(this, m_xConfigTable, m_sDirectoryName, m_sFileName);
	}
	else if ( sender == TSInfoWindowButton )
	{
		// A window closed by the user is disposed, so a new one is made before showing.
		if ( m_xContextInfoFrame.IsDisposed ) m_xContextInfoFrame = new ContextInfoWindow();
		// The info is written as text; the HTML view that the window lays over it stays behind.
		m_xContextInfoFrame.TBRichTextDisplay.BringToFront();
		m_xContextInfoFrame.Show(this);
	}
	else if ( sender == TSGridConfigButton || sender == ButtonConfigureGrid )
	{
		// When data exist, the dialog's bounds are prefilled from the minimum and maximum
		// positions of the current results.
		if ( m_xVisManager != null )
		{
			Vector3D xMin = m_xVisManager.GetMinPos(), xMax = m_xVisManager.GetMaxPos();
			m_xConfigGridDialogFrame.m_dMinPosX = xMin.X;
			m_xConfigGridDialogFrame.m_dMinPosY = xMin.Y;
			m_xConfigGridDialogFrame.m_dMinPosZ = xMin.Z;
			m_xConfigGridDialogFrame.m_dMaxPosX = xMax.X;
			m_xConfigGridDialogFrame.m_dMaxPosY = xMax.Y;
			m_xConfigGridDialogFrame.m_dMaxPosZ = xMax.Z;
		}
		// The grid dialog is modeless; Apply and hiding are handled in OnGridConfigApplied.
		m_xConfigGridDialogFrame.Show(this);
	}
}


/// <summary>
/// Each estimation slider change goes into the configuration table, but for the change that the
/// configuration itself made; "Use Processed Image" redraws the image.
/// </summary>
unsafe private void OnEstimationConfig_Changed(object sender, System.EventArgs e)
{
	if ( sender == CheckBoxProcessedImage )
	{
		// The checkbox only switches the drawn image and does not count as a configuration change.
		DrawImage(*m_piSequenceIndexLastDrawn);
		return;
	}
	// The flag swallows exactly one change event and then clears itself.
	if ( m_bSkipNextConfigCallback )
	{
		m_bSkipNextConfigCallback = false;
		return;
	}
	// Each slider writes one configuration field. A sender that matches none of them still marks
	// the configuration as changed.
	if ( sender == SliderMaxRadius ) m_xConfigTable.MaximumParticleRadius = (double)SliderMaxRadius.Value;
	else if ( sender == SliderMinRadius ) m_xConfigTable.MinimumParticleRadius = (double)SliderMinRadius.Value;
	else if ( sender == SliderMaxEpilineDistance ) m_xConfigTable.MaxEpilineDist = (double)SliderMaxEpilineDistance.Value;
	else if ( sender == SliderMinParticleBrightness ) m_xConfigTable.MinimumParticleBrightness = (double)SliderMinParticleBrightness.Value;
	else if ( sender == SliderBackgroundBrightness ) m_xConfigTable.InitialBackgroundBrightness = (int)SliderBackgroundBrightness.Value;
	m_bConfigChanged = true;
	// The raw image does not depend on these values, so a redraw is needed only while the
	// processed image is shown.
	if ( m_bProcessedImageDrawnLast )
		DrawImage(*m_piSequenceIndexLastDrawn);
}


/// <summary>
/// Fills the visualization configuration from the sliders and the mode, hands the data
/// constraints to the grid dialog, and says whether anything changed (always when forced).
/// </summary>
unsafe private bool UpdateVisualizationConfig(bool bForce)
{
	// The configuration is rebuilt from scratch on every call, so every field comes from the
	// current slider values and mode.
	SRxPTVisualizationConfig xConfig = new SRxPTVisualizationConfig();
	xConfig.eVisMode = (int)m_eVisMode;
	xConfig.uMinMatchCount = (uint)SliderMinMatchCount.Value;
	xConfig.iMinTrackLength = (int)SliderMinTrackLength.Value;
	xConfig.iTrackIndex = (int)SliderTrackIndex.Value;
	xConfig.dMinBaselineAngle = (double)SliderMinBaselineAngle.Value;
	xConfig.dMaxReprojectionError = (double)SliderMaxReprojection.Value;
	xConfig.dMinOverallQuality = (double)SliderMinOverallQuality.Value;
	xConfig.dMaxVelocity = (double)SliderMaxVelocity.Value;
	xConfig.dVelocityScale = (double)SliderVelScale.Value;
	// The comparison is made before the stored configuration is overwritten; afterwards it would
	// always match.
	bool bChanged = bForce || !xConfig.Equals(*m_pxVisualizationConfig);
	*m_pxVisualizationConfig = xConfig;
	// The grid dialog receives the filter limits on every call, changed or not.
	m_xConfigGridDialogFrame.SetMinMatchCount(xConfig.uMinMatchCount);
	m_xConfigGridDialogFrame.SetMaxReprojError(xConfig.dMaxReprojectionError);
	m_xConfigGridDialogFrame.SetMinBaselineAngle(xConfig.dMinBaselineAngle);
	m_xConfigGridDialogFrame.SetMaxVelocity(xConfig.dMaxVelocity);
	return bChanged;
}


private void OnVisualizationConfig_Changed(object sender, System.EventArgs e)
{
	try
	{
		// The 3D views are redrawn only when the visualization configuration actually changed.
		if ( UpdateVisualizationConfig() )
			RedrawResults();
	}
	catch ( Exception ex )
	{
		MessageBox.Show( ex.Message );
	}
}


/// <summary>
/// Redraws the 3D views with the current configuration; the Track Index slider follows the
/// number of tracks that pass the filters.
/// </summary>
private void RedrawResults()
{
	// Updating the configuration first lets the redraw use the current slider values.
	UpdateVisualizationConfig();
	OnRedrawCommand();
	if ( m_xVisManager != null )
	{
		int nTracks = (int)m_xVisManager.GetNumberOfValidTracks();
		// With no valid tracks the range is -1..-1; with 3 tracks it is 0..2.
		SliderTrackIndex.Minimum = nTracks > 0 ? 0 : -1;
		SliderTrackIndex.Maximum = nTracks - 1;
	}
}


/// <summary>
/// In grid mode, computes the grid when the data or the active grid configuration changed.
/// </summary>
private void UpdateGrid()
{
	// A grid is computed only in grid mode and only when there is data to compute it from.
	if ( m_xVisManager == null || m_eVisMode != ERxParticleTrackingVisualizationMode.eGRID3D )
		return;
	ERxParticleTrackingGuiState eState = m_eGuiState;
	// The passing state disables the controls during the blocking computation.
	GotoState(ERxParticleTrackingGuiState.eCOMPUTING_GRID);
	ComputationInProgress xInfo = new ComputationInProgress();
	xInfo.Show(this);
	// The info window is painted now, because the UI thread is blocked until ComputeGrid returns.
	xInfo.Refresh();
	try
	{
		// A true result means a new grid was computed, which then counts as unsaved.
		if ( m_xVisManager.ComputeGrid(m_xConfigGridDialogFrame.GetActiveGridConfig()) )
			m_bUnsavedGridData = true;
	}
	finally
	{
		xInfo.Close();
		GotoState(eState);
	}
}


private void OnVisualizationType_Clicked(object sender, System.EventArgs e)
{
	try
	{
		// A sender that matches none of the items falls back to no visualization.
		ERxParticleTrackingVisualizationMode eMode = ERxParticleTrackingVisualizationMode.eNONE;
		if ( sender == TSVisualizationModeSingleImage || sender == TSVisualizationModeSingleImageButton )
			eMode = ERxParticleTrackingVisualizationMode.eIMAGE2D;
		else if ( sender == TSVisualizationModeTracks || sender == TSVisualizationModeTracksButton )
			eMode = ERxParticleTrackingVisualizationMode.eTRACK3D;
		else if ( sender == TSVisualizationModeSingleTrack || sender == TSVisualizationModeSingleTrackButton )
			eMode = ERxParticleTrackingVisualizationMode.eSINGLETRACK3D;
		else if ( sender == TSVisualizationModeGrid || sender == TSVisualizationModeGridButton )
			eMode = ERxParticleTrackingVisualizationMode.eGRID3D;
		// The mode is set first, so UpdateGrid sees grid mode when it was chosen.
		GotoVisMode(eMode, false);
		UpdateGrid();
		RedrawResults();
	}
	catch ( Exception ex )
	{
		MessageBox.Show( ex.Message );
	}
}


private void OnCheckBoxAnimation_CheckedChange(object sender, System.EventArgs e)
{
	// The animation setting goes to each view that exists.
	if ( m_xViewPositions != null ) m_xViewPositions.Animate = CheckBoxAnimation.Checked;
	if ( m_xViewMovements != null ) m_xViewMovements.Animate = CheckBoxAnimation.Checked;
}


private void TabPositions_Shown(object sender, System.EventArgs e)
{
	if ( m_xCluViewPositions != null ) m_xCluViewPositions.Refresh();
}


private void TabMovment_Shown(object sender, System.EventArgs e)
{
	if ( m_xCluViewMovements != null ) m_xCluViewMovements.Refresh();
}


/// <summary>
/// Apply in the grid dialog, or the dialog hidden after Done: recomputes and redraws the grid when
/// the dialog says that is needed.
/// </summary>
private void OnGridConfigApplied(object sender, EventArgs e)
{
	// VisibleChanged also fires on show, so only Apply or a hide counts, and then only when the
	// dialog reports that a redraw is needed.
	if ( ( sender == m_xConfigGridDialogFrame.ButtonApply || !m_xConfigGridDialogFrame.Visible ) && m_xConfigGridDialogFrame.RedrawNeeded() )
	{
		UpdateGrid();
		RedrawResults();
	}
}


//------------------------------------------------------------------------------------------------
// Context info
//------------------------------------------------------------------------------------------------
unsafe private void OnViewImageMouseEvent(object sender, ViewMouseEventArgs e)
{
	// The info refers to the last image drawn, and nothing is shown before any image was drawn.
	int iImage = *m_piSequenceIndexLastDrawn;
	if ( m_pxCameraFormatLF == null || iImage < 1 )
		return;
	// View coordinates are rounded to pixels, so 10.6 gives 11.
	int x = (int)Math.Round(e.X), y = (int)Math.Round(e.Y), iWidth = m_pxCameraFormatLF->GetWidth();
	// Positions outside the image are ignored.
	if ( x < 0 || y < 0 || x >= iWidth || y >= m_pxCameraFormatLF->GetHeight() )
		return;
	// The processed image is computed again on each mouse event.
	byte[] aProcessed = m_pxPivMainFrame->GetProcessedImage(m_xConfigTable.GetConfig(), m_xConfigTable.InvertImage, m_pxCameraFormatLF, iImage);
	// Pixels are stored row by row: with width 640, x = 3 and y = 2 give index 2*640+3 = 1283.
	m_xContextInfoFrame.TBRichTextDisplay.Text = string.Format("Image {0}\nPixel x = {1}, y = {2}\nBrightness: {3}\nProcessed brightness: {4}",
		iImage, x, y, m_pxCameraFormatLF->GetBrightness(iImage)[y * iWidth + x], aProcessed[y * iWidth + x]);
}


unsafe private void OnViewPositionMouseEvent(object sender, ViewMouseEventArgs e)
{
	// In the track modes the view shows the particles of every processed image.
	bool bTracks = m_eVisMode == ERxParticleTrackingVisualizationMode.eTRACK3D || m_eVisMode == ERxParticleTrackingVisualizationMode.eSINGLETRACK3D;
	// The active image index is the last finished image, set in OnImageFinished.
	int iImage = *m_piActiveImgIndex;
	CRxParticle3D[] aParticles = m_pxDataIO->m_xPtData.Images.Where(r => bTracks || r.ImageIndex == iImage).SelectMany(r => r.Particles3D).ToArray();
	// Nothing is shown when there are no particles to pick from.
	if ( aParticles.Length == 0 )
		return;
	// The nearest particle is found by squared distance in X and Y only, so Z is ignored. OrderBy
	// is stable, so on a tie the earlier particle wins.
	CRxParticle3D p = aParticles.OrderBy(q => (q.X - e.X) * (q.X - e.X) + (q.Y - e.Y) * (q.Y - e.Y)).First();
	// Invariant culture and three decimals: 1.23456 is shown as 1.235.
	m_xContextInfoFrame.TBRichTextDisplay.Text = string.Format(CultureInfo.InvariantCulture,
		"Image {0}, track {1}\nPosition [mm]: {2:0.###}, {3:0.###}, {4:0.###}\nMatch count: {5}\nRe-projection error: {6:0.###}\nBaseline angle: {7:0.###}\nOverall quality: {8:0.###}",
		p.ImageIndex, p.TrackID, p.X, p.Y, p.Z, p.MatchCount, p.ReprojectionError, p.BaselineAngle, p.OverallQuality);
}
	}
}
