/*
 * Loads every concrete GH_Component type from RhinoCircular.dll in the program's folder and prints
 * each one's category, subcategory, name and icon size. It then places and wires a chain of
 * components on a GH_Document: configuration, a material library read from materials.csv, a
 * material search, two items with boxes, a sub-assembly, an assembly, and a passport feeding
 * deconstruct, display and CSV export. Place builds components from the toolbar dictionary that
 * Main fills first, so it only works after loading. Feed writes a value straight into an input,
 * and Wire makes one component's first output a source of another's input. After one NewSolution,
 * it prints every runtime message, the passport total, the display's counts and the newest
 * passport CSV in the output folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using Rhino.Geometry;
using RhinoCircular.Classes;

namespace Example
{
    /// <summary>
    /// Plays Grasshopper's part on the stand-in host: loads the plug-in, solves a short definition
    /// wired as a user wires the canvas, and reports what came out.
    /// </summary>
    static class Program
    {
        /// <summary>The loaded component types by name, as a user finds them on the toolbar.</summary>
        static Dictionary<string, Type> toolbar;

        static int Main(string[] args)
        {
            // Exactly one argument, the output folder, is needed; otherwise the usage goes to
            // standard error and the exit code is 2, against 0 on success.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- OUTPUT_FOLDER");
                return 2;
            }
            // A relative folder is resolved against the current directory. CreateDirectory leaves
            // an existing folder as it is, so repeated runs write into the same place.
            string output = Path.GetFullPath(args[0]);
            Directory.CreateDirectory(output);
            // The plug-in and materials.csv are both looked up beside the running program, not in
            // the current directory.
            string home = AppDomain.CurrentDomain.BaseDirectory;

            // 1. Load: every component type in the plug-in assembly, as Grasshopper finds them.
            Assembly plugin = Assembly.LoadFrom(Path.Combine(home, "RhinoCircular.dll"));
            // Activator.CreateInstance needs a public parameterless constructor on every type
            // found; one without it throws and ends the load. Sorting by subcategory and then name
            // fixes the printed order.
            var components = plugin.GetTypes().Where(t => typeof(GH_Component).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (GH_Component)Activator.CreateInstance(t)).OrderBy(c => c.SubCategory).ThenBy(c => c.Name).ToList();
            // ToDictionary throws if two components share a Name, and Place looks names up exactly
            // as written below.
            toolbar = components.ToDictionary(c => c.Name, c => c.GetType());
            Console.WriteLine("Loaded " + components.Count + " components:");
            foreach (GH_Component c in components)
            {
                Console.WriteLine("  " + c.Category + " / " + c.SubCategory + " / " + c.Name + " (icon " + c.Icon_24x24.Width + "x" + c.Icon_24x24.Height + ")");
            }

            // 2. Solve: a definition placed and wired on a document.
            var doc = new GH_Document();
            GH_Component config = Place(doc, "Configure Global Parameters");
            Feed(config, 0, "Example House");
            Feed(config, 1, "Zurich");
            GH_Component library = Place(doc, "Load Material Library from CSV");
            Feed(library, 0, Path.Combine(home, "materials.csv"));
            GH_Component search = Place(doc, "Search Material");
            Wire(library, search, 0);
            Feed(search, 1, "Mineral");
            GH_Component wall = Item(doc, search, "North wall", new Point3d(10, 0.3, 3));
            GH_Component pier = Item(doc, search, "Pier", new Point3d(0.5, 0.5, 3));
            GH_Component sub = Place(doc, "Construct Sub-Assembly");
            Feed(sub, 0, "Masonry");
            // Both items feed the same input 1, so the sub-assembly receives them as one list,
            // wall first and pier second, in wiring order.
            Wire(wall, sub, 1);
            Wire(pier, sub, 1);
            GH_Component assembly = Place(doc, "Construct Assembly");
            Feed(assembly, 0, "Example House");
            Wire(sub, assembly, 1);
            GH_Component passport = Place(doc, "Calculate Material Passport");
            Wire(assembly, passport, 1);
            GH_Component deconstruct = Place(doc, "Deconstruct Material Passport");
            Wire(passport, deconstruct, 0);
            GH_Component display = Place(doc, "Display Material Passport");
            // Only input 1 of the display is wired; input 0 keeps whatever it has registered, if
            // anything.
            Wire(passport, display, 1);
            GH_Component export = Place(doc, "Export Building Passport (csv)");
            Wire(passport, export, 0);
            Feed(export, 1, output);
            Feed(export, 2, true);
            // Each component is solved after the components its wired inputs come from, so the
            // order in which they were placed does not matter.
            doc.NewSolution(false);

            // 3. Report.
            Console.WriteLine();
            foreach (GH_Component c in new[] { config, library, search, wall, pier, sub, assembly, passport, deconstruct, display, export })
            {
                // Levels are visited in enum order, Blank through Error, so a component's remarks
                // print before its errors.
                foreach (GH_RuntimeMessageLevel level in Enum.GetValues(typeof(GH_RuntimeMessageLevel)))
                {
                    foreach (string message in c.RuntimeMessages(level))
                    {
                        // Long messages are cut: a 150-character message prints as its first 100
                        // characters plus "...".
                        Console.WriteLine(c.Name + " [" + level + "]: " + (message.Length > 100 ? message.Substring(0, 100) + "..." : message));
                    }
                }
            }
            // First throws when the output is empty, so this needs the passport chain to have
            // produced data; the item must also be a DataEntry, or the cast throws.
            var total = (DataEntry)deconstruct.Params.Output[0].VolatileData.AllData(true).First();
            Console.WriteLine();
            Console.WriteLine("Passport total: " + total);
            var drawn = (CustomDisplay)display.Params.Output[0].VolatileData.AllData(true).First();
            Console.WriteLine("Display drew " + drawn.Texts.Count + " texts, " + drawn.Points.Count + " points and " + drawn.Arcs.Count + " arcs");
            // Taking the file with the latest write time skips passports left in the folder by
            // earlier runs; Last throws if no passport file exists.
            string csv = new DirectoryInfo(output).GetFiles("RC_Material_Passport_*.csv").OrderBy(f => f.LastWriteTimeUtc).Last().FullName;
            Console.WriteLine("CSV written: " + csv);
            return 0;
        }

        static GH_Component Place(GH_Document doc, string name)
        {
            // An unknown name throws KeyNotFoundException. Every call makes a new instance, so the
            // two Construct Item components are independent.
            var component = (GH_Component)Activator.CreateInstance(toolbar[name]);
            doc.AddObject(component, false);
            return component;
        }

        static void Feed(GH_Component component, int input, object value)
        {
            // The value goes into branch {0} of the input. An input fed this way and left unwired
            // keeps it when solved, since only wired inputs are refilled from their sources.
            component.Params.Input[input].AddVolatileData(new GH_Path(0), 0, value);
        }

        static void Wire(GH_Component from, GH_Component to, int input)
        {
            // Only the source's first output is ever wired. Calling this again for the same input
            // adds one more source rather than replacing one.
            to.Params.Input[input].AddSource(from.Params.Output[0]);
        }

        /// <summary>A Construct Item fed a box referenced from the Rhino document by its own id.</summary>
        static GH_Component Item(GH_Document doc, GH_Component material, string name, Point3d corner)
        {
            GH_Component item = Place(doc, "Construct Item");
            Feed(item, 0, name);
            Wire(material, item, 1);
            // The box spans from the origin to the corner; for example, (10, 0.3, 3) gives a 10 by
            // 0.3 by 3 box. Each call draws a new Guid, so the two items carry different reference
            // ids.
            Feed(item, 2, new GH_Brep(Brep.CreateFromBox(new BoundingBox(new Point3d(0, 0, 0), corner))) { ReferenceID = Guid.NewGuid() });
            return item;
        }
    }
}
