using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using RhinoCircular.Classes;
using Grasshopper.Kernel.Types;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace RhinoCircular.Components
{
  /// <summary>
  /// Makes an RC item from a material and closed geometry, whose volume sets the quantity of
  /// material.
  /// </summary>
  public class constructItem : GH_Component
  {
    /// <summary>
    /// Initializes a new instance of the constructItem class.
    /// </summary>
    public constructItem()
      : base("Construct Item", "RC Const Item",
          "Construct a Rhino Circular Item from name, material, geometry (volume, m3), and fraction from reuse",
          "RhinoCircular", "02 Item")
    {
    }

    /// <summary>
    /// Registers all the input parameters for this component.
    /// </summary>
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Item Name", "n", "Name of RC Item", GH_ParamAccess.item, "Item");
      pManager.AddGenericParameter("RC Material", "M", "RC Material with specifications", GH_ParamAccess.item);
      // Geometry is read as a Brep, so only inputs Grasshopper can convert to a Brep will pass.
      pManager.AddGeometryParameter("Geometry", "Geo", "Geometry of the item (m)", GH_ParamAccess.item);
      // Reuse share defaults to 0, meaning no part of the item mass comes from reuse.
      pManager.AddNumberParameter("Reused (%)", "Pui", "Fraction of item mass from reuse (as % of item mass)", GH_ParamAccess.item, 0);

    }

    /// <summary>
    /// Registers all the output parameters for this component.
    /// </summary>
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("RC Item", "I", "RC Item with material and volume", GH_ParamAccess.item);
      pManager.AddGenericParameter("GUID", "GUID", "GUID", GH_ParamAccess.item);
    }

    /// <summary>
    /// This is the method that actually does the work.
    /// </summary>
    /// <param name="DA">The DA object can be used to retrieve data from input parameters and
    /// to store data in output parameters.</param>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = null;
      RCMaterial material = null;
      Brep geometry = null;
      double fromReuse = 0;

      if (!DA.GetData(0, ref name)) return;
      if (!DA.GetData(1, ref material)) return;
      if (!DA.GetData(2, ref geometry)) return;
      if (!DA.GetData(3, ref fromReuse)) return;

      IGH_GeometricGoo bGeo = null;
      // Input 2 is read again as goo so the Rhino object reference can be taken, which a plain
      // Brep lacks.
      DA.GetData(2, ref bGeo);
      // Geometry not referenced from the Rhino document gives an empty GUID here.
      Guid id = bGeo.ReferenceID;

      // Calculate the volume
      double volume = VolumeMassProperties.Compute(geometry, true, false, false, false).Volume;

      // Volume is in model units cubed; the item is correct in m3 only if the model is set to
      // metres.
      RCItem item = new RCItem(name, material, volume, fromReuse, 0, geometry);
      item.guid = id.ToString();
      // Dumps the new item's passport to the component balloon for inspection.
      AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, item.passport.Dump());
      DA.SetData(0, item);
      DA.SetData(1, id);
    }

    /// <summary>
    /// Provides an Icon for the component.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override System.Drawing.Bitmap Icon
    {
      get
      {
        return new System.Drawing.Icon(Properties.Resources.constructItem, 24, 24).ToBitmap();
      }
    }

    /// <summary>
    /// Gets the unique ID for this component. Do not change this ID after release.
    /// </summary>
    public override Guid ComponentGuid
    {
        // Saved definitions reference this GUID, so it must stay fixed.
        get { return new Guid("C0A7B0A8-F94C-4F39-97B5-0DB06E579879"); }
    }
  }
}
