/*
 * Exposes the sub-assemblies of an incoming RCAssembly as a Grasshopper list output. The
 * assembly's subList passes straight through in its stored order, one sub-assembly per output
 * item.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{

    public class deconstructAssembly : GH_Component
    {

        public deconstructAssembly() : base("Deconstruct Assembly", "RC Decon Assem",
            "Deconstruct an Assembly to Sub-Assemblies",
            "RhinoCircular", "04 Assembly")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Assembly", "A", "Assembly composed of sub-assemblies, such as a building, house or project", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Sub-Assembly", "SubA", "a list of one or more Sub-Assemblies", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Stays null unless GetData succeeds. A failed read returns before subList is
            // accessed.
            RCAssembly ass = null;
            List<RCSubAssembly> sub = new List<RCSubAssembly> { };


            if (!DA.GetData(0, ref ass)) { return; }

            // Assigns the assembly's own list reference, replacing the empty list created above.
            sub = ass.subList;
            

            // Each sub-assembly becomes one item of the list output.
            DA.SetDataList(0, sub);
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return new System.Drawing.Icon(Properties.Resources.deconstructAssembly, 24, 24).ToBitmap();
            }
        }

        public override Guid ComponentGuid => new Guid("BCFDC3CF-CCE7-4726-937A-70A1844C2DC8");
    }

    
}
