/*
 * Declares a 32-byte opaque value whose copy and destroy operations forward their pointers
 * unchanged to Module1.CopyNativeValue32 and Module1.DestroyNativeValue32.
 */
namespace std
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=32)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	public struct NativeValue32
	{
		/// <summary>
		/// Only the first eight of the 32 bytes have a managed field, and the rest is reached by
		/// pointer.
		/// </summary>
		private long nativeData;

		[System.Runtime.CompilerServices.SpecialNameAttribute]
		public static unsafe void CopyFrom(NativeValue32* pxTarget, NativeValue32* pxSource)
		{
			Module1.CopyNativeValue32(pxTarget, pxSource);
		}

		[System.Runtime.CompilerServices.SpecialNameAttribute]
		public static unsafe void DestroyValue(NativeValue32* pxValue)
		{
			Module1.DestroyNativeValue32(pxValue);
		}
	}
}
