// Stand-in for the 3D renderer (CLUViz.Net), which is not part of the source. It is not a
// renderer: a view paints what its tool holds in the plainest way (an image with its markers, or
// 3D points and lines projected on the x-y plane), raises ViewMouseEvent on a click with the
// clicked scene position, and a 3D tool writes what it holds to a text file (*.flowviz).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalrono.Net;

namespace CLUViz.Net
{
    public class EngineCtrl : IDisposable
    {
        public void Dispose() { }
    }

    public class ViewMouseEventArgs : EventArgs
    {
        /// <summary>Scene position of the click: image pixel (x = column, y = row) or x-y in mm.</summary>
        public double X, Y;
    }

    public delegate void ViewMouseEventHandler(object sender, ViewMouseEventArgs e);

    public class ViewCtrl : Control
    {
        internal ViewTool Tool;
        private bool m_bMouseEvents;

        public event ViewMouseEventHandler ViewMouseEvent;

        public ViewCtrl(bool bStandalone)
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        public bool FocusOnMouseOver { get; set; }

        public void EnableViewMouseEvents(bool bEnable)
        {
            m_bMouseEvents = bEnable;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Tool?.Paint(e.Graphics, ClientRectangle);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (m_bMouseEvents && Tool != null)
            {
                PointF p = Tool.ToScene(e.Location, ClientRectangle);
                ViewMouseEvent?.Invoke(this, new ViewMouseEventArgs { X = p.X, Y = p.Y });
            }
        }
    }

    /// <summary>Maps a scene rectangle into a view, keeping the aspect ratio.</summary>
    public abstract class ViewTool : IDisposable
    {
        protected ViewCtrl m_xView;

        protected ViewTool(ViewCtrl xView)
        {
            m_xView = xView;
            xView.Tool = this;
        }

        public void Detach()
        {
            if (m_xView != null && m_xView.Tool == this) m_xView.Tool = null;
            m_xView = null;
        }

        public void Dispose() { Detach(); }

        protected void Redraw() { m_xView?.Invalidate(); }

        /// <summary>The scene rectangle of the last paint.</summary>
        private RectangleF m_xBounds = new RectangleF(-1, -1, 2, 2);

        protected abstract RectangleF SceneBounds();

        internal void Paint(Graphics g, Rectangle r)
        {
            m_xBounds = SceneBounds();
            PaintScene(g, r);
        }

        protected abstract void PaintScene(Graphics g, Rectangle r);

        protected float Scale(Rectangle r)
        {
            RectangleF b = m_xBounds;
            return Math.Min(r.Width / Math.Max(b.Width, 1e-6f), r.Height / Math.Max(b.Height, 1e-6f));
        }

        internal PointF ToView(double x, double y, Rectangle r)
        {
            RectangleF b = m_xBounds;
            float s = Scale(r);
            return new PointF(r.X + (float)(x - b.X) * s, r.Y + (float)(y - b.Y) * s);
        }

        internal PointF ToScene(Point p, Rectangle r)
        {
            RectangleF b = m_xBounds;
            float s = Scale(r);
            return new PointF(b.X + (p.X - r.X) / s, b.Y + (p.Y - r.Y) / s);
        }
    }

    public class ViewImageTool : ViewTool
    {
        private Bitmap m_xImage;
        private readonly List<RectangleF> m_lMarkers = new List<RectangleF>();

        public ViewImageTool(ViewCtrl xView) : base(xView) { }

        /// <summary>Shows a gray image, one byte a pixel, row by row.</summary>
        public void SetImage(byte[] aPixels, int iWidth, int iHeight)
        {
            Bitmap xImage = new Bitmap(iWidth, iHeight);
            for (int r = 0; r < iHeight; r++)
                for (int c = 0; c < iWidth; c++)
                {
                    int v = aPixels[r * iWidth + c];
                    xImage.SetPixel(c, r, Color.FromArgb(v, v, v));
                }
            m_xImage?.Dispose();
            m_xImage = xImage;
            Redraw();
        }

        public void AddCircle(double dX, double dY, double dRadius)
        {
            m_lMarkers.Add(new RectangleF((float)(dX - dRadius), (float)(dY - dRadius), (float)(2 * dRadius), (float)(2 * dRadius)));
            Redraw();
        }

        public void ClearObjectsAndText()
        {
            m_lMarkers.Clear();
            Redraw();
        }

        protected override RectangleF SceneBounds()
        {
            return m_xImage == null ? new RectangleF(0, 0, 1, 1) : new RectangleF(-0.5f, -0.5f, m_xImage.Width, m_xImage.Height);
        }

        protected override void PaintScene(Graphics g, Rectangle r)
        {
            if (m_xImage == null) return;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            PointF o = ToView(-0.5, -0.5, r);
            float s = Scale(r);
            g.DrawImage(m_xImage, o.X, o.Y, m_xImage.Width * s, m_xImage.Height * s);
            foreach (RectangleF m in m_lMarkers)
            {
                PointF p = ToView(m.X, m.Y, r);
                g.DrawEllipse(Pens.Red, p.X, p.Y, Math.Max(m.Width * s, 3), Math.Max(m.Height * s, 3));
            }
        }
    }

    public class View3dTool : ViewTool
    {
        private readonly List<ColorPoint3D> m_lPoints = new List<ColorPoint3D>();
        private readonly List<LineStrip3D> m_lLines = new List<LineStrip3D>();

        public View3dTool(ViewCtrl xView) : base(xView) { }

        public double UnitsPerMM { get; set; }

        /// <summary>Animation of the drawn objects: the stand-in only keeps the flag.</summary>
        public bool Animate { get; set; }

        public void AddPoints(IEnumerable<ColorPoint3D> aPoints)
        {
            m_lPoints.AddRange(aPoints);
            Redraw();
        }

        public void AddLineStrips(IEnumerable<LineStrip3D> aLines)
        {
            m_lLines.AddRange(aLines);
            Redraw();
        }

        public void Clear()
        {
            m_lPoints.Clear();
            m_lLines.Clear();
            Redraw();
        }

        /// <summary>Writes one line a point ("POINT x y z") and a line strip ("LINE x y z x y z ...").</summary>
        public void SaveToFile(string sFileName)
        {
            using (StreamWriter w = new StreamWriter(sFileName))
            {
                w.WriteLine("FLOWVIZ points {0} lines {1}", m_lPoints.Count, m_lLines.Count);
                foreach (ColorPoint3D p in m_lPoints)
                    w.WriteLine(FormattableString.Invariant($"POINT {p.Position.X} {p.Position.Y} {p.Position.Z}"));
                foreach (LineStrip3D l in m_lLines)
                    w.WriteLine("LINE " + string.Join(" ", l.Points.Select(v => FormattableString.Invariant($"{v.X} {v.Y} {v.Z}"))));
            }
        }

        protected override RectangleF SceneBounds()
        {
            IEnumerable<Vector3D> all = m_lPoints.Select(p => p.Position).Concat(m_lLines.SelectMany(l => l.Points));
            if (!all.Any()) return new RectangleF(-1, -1, 2, 2);
            float x0 = (float)all.Min(v => v.X), x1 = (float)all.Max(v => v.X);
            float y0 = (float)all.Min(v => v.Y), y1 = (float)all.Max(v => v.Y);
            float m = Math.Max(Math.Max(x1 - x0, y1 - y0) * 0.05f, 0.1f);
            return new RectangleF(x0 - m, y0 - m, x1 - x0 + 2 * m, y1 - y0 + 2 * m);
        }

        protected override void PaintScene(Graphics g, Rectangle r)
        {
            foreach (LineStrip3D l in m_lLines)
                if (l.Points.Length > 1)
                    using (Pen p = new Pen(l.Color))
                        g.DrawLines(p, l.Points.Select(v => ToView(v.X, v.Y, r)).ToArray());
            foreach (ColorPoint3D c in m_lPoints)
            {
                PointF v = ToView(c.Position.X, c.Position.Y, r);
                using (Brush b = new SolidBrush(c.Color))
                    g.FillEllipse(b, v.X - 2, v.Y - 2, 4, 4);
            }
        }
    }
}
