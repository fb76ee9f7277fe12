using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using RhinoCircular.Classes;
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

        /// <summary>Wires a value list holding one choice into the input, as a user picks from a list.</summary>
        public static void Choose(this GH_Document doc, GH_Component to, int input, string choice)
        {
            var list = new GH_ValueList();
            list.ListItems.Add(new GH_ValueListItem(choice, "\"" + choice + "\""));
            doc.AddObject(list, false);
            to.Params.Input[input].AddSource(list);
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

        /// <summary>
        /// Every material made here has the same shares, so every item of it has a CI of 35%:
        /// Cp = 0.3M, Cs = 0.6M, Wpc = Wsc = 0.2M, W = 0.6M, LFI = 1.3M / 2M.
        /// </summary>
        public static RCMaterial Material(string name, string family, string id, double density)
        {
            return new RCMaterial(name, family, id, density, 0.1, 0.2, 0.5, 0.4, 0.5, 0.1, 0.2);
        }

        public static RCItem Item(string name, string family, double volume, double density)
        {
            return new RCItem(name, Material(name, family, name, density), volume, 0, 0, Brep.CreateFromBox(new BoundingBox(new Point3d(0, 0, 0), new Point3d(volume, 1, 1))));
        }

        /// <summary>A box Brep as geometry referenced from a Rhino document carries it.</summary>
        public static GH_Brep Box(double x, double y, double z, Guid id = default(Guid))
        {
            return new GH_Brep(Brep.CreateFromBox(new BoundingBox(new Point3d(0, 0, 0), new Point3d(x, y, z)))) { ReferenceID = id };
        }

        /// <summary>The House: Walls (Skin) of 2 m3 brick at 1.9 and a Frame (Structure) of 1 m3 pine at 0.5.</summary>
        public static RCAssembly House()
        {
            return new RCAssembly("House", new List<RCSubAssembly>
            {
                new RCSubAssembly("Walls", new List<RCItem> { Item("Brick", "Mineral", 2, 1.9) }, "Skin"),
                new RCSubAssembly("Frame", new List<RCItem> { Item("Pine", "Timber", 1, 0.5) }, "Structure")
            });
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RhinoCircular.Tests", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Runs the action as on a machine set to that culture, such as de-DE, which writes 0,5.</summary>
        public static void InCulture(string name, Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        public static double[] Rounded(params double[] values)
        {
            return values.Select(v => Math.Round(v, 9)).ToArray();
        }
    }
}
