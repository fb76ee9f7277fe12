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
    }
}
