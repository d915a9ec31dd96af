/*
 * Starts a Windows Forms application on an STA thread and registers two crash handlers before the
 * message loop runs. Both handlers show the same message box, close the C runtime's open streams
 * and end the process with exit code -1. The pointer helpers copy or reset unmanaged structs in
 * place.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

internal class Module1
{
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "exit", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void exit(int p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_fcloseall", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int fcloseall();

	[STAThread]
	internal static void Main()
	{
		// This handler covers exceptions on any thread, including one thrown while Form1 is
		// constructed before Run starts.
		AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CatchUnhandled);
		// ThreadException catches exceptions raised inside the UI message loop, which would
		// otherwise show the default Windows Forms dialog.
		Application.ThreadException += new ThreadExceptionEventHandler(CatchUnhandled_thread);
		Application.EnableVisualStyles();
		Application.Run(new ParticleTrackingGUI.Form1());
	}

	/// <summary>
	/// The native copy and teardown of the opaque values: a copy takes the source's bytes, a
	/// teardown clears the value.
	/// </summary>
	internal static unsafe void CopyNativeValue32(std.NativeValue32* pxTarget, std.NativeValue32* pxSource)
	{
		*pxTarget = *pxSource;
	}

	internal static unsafe void DestroyNativeValue32(std.NativeValue32* pxValue)
	{
		*pxValue = default(std.NativeValue32);
	}

	/// <summary>
	/// Struct assignment copies the fields as they are, so any pointers inside end up shared by
	/// both structs.
	/// </summary>
	internal static unsafe void CopyPIVconfig(RxFlow.Algo.SRxPIVconfig* pxTarget, RxFlow.Algo.SRxPIVconfig* pxSource)
	{
		*pxTarget = *pxSource;
	}

	internal static unsafe void DestroyPIVconfig(RxFlow.Algo.SRxPIVconfig* pxValue)
	{
		*pxValue = default(RxFlow.Algo.SRxPIVconfig);
	}

	internal static void CatchUnhandled(object sender, UnhandledExceptionEventArgs args)
	{
		MessageBox.Show("Failed due to unknown error! Going to shutdown!\r\nRaw-data output files are stored in working directory (.csv).");
		// Flushes and closes streams opened through msvcrt, so buffered data is written before
		// exit ends the process.
		fcloseall();
		exit(-1);
	}

	internal static void CatchUnhandled_thread(object sender, ThreadExceptionEventArgs e)
	{
		MessageBox.Show("Failed due to unknown error! Going to shutdown!\r\nRaw-data output files are stored in working directory (.csv).");
		fcloseall();
		exit(-1);
	}
}
