/*
 * Stores a building name, a building location and today's date in the shared static GlobalParams
 * on each solve, and produces no outputs. If either input read fails, the method returns before
 * any of the three setters runs, so GlobalParams keeps its earlier values.
 */
using System;
using Grasshopper.Kernel;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{
    public class customConfig: GH_Component
    {
        public customConfig() : base("Configure Global Parameters", "RC Configuration",
            "Configure RhinoCircular Global Parameters",
            "RhinoCircular", "06 GlobalConfiguration")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Building Name", "n", "Name of building or project for material passport title", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Building Location", "loc", "Seleciton from a list of countries", GH_ParamAccess.item, "");
        }

        /// <summary>
        /// No outputs are registered; the component acts only through the GlobalParams setters.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            string buildingName = "";
            // This start value is overwritten by the read below, or never used after an early
            // return.
            string buildingLocation = "null";
            

            if (!DA.GetData(0, ref buildingName)) { return; }

            if (!DA.GetData(1, ref buildingLocation)) { return; }

            GlobalParams.SetBuildingName(buildingName);
            GlobalParams.SetbuildingLocation(buildingLocation);
            // The "d" format gives the short date pattern of the current culture, so the stored
            // text depends on system locale settings.
            GlobalParams.SetDate(DateTime.Today.ToString("d"));



        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return new System.Drawing.Icon(RhinoCircular.Properties.Resources.configureGlobalParams, new System.Drawing.Size(24, 24)).ToBitmap();
            }
        }
        public override Guid ComponentGuid => new Guid("B4EE211E-7D0E-461E-8D7C-04AD84F6C888");
    }

    
}
