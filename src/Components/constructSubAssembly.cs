/*
 * Builds an RCSubAssembly from a name, a list of RCItem objects and a shearing-layer string, runs
 * its Calc and outputs it. When nothing is wired to the layer input, the component creates a value
 * list of the six accepted layer names, places it to the left of itself in the document and
 * connects it to that input. A one-time scheduled re-solve, guarded by the refreshed field, makes
 * the component run again so it reads from the new list. An unrecognised layer raises an error and
 * outputs a default-constructed sub-assembly.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using RhinoCircular.Classes;

namespace RhinoCircular.Components
{
    public class constructSubAssembly : GH_Component
    {
        /// <summary>
        /// Set at the start of every solve and used to add the value list to the document and wire
        /// it in.
        /// </summary>
        GH_Document GrasshopperDocument;
        IGH_Component Component;
        /// <summary>
        /// Becomes true after the first solve, so the extra solution is scheduled only once per
        /// component instance.
        /// </summary>
        bool refreshed = false;

        public constructSubAssembly() : base("Construct Sub-Assembly", "RC Const SubA",
            "a building Sub-Assembly with one or multiple items",
            "RhinoCircular", "03 Sub-Assembly")
        {
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Sub-Assembly Name", "n", "Name of RC Sub-Assembly", GH_ParamAccess.item, "Sub-Assembly");
            pManager.AddGenericParameter("RC Item(s)", "I", "List of one or more RC Items to add to the Sub-Assembly", GH_ParamAccess.list);
            pManager.AddTextParameter("Shearing Layer", "SL", "Shearing Layer of Sub-Assembly (Skin, Structure, Service, Spaceplan, Stuff, Unknown)", GH_ParamAccess.item, "Unknown");
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Sub-Assembly", "SubA", "a building Sub-Assembly with one or more items", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Component = this;
            GrasshopperDocument = OnPingDocument();

            string name = "";
            List<RCItem> I = new List<RCItem> { };
            String layer = "Unknown";
            RCSubAssembly sub = new RCSubAssembly();

            if (!DA.GetData(0, ref name)) { return; }
            // A failed list read returns before any output is set.
            if (!DA.GetDataList(1, I)) { return; }
            // The return value is ignored, so a failed read leaves layer at its "Unknown" start
            // value.
            DA.GetData(2, ref layer);

            // This block runs only while the layer input has no source. Once the value list is
            // connected, later solves skip it.
            if (Component.Params.Input[2].SourceCount == 0)
            {
                GH_ValueList valueList = new GH_ValueList();
                valueList.CreateAttributes();
                // Inside this block c is always 0, so the vertical offset c * 50 adds nothing.
                int c = Component.Params.Input[2].SourceCount;
                // The pivot puts the list its own width plus 30 units to the left of the
                // component, level with the layer input.
                valueList.Attributes.Pivot = new System.Drawing.PointF((float)Component.Attributes.DocObject.Attributes.Bounds.Left - valueList.Attributes.Bounds.Width - 30, (float)Component.Params.Input[2].Attributes.Bounds.Y + (c * 50));
                valueList.ListItems.Clear();

                // Each item shows the bare name and carries a quoted string expression, so the
                // input receives the plain name that the check below compares.
                GH_ValueListItem variable1 = new GH_ValueListItem("Skin", "\"Skin\"");
                GH_ValueListItem variable2 = new GH_ValueListItem("Structure", "\"Structure\"");
                GH_ValueListItem variable3 = new GH_ValueListItem("Service", "\"Service\"");
                GH_ValueListItem variable4 = new GH_ValueListItem("Spaceplan", "\"Spaceplan\"");
                GH_ValueListItem variable5 = new GH_ValueListItem("Stuff", "\"Stuff\"");
                GH_ValueListItem variable6 = new GH_ValueListItem("Unknown", "\"Unknown\"");
               
                valueList.ListItems.Add(variable1);
                valueList.ListItems.Add(variable2);
                valueList.ListItems.Add(variable3);
                valueList.ListItems.Add(variable4);
                valueList.ListItems.Add(variable5);
                valueList.ListItems.Add(variable6);
                                

                // Appends the list to the document without an immediate update.
                GrasshopperDocument.AddObject(valueList, false, int.MaxValue);
                // Connecting the source is what the rerun scheduled below depends on to read the
                // chosen layer.
                Component.Params.Input[2].AddSource(valueList);

            }


            // Accepts the six layers that the error text names.
            if ((layer.Equals("Skin") || layer.Equals("Structure") || layer.Equals("Service") || layer.Equals("Spaceplan") || layer.Equals("Stuff") || layer.Equals("Unknown")))
            {
                
                AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, sub.passport.Dump());
                // Replaces the default object. Calc runs before the second Dump, so that message
                // shows the passport after calculation.
                sub = new RCSubAssembly(name, I, layer);
                sub.Calc();
                
                AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, sub.passport.Dump());
            }
            else
            {
                // On an invalid layer, the default sub-assembly created above is still output.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Not a valid Shearing Layer. Please assign Shearing Layer as 'Skin', 'Structure', 'Service', 'Spaceplan', 'Stuff' or 'Unknown'. This is case sensative");
            }

            if (!refreshed)
            {
                // Schedules one more solve so the newly wired value list feeds its value into this
                // component.
                GrasshopperDocument.ScheduleSolution(1, document => this.ExpireSolution(false));
                // Set at once, so the scheduled solve does not schedule yet another.
                refreshed = true;
            }


            // Outputs either the calculated sub-assembly or, after an invalid layer, the default
            // one.
            DA.SetData(0, sub);

        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return new System.Drawing.Icon(Properties.Resources.consctructSubassembly, 24, 24).ToBitmap();
            }
        }

        /// <summary>
        /// Grasshopper matches saved definitions to this component by this fixed identifier.
        /// </summary>
        public override Guid ComponentGuid => new Guid("E6019EB7-196B-4D49-8B9C-F99BD1BD3A12");
    }

    
}
