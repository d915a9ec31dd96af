/*
 * Declares the managed contract for a camera and frame-grabber layer: status and property enums,
 * an exception interface, and interfaces that tie drivers to device connectors. A driver lists its
 * connectors through GetDeviceConnectors, and each connector discovers devices and hands back
 * native device objects as raw pointers. Every native call passes an IStatusCameraCallback
 * pointer. The empty 8-byte structs at the end are opaque types that those pointers point to.
 */
using System;
using System.Runtime.InteropServices;

using Jalrono.Interop.Runtime30;
using Jalrono.Interop.Runtime30.Camera;


namespace Jalrono
{
	namespace InteropNet
	{
		namespace Runtime30
		{
			/// <summary>
			/// The values mirror an integer tri-state, so 1 and 0 line up with true and false, and
			/// -1 marks the undecided case.
			/// </summary>
			public enum EThreeState
			{
				True = 1,
				False = 0,
				Unknown = -1
			}
			public interface IException
			{
				string Function
				{
					get;
				}
				string File
				{
					get;
				}
				uint Line
				{
					get;
				}
				/// <summary>
				/// Typed as ValueType, so any GUID struct reaches callers boxed.
				/// </summary>
				ValueType Guid_
				{
					get;
				}
				string ToString();

				/// <summary>
				/// Marshals the result as a one-byte boolean for the native side, not the default
				/// four-byte form.
				/// </summary>
				[return: MarshalAs(UnmanagedType.U1)]
				bool HasException(ValueType guid);
			}
		}

		namespace Runtime30
		{
			namespace Camera
			{
				/// <summary>
				/// The upper 16 bits match EConnectorTypeGroup: for example, GigE 65537 masked with
				/// 0xFFFF0000 gives 65536, which is Camera, and GrabLinkFull 131072 is FGCL.
				/// </summary>
				public enum EConnectorType
				{
					Unknown = 0,
					USB = 65536,
					GigE = 65537,
					USBGigE = 65538,
					CamLink = 65539,
					Euresys_GrabLinkFull = 131072
				}
				public enum EConnectorTypeGroup
				{
					Unknown = 0,
					Camera = 65536,
					FGCL = 131072
				}
				public enum EDriverType
				{
					None = 0,
					Camera = 1,
					FrameGrabber = 2
				}
				public enum EExternalTriggerMode
				{
					None = 0,
					TriggerCam = 256,
					TriggerFGCL = 512
				}
				/// <summary>
				/// Properties sit in blocks of 65536, and unassigned members count up by one, so
				/// InternalSerialNr is 65537.
				/// </summary>
				public enum EProperty
				{
					None = 0,
					InternalModelName = 65536,
					InternalSerialNr,
					VersionFirmware,
					DorbemexModelName,
					Temperature,
					IsInitialized = 131072,
					IsConnected,
					IsOpen,
					IsCapturing,
					IsColor,
					IsBayer,
					TriggerMode,
					IsSuspended,
					Exposure = 196608,
					Framerate,
					ActualFramerate,
					PixelClock,
					VideoBufCnt,
					Gain = 262144,
					GainRed,
					GainGreen,
					GainBlue,
					TapBalance,
					TapBalanceMode,
					OffsetX = 327680,
					OffsetY,
					Width,
					Height,
					AutoLuminanceMode = 393216,
					AutoExposureMode,
					AutoGainMode,
					HasMainLensControl = 458752,
					Focus,
					Iris,
					IrisFValue,
					PIVMode = 1048576,
					TapGeometry = 1114112,
					GrabberBoardID,
					SourceImageFolder = 1179648,
					ImageFileReadMode,
					HasIPConfig = 1245184,
					ExternalTriggerMode = 1245184
				}
				/// <summary>
				/// The codes act as bits: FullRestartNeeded 6 is ReenumerateNeeded 2 plus
				/// CameraPowerResetNeeded 4.
				/// </summary>
				public enum ESetIpCode
				{
					AllOK = 1,
					ReenumerateNeeded = 2,
					CameraPowerResetNeeded = 4,
					FullRestartNeeded = 6,
					UnknownError = 3840
				}
				/// <summary>
				/// Each mode has its own bit, so the values can be combined.
				/// </summary>
				public enum ETriggerMode
				{
					None = 0,
					Camera_FreeRun = 1,
					Software_SnapShot = 2,
					Extern_Impulse = 4
				}
				public interface IDeviceConnector
				{
					string ConnectorName
					{
						get;
					}
					int DeviceCount
					{
						get;
					}
					EConnectorType Type
					{
						get;
					}
					unsafe int DiscoverDevices(IStatusCameraCallback* pxMessageCall);
					/// <summary>
					/// Returns a raw native pointer, not a managed object.
					/// </summary>
					unsafe INativeDeviceDo* CreateNativeDeviceDriver(int iCamID, IStatusCameraCallback* pxMessageCall);
					unsafe void Release(IStatusCameraCallback* pxMessageCall);

					string[] GetDependencies();
				}
				public interface IDeviceDriver
				{
					string DriverName
					{
						get;
					}
					EDriverType DriverType
					{
						get;
					}

					void Initialize();
					void ReleaseDriver();
					System.Collections.Generic.List<IDeviceConnector> GetDeviceConnectors();
				}
			}
		}
	}
}


namespace Jalrono
{
	namespace Interop
	{
		namespace Runtime30
		{
			/// <summary>
			/// An empty struct fixed at 8 bytes, one pointer on a 64-bit process, so that code can
			/// declare pointers to the native object without knowing its layout.
			/// </summary>
			[StructLayout(LayoutKind.Sequential, Size = 8)]
			[CLSCompliant(false)]
			public struct IStatusCameraCallback
			{
			}
		}
		
		namespace Runtime30
		{
			namespace Camera
			{
				[StructLayout(LayoutKind.Sequential, Size = 8)]
				[CLSCompliant(false)]
				public struct INativeDeviceControl
				{
				}
				[StructLayout(LayoutKind.Sequential, Size = 8)]
				[CLSCompliant(false)]
				public struct INativeDeviceDo
				{
				}
				[StructLayout(LayoutKind.Sequential, Size = 8)]
				[CLSCompliant(false)]
				public struct INativeDeviceImageCallback
				{
				}
			}
		}
	}
}
