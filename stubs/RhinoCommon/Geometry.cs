// Stand-in for the host (RhinoCommon's Rhino.Geometry), not the host: plain geometry with only
// the members that the plug-in, its example and its tests call. Boxes, arcs and flat text boxes
// are computed for real; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino.DocObjects;

namespace Rhino.Geometry
{
    /// <summary>
    /// Plain points, vectors and planes carry the arithmetic, and every Brep here is an
    /// axis-aligned box between two corners. So volume, area, corners and twelve edges follow from
    /// its sizes, a text surface comes out as one flat box, and an arc offset only moves the
    /// radius. Meshes keep only the points sampled from a curve, or a box's eight corners, plus one
    /// color per point.
    /// </summary>
    public struct Point3d
    {
        internal double X, Y, Z;

        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Point3d Add(Point3d point, Point3d offset)
        {
            return point + offset;
        }

        public static Point3d operator +(Point3d a, Point3d b)
        {
            return new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point3d operator +(Point3d p, Vector3d v)
        {
            return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        }

        public static Point3d operator -(Point3d p, Vector3d v)
        {
            return new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        }

        internal double DistanceTo(Point3d other)
        {
            return new Vector3d(other.X - X, other.Y - Y, other.Z - Z).Length;
        }
    }

    public struct Vector3d
    {
        internal double X, Y, Z;

        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d(Point3d point) : this(point.X, point.Y, point.Z)
        {
        }

        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);

        public double this[int index]
        {
            get { return index == 0 ? X : index == 1 ? Y : Z; }
            set
            {
                if (index == 0) X = value;
                else if (index == 1) Y = value;
                else Z = value;
            }
        }

        internal double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        internal Vector3d Unit()
        {
            double length = Length;
            return length == 0 ? this : this * (1 / length);
        }

        internal static double Dot(Vector3d a, Vector3d b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        internal static Vector3d Cross(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static Vector3d operator +(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3d operator -(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3d operator -(Vector3d v)
        {
            return new Vector3d(-v.X, -v.Y, -v.Z);
        }

        public static Vector3d operator *(Vector3d v, double factor)
        {
            return new Vector3d(v.X * factor, v.Y * factor, v.Z * factor);
        }
    }

    public struct Plane
    {
        internal Point3d Origin;
        internal Vector3d XAxis, YAxis, ZAxis;

        public Plane(Point3d origin, Vector3d normal)
        {
            Origin = origin;
            ZAxis = normal.Unit();
            Vector3d worldX = new Vector3d(1, 0, 0);
            XAxis = Math.Abs(ZAxis.Z) > 0.9
                ? (worldX - ZAxis * Vector3d.Dot(ZAxis, worldX)).Unit()
                : Vector3d.Cross(new Vector3d(0, 0, 1), ZAxis).Unit();
            YAxis = Vector3d.Cross(ZAxis, XAxis);
        }

        public static Plane WorldXY => new Plane(new Point3d(0, 0, 0), Vector3d.ZAxis);

        public bool Translate(Vector3d delta)
        {
            Origin = Origin + delta;
            return true;
        }

        /// <summary>Turns the plane's axes by angle (radians) about axis, through its origin.</summary>
        public bool Rotate(double angle, Vector3d axis)
        {
            Vector3d k = axis.Unit();
            XAxis = Turn(XAxis, k, angle);
            YAxis = Turn(YAxis, k, angle);
            ZAxis = Turn(ZAxis, k, angle);
            return true;
        }

        static Vector3d Turn(Vector3d v, Vector3d k, double angle)
        {
            return v * Math.Cos(angle) + Vector3d.Cross(k, v) * Math.Sin(angle) + k * (Vector3d.Dot(k, v) * (1 - Math.Cos(angle)));
        }

        internal Point3d PointAt(double x, double y)
        {
            return Origin + XAxis * x + YAxis * y;
        }
    }

    public struct Circle
    {
        internal Plane Plane;
        internal double Radius;

        public Circle(double radius)
        {
            Plane = Plane.WorldXY;
            Radius = radius;
        }

        public bool Translate(Vector3d delta)
        {
            return Plane.Translate(delta);
        }
    }

    public struct Arc
    {
        internal Plane Plane;
        internal double Radius;
        internal double Angle;

        public Arc(Plane plane, double radius, double angleRadians)
        {
            Plane = plane;
            Radius = radius;
            Angle = angleRadians;
        }

        public Arc(Plane plane, Point3d center, double radius, double angleRadians)
            : this(plane, radius, angleRadians)
        {
            Plane.Origin = center;
        }

        public Arc(Circle circle, double angleRadians) : this(circle.Plane, circle.Radius, angleRadians)
        {
        }

        internal Point3d PointAt(double t)
        {
            return Plane.PointAt(Radius * Math.Cos(t), Radius * Math.Sin(t));
        }
    }

    public struct BoundingBox
    {
        internal Point3d Min, Max;

        public BoundingBox(Point3d min, Point3d max)
        {
            Min = new Point3d(Math.Min(min.X, max.X), Math.Min(min.Y, max.Y), Math.Min(min.Z, max.Z));
            Max = new Point3d(Math.Max(min.X, max.X), Math.Max(min.Y, max.Y), Math.Max(min.Z, max.Z));
        }
    }

    public enum CurveOffsetCornerStyle { Smooth }

    public enum CurveOffsetEndStyle { Flat }

    public abstract class Curve
    {
        internal Curve()
        {
        }

        /// <summary>Points along the curve, used as the boundary of a mesh.</summary>
        internal abstract List<Point3d> Sample();

        /// <summary>
        /// Only arcs are offset: the result is one arc whose radius moves by distance toward the
        /// side of directionPoint; other curves, or an arc that would shrink to nothing, give null.
        /// </summary>
        public Curve[] Offset(Point3d directionPoint, Vector3d normal, double distance, double tolerance, double angleTolerance, bool loose, CurveOffsetCornerStyle cornerStyle, CurveOffsetEndStyle endStyle)
        {
            ArcCurve arcCurve = this as ArcCurve;
            if (arcCurve == null)
            {
                return null;
            }
            Arc arc = arcCurve.Arc;
            bool inward = arc.Plane.Origin.DistanceTo(directionPoint) < arc.Radius;
            double radius = inward ? arc.Radius - distance : arc.Radius + distance;
            if (radius <= tolerance)
            {
                return null;
            }
            return new Curve[] { new ArcCurve(new Arc(arc.Plane, radius, arc.Angle)) };
        }
    }

    public class ArcCurve : Curve
    {
        internal Arc Arc;

        public ArcCurve(Arc arc)
        {
            Arc = arc;
        }

        internal override List<Point3d> Sample()
        {
            var points = new List<Point3d>();
            for (int i = 0; i <= 16; i++)
            {
                points.Add(Arc.PointAt(Arc.Angle * i / 16));
            }
            return points;
        }
    }

    internal class LineCurve : Curve
    {
        readonly Point3d from, to;

        internal LineCurve(Point3d from, Point3d to)
        {
            this.from = from;
            this.to = to;
        }

        internal override List<Point3d> Sample()
        {
            return new List<Point3d> { from, to };
        }
    }

    /// <summary>An axis-aligned box between two corners; a flat box stands for a planar surface.</summary>
    public class Brep
    {
        internal readonly Point3d Min, Max;

        internal Brep(BoundingBox box)
        {
            Min = box.Min;
            Max = box.Max;
        }

        public static Brep CreateFromBox(BoundingBox box)
        {
            return new Brep(box);
        }

        internal List<Point3d> Corners()
        {
            var corners = new List<Point3d>();
            foreach (double z in new[] { Min.Z, Max.Z })
            {
                corners.Add(new Point3d(Min.X, Min.Y, z));
                corners.Add(new Point3d(Max.X, Min.Y, z));
                corners.Add(new Point3d(Max.X, Max.Y, z));
                corners.Add(new Point3d(Min.X, Max.Y, z));
            }
            return corners;
        }

        /// <summary>
        /// This always gives twelve line edges from the eight corners, even for a flat box, whose
        /// top edges then repeat the bottom ones and whose upright edges shrink to points. A planar
        /// rectangular surface in RhinoCommon has four edges.
        /// </summary>
        public IList<Curve> Edges
        {
            get
            {
                List<Point3d> c = Corners();
                var edges = new List<Curve>();
                for (int i = 0; i < 4; i++)
                {
                    edges.Add(new LineCurve(c[i], c[(i + 1) % 4]));
                    edges.Add(new LineCurve(c[i + 4], c[(i + 1) % 4 + 4]));
                    edges.Add(new LineCurve(c[i], c[i + 4]));
                }
                return edges.AsReadOnly();
            }
        }

        internal double Dx => Max.X - Min.X;
        internal double Dy => Max.Y - Min.Y;
        internal double Dz => Max.Z - Min.Z;
    }

    public class VolumeMassProperties
    {
        public double Volume { get; private set; }

        public static VolumeMassProperties Compute(Brep brep, bool volume, bool firstMoments, bool secondMoments, bool productMoments)
        {
            return new VolumeMassProperties { Volume = brep.Dx * brep.Dy * brep.Dz };
        }
    }

    public class AreaMassProperties
    {
        public double Area { get; private set; }

        public static AreaMassProperties Compute(Brep brep, bool area, bool firstMoments, bool secondMoments, bool productMoments)
        {
            // A closed box has two of each face; a flat box is a surface, with only its one face.
            double faces = brep.Dx * brep.Dy + brep.Dy * brep.Dz + brep.Dz * brep.Dx;
            bool flat = brep.Dx == 0 || brep.Dy == 0 || brep.Dz == 0;
            return new AreaMassProperties { Area = flat ? faces : 2 * faces };
        }
    }

    public class MeshingParameters
    {
        public static MeshingParameters Default => new MeshingParameters();
    }

    public class Mesh
    {
        internal readonly List<Point3d> Vertices = new List<Point3d>();

        public Mesh()
        {
            VertexColors = new Collections.MeshVertexColorList(this);
        }

        public Collections.MeshVertexColorList VertexColors { get; }

        /// <summary>
        /// There is no triangulation: the mesh holds only the curve's sampled points and no faces,
        /// whereas RhinoCommon fills the boundary with faces.
        /// </summary>
        public static Mesh CreateFromPlanarBoundary(Curve boundary, MeshingParameters parameters, double tolerance)
        {
            var mesh = new Mesh();
            mesh.Vertices.AddRange(boundary.Sample());
            return mesh;
        }

        /// <summary>
        /// This gives one mesh of the box's eight corners with no faces, whatever the Brep, whereas
        /// RhinoCommon meshes the Brep's faces and returns a mesh for each face.
        /// </summary>
        public static Mesh[] CreateFromBrep(Brep brep, MeshingParameters parameters)
        {
            var mesh = new Mesh();
            mesh.Vertices.AddRange(brep.Corners());
            return new[] { mesh };
        }
    }

    [Flags]
    public enum TextJustification
    {
        Left = 1,
        Center = 2,
        Top = 4,
        Middle = 8
    }

    public class TextEntity
    {
        public Plane Plane { get; set; }
        public string PlainText { get; set; }
        public TextJustification Justification { get; set; }
        public double TextHeight { get; set; }
        public DimensionStyle DimensionStyle { get; } = RhinoDoc.ActiveDoc.DimStyles.FindName("Default");

        /// <summary>
        /// One flat box at the text's plane, as wide as its characters at the given height, or at
        /// the entity's own height when none is given; no box for empty text.
        /// </summary>
        public Brep[] CreateSurfaces(DimensionStyle style, double height, double spacing)
        {
            if (string.IsNullOrEmpty(PlainText))
            {
                return new Brep[0];
            }
            double h = height > 0 ? height : TextHeight;
            // RhinoCommon traces the glyph outlines into surfaces. Here the width is just the
            // character count times the height, so "42.50%" at height 1 gives a 6 by 1 box.
            Point3d far = Plane.PointAt(PlainText.Length * h, h);
            return new[] { new Brep(new BoundingBox(Plane.Origin, far)) };
        }

        public Brep[] CreatePolySurfaces(DimensionStyle style, double height, double scale, double spacing)
        {
            return CreateSurfaces(style, height * scale, spacing);
        }
    }
}

namespace Rhino.Geometry.Collections
{
    public class MeshVertexColorList
    {
        readonly Mesh mesh;
        internal readonly List<Color> Colors = new List<Color>();

        internal MeshVertexColorList(Mesh mesh)
        {
            this.mesh = mesh;
        }

        public bool CreateMonotoneMesh(Color color)
        {
            Colors.Clear();
            foreach (Point3d vertex in mesh.Vertices)
            {
                Colors.Add(color);
            }
            return true;
        }
    }
}
