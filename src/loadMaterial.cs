using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using System.IO;

namespace RhinoCircular
{
  /// <summary>
  /// Reads a CSV file into a material library, with one material per row after the header.
  /// </summary>
  public class loadMaterial : GH_Component
  {
    /// <summary>
    /// Initializes a new instance of the loadMaterial class.
    /// </summary>
    public loadMaterial()
      : base("Load Material Library from CSV", "RC Load ML",
          "Load Material Library from CSV",
          "RhinoCircular", "01 Material")
    {
    }

    /// <summary>
    /// Registers all the input parameters for this component.
    /// </summary>
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // Generic input; GetData must still turn it into a string path or the solve stops.
      pManager.AddGenericParameter("CSV File Path", "CSV", "Path for the CSV to load into a Material Library", GH_ParamAccess.item);
    }

    /// <summary>
    /// Registers all the output parameters for this component.
    /// </summary>
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      // Registered with list access while a single library object is set as the output.
      pManager.AddGenericParameter("Material Library", "ML", "Collection of RC Materials as a Library", GH_ParamAccess.list);
    }

    /// <summary>
    /// This is the method that actually does the work.
    /// </summary>
    /// <param name="DA">The DA object can be used to retrieve data from input parameters and
    /// to store data in output parameters.</param>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // Let's initiate some values.
      Classes.RCMaterialLibrary csvRead = new Classes.RCMaterialLibrary();
      // The file is read in full every time the solve runs; if the path is missing or unreadable,
      // ReadAllLines throws.
      string csvFilePath = "";
      List<Classes.RCMaterial> materials = new List<Classes.RCMaterial>();
      

      // We are going to grab the csv file path
      if (!DA.GetData(0, ref csvFilePath)) return;

      // Loop through the file and convert every row into an object and append to output list
      string[] lines = File.ReadAllLines(csvFilePath);
      // Start at index 1 to skip first row (header)
      for (int i = 1; i < lines.Length; i++)
      {
        // Seperate row into a list by spliting by comma
        string[] items = lines[i].Split(',');

        // Skip empty lines
        if (string.IsNullOrEmpty(items[0])) continue;

        // Load into temp variable
        Classes.RCMaterial whileLoopMaterial = new Classes.RCMaterial();
        // The split fields are used in column order; the plain comma split does not handle quoted
        // fields that contain commas.
        whileLoopMaterial.Load(items);

        // Add to output list
        csvRead.Add(whileLoopMaterial);

      }

      // Set the outputs.
      DA.SetData(0, csvRead);
    }
    
    /// <summary>
    /// Provides an Icon for the component.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override System.Drawing.Bitmap Icon
    {
      get
      {
        //Return a 24x24 pixel bitmap to represent this GH component.
        return new System.Drawing.Icon(Properties.Resources.loadMaterial, 24, 24).ToBitmap();
      }
    }

    /// <summary>
    /// Gets the unique ID for this component. Do not change this ID after release.
    /// </summary>
    public override Guid ComponentGuid
    {
      // Saved definitions reference this GUID, so it must stay fixed.
      get { return new Guid("940784B4-7829-4DD9-9C2C-9DBC38B79791"); }
    }
  }
}
