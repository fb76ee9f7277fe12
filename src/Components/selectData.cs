/*
 * Outputs the geometry and rounded circularity values of an item, sub-assembly or assembly at a
 * chosen hierarchy level, for a chosen category, as two trees with matching branch paths.
 * SolveInstance casts the input to the three object types in turn and passes the objects at the
 * chosen level to itemCase, subACase or assemblyCase. Each of these computes a passport and fills
 * a passport tree and a Brep tree. SortData then reads one value per passport for the chosen
 * category and writes it to the data tree under the same path. On the first solve, value lists are
 * added and wired to the unwired Hierarchy and Sorting inputs, and a follow-up solution is
 * scheduled.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using RhinoCircular.Classes;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RhinoCircular.Components
{
    public class selectData: GH_Component
    {
        /// <summary>
        /// Document that holds this component, set again on every solve; value lists are added to
        /// it and the follow-up solution is scheduled on it.
        /// </summary>
        GH_Document GrasshopperDocument;
        /// <summary>
        /// Set to this component at the start of each solve, so its Params and Attributes are the
        /// component's own.
        /// </summary>
        IGH_Component Component;
        /// <summary>
        /// Starts false for each component instance and becomes true once the follow-up solution
        /// has been scheduled; nothing resets it.
        /// </summary>
        bool refreshed;

        public selectData() : base("Select Data", "RC Select Data", "Extract Geometry and RhinoCircular Data by Selecting Hierachy and Data Categories", "RhinoCircular", "05 Utilities")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("RhinoCircular Obj", "RC Obj", "Get RhinoCircular Obj", GH_ParamAccess.item);
            // Defaults to "Item" while unwired; on the first solve, SolveInstance wires a value
            // list to this input.
            pManager.AddTextParameter("Hierarchy", "Hierarchy", "Select Hierarchy, choose 'Item', 'SubAssembly' or 'Assembly'", GH_ParamAccess.item,"Item");
            // Defaults to "BuildingTotalCI"; any other text than the listed names makes SortData
            // report an error and leaves the data output empty.
            pManager.AddTextParameter("Sorting", "Sort", "Select Data, choose 'BuildingTotalCI', 'ProductionTotalCI', 'EOUTotalCI', 'CI Skin', 'CI Structure', 'CI Service', 'CI Spaceplan', 'CI Stuff', or 'CI Unknown'", GH_ParamAccess.item, "BuildingTotalCI");
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Both outputs are filled with SetDataTree, which puts whole trees on them even though
            // item access is declared here.
            pManager.AddGenericParameter("Geometry", "Geo", "Related Geometry", GH_ParamAccess.item);
            pManager.AddGenericParameter("Data", "Data", "Output data", GH_ParamAccess.item);

        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Component = this;
            GrasshopperDocument = OnPingDocument();

            // Placeholder that GetData replaces; the cast chain below picks the hierarchy from the
            // object's runtime type.
            var rcObj = new RCObject();
            string hierarchy = "Item";
            string sorting = "BuildingTotalCI";
            // The passport tree and geometryTree are filled side by side by the case methods, and
            // dataTree is filled by SortData; the geometry output is taken from geometryTree.
            var materialPassportTree= new DataTree<RCMaterialPassport>();
            var geometryTree = new DataTree<Brep>();
            var dataTree= new DataTree<double>();            
            var brepTree = new DataTree<Brep>();

            //catches input
            if (!DA.GetData(0, ref rcObj)) { return; }
            // The return values are not checked, so if these inputs yield nothing, the values set
            // just above remain.
            DA.GetData(1, ref hierarchy);
            DA.GetData(2, ref sorting);

            // Runs only while input 1 has no wires; after AddSource it has one, so later solves
            // skip this block.
            if (Component.Params.Input[1].SourceCount == 0) //fill dropdown boxes
            {
                GH_ValueList valueList = new GH_ValueList();
                valueList.CreateAttributes();
                // Always 0 here, because the block runs only with no sources, so the vertical
                // offset term adds nothing.
                int nSources = Component.Params.Input[1].SourceCount;
                // Places the list left of the component, with a 30-unit gap before the component's
                // left edge: a left edge at 500 and a list width of 120 give x = 350, level with
                // the top of the input.
                valueList.Attributes.Pivot = new PointF((float)Component.Attributes.DocObject.Attributes.Bounds.Left - (float)valueList.Attributes.Bounds.Width - 30, (float)Component.Params.Input[1].Attributes.Bounds.Y + nSources*30);
                valueList.ListItems.Clear();

                // The second argument is an expression, and the quotes make each item output text
                // equal to its name, which matches the hierarchy cases below.
                GH_ValueListItem valueListItem0 = new GH_ValueListItem("Item", "\"Item\"");
                GH_ValueListItem valueListItem1 = new GH_ValueListItem("SubAssembly", "\"SubAssembly\"");
                GH_ValueListItem valueListItem2 = new GH_ValueListItem("Assembly", "\"Assembly\"");

                valueList.ListItems.Add(valueListItem0);
                valueList.ListItems.Add(valueListItem1);
                valueList.ListItems.Add(valueListItem2);

                // Add value list to the document.
                GrasshopperDocument.AddObject(valueList, false);

                // Connect value list to a single component parameter.
                Component.Params.Input[1].AddSource(valueList);
            }

            // Same wiring as for the hierarchy input, with nine category names that match the
            // cases in SortData one for one.
            if (Component.Params.Input[2].SourceCount == 0)
            {
                GH_ValueList valueList = new GH_ValueList();
                valueList.CreateAttributes();
                int nSources = Component.Params.Input[2].SourceCount;
                // The vertical term uses 50 rather than 30, but nSources is 0 here as well, so
                // each list lines up with the top of its own input.
                valueList.Attributes.Pivot = new PointF((float)Component.Attributes.DocObject.Attributes.Bounds.Left - (float)valueList.Attributes.Bounds.Width - 30, (float)Component.Params.Input[2].Attributes.Bounds.Y + nSources*50);
                valueList.ListItems.Clear();

                GH_ValueListItem valueListItem0 = new GH_ValueListItem("BuildingTotalCI", "\"BuildingTotalCI\"");
                GH_ValueListItem valueListItem1 = new GH_ValueListItem("ProductionTotalCI", "\"ProductionTotalCI\"");
                GH_ValueListItem valueListItem2 = new GH_ValueListItem("EOUTotalCI", "\"EOUTotalCI\"");

                GH_ValueListItem valueListItem3 = new GH_ValueListItem("CI Skin", "\"CI Skin\"");
                GH_ValueListItem valueListItem4 = new GH_ValueListItem("CI Structure", "\"CI Structure\"");
                GH_ValueListItem valueListItem5 = new GH_ValueListItem("CI Service", "\"CI Service\"");
                GH_ValueListItem valueListItem6 = new GH_ValueListItem("CI Spaceplan", "\"CI Spaceplan\"");
                GH_ValueListItem valueListItem7 = new GH_ValueListItem("CI Stuff", "\"CI Stuff\"");
                GH_ValueListItem valueListItem8 = new GH_ValueListItem("CI Unknown", "\"CI Unknown\"");

                valueList.ListItems.Add(valueListItem0);
                valueList.ListItems.Add(valueListItem1);
                valueList.ListItems.Add(valueListItem2);
                valueList.ListItems.Add(valueListItem3);
                valueList.ListItems.Add(valueListItem4);
                valueList.ListItems.Add(valueListItem5);
                valueList.ListItems.Add(valueListItem6);
                valueList.ListItems.Add(valueListItem7);
                valueList.ListItems.Add(valueListItem8);

                // Add value list to the document.
                GrasshopperDocument.AddObject(valueList, false);

                // Connect value list to a single component parameter.
                Component.Params.Input[2].AddSource(valueList);
            }

            // The input is tried as an item, then as a sub-assembly, then as an assembly, and the
            // first cast that succeeds decides which hierarchy names are valid.
            var item = rcObj as RCItem;
            if (item != null)
            {
                // Shows the passport total of the input object, read before any case method runs
                // Calc.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "item " + item.passport.total+ "");
                switch (hierarchy)
                {
                    case ("Item"):
                        // A lone item has no parents, so null is passed and the item's path
                        // defaults to {0;0;0}.
                        itemCase(item, null, null, materialPassportTree, geometryTree);
                        break;
                    case ("SubAssembly"):
                        // Asking for a level above the input's own reports an error, and both
                        // trees stay empty.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "This RC Object doesn't have the hierarchy you selected");
                        break;
                    case ("Assembly"):
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "This RC Object doesn't have the hierarchy you selected");
                        break;
                    default:
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Select a correct hierarchy");
                        break;
                }
            }
            else
            {
                var subA = rcObj as RCSubAssembly;
                if (subA != null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "suba " + subA.passport.total + "");
                    switch (hierarchy)
                    {
                        case ("Item"):
                            // No indices are passed, so every item goes to {0;0;0}: a sub-assembly
                            // of three items gives one branch with three passports and three
                            // Breps.
                            for (int i = 0; i < subA.itemList.Count; i++)
                            {
                                itemCase(subA.itemList[i], subA, null, materialPassportTree, geometryTree);
                            }
                            break;
                        case ("SubAssembly"):
                            // One passport for the whole sub-assembly at {0;0}, while the same
                            // branch of the geometry tree holds every item's Brep.
                            subACase(subA, null, materialPassportTree, geometryTree);
                            break;
                        case ("Assembly"):
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "This RC Object doesn't have the hierarchy you selected");
                            break;
                        default:
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Select a correct hierarchy");
                            break;
                    }
                }
                else
                {
                    var assembly = rcObj as RCAssembly;
                    if (assembly != null)
                    {
                        
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Blank, "assem " + assembly.passport.total + "");

                        switch (hierarchy)
                        {
                            case ("Item"):
                                // Items go to {0;i;j}, with i the sub-assembly index and j the
                                // item index inside it, so item 2 of sub-assembly 1 lands at
                                // {0;1;2}.
                                for (int i = 0; i < assembly.subList.Count; i++)
                                {
                                    for (int j = 0; j < assembly.subList[i].itemList.Count; j++)
                                    {
                                        itemCase(assembly.subList[i].itemList[j], assembly.subList[i], assembly, materialPassportTree, geometryTree, i, j);
                                    }
                                }
                                break;
                            case ("SubAssembly"):
                                // Each sub-assembly gets its own path {0;i}, holding one passport
                                // and all of its items' Breps.
                                for (int i = 0; i < assembly.subList.Count; i++)
                                {
                                    subACase(assembly.subList[i], assembly, materialPassportTree, geometryTree, i);
                                }
                                break;
                            case ("Assembly"):
                                // The whole assembly yields one passport, plus every item Brep of
                                // every sub-assembly.
                                assemblyCase(assembly, materialPassportTree, geometryTree);
                                break;
                            default:
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Select a correct hierarchy");
                                break;
                        }
                    }
                    else
                    {
                        // Any other input type stops here with an error; the scheduling and
                        // sorting below still run, on empty trees.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Could not calculate Circularity. Did you input the right object type?");
                    }
                }
            }

            // After the first solve the component schedules a solution that expires it, so the
            // newly wired value lists take effect. refreshed keeps this from looping.
            if (refreshed == false)
            {
                // The first argument is a delay in milliseconds; the callback runs before that
                // solution starts, so the component expired there is recomputed in it.
                GrasshopperDocument.ScheduleSolution(1, document => this.ExpireSolution(false));
                refreshed = true;
            }

            SortData(materialPassportTree, sorting, dataTree, geometryTree, brepTree);

            DA.SetDataTree(0, geometryTree);
            DA.SetDataTree(1, dataTree);
        }

        /// <summary>
        /// Every case follows one pattern. For each path of the passport tree, it calls one Ci
        /// method per passport, takes element 1 of the result, rounds it with roundData and adds
        /// the values to the export tree under the same path. The cases differ only in the method
        /// they call.
        /// </summary>
        void SortData(DataTree<RCMaterialPassport> mpTree, string sorting, DataTree<double> exportDataTree, DataTree<Brep> brepTree, DataTree<Brep> exportBrepTree)
        {
            exportBrepTree = brepTree;
            switch (sorting)
            {
                // A branch {0;1} with two passports gives two rounded values at {0;1} in the data
                // output, in passport order.
                case ("BuildingTotalCI"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiTotal();
                            bool isNan = false;
                            // Element 1 of the result is passed on as text, and roundData turns it
                            // back into a number.
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        // If the passport tree has no paths, nothing is added and the data output
                        // stays empty.
                        exportDataTree.AddRange(data, path);
                    }
                    break;
                case ("ProductionTotalCI"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiProduction();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                case ("EOUTotalCI"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiEOU();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                // From here on, each category name maps to the passport's method for that
                // category: "CI Skin" to CiSkins, "CI Structure" to CiStructures, and so on.
                case ("CI Skin"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiSkins();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                case ("CI Structure"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiStructures();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                case ("CI Service"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiServices();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                case ("CI Spaceplan"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiSpaceplans();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                case ("CI Stuff"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiStuffs();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                case ("CI Unknown"):
                    foreach (GH_Path path in mpTree.Paths)
                    {
                        var branch = mpTree.Branch(path);
                        var data = new List<double>();
                        var geoBranch = brepTree.Branch(path);
                        var tempGeoBranch = new List<Brep>();
                        for (int n = 0; n < branch.Count; n++)
                        {
                            var dataTemp = branch[n].CiUnknown();
                            bool isNan = false;
                            double tempData = roundData(dataTemp[1], ref isNan);
                            data.Add(tempData);
                        }
                        exportDataTree.AddRange(data, path);
                    }
                    break;

                // Reached by any sorting text outside the nine names, including a different
                // capitalisation, because string cases match exactly.
                default:
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Select a correct sorting category");
                    break;
            }


        }
        
        /// <summary>
        /// TryParse uses the current culture, and text that fails to parse yields 0, so a
        /// non-numeric entry shows as 0 without throwing. The value is rounded to one decimal with
        /// midpoints to even: "12.345" gives 12.3, and "0.25" gives 0.2 where the decimal separator
        /// is a point.
        /// </summary>
        double roundData(String dataString, ref bool isNan)
        {
            double data;
            double.TryParse(dataString, out data);
            // The flag is set when the parsed value prints as "NaN" in the current culture; NaN
            // then passes through Math.Round unchanged.
            if (data.ToString() == "NaN")
            {
                isNan = true;
            }
            data = Math.Round(data, 1);

            return data;
        }
        

        /// <summary>
        /// Calc runs on the item before its data is loaded into the passport data, then circularity
        /// is computed and the result is loaded into a passport. That passport and the item's Brep
        /// go to the same path. subA and assembly are not read; the path comes only from the two
        /// indices, which default to 0.
        /// </summary>
        void itemCase(RCItem item, RCSubAssembly subA, RCAssembly assembly, DataTree<RCMaterialPassport> mpTree, DataTree<Brep> brepTree, int pathIndexSubA = 0, int pathIndexItem = 0)
        {
            // Three-level path {0;sub-assembly;item}, so indices 1 and 2 give {0;1;2}.
            GH_Path path = new GH_Path(0, pathIndexSubA, pathIndexItem);

            List<RCMaterialPassport> materialPassportList = new List<RCMaterialPassport>();
            item.Calc();
            RCMaterialPassportData passportData = new RCMaterialPassportData();
            passportData.Load(item);
            passportData.CalculateCircularity();
            RCMaterialPassport passport = new RCMaterialPassport();
            passport.Load(passportData);
            materialPassportList.Add(passport);

            // AddRange appends, so repeated calls with the same indices collect in one branch
            // rather than replacing it.
            mpTree.AddRange(materialPassportList, path);

            var brepList = new List<Brep>();
            brepList.Add(item.brep);
            brepTree.AddRange(brepList, path);
        }

        /// <summary>
        /// Same passport steps as itemCase, for a whole sub-assembly; assembly is not read, and the
        /// path is {0;index}.
        /// </summary>
        void subACase(RCSubAssembly subA, RCAssembly assembly, DataTree<RCMaterialPassport> mpTree, DataTree<Brep> brepTree, int pathIndexSubA = 0)
        {
            GH_Path path = new GH_Path(0, pathIndexSubA);

            List<RCMaterialPassport> materialPassportList = new List<RCMaterialPassport>();
            subA.Calc();
            RCMaterialPassportData passportData = new RCMaterialPassportData();
            passportData.Load(subA);
            passportData.CalculateCircularity();
            RCMaterialPassport passport = new RCMaterialPassport();
            passport.Load(passportData);
            materialPassportList.Add(passport);

            mpTree.AddRange(materialPassportList, path);

            var brepList = new List<Brep>();
            // The Breps keep the sub-assembly's item order within the branch.
            for (int i = 0; i < subA.itemList.Count; i++)
            {
                brepList.Add(subA.itemList[i].brep);
            }
            brepTree.AddRange(brepList, path);
        }

        /// <summary>
        /// Runs the passport steps on the whole assembly and fills both trees through AddRange
        /// calls without a path argument.
        /// </summary>
        void assemblyCase(RCAssembly assembly, DataTree<RCMaterialPassport> mpTree, DataTree<Brep> brepTree)
        {
            //add to outputs
            List<RCMaterialPassport> materialPassportList = new List<RCMaterialPassport>();
            assembly.Calc();
            RCMaterialPassportData passportData = new RCMaterialPassportData();
            passportData.Load(assembly);
            passportData.CalculateCircularity();
            RCMaterialPassport passport = new RCMaterialPassport();
            passport.Load(passportData);
            materialPassportList.Add(passport);

            mpTree.AddRange(materialPassportList);

            // Each sub-assembly's Breps are added in a separate call, ordered by subList and then
            // by itemList.
            foreach ( RCSubAssembly subA in assembly.subList)
            {
                var brepList = new List<Brep>();
                foreach (RCItem item in subA.itemList)
                {
                    brepList.Add(item.brep);
                }
                brepTree.AddRange(brepList);
            }


        }
        protected override Bitmap Icon => (new System.Drawing.Icon((Properties.Resources.selectData), 24, 24)).ToBitmap();

        public override GH_Exposure Exposure => GH_Exposure.primary;
        public override Guid ComponentGuid => new Guid("B8A14B42-B60E-477C-B77B-A123434D1167"); 
    }
}
