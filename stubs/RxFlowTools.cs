// Stand-in for the native flow tools (RxFlow.Tools), which are not part of the source: the result
// records of the estimation, the vector containers that the visualization manager holds, and the
// flow grid (cell mean velocities and flow lines).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using Jalrono.Net;
using MyRx;

namespace RxFlow.Tools
{
    public class CRxParticle2D
    {
        public double X, Y, Radius, Brightness;
        public int PixelCount;
    }

    public class CRxParticle3D
    {
        public int ImageIndex, TrackID;
        public double X, Y, Z, ReprojectionError, BaselineAngle, OverallQuality;
        public uint MatchCount;
        public CRxParticle2D Particle2D;
    }

    /// <summary>A particle that continues a track: displacement from its predecessor, velocity = displacement / time delta.</summary>
    public class CRxVelocity3D
    {
        public CRxParticle3D Particle;
        public double DX, DY, DZ, VX, VY, VZ;

        public double Speed { get { return Math.Sqrt(VX * VX + VY * VY + VZ * VZ); } }
    }

    internal static class VectorOps
    {
        internal static void Resize<T>(List<T> l, ulong n)
        {
            if (l.Count > (int)n) l.RemoveRange((int)n, l.Count - (int)n);
            while (l.Count < (int)n) l.Add(default(T));
        }
    }

    public unsafe struct Particle3DVector
    {
        private GCHandle m_hList;
        public static Particle3DVector* New(ulong n) { Particle3DVector* p = NativeHeap.Alloc<Particle3DVector>(); p->resize(n); return p; }
        public static void Delete(Particle3DVector* p) { NativeHeap.Release(ref p->m_hList); MyRx.MyRx.delete(p); }
        private List<CRxParticle3D[]> Items { get { return (List<CRxParticle3D[]>)NativeHeap.Target(ref m_hList, () => new List<CRxParticle3D[]>()); } }
        public void resize(ulong n) { VectorOps.Resize(Items, n); }
        public ulong size() { return (ulong)Items.Count; }
        public CRxParticle3D[] this[int i] { get { return Items[i] ?? new CRxParticle3D[0]; } set { Items[i] = value; } }
    }

    public unsafe struct Velocity3DVector
    {
        private GCHandle m_hList;
        public static Velocity3DVector* New(ulong n) { Velocity3DVector* p = NativeHeap.Alloc<Velocity3DVector>(); p->resize(n); return p; }
        public static void Delete(Velocity3DVector* p) { NativeHeap.Release(ref p->m_hList); MyRx.MyRx.delete(p); }
        private List<CRxVelocity3D[]> Items { get { return (List<CRxVelocity3D[]>)NativeHeap.Target(ref m_hList, () => new List<CRxVelocity3D[]>()); } }
        public void resize(ulong n) { VectorOps.Resize(Items, n); }
        public ulong size() { return (ulong)Items.Count; }
        public CRxVelocity3D[] this[int i] { get { return Items[i] ?? new CRxVelocity3D[0]; } set { Items[i] = value; } }
    }

    public unsafe struct IntVector
    {
        private GCHandle m_hList;
        public static IntVector* New() { return NativeHeap.Alloc<IntVector>(); }
        public static void Delete(IntVector* p) { NativeHeap.Release(ref p->m_hList); MyRx.MyRx.delete(p); }
        private List<int> Items { get { return (List<int>)NativeHeap.Target(ref m_hList, () => new List<int>()); } }
        public void resize(ulong n) { VectorOps.Resize(Items, n); }
        public ulong size() { return (ulong)Items.Count; }
        public void push_back(int v) { Items.Add(v); }
        public int this[int i] { get { return Items[i]; } set { Items[i] = value; } }
    }

    public unsafe struct FloatVector
    {
        private GCHandle m_hList;
        public static FloatVector* New() { return NativeHeap.Alloc<FloatVector>(); }
        public static void Delete(FloatVector* p) { NativeHeap.Release(ref p->m_hList); MyRx.MyRx.delete(p); }
        private List<float> Items { get { return (List<float>)NativeHeap.Target(ref m_hList, () => new List<float>()); } }
        public void resize(ulong n) { VectorOps.Resize(Items, n); }
        public float this[int i] { get { return Items[i]; } set { Items[i] = value; } }
    }

    public unsafe struct MatchCountVector
    {
        private GCHandle m_hList;
        public static MatchCountVector* New() { return NativeHeap.Alloc<MatchCountVector>(); }
        public static void Delete(MatchCountVector* p) { NativeHeap.Release(ref p->m_hList); MyRx.MyRx.delete(p); }
        private List<uint> Items { get { return (List<uint>)NativeHeap.Target(ref m_hList, () => new List<uint>()); } }
        public void resize(ulong n) { VectorOps.Resize(Items, n); }
        public uint this[int i] { get { return Items[i]; } set { Items[i] = value; } }
    }

    /// <summary>Per track: the particles that form it, in image order.</summary>
    public unsafe struct IndexVector
    {
        private GCHandle m_hList;
        public static IndexVector* New() { return NativeHeap.Alloc<IndexVector>(); }
        public static void Delete(IndexVector* p) { NativeHeap.Release(ref p->m_hList); MyRx.MyRx.delete(p); }
        private List<List<CRxParticle3D>> Items { get { return (List<List<CRxParticle3D>>)NativeHeap.Target(ref m_hList, () => new List<List<CRxParticle3D>>()); } }
        public void resize(ulong n) { VectorOps.Resize(Items, n); }
        public List<CRxParticle3D> this[int i] { get { return Items[i] ?? (Items[i] = new List<CRxParticle3D>()); } }
    }

    /// <summary>
    /// A volumetric grid of cells over [Min, Max] with the given cell counts. Each measure falls
    /// into its cell; a cell with at least the minimum density of measures gets their mean
    /// velocity, clamped to the velocity clamps, else 0.
    /// </summary>
    public unsafe struct FlowGrid
    {
        private GCHandle m_hGrid;

        private class Grid
        {
            public double[] Min, Step;
            public int[] Cells;
            public double[][] Sum;
            public int[] Count;
            public Vector3D[] Velocity;
        }

        public static FlowGrid* New(Vector3D xMin, Vector3D xMax, uint uCellsX, uint uCellsY, uint uCellsZ)
        {
            int[] n = { (int)Math.Max(1, uCellsX), (int)Math.Max(1, uCellsY), (int)Math.Max(1, uCellsZ) };
            int nCells = n[0] * n[1] * n[2];
            Grid g = new Grid
            {
                Min = new[] { xMin.X, xMin.Y, xMin.Z },
                Step = new[] { (xMax.X - xMin.X) / n[0], (xMax.Y - xMin.Y) / n[1], (xMax.Z - xMin.Z) / n[2] },
                Cells = n, Sum = new double[nCells][], Count = new int[nCells], Velocity = new Vector3D[nCells]
            };
            for (int i = 0; i < nCells; i++) { g.Sum[i] = new double[3]; g.Velocity[i] = new Vector3D(0, 0, 0); }
            FlowGrid* p = NativeHeap.Alloc<FlowGrid>();
            p->m_hGrid = GCHandle.Alloc(g);
            return p;
        }

        public static void Delete(FlowGrid* p) { NativeHeap.Release(ref p->m_hGrid); MyRx.MyRx.delete(p); }

        private Grid G { get { return (Grid)m_hGrid.Target; } }

        public int GetCellCount() { return G.Count.Length; }

        /// <summary>The cell that holds a position, or -1 outside the grid.</summary>
        public int GetCellIndex(double x, double y, double z)
        {
            Grid g = G;
            double[] p = { x, y, z };
            int idx = 0;
            for (int a = 2; a >= 0; a--)
            {
                int c = g.Step[a] > 0 ? (int)Math.Floor((p[a] - g.Min[a]) / g.Step[a]) : 0;
                if (c == g.Cells[a] && p[a] == g.Min[a] + g.Step[a] * g.Cells[a]) c--;
                if (c < 0 || c >= g.Cells[a]) return -1;
                idx = idx * g.Cells[a] + c;
            }
            return idx;
        }

        public Vector3D GetCellCenter(int iCell)
        {
            Grid g = G;
            int cx = iCell % g.Cells[0], cy = iCell / g.Cells[0] % g.Cells[1], cz = iCell / (g.Cells[0] * g.Cells[1]);
            return new Vector3D(g.Min[0] + (cx + 0.5) * g.Step[0], g.Min[1] + (cy + 0.5) * g.Step[1], g.Min[2] + (cz + 0.5) * g.Step[2]);
        }

        public Vector3D GetCellVelocity(int iCell) { return G.Velocity[iCell]; }

        public void AddMeasure(Vector3D xPos, Vector3D xVel)
        {
            int i = GetCellIndex(xPos.X, xPos.Y, xPos.Z);
            if (i < 0) return;
            G.Sum[i][0] += xVel.X; G.Sum[i][1] += xVel.Y; G.Sum[i][2] += xVel.Z;
            G.Count[i]++;
        }

        public void Compute(uint uMinDensity, Vector3D xVelMin, Vector3D xVelMax)
        {
            Grid g = G;
            for (int i = 0; i < g.Count.Length; i++)
            {
                int n = g.Count[i];
                g.Velocity[i] = n > 0 && n >= uMinDensity
                    ? new Vector3D(Clamp(g.Sum[i][0] / n, xVelMin.X, xVelMax.X), Clamp(g.Sum[i][1] / n, xVelMin.Y, xVelMax.Y), Clamp(g.Sum[i][2] / n, xVelMin.Z, xVelMax.Z))
                    : new Vector3D(0, 0, 0);
            }
        }

        private static double Clamp(double v, double lo, double hi) { return Math.Max(lo, Math.Min(hi, v)); }

        /// <summary>
        /// Flow lines from seeds spread evenly inside the grid: each step moves by step scale x
        /// the cell's velocity; a line stops outside the grid, in a cell without velocity, or at
        /// the maximum length, and is kept from the minimum length on.
        /// </summary>
        public List<Vector3D[]> ComputeFlowLines(uint uNumLines, double dStepScale, uint uMinNodes, uint uMaxNodes)
        {
            Grid g = G;
            List<Vector3D[]> lLines = new List<Vector3D[]>();
            int nPerAxis = Math.Max(1, (int)Math.Round(Math.Pow(uNumLines, 1.0 / 3.0)));
            for (int s = 0; s < nPerAxis * nPerAxis * nPerAxis; s++)
            {
                int[] k = { s % nPerAxis, s / nPerAxis % nPerAxis, s / (nPerAxis * nPerAxis) };
                double[] p = new double[3];
                for (int a = 0; a < 3; a++) p[a] = g.Min[a] + (k[a] + 0.5) / nPerAxis * g.Step[a] * g.Cells[a];
                List<Vector3D> lNodes = new List<Vector3D> { new Vector3D(p[0], p[1], p[2]) };
                while (lNodes.Count < uMaxNodes)
                {
                    int i = GetCellIndex(p[0], p[1], p[2]);
                    if (i < 0) break;
                    Vector3D v = g.Velocity[i];
                    if (v.X == 0 && v.Y == 0 && v.Z == 0) break;
                    p[0] += dStepScale * v.X; p[1] += dStepScale * v.Y; p[2] += dStepScale * v.Z;
                    if (GetCellIndex(p[0], p[1], p[2]) < 0) break;
                    lNodes.Add(new Vector3D(p[0], p[1], p[2]));
                }
                if (lNodes.Count >= uMinNodes) lLines.Add(lNodes.ToArray());
            }
            return lLines;
        }

        /// <summary>Legacy VTK structured points, the cell velocities as vectors.</summary>
        public void SaveVTK(string sFileName)
        {
            Grid g = G;
            using (StreamWriter w = new StreamWriter(sFileName))
            {
                Vector3D o = GetCellCenter(0);
                w.WriteLine("# vtk DataFile Version 3.0");
                w.WriteLine("flow grid");
                w.WriteLine("ASCII");
                w.WriteLine("DATASET STRUCTURED_POINTS");
                w.WriteLine($"DIMENSIONS {g.Cells[0]} {g.Cells[1]} {g.Cells[2]}");
                w.WriteLine(FormattableString.Invariant($"ORIGIN {o.X} {o.Y} {o.Z}"));
                w.WriteLine(FormattableString.Invariant($"SPACING {g.Step[0]} {g.Step[1]} {g.Step[2]}"));
                w.WriteLine($"POINT_DATA {g.Count.Length}");
                w.WriteLine("VECTORS velocity double");
                foreach (Vector3D v in g.Velocity) w.WriteLine(FormattableString.Invariant($"{v.X} {v.Y} {v.Z}"));
            }
        }

        /// <summary>One line a cell: centre x y z, velocity vx vy vz.</summary>
        public void SaveRaw(string sFileName)
        {
            using (StreamWriter w = new StreamWriter(sFileName))
            {
                w.WriteLine("# x y z vx vy vz");
                for (int i = 0; i < GetCellCount(); i++)
                {
                    Vector3D c = GetCellCenter(i), v = G.Velocity[i];
                    w.WriteLine(FormattableString.Invariant($"{c.X} {c.Y} {c.Z} {v.X} {v.Y} {v.Z}"));
                }
            }
        }
    }
}
