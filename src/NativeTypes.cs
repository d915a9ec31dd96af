#pragma warning disable 1591

/// <summary>
/// The NativeBlockNN structs are opaque native buffers. The number in each name is the Size in
/// bytes, and the single long field only gives the struct an alignment. Never read or reorder
/// fields here; change the Size only together with the native definition.
/// </summary>
[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=34)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock34
{
	/// <summary>
	/// Worked case: with Size 34 the long covers bytes 0 to 7 and bytes 8 to 33 have no field, yet
	/// copying the struct by value copies all 34 bytes, so the unnamed contents travel with every
	/// copy.
	/// </summary>
	private long nativeData;
}

/// <summary>
/// The sizes do not step evenly (34 to 39, then 42, 43, 45 and so on), so a new native size needs
/// its own struct; an existing larger block would not have the size that the native definition
/// fixes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=35)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock35
{
	/// <summary>
	/// Attributes are listed in a different order on each struct; attribute order has no effect on
	/// layout or behaviour.
	/// </summary>
	private long nativeData;
}

/// <summary>
/// NativeBlock36 and NativeIntBlock36 both take 36 bytes, but one gets its alignment from a long
/// and the other from an int, and only this one carries UnsafeValueTypeAttribute, so the two are
/// not interchangeable.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock36
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=37)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeBlock37
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=38)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock38
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=39)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock39
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=42)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeBlock42
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=43)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock43
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=45)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock45
{
	/// <summary>
	/// Worked case: Size 45 minus the 8 bytes of nativeData leaves bytes 8 to 44, 37 bytes, which
	/// code can reach only through a pointer to the struct plus an offset.
	/// </summary>
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=46)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock46
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=47)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock47
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=49)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
internal struct NativeBlock49
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=50)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeBlock50
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=51)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock51
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=53)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeBlock53
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=55)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeBlock55
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=57)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeBlock57
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=59)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock59
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=61)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock61
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=62)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock62
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=66)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
internal struct NativeBlock66
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=67)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock67
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=68)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock68
{
	private long nativeData;
}

/// <summary>
/// NativeBlock85 and NativeBlock88 are the largest long-aligned blocks; nativeData still names only
/// their first 8 bytes, leaving 77 and 80 bytes without a field.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=85)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
internal struct NativeBlock85
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=88)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeBlock88
{
	private long nativeData;
}

/// <summary>
/// Int-aligned opaque blocks. The A/B pairs have equal sizes but are distinct types and must not be
/// swapped.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=20)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeIntBlock20A
{
	/// <summary>
	/// Here the field covers bytes 0 to 3 of 20, and an int asks for 4-byte alignment rather than
	/// the 8 bytes a long gets in a 64-bit process.
	/// </summary>
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeIntBlock28A
{
	private int nativeData;
}

/// <summary>
/// Same Size and attributes as NativeIntBlock20A, but it is a separate type, so a parameter
/// declared as one rejects the other unless a pointer cast is written.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=20)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct NativeIntBlock20B
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeIntBlock28B
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeIntBlock36
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=44)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeIntBlock44
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=76)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeIntBlock76
{
	private int nativeData;
}

/// <summary>
/// NativeIntBlock12 follows the 76-byte block rather than coming first; declaration order among
/// separate types has no effect, so it can stay where it is.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=12)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeIntBlock12
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=84)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct NativeIntBlock84
{
	private int nativeData;
}

/// <summary>
/// Opaque 7008-byte native tracking I/O object. It is only ever used through pointers.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=7008)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
internal struct CRxParticleTrackingIO
{
	/// <summary>
	/// With sequential layout nativeData takes offset 0, and m_xPtData and m_xPtParameters follow
	/// it in declaration order inside the 7008 bytes, so inserting, removing or reordering any of
	/// the three moves the offsets at which the named members are found.
	/// </summary>
	private long nativeData;
	/// <summary>
	/// Unlike every other field in this file, these two are public and typed, so their data can be
	/// reached by name; the size of the RxFlow.Algo type of m_xPtData decides where m_xPtParameters
	/// starts.
	/// </summary>
	public RxFlow.Algo.CRxParticleTrackingData m_xPtData;
	public RxFlow.Algo.CRxParticleTrackingParameters m_xPtParameters;
}

/// <summary>
/// ICLRRuntimeHost, ICorRuntimeHost and IUnknown name COM interfaces of the CLR hosting API. A COM
/// object seen through an interface begins with a pointer to its method table, which these 8 bytes
/// hold in a 64-bit process, and the long field covers all of them.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct ICLRRuntimeHost
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct ICorRuntimeHost
{
	private long nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct IUnknown
{
	/// <summary>
	/// IUnknown is the base interface of the other two in COM, but as structs the three are
	/// unrelated types, so passing one where another is declared takes a pointer cast.
	/// </summary>
	private long nativeData;
}

/// <summary>
/// Exception pointers hold two 8-byte pointers, which makes 16 bytes on x64.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct _EXCEPTION_POINTERS
{
	/// <summary>
	/// The native struct holds a pointer to the exception record and one to the context record.
	/// With Size fixed at 16, this layout matches it only where pointers take 8 bytes; in a 32-bit
	/// process the native struct takes 8.
	/// </summary>
	private long nativeData;
}

/// <summary>
/// A GUID is 16 bytes, laid out as int, short, short and eight bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct _GUID
{
	/// <summary>
	/// The int gives the 4-byte alignment of the GUID's first member; the two shorts and eight
	/// bytes that follow it have no field here.
	/// </summary>
	private int nativeData;
}

/// <summary>
/// Same 16 bytes and alignment as _GUID but a separate type, so a value moves between the two only
/// through a pointer cast or a byte copy.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=16)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct __s_GUID
{
	private int nativeData;
}

/// <summary>
/// These five blocks take the names of the C++ runtime's exception and type information records.
/// Like the NativeIntBlock types, each names only its first 4 bytes, and the three 36-byte ones are
/// still distinct types that must not be swapped.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct _s__CatchableType
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
internal struct _s__RTTIBaseClassDescriptor2
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=20)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct _s__RTTIClassHierarchyDescriptor
{
	/// <summary>
	/// Unlike _s__CatchableType and _s__RTTIBaseClassDescriptor2, this one and the two that follow
	/// carry no UnsafeValueTypeAttribute. Its 20 bytes equal those of NativeIntBlock20A and
	/// NativeIntBlock20B, but it does not convert to either.
	/// </summary>
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=36)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct _s__RTTICompleteObjectLocator2
{
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=28)]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
internal struct _s__ThrowInfo
{
	/// <summary>
	/// _s__ThrowInfo shares its 28 bytes with NativeIntBlock28A and NativeIntBlock28B; only the
	/// type, not the size, tells these blocks apart.
	/// </summary>
	private int nativeData;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
[System.Runtime.CompilerServices.NativeCppClassAttribute]
[Microsoft.VisualC.DebugInfoInPDBAttribute]
[Microsoft.VisualC.MiscellaneousBitsAttribute(65)]
internal struct NativeBlock8
{
	/// <summary>
	/// With Size 8 the long fills the whole block, so among the NativeBlock types only here does
	/// nativeData span every byte.
	/// </summary>
	private long nativeData;
}
