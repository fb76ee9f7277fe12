/*
 * Builds two sub-assemblies on the canvas, each from one fed item and a layer picked from a value
 * list. It checks that constructAssembly gathers them in wiring order together with their masses,
 * and that deconstructAssembly hands back a ready assembly's list.
 */
using Grasshopper.Kernel;
using RhinoCircular.Classes;
using RhinoCircular.Components;
using Xunit;

namespace RhinoCircular.Tests
{
    public class AssemblyTests
    {
        [Fact]
        public void ConstructAssemblyGathersTheSubAssembliesAndTheirMass()
        {
            var doc = new GH_Document();
            var walls = doc.Place(new constructSubAssembly());
            walls.Feed(1, Canvas.Item("Brick", "Mineral", 2, 1.9));
            doc.Choose(walls, 2, "Skin");
            var frame = doc.Place(new constructSubAssembly());
            frame.Feed(1, Canvas.Item("Pine", "Timber", 1, 0.5));
            doc.Choose(frame, 2, "Structure");
            var construct = doc.Place(new constructAssembly());
            construct.Wire(1, walls);
            construct.Wire(1, frame);
            doc.NewSolution(false);

            var assembly = construct.First<RCAssembly>();
            assembly.Calc();
            // Input 0 is never fed, so this is the name the component falls back to.
            Assert.Equal("My Assembly", assembly.name);
            Assert.Equal(new[] { walls.First<RCSubAssembly>(), frame.First<RCSubAssembly>() }, assembly.subList);
            // Brick at 2 m3 and density 1.9 gives 3.8 in the skin, and pine at 1 m3 and 0.5 gives
            // 0.5 in the structure; the total adds them to 4.3.
            Assert.Equal(new[] { 3.8, 0.5, 4.3 }, Canvas.Rounded(assembly.passport.skin.everything.M, assembly.passport.structure.everything.M, assembly.passport.total.everything.M));
        }

        [Fact]
        public void DeconstructAssemblyGivesItsSubAssemblies()
        {
            var house = Canvas.House();
            var doc = new GH_Document();
            var deconstruct = doc.Place(new deconstructAssembly());
            deconstruct.Feed(0, house);
            doc.NewSolution(false);

            Assert.Equal(house.subList, deconstruct.Out());
        }
    }
}
