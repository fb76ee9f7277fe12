/*
 * Lays out a report table as Rhino text entities on the XY plane: a title above a column of row
 * labels, with a mass column and a percentage column to their right. The constructor creates each
 * TextEntity and keeps it in the list for its row kind. It also turns the entity's glyphs into
 * breps, whose edges go into curves and whose meshes, colored black, go into meshes. ToBrep later
 * rebuilds surfaces from the stored entities using the document's Default dimension style.
 */
using System.Collections.Generic;

using System.Drawing;

using Rhino;
using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;

using Newtonsoft.Json;

namespace RhinoCircular.Classes
{
    public class DataTable
    {
        /// <summary>
        /// One entity per row in each list, appended in input order; ToBrep reads them back in the
        /// order subtitles, mass, CI, title.
        /// </summary>
        public List<TextEntity> subTitleText = new List<TextEntity>();
        public List<TextEntity> massText = new List<TextEntity>();
        public List<TextEntity> ciText = new List<TextEntity>();
        public List<TextEntity> titleText = new List<TextEntity>();

        /// <summary>
        /// Filled only by the constructor: every glyph brep from every row adds its edges to curves
        /// and its black meshes to meshes, so both lists mix all rows together.
        /// </summary>
        public List<Mesh> meshes = new List<Mesh>();
        public List<Curve> curves = new List<Curve>();

        public DataTable()
        {
        }

        /// <summary>
        /// Row positions are built from subTitles.Count, so massValues and ciValues must have no
        /// more entries than subTitles or indexing the position lists fails; fewer entries leave
        /// those cells blank.
        /// </summary>
        public DataTable(RhinoDoc doc, Point3d point, double textSize, string title, List<string> subTitles, List<string> massValues, List<string> ciValues)
        {
            // The title sits 4 text heights above the anchor; with textSize 1 and anchor (0,0,0)
            // it is at (0,4,0).
            var point2 = Point3d.Add(point, new Point3d(0, 4 * textSize, 0));

            var subtitlePoints = new List<Point3d>();
            for (int i = 0; i < subTitles.Count; i++)
            {
                // Row i is at y = (i+2)·-2·textSize, so with textSize 1 the first row is at y -4
                // and the second at -6, leaving an 8-unit gap below the title.
                subtitlePoints.Add(Point3d.Add(point, new Point3d(0, (i + 2) * -2 * textSize, 0)));
            }

            var massPoints = new List<Point3d>();
            for (int i = 0; i < subTitles.Count; i++)
            {
                // Mass values start 12 text heights right of the labels and CI values 18 (x 12 and
                // 18 for textSize 1), sharing each row's y.
                massPoints.Add(Point3d.Add(point, new Point3d(textSize * 12, (i + 2) * -2 * textSize, 0)));
            }

            var ciPoints = new List<Point3d>();
            for (int i = 0; i < subTitles.Count; i++)
            {
                ciPoints.Add(Point3d.Add(point, new Point3d(textSize * 18, (i + 2) * -2 * textSize, 0)));
            }

            // Left and Top justification make each plane origin the upper left corner of its text,
            // so the offsets above place text corners, not baselines.
            titleText.Add(new TextEntity
            {
                Plane = new Plane(point2, Vector3d.ZAxis),
                PlainText = title,
                Justification = TextJustification.Left | TextJustification.Top,
                TextHeight = textSize
            });

            foreach (var item in titleText)
            {
                foreach (var brep in item.CreatePolySurfaces(item.DimensionStyle, item.TextHeight, 1, 0))
                {
                    foreach (var c in brep.Edges)
                    {
                        this.curves.Add(c);
                    }
                    foreach (var mesh in Mesh.CreateFromBrep(brep, MeshingParameters.Default))
                    {
                        // CreateMonotoneMesh gives every vertex the same color, so the glyph
                        // meshes display solid black.
                        mesh.VertexColors.CreateMonotoneMesh(Color.Black);
                        this.meshes.Add(mesh);
                    }
                }
            }

            for (int i = 0; i < subTitles.Count; i++)
            {
                var text = new TextEntity
                {
                    Plane = new Plane(subtitlePoints[i], Vector3d.ZAxis),
                    PlainText = subTitles[i],
                    Justification = TextJustification.Left | TextJustification.Top,
                    TextHeight = textSize
                };
                subTitleText.Add(text);
                // Unlike the title, mass and CI rows, which use CreatePolySurfaces, label rows are
                // built with CreateSurfaces, so their breps differ in kind.
                foreach (var brep in text.CreateSurfaces(text.DimensionStyle, text.TextHeight, 0))
                {
                    foreach (var c in brep.Edges)
                    {
                        this.curves.Add(c);
                    }
                    foreach (var mesh in Mesh.CreateFromBrep(brep, MeshingParameters.Default))
                    {
                        mesh.VertexColors.CreateMonotoneMesh(Color.Black);
                        this.meshes.Add(mesh);
                    }
                }
            }

            for (int i = 0; i < massValues.Count; i++)
            {
                var text = new TextEntity
                {
                    Plane = new Plane(massPoints[i], Vector3d.ZAxis),
                    PlainText = massValues[i],
                    Justification = TextJustification.Left | TextJustification.Top,
                    TextHeight = textSize
                };
                massText.Add(text);
                foreach (var brep in text.CreatePolySurfaces(text.DimensionStyle, text.TextHeight, 1, 0))
                {
                    foreach (var c in brep.Edges)
                    {
                        this.curves.Add(c);
                    }
                    foreach (var mesh in Mesh.CreateFromBrep(brep, MeshingParameters.Default))
                    {
                        mesh.VertexColors.CreateMonotoneMesh(Color.Black);
                        this.meshes.Add(mesh);
                    }
                }
            }

            for (int i = 0; i < ciValues.Count; i++)
            {
                var text = new TextEntity
                {
                    Plane = new Plane(ciPoints[i], Vector3d.ZAxis),
                    PlainText = ciValues[i] + "%",
                    Justification = TextJustification.Left | TextJustification.Top,
                    TextHeight = textSize
                };
                ciText.Add(text);
                foreach (var brep in text.CreatePolySurfaces(text.DimensionStyle, text.TextHeight, 1, 0))
                {
                    foreach (var c in brep.Edges)
                    {
                        this.curves.Add(c);
                    }
                    foreach (var mesh in Mesh.CreateFromBrep(brep, MeshingParameters.Default))
                    {
                        mesh.VertexColors.CreateMonotoneMesh(Color.Black);
                        this.meshes.Add(mesh);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one Brep array per stored entity, ordered subtitle, mass, CI, then title rows;
        /// null entries are skipped. Surfaces come from the entities rather than from the stored
        /// curves or meshes, and use the document style instead of each entity's own.
        /// </summary>
        public List<Brep[]> ToBrep(RhinoDoc doc)
        {
            // FindName returns null when the document has no style of that name; its current
            // style is used then.
            var defaultDimStyle = doc.DimStyles.FindName("Default") ?? doc.DimStyles.Current;
            var list = new List<Brep[]>();

            foreach (var t in subTitleText)
            {
                if (t != null)
                {
                    list.Add(t.CreateSurfaces(defaultDimStyle, 0, 0));
                }
            }
            foreach (var t in massText)
            {
                if (t != null)
                {
                    list.Add(t.CreateSurfaces(defaultDimStyle, 0, 0));
                }
            }
            foreach (var t in ciText)
            {
                if (t != null)
                {
                list.Add(t.CreateSurfaces(defaultDimStyle, 0, 0));
                }
            }
            foreach (var t in titleText)
            {
                if (t != null)
                {
                    list.Add(t.CreateSurfaces(defaultDimStyle, 0, 0));
                }
            }

            return list;
        }
    }
}
