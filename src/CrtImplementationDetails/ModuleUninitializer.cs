/*
 * Runs registered cleanup callbacks when the application domain unloads or the process exits. The
 * static constructor builds a single instance, which subscribes its SingletonDomainUnload method
 * to both events. AddHandler pushes callbacks onto the inherited stack. Both methods hold the
 * shared static lock, so registration and the unload run cannot interleave across threads. Because
 * a Stack enumerates from its top, the handler added last runs first.
 */
namespace CrtImplementationDetails
{
	internal class ModuleUninitializer : System.Collections.Stack
	{
		[System.Security.SecuritySafeCriticalAttribute]
		internal void AddHandler(System.EventHandler handler)
		{
			bool bLockTaken = false;
			// Marks the following try as a constrained execution region, so the finally that
			// releases the lock is prepared before the try body runs.
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
				System.Threading.Monitor.Enter(@lock, ref bLockTaken);
				// Prepares the handler ahead of time so it can be invoked during unload without
				// further preparation.
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
				this.Push(handler);
			}
			finally
			{
				if (bLockTaken)
				{
					System.Threading.Monitor.Exit(@lock);
				}
			}
		}

		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		[System.Security.SecurityCriticalAttribute]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		[System.Security.SecuritySafeCriticalAttribute]
		private ModuleUninitializer()
			: base()
		{
			System.EventHandler handler = new System.EventHandler(this.SingletonDomainUnload);
			System.AppDomain.CurrentDomain.DomainUnload += handler;
			System.AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[System.Security.SecurityCriticalAttribute]
		[System.Runtime.ConstrainedExecution.PrePrepareMethodAttribute]
		private void SingletonDomainUnload(object source, System.EventArgs arguments)
		{
			System.Collections.IEnumerator en;
			System.IDisposable d;
			bool bLockTaken = false;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
				System.Threading.Monitor.Enter(@lock, ref bLockTaken);
				// Enumeration runs while the lock is held. If a handler calls AddHandler on this
				// thread, it re-enters the lock and changes the stack, which makes the next
				// MoveNext throw InvalidOperationException.
				en = this.GetEnumerator();
				try
				{
					while (en.MoveNext())
					{
						((System.EventHandler)en.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					d = en as System.IDisposable;
					if (d != null)
					{
						d.Dispose();
					}
				}
			}
			finally
			{
				if (bLockTaken)
				{
					System.Threading.Monitor.Exit(@lock);
				}
			}
		}
	}

	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Size=8)]
	[System.Runtime.CompilerServices.NativeCppClassAttribute]
	[Microsoft.VisualC.MiscellaneousBitsAttribute(64)]
	[Microsoft.VisualC.DebugInfoInPDBAttribute]
	internal struct LanguageSupport
	{
		private long nativeData;
	}
}
