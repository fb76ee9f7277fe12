using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using RhinoCircular.Classes;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;

namespace RhinoCircular.Components
{
    /// <summary>
    /// Creates a Sub-Assembly from an archetype and a geometry.
    /// </summary>
    public class subAssemblyFromArchetype : GH_Component
    {
        /// <summary>
        /// Kept as fields so the document and this component can be reached when a value list is
        /// attached to the input.
        /// </summary>
        private GH_Document GrasshopperDocument;
        private IGH_Component Component;
        /// <summary>
        /// Set after the first solve so the forced re-solve below happens only once for each
        /// component instance.
        /// </summary>
        private bool refreshed = false;

        /// <summary>
        /// Initializes a new instance of the subAssemblyFromArchetype class.
        /// </summary>
        public subAssemblyFromArchetype()
          : base("Sub-Assembly from Archetype", "RC SubA from Atype",
              "Sub-Assembly from Archetype",
              "RhinoCircular", "03 Sub-Assembly")
        {
        }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Archetype", "Atype", "archetype from Library or Construction Archetype", GH_ParamAccess.item);
            pManager.AddGenericParameter("Geometry", "Geo", "Geometry of the item (m)", GH_ParamAccess.item);
            pManager.AddTextParameter("Shearing Layer", "SL", "Shearing Layer of Sub-Assembly (Skin, Structure, Service, Spaceplan, Stuff, Unknown)", GH_ParamAccess.item, "Unknown");
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Sub-Assembly", "SubA", "Sub-Assembly with one or multiple items", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object can be used to retrieve data from input parameters and 
        /// to store data in output parameters.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Component = this;
            GrasshopperDocument = OnPingDocument();

            RCArchetype archetype = null;
            Brep Geometry = null;
            string layerType = "Unknown";
            RCMaterialLibrary materialLibrary = new RCMaterialLibrary();
            RCSubAssembly sub = new RCSubAssembly();
            List<RCMaterial> materialsList = new List<RCMaterial>();
            List<RCItem> items = new List<RCItem>();
            List<string> exclusions = new List<string>();
            List<RCMaterial> SuiMaterials = new List<RCMaterial>();

            //Input data
            if (!DA.GetData(0, ref archetype)) { return; }
            if (!DA.GetData(1, ref Geometry)) { return; }
            // The return value is ignored because the input has the default "Unknown" and is never
            // missing.
            DA.GetData(2, ref layerType);
            IGH_GeometricGoo geo = null;
            // Input 1 is read a second time as geometric goo to get its ReferenceID, which a plain
            // Brep does not carry; for geometry that is not referenced in Rhino this is
            // Guid.Empty.
            DA.GetData(1, ref geo);
            Guid referenceID = geo.ReferenceID;

            // With no source wired to the Shearing Layer input, a value list holding the six
            // allowed layers is built and connected automatically, so the user picks from valid
            // names.
            if (Component.Params.Input[2].SourceCount == 0)
            {
                GH_ValueList list = new GH_ValueList();
                list.CreateAttributes();
                int offset = Component.Params.Input[2].SourceCount;

                // Puts the list to the left of the component, 30 units clear of its left edge,
                // lined up with input 2; the offset is always zero here because the source count
                // was just checked to be zero.
                list.Attributes.Pivot = new System.Drawing.PointF(Component.Attributes.DocObject.Attributes.Bounds.Left - list.Attributes.Bounds.Width - 30, Component.Params.Input[2].Attributes.Bounds.Y + offset * 50);

                list.ListItems.Clear();
                // Each value is wrapped in quotes so the list outputs text rather than an
                // expression.
                GH_ValueListItem listItem_A = new GH_ValueListItem("Skin", "\"Skin\"");
                GH_ValueListItem listItem_B = new GH_ValueListItem("Structure", "\"Structure\"");
                GH_ValueListItem listItem_C = new GH_ValueListItem("Service", "\"Service\"");
                GH_ValueListItem listItem_D = new GH_ValueListItem("Spaceplan", "\"Spaceplan\"");
                GH_ValueListItem listItem_E = new GH_ValueListItem("Stuff", "\"Stuff\"");
                GH_ValueListItem listItem_F = new GH_ValueListItem("Unknown", "\"Unknown\"");
                list.ListItems.Add(listItem_A);
                list.ListItems.Add(listItem_B);
                list.ListItems.Add(listItem_C);
                list.ListItems.Add(listItem_D);
                list.ListItems.Add(listItem_E);
                list.ListItems.Add(listItem_F);
                // Adding to the document and connecting inside SolveInstance changes the canvas
                // while it is being solved; this is why one refresh is scheduled below.
                GrasshopperDocument.AddObject(list, false);
                Component.Params.Input[2].AddSource(list);
            }

            // Surface area of the Brep, which converts each per-square-metre layer into an item
            // quantity in ToItems.
            double area = AreaMassProperties.Compute(Geometry, true, false, false, false).Area;
            if (!refreshed)
            {
                // A single expire, once this solution has ended, makes the component solve again,
                // now reading the value list that was just attached; refreshed stops this from
                // looping.
                GrasshopperDocument.ScheduleSolution(1, document => ExpireSolution(false));
                refreshed = true;
            }
            // Item quantities come from the dictionary layers, but layer thicknesses come from the
            // old list, which is empty unless the archetype was built through Add or the list
            // constructor.
            sub = new RCSubAssembly(archetype.name, archetype.ToItems(area, Geometry), layerType, archetype.GetItemsLayerThickness());
            // The sub-assembly takes the Rhino reference ID of its geometry so it can be matched
            // back to that object.
            sub.guid = referenceID.ToString();

            //Output data
            DA.SetData(0, sub);
        }

        /// <summary>
        /// Provides an Icon for every component that will be visible in the User Interface.
        /// Icons need to be 24x24 pixels.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;
        protected override Bitmap Icon => new Icon(Properties.Resources.subAssemblyFromArchetype, 24, 24).ToBitmap();

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("A81D88ED-B681-4B50-8283-FBC7B718629C"); }
        }
    }
}
