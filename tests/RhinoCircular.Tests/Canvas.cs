using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Xunit;

// The plug-in keeps its displays and export latches in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RhinoCircular.Tests
{
    /// <summary>Plays the user's part on the stand-in canvas: place, feed, wire, solve, read.</summary>
    static class Canvas
    {
        public static T Place<T>(this GH_Document doc, T component) where T : GH_Component
        {
            doc.AddObject(component, false);
            return component;
        }

        public static void Feed(this GH_Component component, int input, params object[] values)
        {
            IGH_Param param = component.Params.Input[input];
            param.VolatileData.ClearData();
            foreach (object value in values)
            {
                param.AddVolatileData(new GH_Path(0), 0, value);
            }
        }

        public static void Wire(this GH_Component to, int input, GH_Component from, int output = 0)
        {
            to.Params.Input[input].AddSource(from.Params.Output[output]);
        }

        public static List<object> Out(this GH_Component component, int output = 0)
        {
            return component.Params.Output[output].VolatileData.AllData(true).ToList();
        }

        public static T First<T>(this GH_Component component, int output = 0)
        {
            return (T)component.Out(output).First();
        }

        public static IList<string> Errors(this GH_Component component)
        {
            return component.RuntimeMessages(GH_RuntimeMessageLevel.Error);
        }
    }
}
