/*
 * Writes a material passport as a comma-separated report each time the Generate input turns true.
 * SolveInstance reads the passport, the folder and the flag, then picks a date-stamped file name
 * that does not yet exist in that folder. It calls exportMP only when Generate is true and the
 * shared exported flag is still false; a false Generate clears the flag, so the next true exports
 * again. exportMP writes a short header from GlobalParams, then two tables: four overall blocks
 * (totals, pathways, production, end of use) and six shearing-layer blocks, each a label column
 * followed by mass and CI columns.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using Grasshopper.Kernel;
using Rhino;


using RhinoCircular.Classes;
using System.ComponentModel;

namespace RhinoCircular.Components
{

    public class exportMaterialPassportCSV : GH_Component
    {
        /// <summary>
        /// Registers under the RhinoCircular tab, in the 05 Utilities panel.
        /// </summary>
        public exportMaterialPassportCSV()
          : base("Export Building Passport (csv)", "RC Export Building Passport (csv)",
              "Export Building Passport To A csv File", "RhinoCircular", "05 Utilities")
        {
        }
        /// <summary>
        /// Static, so one flag is shared by every instance of this component for as long as the
        /// plugin is loaded; two CSV export components on one canvas set and clear the same latch.
        /// </summary>
        public static class Globals
        {
            public static bool exported = false;
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {

            pManager.AddGenericParameter("Material Passport", "MP", "Material Passport to display", GH_ParamAccess.item);
            pManager.AddTextParameter("Export Path", "Path", "Export Material Passport (.csv) to this folder", GH_ParamAccess.item);

            // Defaults to false, so with nothing wired to Generate the component still reads the
            // passport and picks a path, but writes no file.
            pManager.AddBooleanParameter("Generate", "Gen", "Initialize Component", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {

            // Carries the exported latch after each solve: true once a file has been written and
            // Generate is still true.
            pManager.AddGenericParameter("Output", "O", "Output test", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            RCMaterialPassport rcmp = new RCMaterialPassport();

            RhinoDoc doc = RhinoDoc.ActiveDoc;

            bool generate = false;
            string _exportPath = "";


            // Each input must be present; if any one is missing, the solve ends with no output set
            // and no file written.
            if (!DA.GetData(0, ref rcmp)) { return; }
            if (!DA.GetData(1, ref _exportPath)) { return; }
            if (!DA.GetData(2, ref generate)) { return; }

            // Only '/' is checked, so a folder ending in '\' also gets a '/' appended before the
            // file name.
            if (_exportPath[_exportPath.Length - 1] != '/')
            {
                _exportPath = _exportPath + '/';
            }

            int indexOfFile = 1;
            bool existingFile = true;

            string path = "";

            // The date parts are not zero-padded, so the month and the day appear with one or two
            // digits.
            path = _exportPath + "RC_Material_Passport_" + DateTime.Today.Year.ToString() + "_" + DateTime.Today.Month.ToString() + "_" + DateTime.Today.Day.ToString() + ".csv";
            existingFile = File.Exists(path);

            // If the plain name is taken, the suffixes (1), (2) and so on are tried in turn until
            // no file exists under the name. This search runs on every solve, even when Generate
            // is false.
            while (existingFile)
            {
                path = _exportPath + "RC_Material_Passport_" + DateTime.Today.Year.ToString() + "_" + DateTime.Today.Month.ToString() + "_" + DateTime.Today.Day.ToString() + string.Format("({0})", indexOfFile) + ".csv";
                existingFile = File.Exists(path);
                if (existingFile)
                {
                    indexOfFile++;
                }
            }

            // Writes only on the change to true. While Generate stays true, later solves find
            // exported already set and skip the export, so recomputing the canvas does not add
            // (1), (2) copies.
            if (generate)
            {
                if (!Globals.exported)
                {
                    exportMP(rcmp, path);
                    Globals.exported = true;
                }
            }
            else
            {
                // A false Generate re-arms the latch for the next true.
                if (Globals.exported)
                {
                    Globals.exported = false;
                }
            }



            DA.SetData(0, Globals.exported);
        }

        /// <summary>
        /// Each table is built as a list of columns, and the loops below write row i of every
        /// column before moving on to row i+1, so the column lists come out as CSV rows. A cell
        /// that is missing from its list, or that throws for any other reason, is written as a
        /// blank cell and the export goes on.
        /// </summary>
        public static void exportMP(RCMaterialPassport mp, string path)
        {
            // FileMode.Create replaces any file already at the path, and FileShare.Read lets other
            // programs read the file while it is being written.
            using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read)))
            {
                writer.WriteLine("Material and Building Circularity Report");
                writer.WriteLine("RCObject: " + GlobalParams.GetBuildingName());
                writer.WriteLine("Location: " + GlobalParams.GetBuildingLocation());
                writer.WriteLine("Date: " + GlobalParams.GetDate());
                writer.WriteLine(" ");

                List<string> massTotal = mp.MassTotal();
                List<string> ciTotal = mp.CiTotal();
                List<string> massPathway = mp.MassPathways();
                List<string> ciPathway = mp.CiPathways();
                List<string> massProduction = mp.MassProduction();
                List<string> ciProduction = mp.CiProduction();
                List<string> massEOU = mp.MassEOU();
                List<string> ciEOU = mp.CiEOU();
                List<string> massSkin = mp.MassSkins();
                List<string> ciSkin = mp.CiSkins();
                List<string> massStructure = mp.MassStructures();
                List<string> ciStructure = mp.CiStructures();
                List<string> massService = mp.MassServices();
                List<string> ciService = mp.CiServices();
                List<string> massSpaceplan = mp.MassSpaceplans();
                List<string> ciSpaceplan = mp.CiSpaceplans();
                List<string> massStuff = mp.MassStuffs();
                List<string> ciStuff = mp.CiStuffs();
                List<string> massUnknown = mp.MassUnknown();
                List<string> ciUnknown = mp.CiUnknown();


                // The same typeDescription object is added to several columns below, so a change
                // to its first entry shows in all of them. Each loop overwrites that entry with
                // the block title just before the cell is written.
                List<string> typeDescription = new List<string>() { " ", "Total:", "Glass:", "Plastic:", "Metal:", "Mineral:", "Organic:", "Timber:" };
                List<string> pathwayTypeDescription = new List<string>() { " ", "Reused:", "Recycled:", "Renewable:", "Virgin:", "Reusable:", "Recyclable:", "Biodegradable:", "Landfill:" };
                List<List<string>> overAllData = new List<List<string>>();
                // One title per label column of overAllData, consumed in order through i_ as row 0
                // is written.
                List<string> overAllDesession = new List<string>() { "CI Total Building", "Pathways", "CI Production", "CI End of Use" };
                overAllData.Add(typeDescription);
                overAllData.Add(massTotal);
                overAllData.Add(ciTotal);
                overAllData.Add(pathwayTypeDescription);
                overAllData.Add(massPathway);
                overAllData.Add(ciPathway);
                overAllData.Add(typeDescription);
                overAllData.Add(massProduction);
                overAllData.Add(ciProduction);
                overAllData.Add(typeDescription);
                overAllData.Add(massEOU);
                overAllData.Add(ciEOU);

                List<List<string>> shearingLayerData = new List<List<string>>();
                List<string> sLDesession = new List<string>() { "CI Skin", "CI Structure", "CI Service", "CI Spaceplan", "CI Stuff", "CI Unknown" };
                typeDescription[0] = "CI Skin";
                shearingLayerData.Add(typeDescription);
                shearingLayerData.Add(massSkin);
                shearingLayerData.Add(ciSkin);
                typeDescription[0] = "CI Structure";
                shearingLayerData.Add(typeDescription);
                shearingLayerData.Add(massStructure);
                shearingLayerData.Add(ciStructure);
                typeDescription[0] = "CI Service";
                shearingLayerData.Add(typeDescription);
                shearingLayerData.Add(massService);
                shearingLayerData.Add(ciService);
                typeDescription[0] = "CI Spaceplan";
                shearingLayerData.Add(typeDescription);
                shearingLayerData.Add(massSpaceplan);
                shearingLayerData.Add(ciSpaceplan);
                typeDescription[0] = "CI Stuff";
                shearingLayerData.Add(typeDescription);
                shearingLayerData.Add(massStuff);
                shearingLayerData.Add(ciStuff);
                typeDescription[0] = "CI Unknown";
                shearingLayerData.Add(typeDescription);
                shearingLayerData.Add(massUnknown);
                shearingLayerData.Add(ciUnknown);





                int i_ = 0;
                int i2_ = 0;

                // Nine rows: the header plus the eight entries of pathwayTypeDescription, the
                // longest label list. typeDescription has only eight entries, so row 8 of its
                // columns lands in the catch and prints as blank.
                for (int i = 0; i < 9; i++)
                {
                    for (int j = 0; j < overAllData.Count; j++)
                    {

                        try
                        {
                            // A literal "NaN" becomes "0" before anything else, so a NaN value
                            // cell rounds to 0.
                            if (overAllData[j][i] == "NaN")
                            {
                                overAllData[j][i] = "0";
                            }

                            // Only value cells are rounded, to two places, and written with a decimal
                            // point whatever the culture, as commas part the cells; a value that does
                            // not parse becomes 0 because TryParse leaves res at zero.
                            if (j % 3 != 0 && i != 0)
                            {
                                double res = 0;
                                double.TryParse(overAllData[j][i], out res);
                                res = Math.Round(res, 2);
                                overAllData[j][i] = res.ToString(CultureInfo.InvariantCulture);
                            }

                            // Row 0 of each label column takes the next block title. For this
                            // table j = 0, 3, 6, 9 take the four titles in order; for example, j =
                            // 6 prints "CI Production".
                            if (i == 0 && j % 3 == 0)
                            {
                                overAllData[j][i] = overAllDesession[i_];
                                i_++;
                            }

                            writer.Write(overAllData[j][i] + ",");
                        }
                        catch
                        {
                            writer.Write(" ,");
                        }

                        // After each CI column (j = 2, 5, 8, 11) an extra comma leaves an empty
                        // column between blocks. The comma is written outside the try, so the
                        // blocks stay aligned even when a cell fails.
                        if (j != 0 && j % 3 == 2)
                        {
                            writer.Write(",");
                        }

                    }
                    writer.WriteLine("");
                }

                writer.WriteLine("");
                writer.WriteLine("Shearing Layers");




                // Eight rows: the header plus the seven material types of typeDescription, which
                // is the label list for every block in this table.
                for (int i = 0; i < 8; i++)
                {
                    for (int j = 0; j < shearingLayerData.Count; j++)
                    {
                        try
                        {
                            if (shearingLayerData[j][i] == "NaN")
                            {
                                shearingLayerData[j][i] = "0";
                            }

                            if (j % 3 != 0 && i != 0)
                            {
                                double res = 0;
                                double.TryParse(shearingLayerData[j][i], out res);
                                res = Math.Round(res, 2);
                                shearingLayerData[j][i] = res.ToString(CultureInfo.InvariantCulture);
                            }

                            // The title comes from sLDesession through i2_, for the six label
                            // columns j = 0, 3, …, 15 in order. It is set just before the cell is
                            // written, so each block prints its own title even though every label
                            // column is the same list.
                            if (i == 0 && j % 3 == 0)
                            {
                                shearingLayerData[j][i] = sLDesession[i2_];
                                i2_++;
                            }

                            writer.Write(shearingLayerData[j][i] + ",");
                        }
                        catch
                        {
                            writer.Write(" ,");
                        }

                        if (j != 0 && j % 3 == 2)
                        {
                            writer.Write(",");
                        }

                    }
                    writer.WriteLine("");
                }

                writer.Close();
            }
        }


        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override System.Drawing.Bitmap Icon => new Icon(Properties.Resources.exportMaterialPassport, new Size(24, 24)).ToBitmap();
        /// <summary>
        /// Grasshopper stores this GUID in saved definitions to find the component again, so
        /// changing it makes saved files lose the component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("8467A07D-3925-42D4-9AA3-D97057767FF8");
    }
}
