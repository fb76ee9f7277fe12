using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using RhinoCircular.Classes;
using RhinoCircular.Components;
using Xunit;

namespace RhinoCircular.Tests
{
    public class SubAssemblyTests
    {
        static readonly RCMaterialLibrary Library = new RCMaterialLibrary(new List<RCMaterial>
        {
            Canvas.Material("Pine", "Timber", "p-1", 0.5),
            Canvas.Material("Wool", "Organic", "w-1", 0.1),
            Canvas.Material("Board", "Timber", "b-1", 0.7)
        });

        [Fact]
        public void ConstructSubAssemblyPutsTheItemsMassInTheChosenLayer()
        {
            var doc = new GH_Document();
            var item = doc.Place(new constructItem());
            item.Feed(1, Canvas.Material("Brick", "Mineral", "b-1", 2));
            item.Feed(2, Canvas.Box(1, 2, 3));
            var construct = doc.Place(new constructSubAssembly());
            construct.Feed(0, "Facade");
            construct.Wire(1, item);
            doc.Choose(construct, 2, "Structure");
            doc.NewSolution(false);

            var sub = construct.First<RCSubAssembly>();
            Assert.Equal(new[] { "Facade", "Structure" }, new[] { sub.name, sub.SL });
            Assert.Equal(new[] { 12.0, 12, 0 }, Canvas.Rounded(sub.passport.structure.everything.M, sub.passport.total.everything.M, sub.passport.unknown.everything.M));
        }

        [Fact]
        public void AnUnwiredLayerGetsAValueListOfTheSixLayersAndAnUnknownLayerIsRefused()
        {
            var doc = new GH_Document();
            var construct = doc.Place(new constructSubAssembly());
            construct.Feed(1, Canvas.Item("Brick", "Mineral", 1, 2));
            var wrong = doc.Place(new constructSubAssembly());
            wrong.Feed(1, Canvas.Item("Brick", "Mineral", 1, 2));
            doc.Choose(wrong, 2, "Roof");
            doc.NewSolution(false);

            var list = Assert.IsType<GH_ValueList>(Assert.Single(construct.Params.Input[2].Sources));
            Assert.Equal(6, list.ListItems.Count);
            Assert.Equal("Skin", construct.First<RCSubAssembly>().SL);
            Assert.StartsWith("Not a valid Shearing Layer", Assert.Single(wrong.Errors()));
            Assert.Equal("Invalid Sub-Assembly", wrong.First<RCSubAssembly>().name);

            list.SelectItem(2);
            doc.NewSolution(false);
            Assert.Equal("Service", construct.First<RCSubAssembly>().SL);
        }

        [Fact]
        public void DeconstructSubAssemblyGivesNameItemsAndLayer()
        {
            var items = new object[] { Canvas.Item("Brick", "Mineral", 1, 1.9), Canvas.Item("Mortar", "Mineral", 0.1, 1.6) };
            var doc = new GH_Document();
            var construct = doc.Place(new constructSubAssembly());
            construct.Feed(0, "Wall");
            construct.Feed(1, items);
            doc.Choose(construct, 2, "Skin");
            var deconstruct = doc.Place(new deconstructSubAssembly());
            deconstruct.Wire(0, construct);
            doc.NewSolution(false);

            Assert.Equal("Wall", deconstruct.First<string>(0));
            Assert.Equal(items, deconstruct.Out(1));
            Assert.Equal("Skin", deconstruct.First<string>(2));
        }

        [Fact]
        public void DeconstructArchetypeGivesBackTheListsConstructArchetypeTook()
        {
            var materials = Library.matLib.Values.ToArray<object>();
            var doc = new GH_Document();
            var construct = doc.Place(new constructArchetype());
            construct.Feed(0, "Timber wall");
            construct.Feed(1, 1, 1, 2);
            construct.Feed(2, materials);
            construct.Feed(3, 200.0, 200.0, 50.0);
            construct.Feed(4, 0.6, 0.4, 1.0);
            construct.Feed(5, 0.5, 0.0, 0.1);
            var deconstruct = doc.Place(new deconstructArchetype());
            deconstruct.Wire(0, construct);
            doc.NewSolution(false);

            Assert.Empty(construct.Errors());
            Assert.Equal(0.25, construct.First<RCArchetype>().thickness, 9);
            Assert.Equal("Timber wall", deconstruct.First<string>(0));
            Assert.Equal(new object[] { 1, 1, 2 }, deconstruct.Out(1));
            Assert.Equal(materials, deconstruct.Out(2));
            Assert.Equal(new object[] { 0.2, 0.2, 0.05 }, deconstruct.Out(3));
            Assert.Equal(new object[] { 0.6, 0.4, 1.0 }, deconstruct.Out(4));
            Assert.Equal(new object[] { 0.5, 0.0, 0.1 }, deconstruct.Out(5));
        }

        [Theory]
        [InlineData(new[] { 0 }, new[] { 100.0 }, new[] { 1.0 }, "LayerNumber should not be negative or 0")]
        [InlineData(new[] { 1, 1 }, new[] { 100.0, 120.0 }, new[] { 0.5, 0.5 }, "Thickness in layerNumber 1 should be identical")]
        [InlineData(new[] { 2, 2 }, new[] { 100.0, 100.0 }, new[] { 0.6, 0.5 }, "The sum of layer fill in layerNumber 2 should be less than 1")]
        public void ConstructArchetypeReportsEachMistake(int[] layers, double[] thicknesses, double[] fills, string error)
        {
            var doc = new GH_Document();
            var construct = doc.Place(new constructArchetype());
            construct.Feed(0, "Wall");
            construct.Feed(1, layers.Cast<object>().ToArray());
            construct.Feed(2, Library.matLib.Values.Take(layers.Length).ToArray<object>());
            construct.Feed(3, thicknesses.Cast<object>().ToArray());
            construct.Feed(4, fills.Cast<object>().ToArray());
            construct.Feed(5, fills.Select(f => (object)0.0).ToArray());
            doc.NewSolution(false);

            Assert.Equal(error, Assert.Single(construct.Errors()));
        }

        [Fact]
        public void SubAssemblyFromALoadedArchetypeHasOneItemPerMaterialSizedByTheBrepsArea()
        {
            string file = Path.Combine(Canvas.TempFolder(), "Timber wall.csv");
            File.WriteAllLines(file, new[] { "layer,material,id,thickness,fill,reusability", "1,Pine,p-1,100,0.2,0.5", "1,Wool,w-1,100,0.8,0", "2,Board,b-1,20,1,0.5" });
            var id = Guid.NewGuid();
            var doc = new GH_Document();
            var load = doc.Place(new loadArchetype());
            load.Feed(0, file);
            load.Feed(1, Library);
            var fromArchetype = doc.Place(new subAssemblyFromArchetype());
            fromArchetype.Wire(0, load);
            fromArchetype.Feed(1, Canvas.Box(10, 0.3, 3, id));
            doc.Choose(fromArchetype, 2, "Skin");
            doc.NewSolution(false);

            Assert.Equal("Timber wall", load.First<RCArchetype>().name);
            var sub = fromArchetype.First<RCSubAssembly>();
            // The box's area is 2 x (3 + 0.9 + 30) = 67.8.
            Assert.Equal(new[] { "Pine", "Wool", "Board" }, sub.itemList.Select(item => item.name));
            Assert.Equal(new[] { 1.356, 5.424, 1.356 }, Canvas.Rounded(sub.itemList.Select(item => item.volume).ToArray()));
            Assert.Equal(new[] { 2.1696, 0 }, Canvas.Rounded(sub.passport.skin.everything.M, sub.passport.unknown.everything.M));
            Assert.Equal(id.ToString(), sub.guid);

            // A culture that writes decimal commas still reads the file's decimal points.
            Canvas.InCulture("de-DE", () => doc.NewSolution(false));
            Assert.Equal(new[] { 1.356, 5.424, 1.356 }, Canvas.Rounded(fromArchetype.First<RCSubAssembly>().itemList.Select(item => item.volume).ToArray()));
        }

        [Fact]
        public void SubAssembliesFromAnArchetypeFileGiveOneSubAssemblyPerRunOfLayerNames()
        {
            string file = Path.Combine(Canvas.TempFolder(), "Floor.csv");
            File.WriteAllLines(file, new[]
            {
                "layer,material,id,thickness,fill,reusability,layer name",
                "1,Pine,p-1,100,1,0,Structure",
                "2,Board,b-1,20,1,0,Structure",
                "1,Pine,p-1,50,1,0,Skin",
                "2,Wool,w-1,50,1,0,Skin",
                "3,Board,b-1,10,0.5,0,Skin"
            });
            var doc = new GH_Document();
            var load = doc.Place(new loadArchetypeAsAssembly());
            load.Feed(0, file);
            load.Feed(1, Library);
            load.Feed(2, Canvas.Box(1, 1, 1));
            doc.NewSolution(false);

            var subs = load.Out().Cast<RCSubAssembly>().ToList();
            Assert.Equal(new[] { "FloorLayer_0", "FloorLayer_1" }, subs.Select(sub => sub.name));
            Assert.Equal(new[] { "Structure", "Skin" }, subs.Select(sub => sub.SL));
            Assert.Equal(new[] { 2, 3 }, subs.Select(sub => sub.itemList.Count));
            // Area 6: 0.1 x 6 x 0.5 + 0.02 x 6 x 0.7 and 0.05 x 6 x 0.5 + 0.05 x 6 x 0.1 + 0.01 x 6 x 0.5 x 0.7.
            Assert.Equal(new[] { 0.384, 0.201 }, Canvas.Rounded(subs[0].passport.structure.everything.M, subs[1].passport.skin.everything.M));

            // A culture that writes decimal commas still reads the file's decimal points.
            Canvas.InCulture("de-DE", () => doc.NewSolution(false));
            Assert.Equal(0.201, load.Out().Cast<RCSubAssembly>().Last().passport.skin.everything.M, 9);
        }

        [Fact]
        public void ArchetypeThicknessSumsTheLayersOfEitherFormAndTheirListsReadBack()
        {
            RCMaterial pine = Library.matLib["p-1"];
            var listed = new RCArchetype("Listed");
            listed.Add(1, pine, 0.2, 1, 0);
            listed.Add(3, pine, 0.05, 1, 0);
            var layer = new RCArchetypeLayer_1(1, pine, 0.2, 0.5, 0.1);
            layer.AddMaterial(1, Library.matLib["w-1"], 0.2, 0.5, 0);
            var layered = new RCArchetype("Layered");
            layered.Add(layer);
            layered.Add(new RCArchetypeLayer_1(2, pine, 0.05, 1, 0));

            Assert.Equal(new[] { 0.25, 0.25 }, Canvas.Rounded(listed.thickness, layered.thickness));
            Assert.Equal(new[] { "1,1", "0.2,0.2", "0.5,0.5", "0.1,0" }, layer.ToList());
        }

        [Fact]
        public void EachShearingLayerNameHoldsItsOwnMassAndAnyOtherGoesToUnknown()
        {
            var layers = new Dictionary<string, Func<RCMaterialPassportData, ShearingLayer>>
            {
                { "Skin", p => p.skin }, { "Structure", p => p.structure }, { "Service", p => p.service },
                { "Spaceplan", p => p.spaceplan }, { "Stuff", p => p.stuff }, { "skin", p => p.unknown }
            };
            foreach (var layer in layers)
            {
                var sub = new RCSubAssembly("Sub", new List<RCItem> { Canvas.Item("Brick", "Mineral", 2, 2) }, layer.Key);
                sub.Calc();

                Assert.Equal(new[] { 4.0, 4 }, Canvas.Rounded(layer.Value(sub.passport).everything.M, sub.passport.total.everything.M));
            }
        }
    }
}
