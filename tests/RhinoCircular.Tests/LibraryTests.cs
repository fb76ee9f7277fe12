/*
 * Checks the drawing helpers by counting what they build (meshes, curves, texts and Breps), and
 * checks that ListOfListsToTree keeps one branch per list.
 */
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Rhino;
using Rhino.Geometry;
using RhinoCircular.Classes;
using Xunit;

namespace RhinoCircular.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void DataRingGivesOneRingPerPercentageThenTheTotalsText()
        {
            // The NaN share is not skipped: it is one of the three rings.
            var ring = new DataRing(RhinoDoc.ActiveDoc, new Point3d(0, 0, 0), 30, new List<double> { 50, double.NaN, 100 }, 42.5);

            // Three ring meshes and offset curves, then one mesh and twelve edges for "42.50%".
            Assert.Equal(new[] { 4, 15 }, new[] { ring.meshes.Count, ring.curves.Count });
        }

        [Fact]
        public void DataTableLaysOutItsTextAndRebuildsItAsBreps()
        {
            var doc = RhinoDoc.ActiveDoc;
            var table = new DataTable(doc, new Point3d(0, 0, 0), 1, "Totals", new List<string> { "Total:", "Glass:" }, new List<string> { "4.3", "0" }, new List<string> { "35", "NaN" });

            // A percent sign is appended to each CI value, NaN included.
            Assert.Equal(new[] { "35%", "NaN%" }, table.ciText.Select(text => text.PlainText));
            Assert.Equal(new[] { 1, 2, 2, 2 }, new[] { table.titleText.Count, table.subTitleText.Count, table.massText.Count, table.ciText.Count });
            // Seven texts (one title, two subtitles, two masses and two CIs) each give one mesh
            // and twelve box edges.
            Assert.Equal(new[] { 7, 7 * 12 }, new[] { table.meshes.Count, table.curves.Count });
            Assert.Equal(7, table.ToBrep(doc).Count);
        }

        [Fact]
        public void ListOfListsToTreeGivesOneBranchPerListEmptyOnesIncluded()
        {
            var tree = DisplayPassport.ListOfListsToTree(new List<List<int>> { new List<int> { 1, 2 }, new List<int>(), new List<int> { 3 } });

            // List i of the outer list sits at path (0, i), and the empty middle list keeps its
            // branch.
            Assert.Equal(new[] { new GH_Path(0, 0), new GH_Path(0, 1), new GH_Path(0, 2) }, tree.Paths);
            Assert.Empty(tree.Branch(new GH_Path(0, 1)));
            Assert.Equal(new[] { 3 }, tree.Branch(new GH_Path(0, 2)));
        }
    }
}
