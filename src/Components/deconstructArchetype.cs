/*
 * Unpacks an RCArchetype into its name and five parallel lists for Grasshopper outputs. It walks
 * every entry of the archetype's layersDict and appends that layer's layer numbers, materials,
 * thicknesses, fills and reusability fractions to five flat lists. Values from all layers
 * therefore end up concatenated in dictionary enumeration order. Index i of each output belongs to
 * the same entry only while every layer's own five lists have equal lengths.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{

    public class deconstructArchetype : GH_Component
    {

        public deconstructArchetype() : base("Deconstruct Archetype", "RC Decon Atype",
            "Deconstruct an Archetype to expose parameters",
            "RhinoCircular", "03 Sub-Assembly")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Archetype", "Atype", "A Sub-Assembly Archetype", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Archetype Name", "n", "Name of RC Archetype", GH_ParamAccess.item);
            // Registered as generic data, although the collected list holds int values.
            pManager.AddGenericParameter("Layer Number", "#", "A list layer number corresponding to the list of materials. Multiple materials can be in the same layer", GH_ParamAccess.list);
            pManager.AddGenericParameter("RC Material", "M", "A list of one or more RC Materials IDs to from the Archetype", GH_ParamAccess.list);
            pManager.AddNumberParameter("Layer Thickness", "t", "A list of one or more later thicknesses (mm) coresponding to RC Materials", GH_ParamAccess.list);
            pManager.AddNumberParameter("Layer Fill (%)", "fill", "A list of fractions of layer that is filled with a material", GH_ParamAccess.list);
            pManager.AddNumberParameter("Reusability (%)", "Sui", "Fraction of item that can be reused at end - of - use(as % of item mass)", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // GetData replaces this instance with the incoming archetype.
            RCArchetype Archetype = new RCArchetype();


            string name = "";
            List<int> number = new List<int> { };
            List<RCMaterial> mat = new List<RCMaterial> { };
            List<double> thickness = new List<double> { };
            List<double> fill = new List<double> { };
            List<double> Reusability = new List<double> { };

            // A failed read returns before any output is set.
            if (!DA.GetData(0, ref Archetype)) { return; }

            name = Archetype.name;
            

                   
            // Entries are appended in the dictionary's enumeration order. For example, with two
            // layers holding two and one materials, each list output receives three values, the
            // first two from the first layer enumerated.
            foreach(KeyValuePair<int, RCArchetypeLayer_1> layer in Archetype.layersDict)
            {
                // The five AddRange calls keep the lists aligned only if each layer supplies
                // equally long lists.
                number.AddRange(layer.Value.layerNumbers);
                mat.AddRange(layer.Value.materials);
                thickness.AddRange(layer.Value.thickness);
                fill.AddRange(layer.Value.fills);
                Reusability.AddRange(layer.Value.Suis);
            }

          
            
            

            // Output indices match the registration order in RegisterOutputParams.
            DA.SetData(0, name);
            DA.SetDataList(1, number);
            DA.SetDataList(2, mat);
            DA.SetDataList(3, thickness);
            DA.SetDataList(4, fill);
            DA.SetDataList(5, Reusability);
        }

        /// <summary>
        /// Places the component in the secondary group of its panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return new System.Drawing.Icon(RhinoCircular.Properties.Resources.deconstructArchetype, 24, 24).ToBitmap();
            }
        }
        public override Guid ComponentGuid => new Guid("97FB9864-1F66-41F1-A565-863D254B3D1D");
    }

    
}
