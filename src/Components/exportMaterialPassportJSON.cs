/*
 * Exports a RhinoCircular object and everything it contains as a JSON array of records: a leading
 * report header, then one record per object. On every solve the shared record lists are emptied
 * and GetJsonData rebuilds them. assemblyCase, subACase and itemCase each compute an object's
 * passport and append one merged JObject with basic, object, passport and, for containers,
 * children sections. When Generate turns true and the shared exported flag is false, a fresh
 * date-stamped file is written by exportJson and the flag latches until Generate goes false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino;

using RhinoCircular.Classes;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;

namespace RhinoCircular.Components
{
    public class exportMaterialPassportJSON : GH_Component
    {
        /// <summary>
        /// Set on each solve from OnPingDocument and used to schedule the extra solution below.
        /// </summary>
        private GH_Document GrasshopperDocument;
        private IGH_Component Component;
        private bool refreshed;

        /// <summary>
        /// Registers under the RhinoCircular tab, in the 05 Utilities panel.
        /// </summary>
        public exportMaterialPassportJSON()
          : base("Export Materials Passport (json)", "RC Export Materials Passport (json)",
              "Export RC Data for the Selected RC Object To A Json File", "RhinoCircular", "05 Utilities")
        {
        }
        /// <summary>
        /// Static, so the flag and both lists are shared by every instance of this component while
        /// the plugin is loaded. exportData keeps the basic data of the records already added, for
        /// the guid check; exportDataJObject holds the records that exportJson writes, in output
        /// order.
        /// </summary>
        public static class Globals
        {
            public static bool exported = false;
            public static List<BasicJsonData> exportData = new List<BasicJsonData>();
            public static List<JObject> exportDataJObject = new List<JObject>();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("RhinoCircular Obj", "RC Obj", "Get RhinoCircular Obj", GH_ParamAccess.item);

            pManager.AddTextParameter("Export Path", "Path", "Export Material Passport (.json) to this folder", GH_ParamAccess.item);
            // Defaults to false, so an unconnected Generate never writes a file.
            pManager.AddBooleanParameter("Generate", "Gen", "Initialize Component", GH_ParamAccess.item, false);
        }

        /// <summary>
        /// No outputs; the file written is the component's only result.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Component = this;
            GrasshopperDocument = OnPingDocument();

            bool generate = false;
            RCObject rcobject = new RCObject();

            // Fresh lists on each solve keep records from an earlier solve from being written
            // again. This happens before the input check, so a solve without an RC Obj leaves both
            // lists empty.
            Globals.exportData = new List<BasicJsonData>();
            Globals.exportDataJObject = new List<JObject>();

            string _exportPath = "";

            if (!DA.GetData(0, ref rcobject)) { return; }
            // Path and Generate are read without checking the result, so a missing one keeps its
            // initial value.
            DA.GetData(1, ref _exportPath);
            DA.GetData(2, ref generate);

            // Records are rebuilt on every solve, even when nothing is exported, because
            // exportJson writes whatever this call leaves in the shared list.
            GetJsonData(rcobject);
            // Schedules one extra solve the first time this instance runs; after that the flag
            // stays set for the life of the instance.
            if (!refreshed)
            {
                // The callback runs before the scheduled solution about 1 ms later. It expires
                // only this component, without recomputing at once, so that solution solves it
                // again.
                GrasshopperDocument.ScheduleSolution(1, document => ExpireSolution(false));
                refreshed = true;
            }

            // Writes only on the change to true; while Generate stays true, later solves rebuild
            // the records but skip this block.
            if (generate && !Globals.exported)
            {
                int indexOfFile = 1;
                bool existingFile = true;

                string path = "";


                // Either separator counts as a folder end; otherwise a backslash is added, so
                // "out" becomes "out\".
                if (_exportPath[_exportPath.Length - 1] != '/' && _exportPath[_exportPath.Length - 1] != '\\')
                {
                    _exportPath = _exportPath + '\\';
                }

                path = _exportPath + "RC_Material_Passport_" + DateTime.Today.Year.ToString() + "_" + DateTime.Today.Month.ToString() + "_" + DateTime.Today.Day.ToString() + ".json";

                existingFile = File.Exists(path);

                // Tries the suffixes (1), (2) and so on after the plain name until no file exists
                // under the name.
                while (existingFile)
                {
                    path = _exportPath + "RC_Material_Passport_" + DateTime.Today.Year.ToString() + "_" + DateTime.Today.Month.ToString() + "_" + DateTime.Today.Day.ToString() + string.Format("({0})", indexOfFile) + ".json";
                    existingFile = File.Exists(path);
                    if (existingFile)
                    {
                        indexOfFile++;
                    }
                }

                exportJson(rcobject, path);

                // The lists are cleared after writing and the method returns, so the latch reset
                // below is not reached in this solve.
                Globals.exportData.Clear();
                Globals.exportDataJObject.Clear();
                Globals.exported = true;

                return;
            }

            if (!generate)
            {
                if (Globals.exported)
                {
                    Globals.exported = false;
                }
            }

        }

        /// <summary>
        /// Always adds the header record first, at index 0. The first type test that succeeds then
        /// decides the walk: an item alone; a subassembly followed by its items; or an assembly,
        /// then all its subassemblies, then all their items. Containers therefore come before what
        /// they hold, and any other object gets only the header and a warning.
        /// </summary>
        public void GetJsonData(RCObject rcobject)
        {

            GlobalData globalData = new GlobalData();

            // JObject.FromObject reads the six getters at this point, so the building name,
            // location and date are taken from GlobalParams as they stand during this solve.
            JObject globaldataRoot = JObject.FromObject(globalData);
            Globals.exportDataJObject.Add(globaldataRoot);

            RCItem item = rcobject as RCItem;

            if (item != null)
            {
                // Shows the object's passport total as a remark on the component.
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "item " + item.passport.total.ToString());
                itemCase(item, null, null);
                return;
            }

            RCSubAssembly subA = rcobject as RCSubAssembly;
            if (subA != null)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "suba " + subA.passport.total.ToString());
                subACase(subA, null);
                foreach (var item0 in subA.itemList)
                {
                    itemCase(item0, subA, null);
                }
                return;
            }

            RCAssembly assembly = rcobject as RCAssembly;
            if (assembly != null)
            {
                this.AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, "assem " + assembly.passport.total.ToString());
                assemblyCase(assembly);

                foreach (RCSubAssembly subA0 in assembly.subList)
                {
                    subACase(subA0, assembly);
                }

                // A second pass over subList puts every subassembly record before any item record:
                // subassemblies S1 and S2 give A, S1, S2, then S1's items, then S2's items.
                foreach (RCSubAssembly subA0 in assembly.subList)
                {
                    foreach (RCItem item1 in subA0.itemList)
                    {
                        itemCase(item1, subA0, assembly);
                    }
                }
                return;
            }

            else
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Could not calculate Circularity. Did you input the right object type?");
            }
        }

        public void exportJson(RCObject rcobject, string path)
        {
            // Default settings give no indentation, so the whole array is written on one line;
            // WriteAllText replaces any file already at the path.
            string json = JsonConvert.SerializeObject(Globals.exportDataJObject);
            File.WriteAllText(path, json);
        }


        /// <summary>
        /// Header record. Its get-only properties are serialized under their own names, so the
        /// header object has six keys: info, version, author, buildingName, buildingLocation and
        /// date.
        /// </summary>
        public struct GlobalData
        {
            public string info
            {
                get
                {
                    return "Material and Building Circularity Report";
                }
            }

            public string version
            {
                get
                {
                    return "RhinoCircular V4.0";
                }
            }

            public string author
            {
                get
                {
                    return "Sample Research Group";
                }
            }

            public string buildingName
            {
                get
                {
                    return GlobalParams.GetBuildingName();
                }
            }

            public string buildingLocation
            {
                get
                {
                    return GlobalParams.GetBuildingLocation();
                }
            }

            public string date
            {
                get
                {
                    return GlobalParams.GetDate();
                }
            }

        }

        /// <summary>
        /// Serialized under "passport" as {"material_passport": …}, holding the whole
        /// RCMaterialPassport as Newtonsoft serializes it.
        /// </summary>
        public struct MaterialPassportData
        {
            public RCMaterialPassport material_passport
            {
                get;
                set;
            }
        }

        /// <summary>
        /// One entry of a parent's children list. Its rcguid comes from the child's GetHashCode,
        /// the same source as the rcguid in the child's own basic section, so the two can be
        /// matched.
        /// </summary>
        public struct ChildData
        {
            public string name
            {
                get;
                set;
            }
            public string rcguid
            {
                get;
                set;
            }
        }

        /// <summary>
        /// The "basic" section of every record. index is the record's position in the exported
        /// array, guid drives the duplicate check, and hierarchy is the slash path built in the
        /// case methods.
        /// </summary>
        public struct BasicJsonData
        {
            public string index
            {
                get;
                set;
            }
            public string rcguid
            {
                get;
                set;
            }
            public string guid
            {
                get;
                set;
            }
            public string name
            {
                get;
                set;
            }
            public string type
            {
                get;
                set;
            }
            public string hierarchy
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Empty base, so RCObjectDataCover can hold any of the three payload classes; the "object"
        /// section carries the public fields of the instance actually stored.
        /// </summary>
        public class RCObjectData
        {
            public RCObjectData()
            {

            }
        }

        public class ItemJsonData : RCObjectData
        {
            public string material;
            public string reused;
            public string reusability;

            public ItemJsonData() { }
        }

        public class SubAssemblyJsonData : RCObjectData
        {
            public string shearingLayer;

            public SubAssemblyJsonData() { }
        }

        /// <summary>
        /// No fields, so an assembly record's "object" section is an empty object.
        /// </summary>
        public class AssemblyJsonData : RCObjectData
        {
            public AssemblyJsonData() { }
        }

        /// <summary>
        /// Each cover struct wraps one section under a single key (basic, children, passport,
        /// object), so merging their JObjects gives a record with those keys at the top level.
        /// </summary>
        public struct BasicDataCover
        {
            public BasicJsonData basic;
        }

        public struct ChildrenData
        {
            /// <summary>
            /// Serialized under the key "childrens", in the order the case methods add the entries.
            /// </summary>
            public List<ChildData> childrens;
        }

        public struct ChildrenDataCover
        {
            public ChildrenData children;
        }

        public struct MaterialPassportDataCover
        {
            public MaterialPassportData passport;
        }

        public struct RCObjectDataCover
        {
            /// <summary>
            /// The @ only lets the keyword be used as a name, so the key in the JSON is "object".
            /// </summary>
            public RCObjectData @object;
        }

        /// <summary>
        /// Runs the item's Calc, loads passport data from the item, computes its circularity, wraps
        /// the result in an RCMaterialPassport and appends one record. subA and assembly only feed
        /// the hierarchy path; they are null when the item is exported on its own.
        /// </summary>
        private void itemCase(RCItem item, RCSubAssembly subA, RCAssembly assembly)
        {

            item.Calc();

            RCMaterialPassportData data = new RCMaterialPassportData();
            data.Load(item);
            data.CalculateCircularity();

            RCMaterialPassport mp = new RCMaterialPassport();
            mp.Load(data);

            string hierarchy = "";

            if (assembly != null)
            {
                hierarchy = hierarchy + "/Assembly:" + assembly.name;
            }
            if (subA != null)
            {
                hierarchy = hierarchy + "/SubAssembly:" + subA.name;
            }
            if (subA != null)
            {
                hierarchy = hierarchy + "/Item:" + item.name;
            }

            BasicDataCover basicDataCover = new BasicDataCover();
            MaterialPassportDataCover materialPassportDataCover = new MaterialPassportDataCover();
            RCObjectDataCover rcDataCover = new RCObjectDataCover();

            MaterialPassportData materialPassport = new MaterialPassportData
            {
                material_passport = mp
            };

            // index is the record count before this record is added, which is its position in the
            // array if it is kept; the header takes 0, so the first object record gets "1".
            BasicJsonData basicData = new BasicJsonData
            {
                index = Globals.exportDataJObject.Count.ToString(),
                guid = item.guid,
                rcguid = item.GetHashCode().ToString(),
                type = "Item",
                name = item.name,
                hierarchy = hierarchy
            };

            // Pui and Sui are rounded to one decimal and stored as text.
            ItemJsonData itemData = new ItemJsonData
            {
                material = item.mat.name,
                reused = Math.Round(item.Pui, 1).ToString(),
                reusability = Math.Round(item.Sui, 1).ToString()
            };

            // A record whose guid matches one already added in this solve is skipped. A guid of
            // "NaN" never matches, so objects carrying it are always added, even more than once.
            bool regular = false;
            foreach (var exportedData in Globals.exportData)
            {
                if (exportedData.guid == basicData.guid && exportedData.guid != "NaN")
                {
                    regular = true;
                    break;
                }
            }

            if (!regular)
            {
                Globals.exportData.Add(basicData);
                basicDataCover.basic = basicData;
                rcDataCover.@object = itemData;
                materialPassportDataCover.passport = materialPassport;

                JObject basicDataRoot = JObject.FromObject(basicDataCover);
                JObject rcDataRoot = JObject.FromObject(rcDataCover);
                JObject mpDataRoot = JObject.FromObject(materialPassportDataCover);

                JObject JData = new JObject();
                // Merging the single-key objects into an empty JObject yields {"basic":…,
                // "object":…, "passport":…}; the keys differ, so nothing is overwritten.
                JData.Merge(basicDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(rcDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(mpDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                Globals.exportDataJObject.Add(JData);
            }
        }

        /// <summary>
        /// Same steps as itemCase for a subassembly. The record also gets a children section
        /// listing each item, and its "object" section holds the shearing layer SL. The hierarchy
        /// is "/SubAssembly:S", preceded by "/Assembly:A" when an assembly is given.
        /// </summary>
        private void subACase(RCSubAssembly subA, RCAssembly assembly)
        {

            subA.Calc();

            RCMaterialPassportData data = new RCMaterialPassportData();
            data.Load(subA);
            data.CalculateCircularity();

            RCMaterialPassport mp = new RCMaterialPassport();
            mp.Load(data);


            string hierarchy = "";

            if (assembly != null)
            {
                hierarchy = hierarchy + "/Assembly:" + assembly.name;
            }
            if (subA != null)
            {
                hierarchy = hierarchy + "/SubAssembly:" + subA.name;
            }

            BasicDataCover basicDataCover = new BasicDataCover();
            MaterialPassportDataCover materialPassportDataCover = new MaterialPassportDataCover();
            RCObjectDataCover rcDataCover = new RCObjectDataCover();
            ChildrenDataCover childrenDataCover = new ChildrenDataCover();

            ChildrenData childrenData = new ChildrenData { childrens = new List<ChildData>() };

            // Children follow itemList order, each listed by name and rcguid only; the items' full
            // records are added separately.
            for (int i = 0; i < subA.itemList.Count; i++)
            {
                RCItem itemClild = subA.itemList[i];
                ChildData child = new ChildData
                {
                    name = itemClild.name,
                    rcguid = itemClild.GetHashCode().ToString()
                };
                childrenData.childrens.Add(child);
            }

            MaterialPassportData materialPassport = new MaterialPassportData
            {
                material_passport = mp
            };

            BasicJsonData basicData = new BasicJsonData
            {
                index = Globals.exportDataJObject.Count.ToString(),
                guid = subA.guid,
                rcguid = subA.GetHashCode().ToString(),
                type = "SubAssembly",
                hierarchy = hierarchy,
                name = subA.name,
            };

            SubAssemblyJsonData subData = new SubAssemblyJsonData
            {
                shearingLayer = subA.SL
            };

            // Same duplicate rule as in itemCase: an equal guid other than "NaN" drops this
            // record, children included.
            bool regular = false;
            foreach (var exportedData in Globals.exportData)
            {
                if (exportedData.guid == basicData.guid && exportedData.guid != "NaN")
                {
                    regular = true;
                    break;
                }
            }

            if (!regular)
            {
                Globals.exportData.Add(basicData);
                basicDataCover.basic = basicData;
                materialPassportDataCover.passport = materialPassport;
                rcDataCover.@object = subData;
                childrenDataCover.children = childrenData;

                JObject basicDataRoot = JObject.FromObject(basicDataCover);
                JObject rcDataRoot = JObject.FromObject(rcDataCover);
                JObject mpDataRoot = JObject.FromObject(materialPassportDataCover);
                JObject childrenDataRoot = JObject.FromObject(childrenDataCover);
                JObject JData = new JObject();

                JData.Merge(basicDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(rcDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(mpDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(childrenDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                Globals.exportDataJObject.Add(JData);
            }

        }

        /// <summary>
        /// Same pattern for the top level: the hierarchy is "/Assembly:A", the children are the
        /// subassemblies in subList order, and the "object" section is empty.
        /// </summary>
        private void assemblyCase(RCAssembly assembly)
        {

            assembly.Calc();

            RCMaterialPassportData data = new RCMaterialPassportData();
            data.Load(assembly);
            data.CalculateCircularity();

            RCMaterialPassport mp = new RCMaterialPassport();
            mp.Load(data);


            string hierarchy = "";

            if (assembly != null)
            {
                hierarchy = hierarchy + "/Assembly:" + assembly.name;
            }

            BasicDataCover basicDataCover = new BasicDataCover();
            MaterialPassportDataCover materialPassportDataCover = new MaterialPassportDataCover();
            RCObjectDataCover rcDataCover = new RCObjectDataCover();
            ChildrenDataCover childrenDataCover = new ChildrenDataCover();

            ChildrenData childrenData = new ChildrenData { childrens = new List<ChildData>() };

            for (int i = 0; i < assembly.subList.Count; i++)
            {
                RCSubAssembly subA = assembly.subList[i];
                ChildData child = new ChildData
                {
                    name = subA.name,
                    rcguid = subA.GetHashCode().ToString()
                };
                childrenData.childrens.Add(child);
            }

            MaterialPassportData materialPassport = new MaterialPassportData
            {
                material_passport = mp
            };

            BasicJsonData basicData = new BasicJsonData
            {
                index = Globals.exportDataJObject.Count.ToString(),
                guid = assembly.guid,
                rcguid = assembly.GetHashCode().ToString(),
                type = "Assembly",
                hierarchy = hierarchy,
                name = assembly.name
            };

            AssemblyJsonData subData = new AssemblyJsonData();

            bool regular = false;
            foreach (var exportedData in Globals.exportData)
            {
                if (exportedData.guid == basicData.guid && exportedData.guid != "NaN")
                {
                    regular = true;
                    break;
                }
            }

            if (!regular)
            {
                Globals.exportData.Add(basicData);
                basicDataCover.basic = basicData;
                materialPassportDataCover.passport = materialPassport;
                rcDataCover.@object = subData;
                childrenDataCover.children = childrenData;

                JObject basicDataRoot = JObject.FromObject(basicDataCover);
                JObject rcDataRoot = JObject.FromObject(rcDataCover);
                JObject mpDataRoot = JObject.FromObject(materialPassportDataCover);
                JObject childrenDataRoot = JObject.FromObject(childrenDataCover);
                JObject JData = new JObject();

                JData.Merge(basicDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(rcDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(mpDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                JData.Merge(childrenDataRoot, new JsonMergeSettings
                {
                    MergeArrayHandling = MergeArrayHandling.Concat
                });
                Globals.exportDataJObject.Add(JData);
            }

        }


        protected override System.Drawing.Bitmap Icon => new Icon(Properties.Resources.exportMaterialPassport, new Size(24, 24)).ToBitmap();
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        /// <summary>
        /// Grasshopper stores this GUID in saved definitions to find the component again, so
        /// changing it makes saved files lose the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("97FBBFA2-720C-44AB-AB60-4128A35D577A");
    }
}
