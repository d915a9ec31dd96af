#pragma warning disable 1591

namespace Jalrono
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[System.CLSCompliant(false)]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	public struct CRxArray2DDouble
	{
		private long nativeData;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	[System.CLSCompliant(false)]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	public struct CRxArrayDouble
	{
		private long nativeData;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
	[System.CLSCompliant(false)]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	public struct CRxArrayUInt
	{
		private long nativeData;
	}

	/// <summary>
	/// Only the first eight of these 696 bytes have a managed field, and the rest is reachable only
	/// by pointer. UnsafeValueTypeAttribute marks the type as holding a buffer that the runtime
	/// should guard against overruns.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=696)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	internal struct CRxCudaComp
	{
		private long nativeData;
	}

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=664)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	internal struct CRxCuda
	{
		private long nativeData;
	}
}
