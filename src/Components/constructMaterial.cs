/*
 * Builds an RCMaterial from ten Grasshopper inputs and sends it to the single output.
 * SolveInstance reads the name, the family, the density and seven fraction or efficiency values by
 * input index, and returns without output as soon as any read fails. The family text must match
 * one of six exact spellings. If it does not, an error message is attached and a
 * default-constructed RCMaterial is still sent downstream.
 */
using System;
using Grasshopper.Kernel;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{
    public class constructMaterial : GH_Component
    {
        public constructMaterial() : base("Construct Material", "RC ConMat",
            "Construct a Rhino Circular Material from given specification",
            "RhinoCircular", "01 Material")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Every input has a default, so an unwired input still supplies a value. The order of
            // registration fixes the indices 0 to 9 that SolveInstance reads.
            pManager.AddTextParameter("Material Name", "n", "Name of RC Material", GH_ParamAccess.item, "Pine");
            // Only the capitalised spellings checked in SolveInstance are accepted, so the default
            // "Timber" passes.
            pManager.AddTextParameter("Material Family", "f", "Material family (glass, Metal, Mineral, Organic, Plastic, timber)", GH_ParamAccess.item, "Timber");
            pManager.AddNumberParameter("Material Density", "D", "Density of the material for calculation of mass measured in kg/m3", GH_ParamAccess.item, 450);
            pManager.AddNumberParameter("Prod. Renewable (%)", "Pn", "Fraction of rapidly renewable materials (as a % of the material mass)", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Prod. Recycled (%)", "Pc", "Fraction of recycled materials (as a % of the material mass)", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Prod. Efficiency (%)", "Ep", "Efficiency of recycling process in production (in %)", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("EoU Recycling (%)", "Sc", "Fraction of material that can be recycled at end-of-use (as % of the material mass)", GH_ParamAccess.item, 0.8);
            pManager.AddNumberParameter("EoU Efficiency (%)", "Es", "Efficiency of recycling process at end-of-use (in %)", GH_ParamAccess.item, 0.75);
            pManager.AddNumberParameter("EoU Energy Rec. (%)", "Se", "Fraction of material that can it destined for energy recovery at end-of-use (as % of the material mass)", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("EoU Composting (%)", "Sm", "Fraction of material that can be composted at end-of-use (as % of the material mass)", GH_ParamAccess.item, 0.1);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("RC Material", "M", "An RC a material with specifications", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            // GetData below overwrites these locals. Their starting values never reach the
            // constructor, because a failed read returns first.
            string name = "";
            string family = "";
            // No input fills ID; it goes to the constructor as it stands.
            string ID = "";
            double den = 0;
            double fP = 0;
            double fPR = 0;
            double eP = 0.01;
            double sC = 0;
            double eS = 0;
            double sE = 0;
            double sM = 0;
            


            // Starting from a default object means an invalid family still puts an RCMaterial on
            // the output rather than nothing.
            RCMaterial M = new RCMaterial();

            // A failed read returns before SetData, so this iteration produces no output.
            if (!DA.GetData(0, ref name)) { return; }

            if (!DA.GetData(1, ref family)) { return; }

            if (!DA.GetData(2, ref den)) { return; }

            if (!DA.GetData(3, ref fP)) { return; }

            if (!DA.GetData(4, ref fPR)) { return; }

            if (!DA.GetData(5, ref eP)) { return; }

            if (!DA.GetData(6, ref sC)) { return; }

            if (!DA.GetData(7, ref eS)) { return; }

            if (!DA.GetData(8, ref sE)) { return; }

            if (!DA.GetData(9, ref sM)) { return; }

            
            // String.Equals is ordinal and case-sensitive, so "timber" or "Timber " with a
            // trailing space fails this check.
            if (family.Equals("Glass") || family.Equals("Metal") || family.Equals("Mineral") || family.Equals("Plastic") || family.Equals("Timber") || family.Equals("Organic"))
            {
                // Arguments are passed by position in input order, with ID inserted after family.
                M = new RCMaterial(name, family, ID, den, fP, fPR, eP, sC, eS, sE, sM);
            }
            else
            {
                // Only a message is raised here. Execution continues to SetData with the default
                // M.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Not a valid  Material Family. Please Assign Material Family as 'Glass' , 'Metal', 'Mineral', 'Plastic', 'Timber' or 'Organic'. This is case sensative");
            }
       

            DA.SetData(0, M); //Send object to next component

        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Loads the embedded icon resource at 24 by 24 and converts it to the bitmap that
                // Grasshopper draws.
                return new System.Drawing.Icon(RhinoCircular.Properties.Resources.constructMaterial, 24, 24).ToBitmap();
            }
        }

        /// <summary>
        /// Grasshopper uses this fixed identifier to match saved definitions to this component, so
        /// changing it breaks existing files.
        /// </summary>
        public override Guid ComponentGuid => new Guid("3FB314C2-AFAF-4CDB-9B97-71271BD3ECD8");
    }
}
