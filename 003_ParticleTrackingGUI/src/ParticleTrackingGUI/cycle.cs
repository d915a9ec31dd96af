#pragma warning disable 1591

namespace ParticleTrackingGUI
{
	/// <summary>
	/// The numeric values must match the native side; do not renumber them. Closing/closed and
	/// canceling/canceled are separate transitional and final states.
	/// </summary>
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
		UNINITIALIZED = 0
	}

	/// <summary>
	/// NONE is 0, so a zeroed value means no visualization.
	/// </summary>
	internal enum ERxParticleTrackingVisualizationMode
	{
		GRID = 4,
		TRACKS = 3,
		SINGLETRACK = 2,
		SINGLEIMAGE = 1,
		NONE = 0
	}

	/// <summary>
	/// GRID is 0, so it is the default type.
	/// </summary>
	public enum ERxPivGridVisualizationType
	{
		FLOWLINES = 1,
		GRID = 0
	}

	/// <summary>
	/// Opaque 256-byte native visualization configuration.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=256)]
	[System.CLSCompliant(false)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	public struct SRxPTVisualizationConfig
	{
		private long nativeData;
	}
}
