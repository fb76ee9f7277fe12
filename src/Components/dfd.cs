using System.Drawing;
using Grasshopper.Kernel;
using RhinoCircular.Classes;
using RhinoCircular.Properties;

namespace RhinoCircular.Components
{
    /// <summary>
    /// Grasshopper component that marks an item as designed for disassembly with a given reusable
    /// fraction, then recalculates it.
    /// </summary>
    public class dfd : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the dfd class.
        /// </summary>
        public dfd()
          : base("Designed for Dissassembly", "RC DfD", "Set 'Designed for Disassembly' value", "RhinoCircular", "05 Utilities")
        { }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("RC Item", "I", "An RC Item with material and volume", GH_ParamAccess.item);
            // The default of 0.0 is what a caller gets when nothing is wired, so an unconnected
            // input sets zero reusability.
            pManager.AddNumberParameter("Reusability (%)", "Sui", "Fraction of item that can be reused at end-of-use (as % of item mass)", GH_ParamAccess.item, 0.0);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("RC Item", "I", "An RC Item with material and volume with DfD set as true", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // STEP 1. declare variables
            RCItem item = new RCItem();
            // Never used as a value: GetData either overwrites it with the input or its default of
            // 0.0, or the method returns.
            double fraction = 0.75;

            // STEP 2. input data
            if (!DA.GetData(0, ref item)) return;
            if (!DA.GetData(1, ref fraction)) return;

            // Dfd must run before Calc so the recalculated values include the new fraction.
            item.Dfd(fraction);
            item.Calc();

            // STEP 3. set data

            DA.SetData(0, item);

        }

        // icon
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => new Icon(Resources.dfd, 24, 24).ToBitmap();

        public override System.Guid ComponentGuid
        {
            get { return new System.Guid("AA0032BE-CE22-41E4-91AC-2E3BA0B2AD3D"); }
        }
    }
}
