/*
 * Wraps the form's finished, progress and background-image callback delegates so they can be held
 * and handed out through a Delegate property. Callers release an accompanying GCHandle through the
 * standard dispose pattern. The three classes share one shape and differ only in delegate type.
 * Dispose() calls Dispose(true) and then suppresses finalization, and each branch of Dispose(bool)
 * frees the handle only if it is allocated.
 */
namespace Jalrono.Net
{
	public class FinishedDelegateHandle : System.IDisposable
	{
		/// <summary>
		/// Free is called on the field itself, so after the first release IsAllocated reads false
		/// and later Dispose calls do nothing.
		/// </summary>
		private System.Runtime.InteropServices.GCHandle m_hDelegate;
		private ParticleTrackingGUI.Form1.MessageHandler_Finished m_xDelegate;

		public FinishedDelegateHandle(ParticleTrackingGUI.Form1.MessageHandler_Finished xDel)
			: base()
		{
			// The delegate is stored as given, so a null argument yields a null Delegate property.
			this.m_xDelegate = xDel;
		}

		private void ReleaseHandle()
		{
			if (this.m_hDelegate.IsAllocated)
			{
				this.m_hDelegate.Free();
			}
		}

		public ParticleTrackingGUI.Form1.MessageHandler_Finished Delegate
		{
			get
			{
				return this.m_xDelegate;
			}
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				if (this.m_hDelegate.IsAllocated)
				{
					this.m_hDelegate.Free();
				}
			}
			else
			{
				this.ReleaseHandle();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
	
	public class ProgressDelegateHandle : System.IDisposable
	{
		/// <summary>
		/// Follows the same release rule as FinishedDelegateHandle: the handle is freed at most
		/// once, guarded by IsAllocated.
		/// </summary>
		private System.Runtime.InteropServices.GCHandle m_hDelegate;
		private ParticleTrackingGUI.Form1.MessageHandler_Progress m_xDelegate;

		public ProgressDelegateHandle(ParticleTrackingGUI.Form1.MessageHandler_Progress xDel)
			: base()
		{
			this.m_xDelegate = xDel;
		}

		private void ReleaseHandle()
		{
			if (this.m_hDelegate.IsAllocated)
			{
				this.m_hDelegate.Free();
			}
		}

		public ParticleTrackingGUI.Form1.MessageHandler_Progress Delegate
		{
			get
			{
				return this.m_xDelegate;
			}
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				if (this.m_hDelegate.IsAllocated)
				{
					this.m_hDelegate.Free();
				}
			}
			else
			{
				this.ReleaseHandle();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
	
	public class BgImageProgressDelegateHandle : System.IDisposable
	{
		/// <summary>
		/// Follows the same release rule as the other two handle classes: Free runs only while
		/// IsAllocated is true.
		/// </summary>
		private System.Runtime.InteropServices.GCHandle m_hDelegate;
		private ParticleTrackingGUI.Form1.MessageHandler_BgImageProgress m_xDelegate;

		public BgImageProgressDelegateHandle(ParticleTrackingGUI.Form1.MessageHandler_BgImageProgress xDel)
			: base()
		{
			this.m_xDelegate = xDel;
		}

		private void ReleaseHandle()
		{
			if (this.m_hDelegate.IsAllocated)
			{
				this.m_hDelegate.Free();
			}
		}

		public ParticleTrackingGUI.Form1.MessageHandler_BgImageProgress Delegate
		{
			get
			{
				return this.m_xDelegate;
			}
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool e)
		{
			if (e)
			{
				if (this.m_hDelegate.IsAllocated)
				{
					this.m_hDelegate.Free();
				}
			}
			else
			{
				this.ReleaseHandle();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
