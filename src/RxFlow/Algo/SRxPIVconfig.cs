/*
 * Gives a fixed 2128-byte native configuration block copy and destroy entry points. They pass
 * their pointers unchanged to Module1.CopyPIVconfig and Module1.DestroyPIVconfig.
 */
#pragma warning disable 1591

namespace RxFlow.Algo
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=2128)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
	[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	internal struct SRxPIVconfig
	{
		private long nativeData;

		[System.Runtime.CompilerServices.SpecialNameAttribute]
		public static unsafe void CopyFrom(SRxPIVconfig* pxTarget, SRxPIVconfig* pxSource)
		{
			// Target comes first and source second, matching this method's own parameter order.
			Module1.CopyPIVconfig(pxTarget, pxSource);
		}

		[System.Runtime.CompilerServices.SpecialNameAttribute]
		public static unsafe void DestroyValue(SRxPIVconfig* pxValue)
		{
			Module1.DestroyPIVconfig(pxValue);
		}
	}
}
