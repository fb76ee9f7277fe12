/*
 * Grasshopper component that builds a Rhino custom display of a material passport at a base point,
 * and removes a passport's entry from the shared Globals.MPDic on request. SolveInstance reads the
 * point, the passport, a generate flag and a dispose flag. When dispose is set, it disposes and
 * removes the entry keyed by the passport name; otherwise it asks DisplayPassport to build the
 * display from two fixed label lists. The _justDisposed field carries over one solution, so the
 * run right after a dispose outputs null instead of rebuilding the display. Output 1 reports the
 * MPDic entry count in every branch.
 */
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using RhinoCircular.Classes;
using RhinoCircular.Properties;

namespace RhinoCircular.Components
{
    public class displayMaterialPassport : GH_Component
    {
        //This gets set to TRUE right after the MP has been disposed.
        //The solution that follows then sets the outputs to NULL once more
        //instead of creating the display again.
        private bool _justDisposed = false;


        public displayMaterialPassport()
          : base("Display Material Passport", "RC Disp MP", "Display Material Passport", "RhinoCircular", "05 Utilities")
        { }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Defaults to the origin when nothing is connected, and SolveInstance also falls back
            // to the origin if reading the point fails.
            pManager.AddPointParameter("Location", "basept", "Base point for the Displayed Material Passport. This is the bottom Left Corner", GH_ParamAccess.item, new Point3d(0, 0, 0));
            pManager.AddGenericParameter("Material Passport", "MP", "Material Passport to display", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Generate", "Gen", "Initialize Component", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Dispose", "Dis", "Dispose MaterialPassport", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Output", "O", "Output Display.CustomDisplay Object", GH_ParamAccess.item);
            pManager.AddGenericParameter("Output", "Num", "Numbers Display.CustomDisplay Object", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // STEP 1. declare variables
            Point3d basePoint = new Point3d(0, 0, 0);
            RCMaterialPassport MP = new RCMaterialPassport();

            RhinoDoc dispRhinoDoc = RhinoDoc.ActiveDoc;
            double fontSize = 3.0;
            Color selectedColor = Color.Black;

            bool isVisibleBool = false;
            bool disposeMaterialPassport = false;

            // STEP 2. input data
            if (!DA.GetData(0, ref basePoint)) basePoint = new Point3d(0, 0, 0);
            // The passport and both flags are required. If any of them can't be read, the solution
            // stops with no outputs set and _justDisposed left as it was.
            if (!DA.GetData(1, ref MP)) return;
            if (!DA.GetData(2, ref isVisibleBool)) return;
            if (!DA.GetData(3, ref disposeMaterialPassport)) return;

            // Both lists begin with an empty string. titles then holds the material labels and
            // titles2 the pathway labels, in the same order deconstructMP uses for its rows.
            List<string> titles = new List<string>()
            {
                "",
                "Total:",
                "Glass:",
                "Plastic:",
                "Metal:",
                "Mineral:",
                "Organic:",
                "Timber:"
            };

            List<string> titles2 = new List<string>()
            {
                "",
                "Reused:",
                "Recycled:",
                "Renewable:",
                "Virgin:",
                "Reusable:",
                "Recyclable:",
                "Biodegradable:",
                "Landfill:"
            };

            // The Generate value is inverted before it becomes CreateCustomDisplay's visibility
            // argument, so Gen = false reaches it as true and Gen = true as false.
            isVisibleBool = !isVisibleBool;

            DisplayPassport DisplayMaterialPassport = new DisplayPassport();

            // STEP 3. Execute

            if (disposeMaterialPassport) //set on the component input. If it's initialized with input disposeMP, then it will be false. Once it's pressed, it will be true.
            {
                // The passport name is the key into the shared dictionary. If no entry exists
                // under it, nothing is disposed, but the flag and outputs are still set.
                string materialPassportName = MP.GetMaterialPassportName();
                if (Globals.MPDic.ContainsKey(materialPassportName))
                {
                    Globals.MPDic[materialPassportName].Dispose();
                    Globals.MPDic.Remove(materialPassportName);
                }
                _justDisposed = true;

                DA.SetData(0, null);
                // The count is read after removal; for example, three entries before a successful
                // dispose report as two.
                DA.SetData(1, Globals.MPDic.Count);
            }
            else
            {
                if (_justDisposed)  //see above.
                {
                    _justDisposed = false;

                    DA.SetData(0, null);
                    DA.SetData(1, Globals.MPDic.Count);
                }
                else
                {
                    Rhino.Display.CustomDisplay disp = null;
                    // Outside the dispose path, every solution creates a new DisplayPassport and
                    // display. MPDic.Count is read only after this call.
                    disp = DisplayMaterialPassport.CreateCustomDisplay(MP, titles, titles2, fontSize, selectedColor, isVisibleBool, basePoint);

                    DA.SetData(0, disp);
                    DA.SetData(1, Globals.MPDic.Count);
                }
            }
        }

        // icon
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override Bitmap Icon => new Icon(Resources.displayMaterialPassport, new Size(24, 24)).ToBitmap();

        public override System.Guid ComponentGuid
        {
            // Grasshopper matches saved definitions to this component by this GUID, so it must not
            // change.
            get { return new System.Guid("76E6F3E4-FC57-427C-87F0-AC334B5F070F"); }
        }
    }
}
