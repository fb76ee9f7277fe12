/*
 * Reads the same comma-separated layout as the single archetype loader, but splits the rows into
 * runs by the value in column 6 and builds one archetype per run. Each archetype is turned into
 * items on the input Brep, using the Brep's full surface area. Each is wrapped in a sub-assembly
 * that carries the run's column-6 value and the archetype's layer thickness. The sub-assemblies go
 * to one list output in file order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Grasshopper.Kernel;
using System.IO;
using System.Linq;
using RhinoCircular.Classes;
using Rhino.Geometry;

namespace RhinoCircular.Components
{
    public class loadArchetypeAsAssembly: GH_Component
    {
        public loadArchetypeAsAssembly() : base("Sub-Assemblies from Archetype file", "RC Load Archetype As SubAssemblies", "Sub-Assemblies from Archetype file", "RhinoCircular", "03 Sub-Assembly")
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("File Path", "Path", "Path for the file to load as SubAssemblies", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material Library", "ML", "Material Library to use for building the SubAssemblies", GH_ParamAccess.item);
            pManager.AddGenericParameter("Geometry", "Geo", "Geometry of the SubAssemblies (m)", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SubAssemblies", "A", "SubAssemblies composed of multiple sub-assemblies, such as a building, house or project", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            string path = "";
            var materialLibrary = new RCMaterialLibrary();
            Brep brep = null;

            if (!DA.GetData(0, ref path)) { return; }
            if (!DA.GetData(1, ref materialLibrary)) { return; }
            if (!DA.GetData(2, ref brep)) { return; }

            List<string> csv_items = File.ReadAllLines(path).Skip(1).ToList();
            // Element 0, the text before the first dot of the file name, prefixes every archetype
            // name.
            string[] layerNames = Path.GetFileName(path).Split('.');
            // The area is computed once and the same value is passed to every archetype, so each
            // sub-assembly is sized against the whole Brep.
            double fullArea = AreaMassProperties.Compute(brep, true, false, false, false).Area;
            List<RCSubAssembly> subAList = new List<RCSubAssembly>();
            // Counts runs, not rows, so a file named "wall.csv" gives the names "wallLayer_0",
            // "wallLayer_1" and so on.
            int layersCounter = 0;
            for (int i = 0; i < csv_items.Count; i++)
            {
                RCArchetype archetype = new RCArchetype(layerNames[0]+"Layer_"+layersCounter);
                // Runs are only consecutive rows: column-6 values A, A, B, A give three
                // sub-assemblies, with two rows, one row and one row.
                string currentlayer = csv_items[i].Split(',')[6];
                // The inner loop consumes rows while column 6 matches and moves i to the last row
                // it consumed, so the outer i++ lands on the first row of the next run, or ends
                // the loop after the last run.
                for (int j = i; j < csv_items.Count; j++)
                {
                    string[] words = csv_items[j].Split(',');
                    if (words[6] != currentlayer)
                    {
                        break;
                    }
                    string mat_query = words[2];
                    RCMaterial item_mat = materialLibrary.matLib[mat_query];
                    archetype.Add_1(int.Parse(words[0]), item_mat, double.Parse(words[3], CultureInfo.InvariantCulture)/1000, double.Parse(words[4], CultureInfo.InvariantCulture), double.Parse(words[5], CultureInfo.InvariantCulture));
                    i = j;
                }
                // currentlayer, the column-6 value shared by the run, is passed as the
                // sub-assembly's third argument.
                subAList.Add( new RCSubAssembly(archetype.name, archetype.ToItems(fullArea, brep), currentlayer, archetype.GetItemsLayerThickness()) ) ;
                layersCounter++;
            }

            DA.SetDataList(0, subAList);
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon => (new System.Drawing.Icon((Properties.Resources.loadArchetype), 24, 24)).ToBitmap();
        public override Guid ComponentGuid => new Guid("30DD869B-670F-4EEE-A937-F53B477B2833");
    }
}
