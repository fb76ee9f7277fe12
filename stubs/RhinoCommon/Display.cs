// Stand-in for the host (RhinoCommon's CustomDisplay), not the host: no viewport is drawn; the
// display keeps, in order, what it is given so that it can be read back.
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino.Geometry;

namespace Rhino.Display
{
    public enum PointStyle { Simple }

    public class CustomDisplay : IDisposable
    {
        readonly List<string> texts = new List<string>();
        readonly List<Point3d> points = new List<Point3d>();
        readonly List<Arc> arcs = new List<Arc>();

        public CustomDisplay(bool enable)
        {
            Enabled = enable;
        }

        public bool Enabled { get; set; }

        public bool IsDisposed { get; private set; }

        public IList<string> Texts => texts.AsReadOnly();
        public IList<Point3d> Points => points.AsReadOnly();
        public IList<Arc> Arcs => arcs.AsReadOnly();

        public void AddText(string text, Plane plane, double height, Color color)
        {
            texts.Add(text);
        }

        public void AddPoint(Point3d point, Color color, PointStyle style, int radius)
        {
            points.Add(point);
        }

        public void AddArc(Arc arc, Color color, int thickness)
        {
            arcs.Add(arc);
        }

        public void Clear()
        {
            texts.Clear();
            points.Clear();
            arcs.Clear();
        }

        public void Dispose()
        {
            Enabled = false;
            IsDisposed = true;
        }
    }
}
