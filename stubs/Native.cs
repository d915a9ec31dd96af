// Part of the stand-ins for the native computing libraries: the heap that their structs live on.
// A native object is a zeroed block of unmanaged memory; a struct that needs managed state holds
// a GCHandle to it.
using System;
using System.Runtime.InteropServices;

namespace MyRx
{
    internal static unsafe class NativeHeap
    {
        internal static T* Alloc<T>() where T : unmanaged
        {
            T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
            *p = default(T);
            return p;
        }

        internal static object Target(ref GCHandle h, Func<object> xCreate)
        {
            if (!h.IsAllocated) h = GCHandle.Alloc(xCreate());
            return h.Target;
        }

        internal static void Release(ref GCHandle h)
        {
            if (h.IsAllocated) h.Free();
        }
    }

    /// <summary>The delete routines of the native libraries: each releases one object's state.</summary>
    public static unsafe class MyRx
    {
        public static void delete(void* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        public static void delete_CRxLFCameraFormat(Jalrono.CRxLFCameraFormat* p)
        {
            p->Release();
        }
    }
}

namespace MyRx.Threads
{
    public static unsafe class MyRx_Threads
    {
        public static void delete_CRxEvent(Jalrono.CRxEvent* p)
        {
            p->Release();
        }
    }
}

namespace MyRx.Common
{
    public static unsafe class MyRx_Common
    {
        public static void delete_CRxParticleTrackingData(RxFlow.Algo.CRxParticleTrackingData* p)
        {
            p->Release();
        }

        /// <summary>The parameters are plain values: nothing to release.</summary>
        public static void delete_CRxParticleTrackingParameters(RxFlow.Algo.CRxParticleTrackingParameters* p)
        {
        }
    }
}

namespace MyRxFlow.Algo.Algorithm
{
    public static unsafe class AlgorithmMod
    {
        public static void delete_CRxPivMainFrame(RxFlow.Algo.CRxPIVmainframeGUInterface* p)
        {
            p->Release();
        }
    }
}
