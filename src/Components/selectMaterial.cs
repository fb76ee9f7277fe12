/*
 * Grasshopper component that filters a material library by family, name and ID and outputs the
 * matching materials. An empty search field matches everything, and a material must satisfy every
 * non-empty field. The family is also tried with its first letter upper-cased and lower-cased. An
 * unrecognised family raises an error, but the search still runs. A warning is raised when nothing
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino.Geometry;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{
    public class selectMaterial : GH_Component
    {
        public selectMaterial()
            : base("Search Material", "RC Search Mat", "Search Material", "RhinoCircular", "01 Material")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Material Library", "ML", "Collection of RC Materials as a Library", GH_ParamAccess.item);
            // The "" defaults make the three search inputs optional, so their GetData calls
            // normally succeed.
            pManager.AddTextParameter("Material Family", "f", "Search Parameter based on the Material Family", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Material Name", "n", "Search Parameter based on the name of an RC Material", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Material ID", "id", "Search Parameter based on the Material ID (identical with Madaster ID)", GH_ParamAccess.item, "");
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("RC Material", "M", "A list of RC Materials matching the search parameters", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            RCMaterialLibrary lib = new RCMaterialLibrary();
            string family = "";
            string name = "";
            string id = "";
            List<RCMaterial> matOutput = new List<RCMaterial>();
             // If any input cannot be read, the method returns without setting the output.
             if (!DA.GetData(0, ref lib))
            {
                return; 
            }
            if (!DA.GetData(1, ref family))
            {
                return;
            }            
            if (!DA.GetData(2, ref name))
            {
                return;
            }            
            if (!DA.GetData(3, ref id))
            {
                return;
            }

            // An empty family skips this check. Otherwise only the six names, written either all
            // lowercase or with a capital first letter, pass; for example "TIMBER" raises the
            // error.
            if (!string.IsNullOrEmpty(family) &&
                !family.Equals("Glass") && !family.Equals("Metal") && !family.Equals("Mineral") &&
                !family.Equals("Plastic") && !family.Equals("Timber") && !family.Equals("Organic") &&
                !string.IsNullOrEmpty(family) &&
                !family.Equals("glass") && !family.Equals("metal") && !family.Equals("mineral") &&
                !family.Equals("plastic") && !family.Equals("timber") && !family.Equals("organic"))
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Not a valid  Material Family. Please Assign Material Family as 'Glass' , 'Metal', 'Mineral', 'Plastic', 'Timber' or 'Organic'. This is case sensative");
            }

            // Posts the library's text as a remark on every solve.
            AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, lib.ToString());

            // The nested conditions act as an AND over ID, family and name. Results keep the
            // dictionary's enumeration order.
            foreach (KeyValuePair<string, RCMaterial> item in lib.matLib)
            {
                if (item.Value.CheckID(id) || string.IsNullOrEmpty(id))
                {
                    // For example, "timber" is also tried as "Timber", and "Timber" is also tried
                    // as "timber".
                    if (item.Value.CheckFamily(family) || string.IsNullOrEmpty(family) || item.Value.CheckFamily(UppercaseFirst(family)) || item.Value.CheckFamily(LowercaseFirst(family)))
                    {
                        if (item.Value.CheckName(name) || string.IsNullOrEmpty(name))
                        {
                            matOutput.Add(item.Value);
                        }
                    }
                }
            }
            // This also fires when the library holds no materials.
            if (matOutput.Count == 0)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "No matches found. Check the spelling the capitalization of your search parameters");
            }

            DA.SetDataList(0, matOutput);
        }
        public override GH_Exposure Exposure => GH_Exposure.primary;
        /// <summary>
        /// Builds a new 24x24 bitmap from the resource every time the property is read.
        /// </summary>
        protected override System.Drawing.Bitmap Icon => new Icon(Properties.Resources.selectMaterial, 24, 24).ToBitmap();

        // Helper function to uppercase the first character of a string
        private static string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s)) { return string.Empty; } // Check for empty string and return it as is
            // Only the first character changes, so "mETAL" becomes "METAL" and the rest is kept as
            // typed.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        private static string LowercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s)) { return string.Empty; }
            // "Glass" becomes "glass". Together with UppercaseFirst, this lets either
            // capitalisation of the first letter reach CheckFamily.
            return char.ToLower(s[0]) + s.Substring(1);
        }
        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies the component type by this GUID in saved documents, so it
                // must stay the same.
                return new Guid("BE80D8B8-6CBC-4994-9AF1-EB3413923FD6");
            }
        }
    }
}
