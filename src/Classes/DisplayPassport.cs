/*
 * Draws a circularity report for one material passport into a Rhino custom display, made of text
 * tables, small coloured legend points and percentage arcs. CreateCustomDisplay fetches or
 * rebuilds the display cached in Globals.MPDic under the passport's name and clears it. It then
 * writes a title and info block and lays out the totals, pathways, production, end-of-use and six
 * shearing-layer sections at fixed offsets from basePt. Each section takes mass and CI string
 * lists from the passport and hands them to createTable for the text columns. Every section except
 * pathways also parses the second CI entry into a centred percentage label and draws rings with
 * createCircles1 around the same centre.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using Rhino.Geometry;
using Rhino.Display;
using Rhino;

using Grasshopper.Kernel.Data; 

using System.Data;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace RhinoCircular.Classes
{
    /// <summary>
    /// source: Material passport
    /// use: data visualisation
    /// responsibilities: data visualisation: in: material passport schema variables, out: custom display function and linked datatrees
    /// note: exemplary datavisulisaiton + possible datastructures to be built upon, but mostly to be replaced by more versatile method e.g. automation script retrieve mp info directly & own visual
    /// </summary>
    public class DisplayPassport
    {
        public string location = "Earth";

        public Point3d basePoint = new Point3d(0, 0, 0);

        //ii)o) OUT, custom display
        public DataTable totalDataTable;
        public DataTable productionDataTable;
        public DataTable eouDataTable;
        public DataTable pathwaysDataTable;

        public DataTable skinDataTable;
        public DataTable structureDataTable;
        public DataTable serviceDataTable;
        public DataTable spaceplanDataTable;
        public DataTable stuffDataTable;
        public DataTable unknownDataTable;

        public DataRing totalDataRing;
        public DataRing productionDataRing;
        public DataRing eouDataRing;
        public DataRing skinDataRing;
        public DataRing structureDataRing;
        public DataRing serviceDataRing;
        public DataRing spacePlanDataRing;
        public DataRing stuffDataRing;
        public DataRing unknownDataRing;


        public RhinoDoc document;

        public DisplayPassport()
        {

        }

        /// <summary>
        /// Converts nested lists to a Grasshopper tree, putting inner list i on branch {0;i} in
        /// list order; for example [[a, b], [c]] gives {0;0} = a, b and {0;1} = c.
        /// </summary>
        public static DataTree<T> ListOfListsToTree<T>(List<List<T>> list)
        {
            DataTree<T> tree = new DataTree<T>();
            int i = 0;
            foreach (List<T> d in list)
            {
                tree.AddRange(d, new GH_Path(0, i));
                i++;

            }
            return tree;
        }

        /// <summary>
        /// Rebuilds all report geometry on every call, so the cached display ends up holding only
        /// this call's text, points and arcs. basePt shifts the whole layout. textSize scales row
        /// spacing, column steps and text heights, while ring radii and ring offsets are fixed
        /// model units that do not scale with it.
        /// </summary>
        public CustomDisplay CreateCustomDisplay(RCMaterialPassport mp, List<string> generalSubTitles, List<string> pathwaySubTitles, double textSize, Color textColor, bool on, Point3d basePt)
        {
            // The dictionary is keyed by the passport name, so two passports with the same name
            // share one display and overwrite each other's drawing.
            if (!Globals.MPDic.ContainsKey(mp.GetMaterialPassportName())){
                Globals.MPDic.Add(mp.GetMaterialPassportName(), new CustomDisplay(false));               
            }

            // A disposed display is replaced by a fresh one under the same key before anything is
            // drawn into it.
            if (Globals.MPDic[mp.GetMaterialPassportName()].IsDisposed)
            {
                Globals.MPDic.Remove(mp.GetMaterialPassportName());
                Globals.MPDic.Add(mp.GetMaterialPassportName(), new CustomDisplay(false));
            }

            // Clearing removes the previous call's geometry so repeated calls do not stack text
            // and arcs on top of each other.
            Globals.MPDic[mp.GetMaterialPassportName()].Clear();

            // Table origin + Interval vectors + Normal
            Point3d oPt = new Point3d(0, 0, 0);
            Vector3d normalV = new Vector3d(0, 0, 1);

            // Row steps along Y: intervalV1 is the gap below a heading and intervalV2 the spacing
            // between rows; with textSize 2 they are 4 and 3. Both are subtracted from origins, so
            // tables grow downward.
            Vector3d intervalV1 = new Vector3d(0, textSize + 2, 0);
            Vector3d intervalV2 = new Vector3d(0, textSize + 1, 0);
            // intervalH (50 units) separates the left and right section columns. intervalH0 (7 ×
            // textSize, 14 for textSize 2) is the column step inside a table, applied once for the
            // mass column and twice for the CI column.
            Vector3d intervalH = new Vector3d(50, 0, 0);
            Vector3d intervalH0 = new Vector3d(textSize * 7, 0, 0);

            // arc1R is the outer radius for the totals rings. arcThickness0 is not a line weight:
            // createCircles1 receives it as the radius step between successive rings.
            double arc1R = 22.0;
            float arcThickness0 = 2.0f;
            // Only the X component is set later, per section, to pull the percentage label left by
            // half its estimated width.
            Vector3d moveText = new Vector3d(0, 0, 0);

            // Generate random numbers
            if (Globals.rndNumbers.Count == 0)
            {
                // Filled with ten numbers only while the shared list is empty, so later calls keep
                // the numbers made the first time.
                Globals.rndNumbers = Globals.GenerateRndNumbers(10);
            }


            // oPt is the world origin, so moveBase starts at basePt and every position below is
            // relative to it.
            Point3d moveBase = oPt + basePt;
            // Table

            // By Totals


            Globals.MPDic[mp.GetMaterialPassportName()].AddText("Material and Building Circularity Report",new Plane( moveBase, normalV), textSize + 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("Created using RhinoCircular V4.0, an application by the Circular Construction Lab of Elrelor University.", new Plane(moveBase - intervalV1 * 1, normalV), textSize - 1, textColor);

            // Moving the base down 1.5 × intervalV1 puts the info block below the credit line;
            // every later section origin is derived from this shifted moveBase.
            moveBase -= intervalV1 * 1.5;


            // Labels go in rows k = 0 to 3 at moveBase − intervalV1 − k × intervalV2; the matching
            // values below use the same rows shifted right by intervalH0.
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("BuildingName:", new Plane(moveBase - intervalV1, normalV), textSize - 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("RCObject:", new Plane(moveBase - intervalV1 - intervalV2 * 1, normalV), textSize - 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("Location", new Plane(moveBase - intervalV1 - intervalV2 * 2, normalV), textSize - 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("Date", new Plane(moveBase - intervalV1 - intervalV2 * 3, normalV), textSize - 1, textColor);

            Globals.MPDic[mp.GetMaterialPassportName()].AddText(GlobalParams.GetBuildingName(), new Plane(moveBase - intervalV1 + intervalH0, normalV), textSize - 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(mp.GetMaterialPassportName(), new Plane(moveBase - intervalV1 - intervalV2 * 1 + intervalH0, normalV), textSize - 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(GlobalParams.GetBuildingLocation(), new Plane(moveBase - intervalV1 - intervalV2 * 2 + intervalH0, normalV), textSize - 1, textColor);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(GlobalParams.GetDate(), new Plane(moveBase - intervalV1 - intervalV2 * 3 + intervalH0, normalV), textSize - 1, textColor);

            // The totals section starts seven rows below the info block, which leaves room for its
            // four rows.
            Point3d oPtTotal = moveBase - intervalV2 * 7;

            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Total Building", new Plane(oPtTotal, normalV), textSize, textColor);
            List<string> massValue1 = mp.MassTotal();
            List<string> ciValue1 = mp.CiTotal();

            // labelOn true draws legend points and indents the subtitles; the mass column is shown
            // because showMassData defaults to true.
            createTable(mp, massValue1, ciValue1, generalSubTitles, oPtTotal, intervalV1, intervalV2, intervalH0, normalV, textSize, textColor, true);

            // recalculate
            Vector3d moveCir1 = new Vector3d(87, -18, 0);
            Vector3d moveBack = new Vector3d(0, -2, 0);
            double totalCal1;
            // Entry 1 of the CI list is the value shown as the section percentage, so the list
            // must hold at least two entries. A failed parse leaves 0, and a parsed NaN is turned
            // into 0 by the check below so the label never reads NaN.
            double.TryParse(ciValue1[1], out totalCal1);
            if (totalCal1.ToString() == "NaN")
            {
                totalCal1 = 0;
            }
            // Rounded to one decimal, the same precision the table uses for its CI column.
            totalCal1 = Math.Round(totalCal1, 1);

            // The label width is estimated from its character count. For 45.3 the string has 4
            // characters, ceil(4 / 2 + 1) = 3, and the X shift is −3 × textSize × 1.5 / 2, that is
            // −4.5 for textSize 2, which roughly centres the text on the ring centre.
            double shift1 = Math.Ceiling(totalCal1.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;

            // oPtTotal + moveCir1 is the same centre createCircles1 uses for the rings; moveBack
            // drops the label 2 units below that centre.
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal1.ToString() + "%", new Plane(oPtTotal + moveCir1 + moveBack + moveText, normalV), textSize * 1.5, textColor);

            // Uses the same origin and moveCir1 as the label so the rings surround it, with outer
            // radius 22 and a ring step of 2.
            createCircles1(mp, massValue1, ciValue1, arc1R, oPtTotal, moveCir1, arcThickness0);


            // Table
            // By Pathways
            // downward section

            Point3d oPtP = moveBase - intervalV2 * 7 + intervalH * 2.5;

            // The pathways table shares the totals row and sits 2.5 × intervalH = 125 units to the
            // right.
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("Pathways", new Plane(oPtP, normalV), textSize, textColor);
            List<string> massValuePath = mp.MassPathways();
            List<string> ciValuePath = mp.CiPathways();
            // With labelOn false there are no legend points and no subtitle indent; this section
            // gets no percentage label and no rings.
            createTable(mp, massValuePath, ciValuePath, pathwaySubTitles, oPtP, intervalV1, intervalV2, intervalH0, normalV, textSize, textColor, false);


            // From here on, rings are 1.5 units apart and the outer radius is 15.4, smaller than
            // for the totals.
            arcThickness0 = 1.5f;

            moveCir1 = new Vector3d(68, -18, 0);
            moveBack = new Vector3d(0, -2, 0);



            arc1R = 15.4;

            // Production starts 13 rows below the totals origin, measured with the row step
            // current at this point (textSize + 1).
            Point3d oPtProd = oPtTotal - intervalV2 * 13;


            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Production", new Plane(oPtProd, normalV), textSize, textColor);
            List<string> massValue2 = mp.MassProduction();
            List<string> ciValue2 = mp.CiProduction();

            // showMassData false leaves only subtitles and the CI column in the table. The mass
            // list is still passed to createCircles1, which uses it to decide which rings to draw.
            createTable(mp, massValue2, ciValue2, generalSubTitles, oPtProd, intervalV1, intervalV2, intervalH0, normalV, textSize, textColor, true, false);

            double totalCal2;
            double.TryParse(ciValue2[1], out totalCal2);
            if (totalCal2.ToString() == "NaN")
            {
                totalCal2 = 0;
            }
            totalCal2 = Math.Round(totalCal2, 1);
            shift1 = Math.Ceiling(totalCal2.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal2.ToString() + "%", new Plane(oPtProd + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue2, ciValue2, arc1R, oPtProd, moveCir1, arcThickness0);


            // End-of-use rings sit left of their own table. Because oPtEOU is 125 units right of
            // production, the ring centre lands 105 units right of and 18 below the production
            // origin.
            moveCir1 = new Vector3d(-20, -18, 0);
            moveBack = new Vector3d(0, -2, 0);

            // Same rows as production, shifted 2.5 × intervalH to the right.
            Point3d oPtEOU = oPtTotal - intervalV2 * 13 + intervalH * 2.5;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI End of Use", new Plane(oPtEOU, normalV), textSize, textColor);
            List<string> massValue3 = mp.MassEOU();
            List<string> ciValue3 = mp.CiEOU();
            createTable(mp, massValue3, ciValue3, generalSubTitles, oPtEOU, intervalV1, intervalV2, intervalH0, normalV, textSize, textColor, true, false);
            double totalCal3;
            double.TryParse(ciValue3[1], out totalCal3);
            if (totalCal3.ToString() == "NaN")
            {
                totalCal3 = 0;
            }
            totalCal3 = Math.Round(totalCal3, 1);
            shift1 = Math.Ceiling(totalCal3.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;

            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal3.ToString() + "%", new Plane(oPtEOU + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);
            createCircles1(mp, massValue3, ciValue3, arc1R, oPtEOU, moveCir1, arcThickness0);


            // By building layers
            // different unit - table
            intervalV1 = new Vector3d(0, textSize + 0.5, 0);
            intervalV2 = new Vector3d(0, textSize + 0.2, 0);
            intervalH0 = new Vector3d(textSize * 3.5, 0, 0);

            // Ring centre offset and outer radius for every layer section; the ring step stays at
            // 1.5 from the production section.
            moveCir1 = new Vector3d(43, -15, 0);
            moveBack = new Vector3d(0, -2, 0);
            arc1R = 15;

            // With textSize 2 the layer block starts 40 × 2.5 = 100 units below moveBase. originBL
            // keeps this point so the second row can be placed from it after oPtBL has moved.
            Point3d oPtBL = moveBase - intervalV1 * 40;
            Point3d originBL = oPtBL;
            Point3d oPtBL2 = oPtBL;
            // The block heading sits 8 units above the first layer table's title.
            oPtBL2 += new Vector3d(0, 8, 0);
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("Shearing Layers", new Plane(oPtBL2, normalV), textSize, textColor);

            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Skin", new Plane(oPtBL, normalV), textSize - 0.5, textColor);

            List<string> massValue4 = mp.MassSkins();
            List<string> ciValue4 = mp.CiSkins();
            // Passing textSize − 0.5 makes table text textSize − 1.5 inside createTable, while row
            // spacing still comes from the intervals set above.
            createTable(mp, massValue4, ciValue4, generalSubTitles, oPtBL, intervalV1, intervalV2, intervalH0, normalV, textSize - 0.5, textColor, true);
            double totalCal4;
            double.TryParse(ciValue4[1], out totalCal4);
            if (totalCal4.ToString() == "NaN")
            {
                totalCal4 = 0;
            }
            totalCal4 = Math.Round(totalCal4, 1);
            shift1 = Math.Ceiling(totalCal4.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;

            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal4.ToString() + "%", new Plane(oPtBL + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue4, ciValue4, arc1R, oPtBL, moveCir1, arcThickness0);

            // Each following layer table moves 6 × intervalH0 = 21 × textSize to the right.
            oPtBL = oPtBL + intervalH0 * 6;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Structure", new Plane(oPtBL, normalV), textSize - 0.5, textColor);
            List<string> massValue5 = mp.MassStructures();
            List<string> ciValue5 = mp.CiStructures();
            createTable(mp, massValue5, ciValue5, generalSubTitles, oPtBL, intervalV1, intervalV2, intervalH0, normalV, textSize - 0.5, textColor, true);
            double totalCal5;
            double.TryParse(ciValue5[1], out totalCal5);
            if (totalCal5.ToString() == "NaN")
            {
                totalCal5 = 0;
            }
            totalCal5 = Math.Round(totalCal5, 1);
            shift1 = Math.Ceiling(totalCal5.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;

            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal5.ToString() + "%", new Plane(oPtBL + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue5, ciValue5, arc1R, oPtBL, moveCir1, arcThickness0);

            oPtBL = oPtBL + intervalH0 * 6;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Service", new Plane(oPtBL, normalV), textSize - 0.5, textColor);
            List<string> massValue6 = mp.MassServices();
            List<string> ciValue6 = mp.CiServices();
            createTable(mp, massValue6, ciValue6, generalSubTitles, oPtBL, intervalV1, intervalV2, intervalH0, normalV, textSize - 0.5, textColor, true);

            double totalCal6;
            double.TryParse(ciValue6[1], out totalCal6);
            if (totalCal6.ToString() == "NaN")
            {
                totalCal6 = 0;
            }
            totalCal6 = Math.Round(totalCal6, 1);
            shift1 = Math.Ceiling(totalCal6.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;

            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal6.ToString() + "%", new Plane(oPtBL + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue6, ciValue6, arc1R, oPtBL, moveCir1, arcThickness0);


            // 2

            oPtBL = originBL - intervalV1 * 12;
            // The second row of layer tables starts 12 intervalV1 steps below originBL.
            // originSPStuff keeps this origin so Stuff and Unknown are placed at 6 and 12 column
            // steps from it, under Structure and Service.
            Point3d originSPStuff = oPtBL;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Spaceplan", new Plane(oPtBL, normalV), textSize - 0.5, textColor);
            List<string> massValue7 = mp.MassSpaceplans();
            List<string> ciValue7 = mp.CiSpaceplans();
            createTable(mp, massValue7, ciValue7, generalSubTitles, oPtBL, intervalV1, intervalV2, intervalH0, normalV, textSize - 0.5, textColor, true);

            double totalCal7;
            double.TryParse(ciValue7[1], out totalCal7);
            if (totalCal7.ToString() == "NaN")
            {
                totalCal7 = 0;
            }
            totalCal7 = Math.Round(totalCal7, 1);
            shift1 = Math.Ceiling(totalCal7.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;

            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal7.ToString() + "%", new Plane(oPtBL + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue7, ciValue7, arc1R, oPtBL, moveCir1, arcThickness0);

            oPtBL = originSPStuff + intervalH0 * 6;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Stuff", new Plane(oPtBL, normalV), textSize - 0.5, textColor);
            List<string> massValue8 = mp.MassStuffs();
            List<string> ciValue8 = mp.CiStuffs();
            createTable(mp, massValue8, ciValue8, generalSubTitles, oPtBL, intervalV1, intervalV2, intervalH0, normalV, textSize - 0.5, textColor, true);

            double totalCal8;
            double.TryParse(ciValue8[1], out totalCal8);
            if (totalCal8.ToString() == "NaN")
            {
                totalCal8 = 0;
            }
            totalCal8 = Math.Round(totalCal8, 1);
            shift1 = Math.Ceiling(totalCal8.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal8.ToString() + "%", new Plane(oPtBL + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue8, ciValue8, arc1R, oPtBL, moveCir1, arcThickness0);

            oPtBL = originSPStuff + intervalH0 * 12;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText("CI Unknown", new Plane(oPtBL, normalV), textSize - 0.5, textColor);
            List<string> massValue9 = mp.MassUnknown();
            List<string> ciValue9 = mp.CiUnknown();
            createTable(mp, massValue9, ciValue9, generalSubTitles, oPtBL, intervalV1, intervalV2, intervalH0, normalV, textSize - 0.5, textColor, true);

            double totalCal9;
            double.TryParse(ciValue9[1], out totalCal9);
            if (totalCal9.ToString() == "NaN")
            {
                totalCal9 = 0;
            }
            totalCal9 = Math.Round(totalCal9, 1);
            shift1 = Math.Ceiling(totalCal9.ToString().Length / (double)2 + 1);
            moveText[0] = (-shift1 * textSize * 1.5) / (double)2;
            Globals.MPDic[mp.GetMaterialPassportName()].AddText(totalCal9.ToString() + "%", new Plane(oPtBL + moveCir1 + moveBack + moveText, normalV), textSize * 1.2, textColor);

            createCircles1(mp, massValue9, ciValue9, arc1R, oPtBL, moveCir1, arcThickness0);


            // All geometry is built whether or not on is set; the flag only switches whether the
            // display is drawn.
            if (on)
            {
                Globals.MPDic[mp.GetMaterialPassportName()].Enabled = true;
            }
            else
            {
                Globals.MPDic[mp.GetMaterialPassportName()].Enabled = false;
            }
            // The returned object is the instance stored in Globals.MPDic, so anything the caller
            // does to it also affects the cached entry.
            return Globals.MPDic[mp.GetMaterialPassportName()];
        }

        /// <summary>
        /// Create tables on Rhino4GH
        /// </summary>
        /// <param name="oPt"></param>
        /// <param name="intervalV"></param>
        /// <param name="intervalH"></param>
        /// <param name="normal"></param>
        /// <param name="textSize"></param>
        /// <param name="textColor"></param>
        private void createTable(RCMaterialPassport mp, List<string> data1, List<string> data2, List<string> generalSubTitles, Point3d originPt, Vector3d intervalV1, Vector3d intervalV2, Vector3d intervalH2, Vector3d normal, double textSize, Color textColor, bool labelOn, bool showMassData = true)
        {

            // Writes one text row per subtitle at originPt − intervalV1 − i × intervalV2, then
            // mass values at +intervalH2 and CI values at +2 × intervalH2 on the same rows, so
            // data row i lines up with subtitle i. The six colours are in the same order as in
            // createCircles1, so the legend point on row i matches the ring drawn for index i.
            List<Color> tableColors = new List<Color>{ Color.DarkCyan, Color.LightBlue, Color.SlateGray, Color.Pink, Color.Orange, Color.LightGreen };

            //subtitle
            for (int i = 0; i < generalSubTitles.Count; i++)
            {
                // Row 0 gets no point and row 1 gets one in the text colour. Rows 2 to 7 take
                // tableColors[i − 2], indices 0 to 5, and rows from 8 on fall back to the text
                // colour. Each point is raised 1 unit in Y above its row position.
                if (labelOn)
                {
                    // sub title
                    if (i != 0)
                    {
                        if (i == 1)
                        {
                            Globals.MPDic[mp.GetMaterialPassportName()].AddPoint(originPt + -intervalV1 - intervalV2 * i + new Vector3d(0, 1, 0), textColor, PointStyle.Simple, 4);
                        }
                        else if (i < 8)
                        {


                            Globals.MPDic[mp.GetMaterialPassportName()].AddPoint(originPt + -intervalV1 - intervalV2 * i + new Vector3d(0, 1, 0), tableColors[i - 2], PointStyle.Simple, 4);
                        }
                        else
                        {
                            Globals.MPDic[mp.GetMaterialPassportName()].AddPoint(originPt + -intervalV1 - intervalV2 * i + new Vector3d(0, 1, 0), textColor, PointStyle.Simple, 4);
                        }
                    }

                }


                // labelOn -> whether to display sub-label (pathways in case of pathways) label 
                Vector3d moveTextV = new Vector3d(0, 0, 0);
                // When legend points are drawn, subtitles move 2 units right so the text clears
                // them.
                if (labelOn)
                {
                    moveTextV = new Vector3d(2, 0, 0);
                }

                Globals.MPDic[mp.GetMaterialPassportName()].AddText(generalSubTitles[i], new Plane(originPt + -intervalV1 - intervalV2 * i + moveTextV, normal), textSize - 1, textColor);


            }

            // Create tables
            // Each Item
            //--data1 show mass--
            if (showMassData)
            {


                // Each mass entry that parses is rounded to one decimal, and any other string is
                // written unchanged. The loop runs over the data, not the subtitles, so extra
                // entries appear below the last label.
                for (int i = 0; i < data1.Count; i++)
                {
                    double res;

                    if (double.TryParse(data1[i], out res))
                    {
                        // Use round() and bring it to string type to show
                        res = Math.Round(res, 1);
                        Globals.MPDic[mp.GetMaterialPassportName()].AddText(res.ToString(), new Plane(originPt + -intervalV1 - intervalV2 * i + intervalH2, normal), textSize - 1, textColor);
                    }
                    else
                    {
                        Globals.MPDic[mp.GetMaterialPassportName()].AddText(data1[i], new Plane(originPt + -intervalV1 - intervalV2 * i + intervalH2, normal), textSize - 1, textColor);
                    }
                }
            }

            //--data2 show ci -- //CI colomn
            for (int i = 0; i < data2.Count; i++)
            {
                double res;

                // CI values are rounded to one decimal, and a parsed NaN is shown as 0.
                if (double.TryParse(data2[i], out res))
                {
                    // Use round() and bring it to string type to show
                    res = Math.Round(res, 1);

                    // for visualisation of visual deficit:
                    if (res.ToString() == "NaN")
                    {
                        res = 0;
                    }

                    Globals.MPDic[mp.GetMaterialPassportName()].AddText(res.ToString(), new Plane(originPt + -intervalV1 - intervalV2 * i + intervalH2 * 2, normal), textSize - 1, textColor);
                }
                else
                {
                    // for visualisation of visual deficit:
                    if (data2[i] == "NaN")
                    {
                        // A non-numeric entry spelled exactly "NaN" is replaced with "0" in the
                        // caller's own list, so the caller sees the change after this call.
                        data2[i] = "0";
                    }

                    Globals.MPDic[mp.GetMaterialPassportName()].AddText(data2[i], new Plane(originPt + -intervalV1 - intervalV2 * i + intervalH2 * 2, normal), textSize - 1, textColor);
                }


            }


        }
        /// <summary>
        /// 180 graph
        /// </summary>
        /// <param name="mp"></param>
        /// <param name="massTotal"></param>
        /// <param name="ci"></param>
        /// <param name="arcRadius"></param>
        /// <param name="origin"></param>
        /// <param name="moveCir"></param>
        /// <param name="interval"></param>
        private void createCircles1(RCMaterialPassport mp, List<string> massTotal, List<string> ci, double arcRadius, Point3d origin, Vector3d moveCir, double interval)
        {

            // Draws one arc per parsable mass entry from index 2 onward, each on a ring inside the
            // previous one, with its sweep set by a CI percentage. The mass values only decide
            // whether a ring is drawn; their size does not change it.
            List<Color> tableColors = new List<Color>{ Color.DarkCyan, Color.LightBlue, Color.SlateGray, Color.Pink, Color.Orange, Color.LightGreen };
            // Line thickness of every arc; the radius step between rings comes from interval
            // instead.
            int arcThickness = 5;


            // Only parsable CI entries are kept, so _ci indices match ci indices only while every
            // earlier entry parses.
            List<double> _ci = new List<double>();
            for (int i = 0; i < ci.Count; i++)
            {
                double res;

                if (double.TryParse(ci[i], out res))
                {
                    _ci.Add(res);
                }
            }

            // Index 0 is never reached and index 1 is skipped by the check below, so the first
            // ring is for index 2. With arcRadius 22 and interval 2, indices 2, 3 and 4 get radii
            // 18, 16 and 14.
            for (int i = 1, cnt = massTotal.Count; i < cnt; i++)
            {
                double mass;

                if (double.TryParse(massTotal[i], out mass))
                {
                    if (i != 1)
                    {
                        Circle c1 = new Circle(arcRadius - i * interval);
                        c1.Translate(new Vector3d(origin) + moveCir);
                        // Ring i takes its sweep from the CI entry at i − 1 as a percentage of a
                        // full turn; 25 gives π/2, a quarter circle.
                        double angle = (_ci[i - 1] / (double)100) * 2 * Math.PI;
                        Plane tempPlane = Plane.WorldXY;
                        tempPlane.Translate(new Vector3d(origin) + moveCir);
                        // A quarter turn about Z makes the plane's X axis point along world +Y, so
                        // every arc starts at the top of its circle and sweeps counterclockwise.
                        tempPlane.Rotate(Math.PI / (double)2, Vector3d.ZAxis);
                        Arc arc = new Arc(tempPlane, arcRadius - i * interval, angle);
                        // tableColors[i − 2] covers i from 2 to 7, so at most six rings get a
                        // colour; the mass list may hold at most eight entries when those entries
                        // parse.
                        Globals.MPDic[mp.GetMaterialPassportName()].AddArc(arc, tableColors[i - 2], arcThickness);

                    }

                }


            }

        }



        /// <summary>
        /// Draws a pair of concentric arcs for each mass entry: an outer arc whose sweep is that
        /// entry's share of the summed mass, and an inner arc 1 unit smaller whose sweep is the CI
        /// percentage at the same index. Pairs step inward by shearingLayerWidth, so with arcRadius
        /// 10 the first pair has radii 9 and 8 and the second 8 and 7.
        /// </summary>
        private void createCircles2(RCMaterialPassport mp, List<string> massTotal, List<string> ci, double arcRadius, Point3d origin, Vector3d moveCir)
        {

            Color massColor = Color.Cyan;
            Color ciColor = Color.DarkCyan;
            int thickness = 2;

            double shearingLayerWidth = 1;

            List<double> massTotal_double = new List<double>();
            List<double> ci_double = new List<double>();

            for (int i = 0; i < massTotal.Count; i++)
            {
                double res;

                if (double.TryParse(massTotal[i], out res))
                {
                    massTotal_double.Add(res);
                }
            }

            //total mass
            double total_mass = 0;
            for (int i = 0; i < massTotal_double.Count; i++)
            {
                total_mass += massTotal_double[i];
            }

            //mass % calculation
            for (int i = 0; i < massTotal_double.Count; i++)
            {
                // For masses 30 and 70 the total is 100, the shares are 0.3 and 0.7, and the
                // sweeps below become 0.6π and 1.4π.
                massTotal_double[i] = massTotal_double[i] / total_mass;
            }


            for (int i = 0; i < ci.Count; i++)
            {
                double res;

                if (double.TryParse(ci[i], out res))
                {
                    ci_double.Add(res);
                }
            }

            for (int i = 0, cnt = massTotal_double.Count; i < cnt; i++)
            {
                double mass;

                if (double.TryParse(massTotal[i], out mass))
                {

                    // Create circles
                    // Mass circle
                    Circle c1 = new Circle(arcRadius - (i + 1) * shearingLayerWidth);
                    double angle = massTotal_double[i] * 2 * Math.PI;
                    c1.Translate(new Vector3d(origin) + moveCir);
                    // An arc built from a circle starts at the circle plane's X axis, here world
                    // +X, unlike createCircles1 whose arcs start at +Y.
                    Arc arc = new Arc(c1, angle);

                    Globals.MPDic[mp.GetMaterialPassportName()].AddArc(arc, massColor, thickness);

                    // CI circle
                    Circle c2 = new Circle(arcRadius - (i + 1) * shearingLayerWidth - 1);
                    // The CI value is read as a percentage of a full turn, and ci_double must hold
                    // an entry for every mass index reached here.
                    double angle2 = ci_double[i] / 100 * 2 * Math.PI;
                    c2.Translate(new Vector3d(origin) + moveCir);
                    Arc arc2 = new Arc(c2, angle2);
                    Globals.MPDic[mp.GetMaterialPassportName()].AddArc(arc2, ciColor, thickness);

                }


            }

        }
    }
}
