using System;
using System.IO;
using System.Linq;
using Grasshopper.Kernel;
using System.Drawing;
using RhinoCircular.Classes;
using RhinoCircular.Properties;

namespace RhinoCircular.Components
{

    /// <summary>
    /// Grasshopper component that writes a material library to a CSV file and returns the path it
    /// wrote.
    /// </summary>
    public class exportLibrary : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the exportLibrary class.
        /// </summary>
        public exportLibrary()
          : base("Export Material Library", "RC Export ML", "Export Material Library", "RhinoCircular", "01 Material")
        { }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Material Library", "ML", "Collection of RC Materials as a library", GH_ParamAccess.item);
            pManager.AddTextParameter("File Path", "path", "Path to write material library to", GH_ParamAccess.item);
            // The name is joined to the path without adding an extension, so the default carries
            // its ".csv".
            pManager.AddTextParameter("File Name", "name", "desired name of CSV", GH_ParamAccess.item, "Material Library.csv");
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("File Path", "CSV", "Path for the CSV to which the Material Library wsa written", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // STEP 1. declare variables
            RCMaterialLibrary ML = new RCMaterialLibrary();
            string path = null;
            string name = null;

            // STEP 2. input data
            if (!DA.GetData(0, ref ML)) return;
            if (!DA.GetData(1, ref path)) return;
            if (!DA.GetData(2, ref name)) return;

            // If name is an absolute path, Path.Combine ignores path and uses name alone.
            string filePath = Path.Combine(path, name);
            
            var csv = ML.ToCSV();

            // StreamWriter creates or overwrites the file, and the using block flushes and closes
            // it even if writing throws.
            using (var writer = new StreamWriter(filePath))
            {
                // One header row, in RCMaterial.ToList's column order, which Load Material Library
                // skips when it reads the file back.
                writer.WriteLine("name,id,family,D,Pc,Pn,Ep,Sc,Se,Sm,Es");
                csv.ForEach(line =>
                {
                    // Commas inside a cell are written as backslash-comma instead of being quoted,
                    // so readers that expect standard CSV quoting will still split on them.
                    var lineToWrite = line.Select(c => c.Contains(",") ? c.Replace($"{','}", "\\,") : c).ToArray();
                    writer.WriteLine(string.Join(",", lineToWrite));
                });
            }

            DA.SetData(0, filePath);
        }

        // icon
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override Bitmap Icon => new Icon(Resources.exportLibrary, 24, 24).ToBitmap();

        public override System.Guid ComponentGuid
        {
            get { return new System.Guid("754B1603-ADDC-4A56-BBCE-F007A7D1F862"); }
        }
    }
}
