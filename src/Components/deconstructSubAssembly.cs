using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using RhinoCircular.Classes;
using RhinoCircular.Properties;

namespace RhinoCircular.Components
{

    /// <summary>
    /// Grasshopper component that splits a sub-assembly back into its name, its item list and its
    /// shearing layer, the reverse of building one.
    /// </summary>
    public class deconstructSubAssembly : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the deconstructSubAssembly class.
        /// </summary>
        public deconstructSubAssembly()
          : base("Deconstruct Sub-Assembly", "RC Decon SubA", "Deconstruct a building sub-assembly into one or more items", "RhinoCircular", "03 Sub-Assembly")
        { }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Sub-Assembly", "SubA", "a building Sub-Assembly with one or multiple items", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Sub-Assembly Name", "n", "Name of RC Sub-Assembly", GH_ParamAccess.item);
            pManager.AddGenericParameter("RC Item(s)", "I", "List of one or more RC Items to add to the Sub-Assembly", GH_ParamAccess.list);
            pManager.AddTextParameter("Shearing Layer", "SL", "Shearing Layer of Sub-Assembly (skin, structure, service, space plan, stuff)", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // STEP 1. declare variables
            RCSubAssembly SA = null;

            // When the input is missing the method returns before any output is set, so these
            // start values never reach an output.
            string name = null;
            List<RCItem> RCitemList = new List<RCItem>();
            string SL = null;

            // STEP 2. input data
            if (!DA.GetData(0, ref SA)) return;

            // STEP 3. set data
            name = SA.name;
            // The list is passed on as the sub-assembly's own list, not a new copy, so changing it
            // downstream also changes the sub-assembly.
            RCitemList = SA.itemList;
            SL = SA.SL;

            // Output indices 0, 1 and 2 follow the order in RegisterOutputParams.
            DA.SetData(0, name);
            DA.SetDataList(1, RCitemList);
            DA.SetData(2, SL);
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        // icon
        protected override Bitmap Icon => new Icon(Resources.deconstructSubassembly, 24, 24).ToBitmap();

        /// <summary>
        /// The saved-file identity of this component; keep it stable.
        /// </summary>
        public override System.Guid ComponentGuid
        {
            get { return new System.Guid("DF72A9BC-EB35-4ED8-93B5-E22A67C2F8CA"); }
        }
    }
}
