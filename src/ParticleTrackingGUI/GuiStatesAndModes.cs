/*
 * Defines the GUI's run-state and visualization-mode codes and a settings block with a fixed
 * native layout. Most enum values carry two names, a short one and an e-prefixed one with the same
 * number, so either spelling compares equal. SRxPTVisualizationConfig.New allocates a settings
 * block outside the managed heap and zeroes it.
 */
#pragma warning disable 1591

namespace ParticleTrackingGUI
{
	internal enum ERxParticleTrackingGuiState
	{
		STEPWISE = 9,
		PAUSING = 8,
		PAUSED = 7,
		FINISHED = 6,
		CONTINUOUS = 5,
		CANCELING = 4,
		CANCELED = 3,
		CLOSED = 2,
		CLOSING = 1,
		UNINITIALIZED = 0,
		eNOT_INITIALIZED = UNINITIALIZED,
		eCOMPUTING_CONTINUOUS = CONTINUOUS,
		eCOMPUTING_CANCEL = CANCELING,
		eCOMPUTING_PAUSE = PAUSING,
		eFINISHED = FINISHED,
		eCOMPUTING_SINGLE_IMAGE = STEPWISE,
		/// <summary>
		/// Values 10 to 13 have no short-name twin and continue after STEPWISE.
		/// </summary>
		eDATA_INITIALIZED = 10,
		eCOMPUTING_GRID = 11,
		eCOMPUTING_BG_IMAGE = 12,
		eSAVING_DATA = 13
	}

	internal enum ERxParticleTrackingVisualizationMode
	{
		GRID = 4,
		TRACKS = 3,
		SINGLETRACK = 2,
		SINGLEIMAGE = 1,
		NONE = 0,
		eNONE = NONE,
		eIMAGE2D = SINGLEIMAGE,
		eSINGLETRACK3D = SINGLETRACK,
		eTRACK3D = TRACKS,
		eGRID3D = GRID
	}

	public enum ERxPivGridVisualizationType
	{
		FLOWLINES = 1,
		GRID = 0
	}

	/// <summary>
	/// Size pads the block to 256 bytes, while the named fields take 56: four 4-byte ints fill
	/// offsets 0 to 15, then five 8-byte doubles fill 16 to 55.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=256)]
	[System.CLSCompliant(false)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	public unsafe struct SRxPTVisualizationConfig
	{
		public int eVisMode;
		public uint uMinMatchCount;
		public int iMinTrackLength;
		public int iTrackIndex;
		public double dMinBaselineAngle;
		public double dMaxReprojectionError;
		public double dMinOverallQuality;
		public double dMaxVelocity;
		public double dVelocityScale;

		/// <summary>
		/// A zeroed block on the native heap (mode NONE); it lives as long as its owner.
		/// </summary>
		public static SRxPTVisualizationConfig* New()
		{
			// AllocHGlobal throws OutOfMemoryException on failure. The garbage collector does not
			// reclaim this memory, so the owner must release it with Marshal.FreeHGlobal.
			SRxPTVisualizationConfig* p = (SRxPTVisualizationConfig*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(SRxPTVisualizationConfig));
			*p = default(SRxPTVisualizationConfig);
			return p;
		}
	}
}
