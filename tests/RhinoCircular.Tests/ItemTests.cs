/*
 * Checks the item components and RCItem's own arithmetic. constructItem takes its volume and
 * reference id from a box, deconstructItem gives back its inputs, and dfd sets a reusable fraction
 * and recomputes. The constructor's mass split is then traced on a glass pane.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Grasshopper.Kernel;
using RhinoCircular.Classes;
using RhinoCircular.Components;
using Xunit;

namespace RhinoCircular.Tests
{
    public class ItemTests
    {
        [Fact]
        public void ConstructItemTakesTheBrepsVolumeAndItsReferenceId()
        {
            var id = Guid.NewGuid();
            var doc = new GH_Document();
            var construct = doc.Place(new constructItem());
            construct.Feed(0, "Wall");
            construct.Feed(1, Canvas.Material("Brick", "Mineral", "b-1", 2));
            construct.Feed(2, Canvas.Box(2, 3, 4, id));
            doc.NewSolution(false);

            var item = construct.First<RCItem>();
            // The 2 by 3 by 4 box gives 24 m3, which at density 2 is a mass of 48.
            Assert.Equal(24, item.volume, 9);
            Assert.Equal(48, item.passport.total.everything.M, 9);
            // The item keeps the reference id as a string, while output 1 gives the Guid itself.
            Assert.Equal(id.ToString(), item.guid);
            Assert.Equal(id, construct.First<Guid>(1));
        }

        [Fact]
        public void DeconstructItemGivesNameMaterialVolumeAndReusedFraction()
        {
            var material = Canvas.Material("Pine", "Timber", "p-1", 0.5);
            var doc = new GH_Document();
            var construct = doc.Place(new constructItem());
            construct.Feed(0, "Beam");
            construct.Feed(1, material);
            construct.Feed(2, Canvas.Box(5, 0.2, 0.2));
            construct.Feed(3, 0.25);
            var deconstruct = doc.Place(new deconstructItem());
            deconstruct.Wire(0, construct);
            doc.NewSolution(false);

            Assert.Equal("Beam", deconstruct.First<string>(0));
            Assert.Same(material, deconstruct.First<RCMaterial>(1));
            // The 5 by 0.2 by 0.2 box gives 0.2 m3, and 0.25 is the reused fraction fed at input
            // 3.
            Assert.Equal(new[] { 0.2, 0.25 }, Canvas.Rounded(deconstruct.First<double>(2), deconstruct.First<double>(3)));
        }

        [Fact]
        public void DesignedForDisassemblySetsTheReusableFractionAndRecalculates()
        {
            var doc = new GH_Document();
            var construct = doc.Place(new constructItem());
            construct.Feed(1, Canvas.Material("Steel", "Metal", "s-1", 3));
            construct.Feed(2, Canvas.Box(1, 1, 2));
            var dfd = doc.Place(new dfd());
            dfd.Wire(0, construct);
            dfd.Feed(1, 0.5);
            doc.NewSolution(false);

            var item = dfd.First<RCItem>();
            Assert.Equal(0.5, item.Sui);
            // The 1 by 1 by 2 steel box weighs 2 × 3 = 6, and with half of it reusable the
            // reusable mass is 3, both for the item and in its passport.
            Assert.Equal(new[] { 3.0, 3 }, Canvas.Rounded(item.Msui, item.passport.total.everything.Msu));
            // The balloon gives each layer's everything, then glass, metal, mineral, plastic, timber and organic.
            string total = Assert.Single(construct.RuntimeMessages(GH_RuntimeMessageLevel.Blank)).Split(';')[0];
            // The pattern takes the first value of each pair. Steel's 6 appears under everything
            // and under metal, and every other family is 0.
            Assert.Equal(new[] { "6", "0", "6", "0", "0", "0", "0" }, Regex.Matches(total, @"\[\(([^,]*),").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void CalcSplitsTheMassByReuseAndTheMaterialsShares()
        {
            var glass = new RCMaterial("Pane", "Glass", "g-1", 2.4, 0.1, 0.5, 0.8, 0.6, 0.5, 0.3, 0.1);
            var item = new RCItem("Pane", glass, 2, 0.25, 0.5, null);

            // Mi 4.8; Mpui 1.2 and the other 3.6 by Pc and Pn; Msui 2.4 and the other 2.4 by Sm, Sc, Se.
            Assert.Equal(new[] { 4.8, 1.2, 1.8, 0.36, 2.4, 0.24, 1.44, 0.72, 0.45, 0.72 },
                Canvas.Rounded(item.Mi, item.Mpui, item.Mpci, item.Mpni, item.Msui, item.Msmi, item.Msci, item.Msei, item.Wpci, item.Wsci));
            // The pane's 4.8 is counted in the unknown layer under glass, its material's family,
            // and none of it under metal.
            Assert.Equal(new[] { 4.8, 0, 4.8 }, Canvas.Rounded(item.passport.unknown.glass.M, item.passport.unknown.metal.M, item.passport.total.everything.M));

            var stone = new RCItem("Stone", new RCMaterial("Stone", "Stone", "s-1", 2.4, 0, 0, 1, 0, 0, 0, 0), 2, 0, 0, null);
            Assert.Equal(4.8, stone.Mi, 9);
            // Stone is none of the six families, so its 4.8 kg is left out of the passport total.
            Assert.Equal(0, stone.passport.total.everything.M);
        }
    }
}
