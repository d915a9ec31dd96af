// Stand-in for the maker's managed helpers (Jalrono.Net), which are not part of the source: the
// geometry types that the visualization hands to the renderer, and the exception factory.
using System;
using System.Drawing;

namespace Jalrono.Net
{
    public class Vector3D
    {
        public double X, Y, Z;

        public Vector3D(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }
    }

    public class ColorPoint3D
    {
        public Vector3D Position;
        public Color Color;

        public ColorPoint3D(Vector3D xPosition, Color xColor)
        {
            Position = xPosition; Color = xColor;
        }
    }

    public class LineStrip3D
    {
        public Vector3D[] Points;
        public Color Color;

        public LineStrip3D(Vector3D[] aPoints, Color xColor)
        {
            Points = aPoints; Color = xColor;
        }
    }

    /// <summary>An exception that carries where it was first raised.</summary>
    public class RxException : Exception
    {
        public string File, Function;
        public int Line;

        private RxException(string sMessage) : base(sMessage) { }

        public static RxException CreateFirst(string sMessage, string sFile, string sFunction, int iLine)
        {
            return new RxException(sMessage) { File = sFile, Function = sFunction, Line = iLine };
        }
    }
}
