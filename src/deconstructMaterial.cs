using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;

// In order to load the result of this wizard, you will also need to
// add the output bin/ folder of this project to the list of loaded
// folder in Grasshopper.
// You can use the _GrasshopperDeveloperSettings Rhino command for that.

namespace RhinoCircular
{
    /// <summary>
    /// Grasshopper component that splits one RC material into its name, family, ID, density and the
    /// seven percentage fields, one output per field.
    /// </summary>
    public class deconstructMaterial : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the deconstructMaterial class.
        /// </summary>
        public deconstructMaterial()
          : base("Deconstruct Material", "RC Decon Mat",
              "Deconstruct a Rhino Circular Material into it's individual specifications",
              "RhinoCircular", "01 Material")
        {
        }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
          // Single item input, so the solver runs once per material; nothing here sets a default.
          pManager.AddGenericParameter("RC Material", "M", "An RC a material with specifications", GH_ParamAccess.item);

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
          // Output order is the contract for SolveInstance: SetData indices 0 to 10 must follow
          // the registration order below.
          pManager.AddTextParameter("Material Name", "n", "Name of RC Material", GH_ParamAccess.item);
          pManager.AddTextParameter("Material Family", "f", "Material family(glass, Metal, Mineral, Organic, Plastic, timber)", GH_ParamAccess.item);
          pManager.AddTextParameter("Material ID", "id", "Material ID (identical with Madaster ID)", GH_ParamAccess.item);
          pManager.AddNumberParameter("Material Density", "D", "Density of the material for calculation of mass measured in kg/m3", GH_ParamAccess.item);
          pManager.AddNumberParameter("Prod. Renewable (%)", "Pn", "Fraction of rapidly renewable materials (as a % of the material mass)", GH_ParamAccess.item);
          pManager.AddNumberParameter("Prod. Recycled (%)", "Pc", "Fraction of recycled materials (as a % of the material mass)", GH_ParamAccess.item);
          pManager.AddNumberParameter("Prod. Efficiency (%)", "Ep", "Efficiency of recycling process in production (in %)", GH_ParamAccess.item);
          pManager.AddNumberParameter("EoU Recycling (%)", "Sc", "Fraction of material that can be recycled at end-of-use (as % of the material mass)", GH_ParamAccess.item);
          // This value is read from the material's Es field but is carried locally as Eu before it
          // is written to output 8.
          pManager.AddNumberParameter("EoU Efficiency (%)", "ES", "Efficiency of recycling process at end0of0use (in %)", GH_ParamAccess.item);
          pManager.AddNumberParameter("EoU Energy Rec. (%)", "Se", "Fraction of material that can it destined for energy recovery at end-of-use (as % of the material mass)", GH_ParamAccess.item);
          pManager.AddNumberParameter("EoU Composting (%)", "Sm", "Fraction of material that can be composted at end-of-use (as % of the material mass)", GH_ParamAccess.item);



        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
          RhinoCircular.Classes.RCMaterial materialIn = null;

          string name = null;
          string family = null;
          string id = null;
          double density;
          double Pn;
          double Pc;
          double Ep;
          double Sc;
          double Eu;
          double Se;
          double Sm;

          // With no material the solve stops and the outputs are left empty.
          if (!DA.GetData(0, ref materialIn)) return;
          name = materialIn.name;
          family = materialIn.family;
          id = materialIn.id;
          // Density is passed on unchanged; the description gives its unit as kg/m3.
          density = materialIn.D;
          Pn = materialIn.Pn;
          Pc = materialIn.Pc;
          Ep = materialIn.Ep;
          Sc = materialIn.Sc;
          Eu = materialIn.Es;
          Se = materialIn.Se;
          Sm = materialIn.Sm;



          // Indices must match the registration order above; moving one output means renumbering
          // every later index here.
          DA.SetData(0, name);
          DA.SetData(1, family);
          DA.SetData(2, id);
          DA.SetData(3, density);
          DA.SetData(4, Pn);
          DA.SetData(5, Pc);
          DA.SetData(6, Ep);
          DA.SetData(7, Sc);
          DA.SetData(8, Eu);
          DA.SetData(9, Se);
          DA.SetData(10, Sm);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override System.Drawing.Bitmap Icon
        {
          get
          {
            // The icon resource is rebuilt at 24 by 24 pixels each time Grasshopper asks for it.
            return new System.Drawing.Icon(Properties.Resources.deconstructMaterial, 24, 24).ToBitmap();
          }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Saved definitions look up the component by this GUID, so changing it breaks existing
            // files.
            get { return new Guid("98E99B3D-A2AE-49CE-AC38-BA217A4F303B"); }
        }
    }
}
