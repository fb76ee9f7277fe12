using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using RhinoCircular.Classes;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace RhinoCircular.Components
{
  /// <summary>
  /// Merges an incoming material library and a list of materials into a new library without
  /// modifying the input library object.
  /// </summary>
  public class appendLibrary : GH_Component
  {
    /// <summary>
    /// Initializes a new instance of the appendLibrary class.
    /// </summary>
    public appendLibrary()
      : base("Add to Material Library", "RC Add Mat",
          "Add a Material to Material Library",
          "RhinoCircular", "01 Material")
    {
    }

    /// <summary>
    /// Registers all the input parameters for this component.
    /// </summary>
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Material Library", "ML", "Collection of RC Materials as a library", GH_ParamAccess.item);
      // Grasshopper clears this seed before it collects data, so the input is optional: with only
      // materials connected they go into the empty library that SolveInstance starts from.
      pManager[0].Optional = true;
      // Seeds the library input with an empty library at path {0;0}.
      pManager[0].VolatileData.ClearData();
      pManager[0].AddVolatileData(new Grasshopper.Kernel.Data.GH_Path(0, 0), 0, new RhinoCircular.Classes.RCMaterialLibrary());
      // List access: all connected materials arrive in a single solve rather than one solve per
      // material.
      pManager.AddGenericParameter("RC Material", "M", "RC material with specifications", GH_ParamAccess.list);
    }

    /// <summary>
    /// Registers all the output parameters for this component.
    /// </summary>
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Material Library", "ML", "A collection of RC Materials as a library with the new materials added", GH_ParamAccess.item);
    }

    /// <summary>
    /// This is the method that actually does the work.
    /// </summary>
    /// <param name="DA">The DA object can be used to retrieve data from input parameters and
    /// to store data in output parameters.</param>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      RCMaterialLibrary materialLibraryIn = new RCMaterialLibrary();
      RCMaterialLibrary materialLibraryOut = new RCMaterialLibrary();
      List<RCMaterial> materialIn = new List<RCMaterial>();

      // Without materials the solve stops and the output is left empty.
      DA.GetData(0, ref materialLibraryIn);
      if (!DA.GetDataList(1, materialIn)) return;
      // Existing library entries go in first and the new materials after them, so the output keeps
      // this order.
      materialLibraryOut.Add(materialLibraryIn);
      materialLibraryOut.Add(materialIn);
      DA.SetData(0, materialLibraryOut);
    }

    /// <summary>
    /// Provides an Icon for the component.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override System.Drawing.Bitmap Icon
    {
      get
      {
        return new System.Drawing.Icon(Properties.Resources.appendLibrary, new System.Drawing.Size(24, 24)).ToBitmap();
      }
    }


    /// <summary>
    /// Gets the unique ID for this component. Do not change this ID after release.
    /// </summary>
    public override Guid ComponentGuid
    {
        // Saved definitions reference this GUID, so it must stay fixed.
        get { return new Guid("9EA0BB0F-B447-475B-A540-C62CF1078BC4"); }
    }
  }
}
