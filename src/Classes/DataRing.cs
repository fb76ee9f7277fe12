using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

using Rhino;
using Rhino.Geometry;

namespace RhinoCircular.Classes
{
    /// <summary>
    /// source: full material storage or material passport
    /// use: data visualisation
    /// responsibilities: data visualisation: in: material passport schema variables, out: circular meshes, curves and their circular percentages
    /// note: mostly to be replaced by automatized method i.e. use let automation link mp action to base visual engine with propert object data to be adjusted in rhino figure
    /// </summary>
    public class DataRing
    {
        public List<Mesh> meshes = new List<Mesh>();
        public List<Curve> curves = new List<Curve>();

        public DataRing()
        {

        }
        public DataRing(RhinoDoc doc, Point3d center, double radius, List<double> percentages, double total)
        {
            meshes.Clear();
            curves.Clear();
            int classNum = percentages.Count;

            // The rings fill the outer two thirds of the radius. For example, radius 30 with 5
            // classes gives a width of 4, and ring i has radius 30-4(i+1).
            double width = radius / 1.5 / classNum;


            Plane pln = new Plane(center, Vector3d.ZAxis);
            List<System.Drawing.Color> colors = new List<System.Drawing.Color> {Color.FromArgb(84, 232, 197), Color.FromArgb(153, 255, 206), Color.FromArgb(143, 143, 176), Color.FromArgb(255, 125, 231), Color.FromArgb(227, 106, 0), Color.FromArgb(153, 217, 85) };

            for (int i = 0; i < classNum; i++)
            {
                double tempRadius = radius - width * (i + 1);
                double fromAngle = 0;

                // A NaN percentage gives a zero sweep, so the ring still gets an entry.
                if (!double.IsNaN(percentages[i]))
                {
                    fromAngle = (percentages[i] / 100) * Math.PI * 2;
                }

                // The offset band is 0.8 of the ring pitch, which leaves a 0.2 gap between
                // neighbouring rings.
                Curve[] offsetCurves = new ArcCurve(new Arc(new Plane(center, Vector3d.ZAxis), center, tempRadius, fromAngle)).Offset(center + Vector3d.YAxis, Vector3d.ZAxis, width * 0.8, 0.01, 0.001, false, CurveOffsetCornerStyle.Smooth, CurveOffsetEndStyle.Flat);
                // An empty mesh is still added when the offset or its meshing fails, so meshes[i]
                // stays aligned with percentages[i].
                Mesh tempMesh = new Mesh();
                if (offsetCurves != null)
                {
                    tempMesh = Mesh.CreateFromPlanarBoundary(offsetCurves[0], MeshingParameters.Default, 0.01) ?? new Mesh();
                    curves.AddRange(offsetCurves);
                }

                // Colours repeat after six classes.
                tempMesh.VertexColors.CreateMonotoneMesh(colors[i % colors.Count]);

                meshes.Add(tempMesh);
            }
            Plane pln1 = new Plane(center, Vector3d.ZAxis);
            // The total is shown with two decimals in the centre, at one sixth of the radius. Its
            // meshes and edges are appended after the ring meshes and curves.
            TextEntity te = new TextEntity() { Plane = pln1, PlainText = total.ToString("F2") + "%", Justification = TextJustification.Center | TextJustification.Middle, TextHeight = radius / 6 };
            List<Brep> textBrep = te.CreatePolySurfaces(te.DimensionStyle, te.TextHeight, 1, 0).ToList();
            foreach (Brep b in textBrep)
            {
                foreach (Curve cr in b.Edges)
                {
                    curves.Add(cr);
                }
                Mesh[] textMeshes = Mesh.CreateFromBrep(b, MeshingParameters.Default);
                foreach (Mesh m in textMeshes)
                {
                    m.VertexColors.CreateMonotoneMesh(System.Drawing.Color.Black);
                    meshes.Add(m);
                }
            }
        }


    }
}
