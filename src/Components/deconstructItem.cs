/*
 * Reads one RCItem and splits it into its name, material, volume and Pui value on four outputs.
 * The SetData indices follow the order in RegisterOutputParams, so reordering the outputs means
 * changing those indices to match.
 */
using System;
using Grasshopper.Kernel;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{
    public class deconstructItem: GH_Component
    {

        public deconstructItem(): base("Deconstruct Item", "RC Decon Item",
            "Deconstruct an Item to Materials",
            "RhinoCircular", "02 Item")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("RC Item", "I", "an RC Item compose of one material and a geometry-specific volume. in general, and item is part of a sub-assembly", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Item Name", "n", "Name of RC Item", GH_ParamAccess.item);
            pManager.AddGenericParameter("RC Material", "M", "RC Material with specifications", GH_ParamAccess.item);
            // Despite the name Geometry, this output carries the item's volume as a number.
            pManager.AddNumberParameter("Geometry", "G", "Volume of the item measured in m3", GH_ParamAccess.item);
            pManager.AddNumberParameter("Reused (%)", "Pui", "Fraction of item mass from reuse (as % of item mass)", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Stays null unless GetData succeeds, and a failed read returns before it is
            // dereferenced.
            RCItem I = null;
            string name = null;
            RCMaterial M = null;
            double volume = 0;
            double P = 0;

            if (!DA.GetData(0, ref I)) { return; }

            // item refers to the same object as I; the fields below are read directly from it.
            RCItem item = I;
            name = item.name;
            M = item.mat;
            volume = item.volume;
            // Pui is passed on exactly as stored, with no conversion.
            P = item.Pui;

            DA.SetData(0, name);
            // The material object itself is output rather than its individual fields.
            DA.SetData(1, M);
            DA.SetData(2, volume);
            DA.SetData(3, P);
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return new System.Drawing.Icon(RhinoCircular.Properties.Resources.deconstructItem, 24, 24).ToBitmap();
            }
        }
        public override Guid ComponentGuid => new Guid("F2E52B1C-1574-43B0-B161-B1BA05EB625C");
    }
}
