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
  /// Combines one or more sub-assemblies into an assembly, the top level of the item, sub-assembly
  /// and assembly chain.
  /// </summary>
  public class constructAssembly : GH_Component
  {
    /// <summary>
    /// Initializes a new instance of the constructAssembly class.
    /// </summary>
    public constructAssembly()
      : base("Construct Assembly", "RC Const Assem",
          "Construct asn Assembly from a list of one ore more Sub Assemblies, such as building, house, or project",
          "RhinoCircular", "04 Assembly")
    {
    }

    /// <summary>
    /// Registers all the input parameters for this component.
    /// </summary>
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // The default name means this input may be left unconnected.
      pManager.AddTextParameter("Assembly Name", "n", "Name of RC Assembly", GH_ParamAccess.item, "My Assembly");
      pManager.AddGenericParameter("Sub-Assembly", "SubA", "A list of one or more Sub-assemblies", GH_ParamAccess.list);
    }

    /// <summary>
    /// Registers all the output parameters for this component.
    /// </summary>
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Assembly", "A", "Assembly composed of sub-assemblies, such as a building, house or project", GH_ParamAccess.item);
    }

    /// <summary>
    /// This is the method that actually does the work.
    /// </summary>
    /// <param name="DA">The DA object can be used to retrieve data from input parameters and
    /// to store data in output parameters.</param>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = "My Assembly";
      List<RCSubAssembly> subAssembly = new List<RCSubAssembly>();

      // With no sub-assemblies connected the solve stops before any assembly is created.
      if (!DA.GetData(0, ref name)) return;
      if (!DA.GetDataList(1, subAssembly)) return;

      // The sub-assembly list is given to the assembly as a whole; which sub-assembly is which is
      // fixed by the input order.
      RCAssembly assembly = new RCAssembly(name, subAssembly);

      DA.SetData(0, assembly);
    }

    /// <summary>
    /// Provides an Icon for the component.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.primary;
    protected override System.Drawing.Bitmap Icon
    {
      get
      {
        return new System.Drawing.Icon(Properties.Resources.constructAssembly, 24, 24).ToBitmap();
      }
    }

    /// <summary>
    /// Gets the unique ID for this component. Do not change this ID after release.
    /// </summary>
    public override Guid ComponentGuid
    {
      // Saved definitions reference this GUID, so it must stay fixed.
      get { return new Guid("30DD869B-670F-4EEE-A937-F53B477B2822"); }
    }
  }
}
