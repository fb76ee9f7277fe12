/*
 * Reads a comma-separated file and builds one archetype from it, which goes to the single output.
 * The header row is skipped. Each remaining row becomes one entry added through Add_1, and its
 * material is looked up by name in the library from the second input. The archetype is named after
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Grasshopper.Kernel;
using System.IO;
using System.Linq;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{
    public class loadArchetype: GH_Component
    {
        public loadArchetype() : base("Load Archetype from file", "RC Load AL", "Load Archetype from file", "RhinoCircular", "03 Sub-Assembly")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("File Path", "Path", "Path for the file to load as an Archetype", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material Library", "ML", "Material Library to use for building the Archetype", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Archetype", "Atype", "An RC Archetype for constructing prebuilt RC Sub-Assemblies", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            string path = "";
            var materialLibrary = new RCMaterialLibrary();

            // Both inputs are required; if either yields nothing, the solve stops and the output
            // stays empty.
            if (!DA.GetData(0, ref path)) { return; }
            if (!DA.GetData(1, ref materialLibrary)) { return; }

            // The first line is treated as a header and dropped, so a file with only a header
            // yields an archetype with no entries.
            List <string> csv_items = File.ReadAllLines(path).Skip(1).ToList();

            // Only the text before the first dot of the file name is kept, so "wall.v2.csv" names
            // the archetype "wall".
            var archetype = new RCArchetype(Path.GetFileName(path).Split('.')[0]);
            foreach (string csv_item in csv_items)
            {
                // Rows are split on every comma, so fields cannot hold commas and each row needs
                // at least six columns.
                string[] words = csv_item.Split(',');
                string mat_query = words[2];
                // The dictionary indexer throws when the material name in column 2 is not in the
                // library. Column 0 is parsed as an int and columns 3 to 5 as doubles with a
                // decimal point, whatever the culture. Column 3 is divided by 1000, so 250 becomes
                // 0.25.
                RCMaterial item_mat = materialLibrary.matLib[mat_query];
                archetype.Add_1(int.Parse(words[0]), item_mat, double.Parse(words[3], CultureInfo.InvariantCulture)/1000, double.Parse(words[4], CultureInfo.InvariantCulture), double.Parse(words[5], CultureInfo.InvariantCulture));
                
            }

            DA.SetData(0, archetype);
        }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override System.Drawing.Bitmap Icon => (new System.Drawing.Icon((Properties.Resources.loadArchetype), 24, 24)).ToBitmap();
        public override Guid ComponentGuid => new Guid("FF64F22F-F438-4A44-8316-9D50A3D2FFCD");
    }
}
