/*
 * Cleanup helpers for marshalling: marshal_context keeps objects in _clean_up_list and, when
 * disposed, calls Dispose on each entry that implements IDisposable and skips the rest.
 * NativeStringHandle frees its native buffer through NativeHeap, which uses Marshal.FreeHGlobal,
 * on both dispose paths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;


namespace msclr.interop
{
	internal class context_node_base
	{
		public context_node_base()
		{
		}

		/// <summary>
		/// Static and therefore shared by every node type; it starts as true.
		/// </summary>
		public static bool _Needs_Context = true;
	}


	// For every marshaling there can be only one marshal_context (or derived),
	// but it can consist of several marshal_context_nodes
	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// Released in list order on Dispose; the list is not emptied afterwards.
		/// </summary>
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		public marshal_context()
		{
		}

		private void ReleaseCleanUpList()
		{
			foreach (object o in _clean_up_list)
			{
				IDisposable d = o as IDisposable;
				if (d != null)
					d.Dispose();
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseCleanUpList();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public class CleanUpScope
		{
			public CleanUpScope()
			{
			}
		}
	}


	/// <summary>
	/// The native heap of marshalled strings: buffers are allocated with Marshal.AllocHGlobal.
	/// </summary>
	internal static unsafe class NativeHeap
	{
		/// <summary>
		/// Only valid for pointers that came from Marshal.AllocHGlobal.
		/// </summary>
		public static void DeleteArray(void* p)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr)p);
		}
	}


	internal unsafe class NativeStringHandle : context_node_base, IDisposable
	{
		private sbyte* _ptr;

		private void ReleaseBuffer()
		{
			NativeHeap.DeleteArray((void*)_ptr);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				NativeHeap.DeleteArray((void*)_ptr);
			}
			else
			{
				ReleaseBuffer();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
