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
  /// Builds a layered archetype from parallel lists in which index i describes one material entry:
  /// layer, material, thickness, fill and reusability.
  /// </summary>
  public class constructArchetype : GH_Component
  {
    /// <summary>
    /// Initializes a new instance of the constructArchetype class.
    /// </summary>
    public constructArchetype()
      : base("Construct Archetype", "RC Const Atype",
          "Construct an Archetype from users inputs",
          "RhinoCircular", "03 Sub-Assembly")
    {
    }

    /// <summary>
    /// Registers all the input parameters for this component.
    /// </summary>
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Archetype Name", "n", "Name of RC Archetype", GH_ParamAccess.item);
      // Layer numbers start at 1, and several materials may share a number to sit within one
      // layer.
      pManager.AddIntegerParameter("Layer Number", "#", "A list layer number corresponding to the list of materials. Multiple materials can be in the same layer. Minimal # is 1", GH_ParamAccess.list);
      pManager.AddGenericParameter("RC Material", "M", "A list of one or more RC Materials to add to the Archetype", GH_ParamAccess.list);
      pManager.AddNumberParameter("Layer Thickness", "t", "A list of one or more layer thicknesses (mm) coresponding to RC Materials", GH_ParamAccess.list);
      pManager.AddNumberParameter("Layer Fill (%)", "Fill", "A list of fractions of layer volumne filled with this layer", GH_ParamAccess.list);
      pManager.AddNumberParameter("Reusability(%)", "Sui", "Fraction of item that can be reused at end - of - use(as % of item mass)", GH_ParamAccess.list);
    }

    /// <summary>
    /// Registers all the output parameters for this component.
    /// </summary>
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Archetype", "Atype", "Archetype", GH_ParamAccess.item);
    }

    /// <summary>
    /// This is the method that actually does the work.
    /// </summary>
    /// <param name="DA">The DA object can be used to retrieve data from input parameters and
    /// to store data in output parameters.</param>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = null;
      List<RCMaterial> materials = new List<RCMaterial>();
      List<int> layerNumbers = new List<int>();
      List<double> thicknesses = new List<double>();
      List<double> fills = new List<double>();
      List<double> susabilities = new List<double>();
      List< string > familys = new List<string>();

      // All six inputs are required; if any list is missing the solve stops with no output.
      if (!DA.GetData(0, ref name)) return;
      if (!DA.GetDataList(1, layerNumbers)) return;
      if (!DA.GetDataList(2, materials)) return;
      if (!DA.GetDataList(3, thicknesses)) return;
      if (!DA.GetDataList(4, fills)) return;
      if (!DA.GetDataList(5, susabilities)) return;

      // Thickness is entered in millimetres and stored in metres, so 200 mm becomes 0.2.
      for (int i = 0; i < thicknesses.Count; i++)
      {
        thicknesses[i] = thicknesses[i] / 1000;
      }

      RCArchetype archetype = new RCArchetype(name);

      // This check only reports an error; the invalid layer numbers are still used below.
      foreach (int layerNumber in layerNumbers)
      {
        if (layerNumber <= 0)
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "LayerNumber should not be negative or 0");
        }
      }

      // Loops over the material count, so each of the other lists needs at least that many entries
      // or indexing throws.
      for (int i = 0; i < materials.Count; i++)
      {
        if (archetype.layersDict.ContainsKey(layerNumbers[i]))
        {
          // Every material in a layer must have the thickness first recorded for that layer; a
          // mismatch is reported but the entry is still added.
          if (archetype.layersDict[layerNumbers[i]].thickness[0] != thicknesses[i])
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("Thickness in layerNumber {0} should be identical", layerNumbers[i]));
          }
        }
        archetype.Add_1(layerNumbers[i], materials[i], thicknesses[i], fills[i], susabilities[i]);
      }

      // Fills of materials sharing a layer add up, for example 0.6 plus 0.5 gives 1.1, which is
      // over 1 and flagged.
      foreach (KeyValuePair<int, RCArchetypeLayer_1> layer in archetype.layersDict)
      {
        if (layer.Value.fills.Sum() > 1)
        {
          AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("The sum of layer fill in layerNumber {0} should be less than 1", layer.Key));
        }
      }
      DA.SetData(0, archetype);
    }

    /// <summary>
    /// Provides an Icon for the component.
    /// </summary>
    public override GH_Exposure Exposure => GH_Exposure.secondary;
    protected override System.Drawing.Bitmap Icon
    {
      get
      {
        return new System.Drawing.Icon(Properties.Resources.constructArchetype, 24, 24).ToBitmap();
      }
    }

    /// <summary>
    /// Gets the unique ID for this component. Do not change this ID after release.
    /// </summary>
    public override Guid ComponentGuid
    {
        // Saved definitions reference this GUID, so it must stay fixed.
        get { return new Guid("EF0E8E19-B0B1-4BE1-BF0F-32C756C10975"); }
    }
  }
}
