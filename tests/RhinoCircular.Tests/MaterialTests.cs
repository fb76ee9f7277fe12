using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using RhinoCircular.Classes;
using RhinoCircular.Components;
using Xunit;

namespace RhinoCircular.Tests
{
    public class MaterialTests
    {
        [Fact]
        public void ConstructMaterialGivesTheMaterialAndRefusesAnUnknownFamily()
        {
            var doc = new GH_Document();
            var construct = doc.Place(new constructMaterial());
            construct.Feed(0, "Oak");
            construct.Feed(1, "Timber");
            construct.Feed(2, 700.0);
            doc.NewSolution(false);

            var material = construct.First<RCMaterial>();
            Assert.Equal(new[] { "Oak", "Timber" }, new[] { material.name, material.family });
            Assert.Equal(700, material.D);
            Assert.Empty(construct.Errors());

            construct.Feed(1, "timber");
            doc.NewSolution(false);

            Assert.Contains("Not a valid  Material Family", Assert.Single(construct.Errors()));
            Assert.Equal("Invalid Material", construct.First<RCMaterial>().name);
        }

        [Fact]
        public void DeconstructMaterialGivesTheElevenFieldsInOrder()
        {
            var doc = new GH_Document();
            var construct = doc.Place(new constructMaterial());
            object[] inputs = { "Float glass", "Glass", 2500.0, 0.11, 0.22, 0.33, 0.44, 0.55, 0.66, 0.77 };
            for (int i = 0; i < inputs.Length; i++)
            {
                construct.Feed(i, inputs[i]);
            }
            var deconstruct = doc.Place(new deconstructMaterial());
            deconstruct.Wire(0, construct);
            doc.NewSolution(false);

            Assert.Equal(new object[] { "Float glass", "Glass" }, new[] { deconstruct.First<string>(0), deconstruct.First<string>(1) });
            Assert.True(Guid.TryParse(deconstruct.First<string>(2), out Guid id));
            Assert.Equal(new[] { 2500, 0.11, 0.22, 0.33, 0.44, 0.55, 0.66, 0.77 }, Enumerable.Range(3, 8).Select(i => deconstruct.First<double>(i)));
        }

        [Fact]
        public void LoadMaterialLibraryReadsEveryRowAfterTheHeaderKeyedById()
        {
            string file = Path.Combine(Canvas.TempFolder(), "materials.csv");
            File.WriteAllLines(file, new[]
            {
                "name,id,family,D,Pc,Pn,Ep,Sc,Se,Sm,Es",
                "Steel,m-1,Metal,7.85,0.2,0,0.9,0.8,0,0,0.95",
                "",
                "Pine,m-2,Timber,0.45,0,1,0.01,0.1,0.6,0.2,0.75"
            });
            var doc = new GH_Document();
            var load = doc.Place(new loadMaterial());
            load.Feed(0, file);
            doc.NewSolution(false);

            var library = load.First<RCMaterialLibrary>();
            Assert.Equal(new[] { "m-1", "m-2" }, library.matLib.Keys);
            RCMaterial pine = library.matLib["m-2"];
            Assert.Equal(new[] { "Pine", "Timber" }, new[] { pine.name, pine.family });
            Assert.Equal(new[] { 0.45, 0, 1, 0.01, 0.1, 0.6, 0.2, 0.75 }, new[] { pine.D, pine.Pc, pine.Pn, pine.Ep, pine.Sc, pine.Se, pine.Sm, pine.Es });
        }

        [Fact]
        public void AddToMaterialLibraryStartsFromAnEmptyLibraryOrTheOneWired()
        {
            var doc = new GH_Document();
            var add = doc.Place(new appendLibrary());
            // Grasshopper clears the data seeded in an unwired input before it collects.
            add.Params.Input[0].VolatileData.ClearData();
            add.Feed(1, Canvas.Material("Brick", "Mineral", "b-1", 1.9), Canvas.Material("Glass", "Glass", "g-1", 2.5));
            var addMore = doc.Place(new appendLibrary());
            addMore.Wire(0, add);
            addMore.Feed(1, Canvas.Material("Oak", "Timber", "o-1", 0.7));
            doc.NewSolution(false);

            Assert.Equal(new[] { "b-1", "g-1" }, add.First<RCMaterialLibrary>().matLib.Keys);
            Assert.Equal(new[] { "b-1", "g-1", "o-1" }, addMore.First<RCMaterialLibrary>().matLib.Keys);
        }

        [Fact]
        public void AnExportedLibraryLoadsBackWhole()
        {
            var brick = Canvas.Material("Brick", "Mineral", "b-1", 1.9);
            var doc = new GH_Document();
            var export = doc.Place(new exportLibrary());
            export.Feed(0, new RCMaterialLibrary(new List<RCMaterial> { brick, Canvas.Material("Glass", "Glass", "g-1", 2.5) }));
            export.Feed(1, Canvas.TempFolder());
            export.Feed(2, "library.csv");
            var load = doc.Place(new loadMaterial());
            load.Wire(0, export);
            doc.NewSolution(false);

            var library = load.First<RCMaterialLibrary>();
            Assert.Equal(new[] { "b-1", "g-1" }, library.matLib.Keys);
            Assert.Equal(brick.ToList(), library.matLib["b-1"].ToList());

            // A culture that writes decimal commas still writes and reads decimal points.
            Canvas.InCulture("de-DE", () => doc.NewSolution(false));
            Assert.Equal(1.9, load.First<RCMaterialLibrary>().matLib["b-1"].D);
        }

        [Fact]
        public void SearchMaterialFiltersByFamilyNameAndIdAndReportsMistakes()
        {
            var library = new RCMaterialLibrary(new List<RCMaterial>
            {
                Canvas.Material("Brick", "Mineral", "b-1", 1.9),
                Canvas.Material("Limestone", "Mineral", "l-1", 2.6),
                Canvas.Material("Pine", "Timber", "p-1", 0.5)
            });
            var doc = new GH_Document();
            var search = doc.Place(new selectMaterial());
            search.Feed(0, library);
            search.Feed(1, "mineral");
            search.Feed(2, "stone");
            doc.NewSolution(false);
            Assert.Equal("Limestone", Assert.IsType<RCMaterial>(Assert.Single(search.Out())).name);

            search.Feed(3, "b-1");
            doc.NewSolution(false);
            Assert.Empty(search.Out());
            Assert.StartsWith("No matches found", Assert.Single(search.RuntimeMessages(GH_RuntimeMessageLevel.Warning)));

            search.Feed(1, "Wood");
            doc.NewSolution(false);
            Assert.StartsWith("Not a valid  Material Family", Assert.Single(search.Errors()));
        }

        [Fact]
        public void LoadReadsTheColumnsThatToListWrites()
        {
            var original = new RCMaterial("Pane", "Glass", "g-1", 2.5, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7);
            var copy = new RCMaterial();

            Assert.Equal(original.ToString(), copy.Load(original.ToList().ToArray()));
            Assert.Equal(original.ToList(), copy.ToList());
            Assert.Equal(new[] { 0.1, 0.2, 0.5, 0.6, 0.7 }, new[] { copy.Pn, copy.Pc, copy.Es, copy.Se, copy.Sm });
        }

        [Fact]
        public void LoadWithoutANameLeavesAnEmptyMaterialAndABlankIdGetsAGuid()
        {
            var material = Canvas.Material("Brick", "Mineral", "b-1", 1.9);

            Assert.Equal("Did not Load", material.Load(new[] { " ", "x-1", "Glass", "1", "0", "0", "0.5", "0", "0", "0", "0" }));
            Assert.Equal(new[] { "", "", "" }, new[] { material.name, material.id, material.family });
            Assert.Equal(new[] { 0, 0.01 }, new[] { material.D, material.Ep });

            material.Load(new[] { "Sand", " ", "Mineral", "1.6", "0", "0", "0.5", "0", "0", "0", "0" });
            Assert.True(Guid.TryParse(material.id, out Guid id));
        }

        [Fact]
        public void ChecksMatchAnEmptySearchOrTheirOwnValue()
        {
            var material = Canvas.Material("Red brick", "Mineral", "b-1", 1.9);

            Assert.All(new[] { material.CheckID(""), material.CheckID("b-1"), material.CheckFamily(null), material.CheckFamily("Mineral"), material.CheckName(" "), material.CheckName("brick") }, Assert.True);
            Assert.All(new[] { material.CheckID("b-2"), material.CheckFamily("mineral"), material.CheckName("Brick") }, Assert.False);
        }

        [Fact]
        public void ALibraryRefusesASecondMaterialWithTheSameId()
        {
            var library = new RCMaterialLibrary(Canvas.Material("Brick", "Mineral", "b-1", 1.9));
            var other = new RCMaterialLibrary(new List<RCMaterial>
            {
                Canvas.Material("Glass", "Glass", "g-1", 2.5),
                Canvas.Material("Old brick", "Mineral", "b-1", 1.8),
                Canvas.Material("Oak", "Timber", "o-1", 0.7)
            });

            Assert.Throws<ArgumentException>(() => library.Add(Canvas.Material("Other brick", "Mineral", "b-1", 1.8)));
            Assert.Throws<ArgumentException>(() => library.Add(other));
            Assert.Equal(new[] { "b-1", "g-1" }, library.matLib.Keys);
        }
    }
}
