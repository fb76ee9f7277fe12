/*
 * Grasshopper component that takes one material passport and unpacks its stored mass and CI
 * figures into ten output lists of DataEntry records, each built as label, mass, CI. SolveInstance
 * reads the passport from input 0 and builds one list per breakdown: the total building figures
 * from MP.totalData.total, the production, end of use, skin, structure, service, space plan, stuff
 * and unknown figures from the matching MP.ciData members, and the pathway figures from
 * MP.pathwaysData. It then writes the lists to the outputs by index. It keeps no state between
 * solutions, so every run rebuilds all lists from the current input.
 */
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using RhinoCircular.Classes;
using RhinoCircular.Properties;

namespace RhinoCircular.Components
{
    /// <summary>
    /// Registered under the RhinoCircular tab in the 05 Utilities group. The only input-dependent
    /// work is in SolveInstance; the other members only describe the component to Grasshopper.
    /// </summary>
    public class deconstructMP : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the deconstructMP class.
        /// </summary>
        public deconstructMP()
          : base("Deconstruct Material Passport", "RC Decon MP", "Deconstruct a Material Passport into individual values", "RhinoCircular", "05 Utilities")
        { }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // A generic item parameter, so any object can be wired in. SolveInstance only proceeds
            // when GetData can hand it over as an RCMaterialPassport; otherwise it returns before
            // any output is set.
            pManager.AddGenericParameter("Material Passport", "MP", "Calculated Material Passport", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            // Output indices follow this registration order: Total 0, Production 1, Pathways 2,
            // End of Use 3, then Skin through Unknown as 4 to 9. The SetDataList calls at the end
            // of SolveInstance use these same numbers, so inserting or reordering an output here
            // means renumbering them.
            pManager.AddGenericParameter("CI Total Building", "Total", "A list of [Category, Mass, CI] for CI Total Building", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Production", "Production", "A list of [Category, Mass, CI] for CI Production", GH_ParamAccess.list);
            // Pathways is registered at index 2, between Production and End of Use, although its
            // list is the last one built in SolveInstance.
            pManager.AddGenericParameter("Pathways", "Pathways", "A list of [Category, Mass, CI] values for Pathways", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI End of Use", "EoU", "A list of [Category, Mass, CI] for CI End of Use", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Skin", "Skin", "A list of [Category, Mass, CI] for CI Skin", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Structure", "Structure", "A list of [Category, Mass, CI] for CI Structure", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Service", "Service", "A list of [Category, Mass, CI] for CI Service", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Space Plan", "Space Plan", "A list of [Category, Mass, CI] for CI Space Plan", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Stuff", "Stuff", "A list of [Category, Mass, CI] for CI Stuff", GH_ParamAccess.list);
            pManager.AddGenericParameter("CI Unknown", "Unknown", "A list of [Category, Mass, CI] for CI Unknown", GH_ParamAccess.list);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // STEP 1. declare variables
            RCMaterialPassport MP = new RCMaterialPassport();

            // Each of these nine lists gets seven rows in a fixed order: Total first, then Glass,
            // Plastic, Metal, Mineral, Organic and Timber. Index 0 of any of these outputs is
            // therefore the Total row, and a given index selects the same material in all nine
            // lists.
            List<DataEntry> total = new List<DataEntry>();
            List<DataEntry> production = new List<DataEntry>();
            List<DataEntry> eou = new List<DataEntry>();
            List<DataEntry> skin = new List<DataEntry>();
            List<DataEntry> structure = new List<DataEntry>();
            List<DataEntry> service = new List<DataEntry>();
            List<DataEntry> spaceplan = new List<DataEntry>();
            List<DataEntry> stuff = new List<DataEntry>();
            List<DataEntry> unknown = new List<DataEntry>();

            // Pathways gets eight rows, Reused through Landfill, and has no Total row, so its
            // index 0 is Reused rather than an aggregate.
            List<DataEntry> pathways = new List<DataEntry>();

            // STEP 2. input data
            if (!DA.GetData(0, ref MP)) return;

            // STEP 3. set data

            // total
            total.Add(new DataEntry("Total", MP.totalData.total.totalM, MP.totalData.total.totalCI));
            // Each row pairs a label with the group's mass field as the second argument and the
            // matching CI field as the third; for example, this row passes glassM and then
            // glassCI.
            total.Add(new DataEntry("Glass", MP.totalData.total.glassM, MP.totalData.total.glassCI));
            total.Add(new DataEntry("Plastic", MP.totalData.total.plasticM, MP.totalData.total.plasticCI));
            total.Add(new DataEntry("Metal", MP.totalData.total.metalM, MP.totalData.total.metalCI));
            total.Add(new DataEntry("Mineral", MP.totalData.total.mineralM, MP.totalData.total.mineralCI));
            total.Add(new DataEntry("Organic", MP.totalData.total.organicM, MP.totalData.total.organicCI));
            total.Add(new DataEntry("Timber", MP.totalData.total.timberM, MP.totalData.total.timberCI));

            // production
            production.Add(new DataEntry("Total", MP.ciData.production.totalM, MP.ciData.production.totalCI));
            // Production and every group after it read from MP.ciData, while the Total Building
            // rows above come from MP.totalData.total.
            production.Add(new DataEntry("Glass", MP.ciData.production.glassM, MP.ciData.production.glassCI));
            production.Add(new DataEntry("Plastic", MP.ciData.production.plasticM, MP.ciData.production.plasticCI));
            production.Add(new DataEntry("Metal", MP.ciData.production.metalM, MP.ciData.production.metalCI));
            production.Add(new DataEntry("Mineral", MP.ciData.production.mineralM, MP.ciData.production.mineralCI));
            production.Add(new DataEntry("Organic", MP.ciData.production.organicM, MP.ciData.production.organicCI));
            production.Add(new DataEntry("Timber", MP.ciData.production.timberM, MP.ciData.production.timberCI));

            // eou
            eou.Add(new DataEntry("Total", MP.ciData.eou.totalM, MP.ciData.eou.totalCI));
            // Values are passed on exactly as stored. Nothing here sums the material rows or
            // compares them with the Total row, so any agreement between them depends on how the
            // passport was filled.
            eou.Add(new DataEntry("Glass", MP.ciData.eou.glassM, MP.ciData.eou.glassCI));
            eou.Add(new DataEntry("Plastic", MP.ciData.eou.plasticM, MP.ciData.eou.plasticCI));
            eou.Add(new DataEntry("Metal", MP.ciData.eou.metalM, MP.ciData.eou.metalCI));
            eou.Add(new DataEntry("Mineral", MP.ciData.eou.mineralM, MP.ciData.eou.mineralCI));
            eou.Add(new DataEntry("Organic", MP.ciData.eou.organicM, MP.ciData.eou.organicCI));
            eou.Add(new DataEntry("Timber", MP.ciData.eou.timberM, MP.ciData.eou.timberCI));

            // skin
            skin.Add(new DataEntry("Total", MP.ciData.skin.totalM, MP.ciData.skin.totalCI));
            // Skin, structure, service, spaceplan, stuff and unknown each repeat the same
            // seven-row pattern against their own ciData member. A material category added to the
            // passport only shows up in the groups whose block gets an extra row for it.
            skin.Add(new DataEntry("Glass", MP.ciData.skin.glassM, MP.ciData.skin.glassCI));
            skin.Add(new DataEntry("Plastic", MP.ciData.skin.plasticM, MP.ciData.skin.plasticCI));
            skin.Add(new DataEntry("Metal", MP.ciData.skin.metalM, MP.ciData.skin.metalCI));
            skin.Add(new DataEntry("Mineral", MP.ciData.skin.mineralM, MP.ciData.skin.mineralCI));
            skin.Add(new DataEntry("Organic", MP.ciData.skin.organicM, MP.ciData.skin.organicCI));
            skin.Add(new DataEntry("Timber", MP.ciData.skin.timberM, MP.ciData.skin.timberCI));

            // structure
            structure.Add(new DataEntry("Total", MP.ciData.structure.totalM, MP.ciData.structure.totalCI));
            structure.Add(new DataEntry("Glass", MP.ciData.structure.glassM, MP.ciData.structure.glassCI));
            structure.Add(new DataEntry("Plastic", MP.ciData.structure.plasticM, MP.ciData.structure.plasticCI));
            structure.Add(new DataEntry("Metal", MP.ciData.structure.metalM, MP.ciData.structure.metalCI));
            structure.Add(new DataEntry("Mineral", MP.ciData.structure.mineralM, MP.ciData.structure.mineralCI));
            structure.Add(new DataEntry("Organic", MP.ciData.structure.organicM, MP.ciData.structure.organicCI));
            structure.Add(new DataEntry("Timber", MP.ciData.structure.timberM, MP.ciData.structure.timberCI));

            // service
            service.Add(new DataEntry("Total", MP.ciData.service.totalM, MP.ciData.service.totalCI));
            // The service rows end up at output index 6 (CI Service).
            service.Add(new DataEntry("Glass", MP.ciData.service.glassM, MP.ciData.service.glassCI));
            service.Add(new DataEntry("Plastic", MP.ciData.service.plasticM, MP.ciData.service.plasticCI));
            service.Add(new DataEntry("Metal", MP.ciData.service.metalM, MP.ciData.service.metalCI));
            service.Add(new DataEntry("Mineral", MP.ciData.service.mineralM, MP.ciData.service.mineralCI));
            service.Add(new DataEntry("Organic", MP.ciData.service.organicM, MP.ciData.service.organicCI));
            service.Add(new DataEntry("Timber", MP.ciData.service.timberM, MP.ciData.service.timberCI));

            // spaceplan
            spaceplan.Add(new DataEntry("Total", MP.ciData.spaceplan.totalM, MP.ciData.spaceplan.totalCI));
            // The field is spelled spaceplan here, while the output it feeds is registered as "CI
            // Space Plan" at index 7.
            spaceplan.Add(new DataEntry("Glass", MP.ciData.spaceplan.glassM, MP.ciData.spaceplan.glassCI));
            spaceplan.Add(new DataEntry("Plastic", MP.ciData.spaceplan.plasticM, MP.ciData.spaceplan.plasticCI));
            spaceplan.Add(new DataEntry("Metal", MP.ciData.spaceplan.metalM, MP.ciData.spaceplan.metalCI));
            spaceplan.Add(new DataEntry("Mineral", MP.ciData.spaceplan.mineralM, MP.ciData.spaceplan.mineralCI));
            spaceplan.Add(new DataEntry("Organic", MP.ciData.spaceplan.organicM, MP.ciData.spaceplan.organicCI));
            spaceplan.Add(new DataEntry("Timber", MP.ciData.spaceplan.timberM, MP.ciData.spaceplan.timberCI));

            // stuff
            stuff.Add(new DataEntry("Total", MP.ciData.stuff.totalM, MP.ciData.stuff.totalCI));
            stuff.Add(new DataEntry("Glass", MP.ciData.stuff.glassM, MP.ciData.stuff.glassCI));
            stuff.Add(new DataEntry("Plastic", MP.ciData.stuff.plasticM, MP.ciData.stuff.plasticCI));
            stuff.Add(new DataEntry("Metal", MP.ciData.stuff.metalM, MP.ciData.stuff.metalCI));
            stuff.Add(new DataEntry("Mineral", MP.ciData.stuff.mineralM, MP.ciData.stuff.mineralCI));
            stuff.Add(new DataEntry("Organic", MP.ciData.stuff.organicM, MP.ciData.stuff.organicCI));
            stuff.Add(new DataEntry("Timber", MP.ciData.stuff.timberM, MP.ciData.stuff.timberCI));

            // unknown
            unknown.Add(new DataEntry("Total", MP.ciData.unknown.totalM, MP.ciData.unknown.totalCI));
            // Unknown is given the same seven rows as the named groups, so its output has the same
            // shape and index layout as theirs.
            unknown.Add(new DataEntry("Glass", MP.ciData.unknown.glassM, MP.ciData.unknown.glassCI));
            unknown.Add(new DataEntry("Plastic", MP.ciData.unknown.plasticM, MP.ciData.unknown.plasticCI));
            unknown.Add(new DataEntry("Metal", MP.ciData.unknown.metalM, MP.ciData.unknown.metalCI));
            unknown.Add(new DataEntry("Mineral", MP.ciData.unknown.mineralM, MP.ciData.unknown.mineralCI));
            unknown.Add(new DataEntry("Organic", MP.ciData.unknown.organicM, MP.ciData.unknown.organicCI));
            unknown.Add(new DataEntry("Timber", MP.ciData.unknown.timberM, MP.ciData.unknown.timberCI));

            // pathways
            pathways.Add(new DataEntry("Reused", MP.pathwaysData.reusedM, MP.pathwaysData.reusedCI));
            // The pathway labels are not material names. Each row still takes its mass from the
            // matching ...M field and its CI from the ...CI field, e.g. recycledM and recycledCI
            // here.
            pathways.Add(new DataEntry("Recycled", MP.pathwaysData.recycledM, MP.pathwaysData.recycledCI));
            pathways.Add(new DataEntry("Renewable", MP.pathwaysData.renewableM, MP.pathwaysData.renewableCI));
            pathways.Add(new DataEntry("Virgin", MP.pathwaysData.virginM, MP.pathwaysData.virginCI));
            pathways.Add(new DataEntry("Reusable", MP.pathwaysData.reusableM, MP.pathwaysData.reusableCI));
            pathways.Add(new DataEntry("Recyclable", MP.pathwaysData.recyclableM, MP.pathwaysData.recyclableCI));
            pathways.Add(new DataEntry("Biodegradable", MP.pathwaysData.biodegradableM, MP.pathwaysData.biodegradableCI));
            pathways.Add(new DataEntry("Landfill", MP.pathwaysData.landfillM, MP.pathwaysData.landfillCI));

            // Each list is handed to Grasshopper whole with list access, so every output carries
            // seven rows, or eight for pathways, on each solution.
            DA.SetDataList(0, total);
            DA.SetDataList(1, production);
            // Pathways goes to index 2 to match its registration slot, not the order in which the
            // lists were filled above.
            DA.SetDataList(2, pathways);
            DA.SetDataList(3, eou);
            DA.SetDataList(4, skin);
            DA.SetDataList(5, structure);
            DA.SetDataList(6, service);
            DA.SetDataList(7, spaceplan);
            DA.SetDataList(8, stuff);
            DA.SetDataList(9, unknown);
        }

        // icon
        protected override Bitmap Icon => new Icon(Resources.deconstructMaterialPassport, 24, 24).ToBitmap();
        /// <summary>
        /// Primary exposure places the component in the first section of the 05 Utilities group.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override System.Guid ComponentGuid
        {
            // Grasshopper identifies the component in saved definitions by this GUID, so it must
            // stay unchanged; a different value would leave existing files unable to find this
            // component.
            get { return new System.Guid("52363E78-2145-4BF2-A058-F1810B2F1569"); }
        }
    }
}
