using System;
using System.Linq;
using Grasshopper.Kernel;
using Xunit;

namespace RhinoCircular.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void TheHostFindsTwentyFiveComponentsWithNamesCategoriesAndIcons()
        {
            var components = typeof(RhinoCircular.Classes.RCObject).Assembly.GetTypes()
                .Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (GH_Component)Activator.CreateInstance(t)).ToList();

            Assert.Equal(25, components.Count);
            Assert.Equal(25, components.Select(c => c.ComponentGuid).Distinct().Count());
            Assert.All(components, c =>
            {
                Assert.Equal("RhinoCircular", c.Category);
                Assert.False(string.IsNullOrEmpty(c.Name));
                Assert.StartsWith("0", c.SubCategory);
                Assert.Equal(new System.Drawing.Size(24, 24), c.Icon_24x24.Size);
            });
        }
    }
}
