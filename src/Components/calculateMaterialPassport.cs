using System;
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
  /// Works out circularity scores for an RC item, sub-assembly or assembly and wraps them in a
  /// named material passport.
  /// </summary>
  public class calculateMaterialPassport : GH_Component
  {
    /// <summary>
    /// Initializes a new instance of the calculateMaterialPassport class.
    /// </summary>
    public calculateMaterialPassport()
      : base("Calculate Material Passport", "RC Calc MP",
          "Calculate the Material Passport for a given input",
          "RhinoCircular", "05 Utilities")
    {
    }

    /// <summary>
    /// Registers all the input parameters for this component.
    /// </summary>
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      // The default is an empty string, so the name input is optional; an empty name is replaced
      // by the object's own name.
      pManager.AddTextParameter("Material Passport Name", "MPName", "Name of Material Passport", GH_ParamAccess.item, "");
      pManager.AddGenericParameter("Rhino Circular Object", "RCObj", "A Rhino Circular data object from which to calculate a material passport. Can only be an RC Item, RC Sub-Assembly, or RC Assembly", GH_ParamAccess.item);
    }

    /// <summary>
    /// Registers all the output parameters for this component.
    /// </summary>
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Material Passport", "MP", "Set of material circulatrity scores calculated from the input object. For more information see, 'RhinoCircular: Development and Testing of a Circularity Indicator Tool for Application in Early Design Phases and Architectural Education'; Doe, Jane; 2020", GH_ParamAccess.item);
    }

    /// <summary>
    /// This is the method that actually does the work.
    /// </summary>
    /// <param name="DA">The DA object can be used to retrieve data from input parameters and
    /// to store data in output parameters.</param>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string passportName = "";
      RCObject objIn = new RCObject();
      RCMaterialPassportData passportData = new RCMaterialPassportData();

      if (!DA.GetData(0, ref passportName))  return;
      if (!DA.GetData(1, ref objIn)) return;
      // For example, an unnamed passport built from an item called "Wall" is named "Wall".
      passportName = passportName == "" ? objIn.name : passportName;

      RCMaterialPassport circularityScore = new RCMaterialPassport(passportName);

      // The type checks run in this order and each branch calls that type's own Calc before the
      // data is loaded.
      if (objIn is RCItem)
      {
        RCItem inputItem = (RCItem)objIn;
        // Reports the total held before Calc runs; compare it with the result to see what
        // recalculation changed.
        AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "item " + inputItem.passport.total.ToString());
        inputItem.Calc();
        passportData.Load(inputItem);
      }
      else if (objIn is RCSubAssembly)
      {
        RCSubAssembly inputItem = (RCSubAssembly)objIn;
        AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "suba " + inputItem.passport.total.ToString());
        inputItem.Calc();
        passportData.Load(inputItem);
      }
      else if (objIn is RCAssembly)
      {
        RCAssembly inputItem = (RCAssembly)objIn;
        AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "assem " + inputItem.passport.total.ToString());
        inputItem.Calc();
        passportData.Load(inputItem);
      }
      else
      {
        // For any other type the error is reported and no passport is output.
        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Could not calculate Material Passport. Did you input the right object type?");
        return;
      }
      passportData.CalculateCircularity();
      circularityScore.Load(passportData);
      DA.SetData(0, circularityScore);
    }

    /// <summary>
    /// Provides an Icon for the component.
    /// </summary>
    protected override System.Drawing.Bitmap Icon => new System.Drawing.Icon(Properties.Resources.calculateMaterialPassport, 24, 24).ToBitmap();
    public override GH_Exposure Exposure => GH_Exposure.primary;

    /// <summary>
    /// Gets the unique ID for this component. Do not change this ID after release.
    /// </summary>
    public override Guid ComponentGuid
    {
      // Saved definitions reference this GUID, so it must stay fixed.
      get { return new Guid("A402FD70-D4EF-46A9-A835-7D1A060335DE"); }
    }
  }
}
