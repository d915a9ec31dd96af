// Stand-in for the native particle tracking library (RxFlow.Algo), which is not part of the
// source. It computes from its input, one image at a time on a worker thread, by the rules in the
// README: processed brightness, 2D particles (4-connected pixels at or above the minimum
// brightness), 3D particles from the depth values, time matching with the previous image and
// velocities; and the background image (per pixel mean of the values near the median).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Jalrono;
using MyRx;
using RxFlow.Tools;

namespace RxFlow.Algo
{
    public enum eRxPivCameraType_t { NOTYPE = 0, R5 = 1, R11 = 2, R29 = 3 }
    public enum eRxPivParticleDensity_t { MEDIUM = 0, LOW = 1, HIGH = 2 }
    public enum eRxPivTimeMatchType_t { VISUAL = 0, DISTANCE = 1 }

    public static class EPivProgressType
    {
        /// <summary>IMAGE reports the 1-based image index; ESTIMATION_2D and _3D the percent done.</summary>
        public enum ID { IMAGE = 0, ESTIMATION_2D = 1, ESTIMATION_3D = 2 }
    }

    public unsafe struct SRxPIVconfigGUInterface
    {
        public bool calibration_manual;
        public double foc_dist, foc_plane;
        public eRxPivCameraType_t m_eCameraType;
        public int i_upleft_c, i_upleft_r, i_lowrite_c, i_lowrite_r;
        public eRxPivParticleDensity_t density;
        public eRxPivTimeMatchType_t time_match;
        public double min_part_r, max_part_r, min_part_bri;
        public int noise_bri_mean, max_block_part, num_proc;
        public fixed bool use_rayleighs[3];
        public double max_dist_to_epi_line;
        public bool m_bPivMode, b_evaluate;
        public int start_frame_first_img, stop_frame_last_img;
        public double deltaTime;
    }

    /// <summary>The parameters an estimation runs with, taken when it is initialized.</summary>
    public struct CRxParticleTrackingParameters
    {
        public SRxPIVconfigGUInterface Config;
        public bool InvertImage;
    }

    public class CRxPTImageResult
    {
        public int ImageIndex;
        public List<CRxParticle2D> Particles2D = new List<CRxParticle2D>();
        public List<CRxParticle3D> Particles3D = new List<CRxParticle3D>();
        public List<CRxVelocity3D> Velocities = new List<CRxVelocity3D>();
    }

    /// <summary>The results of an estimation, per processed image.</summary>
    public unsafe struct CRxParticleTrackingData
    {
        private GCHandle m_hImages;

        public List<CRxPTImageResult> Images { get { return (List<CRxPTImageResult>)NativeHeap.Target(ref m_hImages, () => new List<CRxPTImageResult>()); } }

        /// <summary>The result of image iImage (1-based), or null when it was not processed.</summary>
        public CRxPTImageResult GetImage(int iImage) { return Images.FirstOrDefault(r => r.ImageIndex == iImage); }

        internal void Release() { NativeHeap.Release(ref m_hImages); }
    }

    public unsafe struct CRxPIVmainframeGUInterface
    {
        private GCHandle m_hState;

        private class State
        {
            public IntPtr Self;
            public CRxParticleTrackingParameters* Parameters;
            public CRxLFCameraFormat* Sequence;
            public CRxParticleTrackingData* Data;
            public CRxEvent* Event;
            public IntPtr Progress, Finished;
            public void* CallbackObject;
            public int NextImage, StopImage, LastImage, NextTrackID;
            public byte[] Background;
            public int BgWidth, BgHeight;
            public double BgMMPerPixel;
            public Thread Worker;
        }

        public static CRxPIVmainframeGUInterface* New()
        {
            CRxPIVmainframeGUInterface* p = NativeHeap.Alloc<CRxPIVmainframeGUInterface>();
            p->m_hState = GCHandle.Alloc(new State { Self = (IntPtr)p });
            return p;
        }

        private State S { get { return (State)m_hState.Target; } }

        internal void Release()
        {
            S.Worker?.Join();
            NativeHeap.Release(ref m_hState);
        }

        /// <summary>
        /// Sets up an estimation over the configured Start..Stop images (Stop at most the image
        /// count) and drops the results of an earlier one.
        /// </summary>
        public void Initialize(CRxParticleTrackingParameters* pxParameters, CRxLFCameraFormat* pxSequence, CRxParticleTrackingData* pxData,
            CRxEvent* pxEvent, IntPtr pfnProgress, IntPtr pfnFinished, void* pvCallbackObject)
        {
            State s = S;
            s.Parameters = pxParameters; s.Sequence = pxSequence; s.Data = pxData; s.Event = pxEvent;
            s.Progress = pfnProgress;
            s.Finished = pfnFinished;
            s.CallbackObject = pvCallbackObject;
            s.NextImage = Math.Max(1, pxParameters->Config.start_frame_first_img);
            s.StopImage = Math.Min(pxParameters->Config.stop_frame_last_img, pxSequence->GetImageCount());
            s.LastImage = 0;
            s.NextTrackID = 0;
            pxData->Images.Clear();
        }

        public bool IsFinished() { return S.NextImage > S.StopImage; }

        /// <summary>The 1-based index of the image processed last, 0 before the first.</summary>
        public int GetLastImageIndex() { return S.LastImage; }

        public int GetStopImageIndex() { return S.StopImage; }

        /// <summary>
        /// Processes the next image on a worker thread: the event is reset, progress is
        /// reported, and when the image is done the event is signalled and the finished callback
        /// called. Does nothing when there is no image left.
        /// </summary>
        public void ComputeNextImage()
        {
            State s = S;
            if (s.NextImage > s.StopImage) return;
            s.Event->Reset();
            int iImage = s.NextImage++;
            s.Worker = new Thread(() => ProcessImage(s, iImage)) { IsBackground = true };
            s.Worker.Start();
        }

        private static void ProcessImage(State s, int iImage)
        {
            void* obj = s.CallbackObject;
            Report(s, EPivProgressType.ID.IMAGE, iImage, obj);
            SRxPIVconfigGUInterface* c = &s.Parameters->Config;
            RaySequence seq = s.Sequence->Sequence;
            byte[] img = ProcessedImage(s, c, s.Parameters->InvertImage, seq, iImage);
            Report(s, EPivProgressType.ID.ESTIMATION_2D, 0, obj);
            CRxPTImageResult r = new CRxPTImageResult { ImageIndex = iImage };
            List<List<int>> lBlobs = FindBlobs(c, img, seq.Width, seq.Height);
            Report(s, EPivProgressType.ID.ESTIMATION_2D, 100, obj);
            Report(s, EPivProgressType.ID.ESTIMATION_3D, 0, obj);
            float[] depth = seq.Depth[iImage - 1];
            foreach (List<int> b in lBlobs)
            {
                double w = b.Sum(k => (double)img[k]);
                double radius = Math.Sqrt(b.Count / Math.PI);
                if (radius < c->min_part_r || radius > c->max_part_r) continue;
                CRxParticle2D p2 = new CRxParticle2D
                {
                    X = b.Sum(k => (double)(k % seq.Width) * img[k]) / w,
                    Y = b.Sum(k => (double)(k / seq.Width) * img[k]) / w,
                    Radius = radius, Brightness = b.Max(k => img[k]), PixelCount = b.Count
                };
                double z = b.Average(k => (double)depth[k]);
                r.Particles2D.Add(p2);
                r.Particles3D.Add(new CRxParticle3D
                {
                    ImageIndex = iImage, Particle2D = p2, MatchCount = (uint)b.Count,
                    X = (p2.X - (seq.Width - 1) / 2.0) * seq.MMPerPixel,
                    Y = (p2.Y - (seq.Height - 1) / 2.0) * seq.MMPerPixel,
                    Z = z,
                    ReprojectionError = Math.Sqrt(b.Average(k => (depth[k] - z) * (depth[k] - z))),
                    BaselineAngle = 2 * Math.Atan(radius * seq.MMPerPixel / z),
                    OverallQuality = p2.Brightness / 255.0
                });
            }
            MatchInTime(s, c, r);
            s.Data->Images.Add(r);
            s.LastImage = iImage;
            Report(s, EPivProgressType.ID.ESTIMATION_3D, 100, obj);
            s.Event->Set();
            if (s.Finished != IntPtr.Zero)
                ((delegate* unmanaged[Cdecl]<CRxPIVmainframeGUInterface*, void*, void>)s.Finished)((CRxPIVmainframeGUInterface*)s.Self, obj);
        }

        /// <summary>Calls the progress function pointer, where there is one.</summary>
        private static void Report(State s, EPivProgressType.ID eType, int iValue, void* pvObject)
        {
            if (s.Progress != IntPtr.Zero)
                ((delegate* unmanaged[Cdecl]<EPivProgressType.ID, int, void*, void>)s.Progress)(eType, iValue, pvObject);
        }

        /// <summary>
        /// Pairs of a particle and an unused particle of the previous image are taken closest first
        /// (by brightness and radius first where the VISUAL time matcher is set); a matched particle
        /// continues the track (in PIV mode only within the pairs 1-2, 3-4, ...), the rest start new ones.
        /// </summary>
        private static void MatchInTime(State s, SRxPIVconfigGUInterface* c, CRxPTImageResult r)
        {
            CRxPTImageResult prev = s.Data->GetImage(r.ImageIndex - 1);
            if (c->m_bPivMode && r.ImageIndex % 2 == 1) prev = null;
            Dictionary<CRxParticle3D, CRxParticle3D> xMatch = new Dictionary<CRxParticle3D, CRxParticle3D>();
            HashSet<CRxParticle3D> xUsed = new HashSet<CRxParticle3D>();
            if (prev != null)
                foreach ((CRxParticle3D p, CRxParticle3D q) in r.Particles3D.SelectMany(p => prev.Particles3D.Select(q => (p, q)))
                    .OrderBy(x => c->time_match == eRxPivTimeMatchType_t.VISUAL
                        ? Math.Abs(x.q.Particle2D.Brightness - x.p.Particle2D.Brightness) + Math.Abs(x.q.Particle2D.Radius - x.p.Particle2D.Radius) : 0)
                    .ThenBy(x => Distance(x.p, x.q)))
                    if (!xMatch.ContainsKey(p) && xUsed.Add(q))
                        xMatch.Add(p, q);
            foreach (CRxParticle3D p in r.Particles3D)
            {
                if (!xMatch.TryGetValue(p, out CRxParticle3D best))
                {
                    p.TrackID = s.NextTrackID++;
                    continue;
                }
                p.TrackID = best.TrackID;
                double dt = c->deltaTime;
                CRxVelocity3D v = new CRxVelocity3D { Particle = p, DX = p.X - best.X, DY = p.Y - best.Y, DZ = p.Z - best.Z };
                v.VX = v.DX / dt; v.VY = v.DY / dt; v.VZ = v.DZ / dt;
                r.Velocities.Add(v);
            }
        }

        private static double Distance(CRxParticle3D a, CRxParticle3D b)
        {
            return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y) + (a.Z - b.Z) * (a.Z - b.Z));
        }

        /// <summary>4-connected pixels at or above the minimum particle brightness, inside the bounding box.</summary>
        private static List<List<int>> FindBlobs(SRxPIVconfigGUInterface* c, byte[] img, int iWidth, int iHeight)
        {
            List<List<int>> lBlobs = new List<List<int>>();
            bool[] seen = new bool[img.Length];
            int c0 = c->i_upleft_c < 0 ? 0 : c->i_upleft_c, r0 = c->i_upleft_r < 0 ? 0 : c->i_upleft_r;
            int c1 = c->i_lowrite_c < 0 ? iWidth - 1 : Math.Min(c->i_lowrite_c, iWidth - 1);
            int r1 = c->i_lowrite_r < 0 ? iHeight - 1 : Math.Min(c->i_lowrite_r, iHeight - 1);
            Func<int, int, bool> bright = (x, y) => x >= c0 && x <= c1 && y >= r0 && y <= r1 && img[y * iWidth + x] >= c->min_part_bri;
            for (int y = r0; y <= r1; y++)
                for (int x = c0; x <= c1; x++)
                {
                    if (seen[y * iWidth + x] || !bright(x, y)) continue;
                    List<int> b = new List<int>();
                    Stack<int> todo = new Stack<int>();
                    todo.Push(y * iWidth + x);
                    seen[y * iWidth + x] = true;
                    while (todo.Count > 0)
                    {
                        int k = todo.Pop(), kx = k % iWidth, ky = k / iWidth;
                        b.Add(k);
                        foreach (int[] d in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
                        {
                            int nx = kx + d[0], ny = ky + d[1];
                            if (bright(nx, ny) && !seen[ny * iWidth + nx])
                            {
                                seen[ny * iWidth + nx] = true;
                                todo.Push(ny * iWidth + nx);
                            }
                        }
                    }
                    lBlobs.Add(b);
                }
            return lBlobs;
        }

        /// <summary>
        /// Brightness of image iImage (1-based), inverted when asked, less the background image in
        /// use (not below 0), and 0 outside the bounding box (-1 = full image).
        /// </summary>
        public byte[] GetProcessedImage(SRxPIVconfigGUInterface* pxConfig, bool bInvert, CRxLFCameraFormat* pxSequence, int iImage)
        {
            return ProcessedImage(S, pxConfig, bInvert, pxSequence->Sequence, iImage);
        }

        private static byte[] ProcessedImage(State s, SRxPIVconfigGUInterface* c, bool bInvert, RaySequence seq, int iImage)
        {
            byte[] raw = seq.Brightness[iImage - 1];
            byte[] bg = s.Background != null && s.Background.Length == raw.Length ? s.Background : null;
            byte[] img = new byte[raw.Length];
            for (int k = 0; k < raw.Length; k++)
            {
                int x = k % seq.Width, y = k / seq.Width;
                if ((c->i_upleft_c >= 0 && x < c->i_upleft_c) || (c->i_upleft_r >= 0 && y < c->i_upleft_r)
                    || (c->i_lowrite_c >= 0 && x > c->i_lowrite_c) || (c->i_lowrite_r >= 0 && y > c->i_lowrite_r)) continue;
                int v = bInvert ? 255 - raw[k] : raw[k];
                img[k] = (byte)Math.Max(0, v - (bg == null ? 0 : bg[k]));
            }
            return img;
        }

        /// <summary>
        /// Background image from the images uStart..uStop: per pixel, the mean of the values within
        /// uTolerance of that pixel's median. Progress is reported per image; when the callback
        /// answers false the computation stops and the background in use stays. Returns whether it
        /// completed.
        /// </summary>
        public bool ComputeBgImage(CRxLFCameraFormat* pxSequence, uint uStart, uint uStop, uint uTolerance, IntPtr pfnProgress, void* pvCallbackObject)
        {
            RaySequence seq = pxSequence->Sequence;
            delegate* unmanaged[Cdecl]<int, void*, byte> fnProgress = (delegate* unmanaged[Cdecl]<int, void*, byte>)pfnProgress;
            int i0 = (int)Math.Max(1, uStart), i1 = (int)Math.Min(uStop, (uint)seq.Brightness.Count);
            int n = seq.Width * seq.Height;
            List<byte[]> lImages = new List<byte[]>();
            for (int i = i0; i <= i1; i++)
            {
                lImages.Add(seq.Brightness[i - 1]);
                if (fnProgress((i - i0 + 1) * 100 / (i1 - i0 + 1), pvCallbackObject) == 0) return false;
            }
            if (lImages.Count == 0) return false;
            byte[] bg = new byte[n];
            for (int k = 0; k < n; k++)
            {
                int[] v = lImages.Select(b => (int)b[k]).OrderBy(x => x).ToArray();
                int median = v[(v.Length - 1) / 2];
                bg[k] = (byte)Math.Round(v.Where(x => Math.Abs(x - median) <= uTolerance).Average());
            }
            State s = S;
            s.Background = bg; s.BgWidth = seq.Width; s.BgHeight = seq.Height; s.BgMMPerPixel = seq.MMPerPixel;
            return true;
        }

        public bool HasBgImage() { return S.Background != null; }

        public void DiscardBgImage() { S.Background = null; }

        /// <summary>Writes the background as a ray sequence of one image, depth 0.</summary>
        public void ExportBgImage(string sFileName)
        {
            State s = S;
            RaySequence seq = new RaySequence { Width = s.BgWidth, Height = s.BgHeight, MMPerPixel = s.BgMMPerPixel };
            seq.Brightness.Add(s.Background);
            seq.Depth.Add(new float[s.Background.Length]);
            seq.Write(sFileName);
        }

        /// <summary>Reads a ray sequence of one image as the background; throws when it is not one.</summary>
        public void ImportBgImage(string sFileName)
        {
            RaySequence seq = RaySequence.Read(sFileName);
            if (seq.Brightness.Count != 1) throw new FormatException("A background image file holds exactly one image.");
            State s = S;
            s.Background = seq.Brightness[0]; s.BgWidth = seq.Width; s.BgHeight = seq.Height; s.BgMMPerPixel = seq.MMPerPixel;
        }
    }
}
