// Stand-in for the camera recording reader and the event of the native libraries (Jalrono). It
// reads the plain-text ray sequence of the README:
//   RAYS <width> <height> <mm per pixel>
//   IMAGE, then <height> lines of <width> brightness values (0..255), then <height> lines of
//   <width> depth values in mm; IMAGE ... again for each further image.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using MyRx;

namespace Jalrono
{
    internal class RaySequence
    {
        public int Width, Height;
        public double MMPerPixel;
        public readonly List<byte[]> Brightness = new List<byte[]>();
        public readonly List<float[]> Depth = new List<float[]>();

        public static RaySequence Read(string sFileName)
        {
            string[] t = File.ReadAllText(sFileName).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (t.Length < 4 || t[0] != "RAYS") throw new FormatException("Not a ray sequence: " + sFileName);
            RaySequence s = new RaySequence { Width = int.Parse(t[1]), Height = int.Parse(t[2]), MMPerPixel = double.Parse(t[3], CultureInfo.InvariantCulture) };
            int n = s.Width * s.Height, i = 4;
            if (n <= 0) throw new FormatException("Empty images in " + sFileName);
            while (i < t.Length)
            {
                if (t[i++] != "IMAGE" || i + 2 * n > t.Length) throw new FormatException("Incomplete image in " + sFileName);
                byte[] b = new byte[n];
                float[] d = new float[n];
                for (int k = 0; k < n; k++) b[k] = byte.Parse(t[i++]);
                for (int k = 0; k < n; k++) d[k] = float.Parse(t[i++], CultureInfo.InvariantCulture);
                s.Brightness.Add(b);
                s.Depth.Add(d);
            }
            if (s.Brightness.Count == 0) throw new FormatException("No image in " + sFileName);
            return s;
        }

        public void Write(string sFileName)
        {
            StringBuilder w = new StringBuilder();
            w.AppendLine(FormattableString.Invariant($"RAYS {Width} {Height} {MMPerPixel}"));
            for (int i = 0; i < Brightness.Count; i++)
            {
                w.AppendLine("IMAGE");
                string[] b = Array.ConvertAll(Brightness[i], v => v.ToString());
                string[] d = Array.ConvertAll(Depth[i], v => v.ToString(CultureInfo.InvariantCulture));
                for (int r = 0; r < Height; r++) w.AppendLine(string.Join(" ", b, r * Width, Width));
                for (int r = 0; r < Height; r++) w.AppendLine(string.Join(" ", d, r * Width, Width));
            }
            File.WriteAllText(sFileName, w.ToString());
        }
    }

    public unsafe struct CRxLFCameraFormat
    {
        private GCHandle m_hSequence;

        /// <summary>Reads the sequence file; throws when it can't be read.</summary>
        public static CRxLFCameraFormat* Open(string sFileName)
        {
            RaySequence s = RaySequence.Read(sFileName);
            CRxLFCameraFormat* p = NativeHeap.Alloc<CRxLFCameraFormat>();
            p->m_hSequence = GCHandle.Alloc(s);
            return p;
        }

        internal RaySequence Sequence { get { return (RaySequence)m_hSequence.Target; } }
        public int GetImageCount() { return Sequence.Brightness.Count; }
        public int GetWidth() { return Sequence.Width; }
        public int GetHeight() { return Sequence.Height; }

        /// <summary>Brightness of image iImage (1-based), row by row.</summary>
        public byte[] GetBrightness(int iImage) { return Sequence.Brightness[iImage - 1]; }

        internal void Release() { NativeHeap.Release(ref m_hSequence); }
    }

    public unsafe struct CRxEvent
    {
        private GCHandle m_hEvent;

        public static CRxEvent* New()
        {
            CRxEvent* p = NativeHeap.Alloc<CRxEvent>();
            p->m_hEvent = GCHandle.Alloc(new ManualResetEvent(true));
            return p;
        }

        private ManualResetEvent Event { get { return (ManualResetEvent)m_hEvent.Target; } }
        public void Set() { Event.Set(); }
        public void Reset() { Event.Reset(); }

        /// <summary>True when the event is signalled within iMilliseconds.</summary>
        public bool Wait(int iMilliseconds) { return Event.WaitOne(iMilliseconds); }

        internal void Release()
        {
            if (m_hEvent.IsAllocated) Event.Dispose();
            NativeHeap.Release(ref m_hEvent);
        }
    }
}
