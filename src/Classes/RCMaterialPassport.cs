/*
 * Turns one aggregated RCMaterialPassportData into flat tables that can be shown as rows of text.
 * Load must run first: it copies masses and circularity values from the data's overall total and
 * six shearing layers into the nested TotalData, CIData and PathwaysData holders, and derives the
 * production, end-of-use and pathway figures. Each Mass* or Ci* method then reads those holders
 * and returns a row. The row starts with a label, followed by values in a fixed order. Before
 * Load, every value in these rows is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RhinoCircular.Classes;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace RhinoCircular.Classes
{
    public class RCMaterialPassport
    {
        /// <summary>
        /// Read only by GetMaterialPassportName and ToString. The parameterless constructor keeps
        /// this default value.
        /// </summary>
        [NonSerialized]
        private string mpName = "MaterialPassport";

        /// <summary>
        /// Filled by Load from data.total: the total mass and Ci of the whole passport and of each
        /// material family.
        /// </summary>
        public TotalData totalData = new TotalData();
        /// <summary>
        /// Mass per end-of-life or origin pathway, each paired with its share of the total mass.
        /// All are derived in Load.
        /// </summary>
        public PathwaysData pathwaysData = new PathwaysData();
        /// <summary>
        /// Holds two rows built from the total's circularity values (production and end-of-use) and
        /// six rows copied from the individual shearing layers.
        /// </summary>
        public CIData ciData = new CIData();

        /// <summary>
        /// Default Constructor Method that const a Material Passport.
        /// It is needed to load the data from the material passport data.
        /// </summary>
        public RCMaterialPassport()
        {

        }

        /// <summary>
        /// A null name is stored as given, so ToString would end with an empty name.
        /// </summary>
        public RCMaterialPassport(string name)
        {
            this.mpName = name;
        }

        public string GetMaterialPassportName()
        {
            return mpName;
        }

        /// <summary>
        /// The circularity values read here come from the data's CircularityIndicators objects. If
        /// the data was never run through CalculateCircularity, they stay at their defaults of
        /// zero, and every Ci below is zero. Each DataCircle.Load copies M and circularity.Ci for
        /// "everything" and for the six families.
        /// </summary>
        public void Load(RCMaterialPassportData data)
        {
            totalData.total.Load(data.total);
            ciData.skin.Load(data.skin);
            ciData.structure.Load(data.structure);
            ciData.service.Load(data.service);
            ciData.spaceplan.Load(data.spaceplan);
            ciData.stuff.Load(data.stuff);
            ciData.unknown.Load(data.unknown);

            // The production row uses Cp as its mass and Cip as its indicator, not M and Ci. For
            // example, Mpu=10, Mpc=20, Mpn=5, Wpc=5 and M=100 give totalM=35 and
            // totalCI=(35-5)/100=0.30.
            ciData.production.totalM = data.total.everything.circularity.Cp;
            ciData.production.totalCI = data.total.everything.circularity.Cip;
            ciData.production.glassM = data.total.glass.circularity.Cp;
            ciData.production.glassCI = data.total.glass.circularity.Cip;
            ciData.production.plasticM = data.total.plastic.circularity.Cp;
            ciData.production.plasticCI = data.total.plastic.circularity.Cip;
            ciData.production.metalM = data.total.metal.circularity.Cp;
            ciData.production.metalCI = data.total.metal.circularity.Cip;
            ciData.production.mineralM = data.total.mineral.circularity.Cp;
            ciData.production.mineralCI = data.total.mineral.circularity.Cip;
            ciData.production.organicM = data.total.organic.circularity.Cp;
            ciData.production.organicCI = data.total.organic.circularity.Cip;
            ciData.production.timberM = data.total.timber.circularity.Cp;
            ciData.production.timberCI = data.total.timber.circularity.Cip;

            // The end-of-use row uses Cs and Cis. For example, Msu=20, Msm=10, Msc=30, Wsc=10 and
            // M=100 give totalM=60 and totalCI=(60-10)/100=0.50.
            ciData.eou.totalM = data.total.everything.circularity.Cs;
            ciData.eou.totalCI = data.total.everything.circularity.Cis;
            ciData.eou.glassM = data.total.glass.circularity.Cs;
            ciData.eou.glassCI = data.total.glass.circularity.Cis;
            ciData.eou.plasticM = data.total.plastic.circularity.Cs;
            ciData.eou.plasticCI = data.total.plastic.circularity.Cis;
            ciData.eou.metalM = data.total.metal.circularity.Cs;
            ciData.eou.metalCI = data.total.metal.circularity.Cis;
            ciData.eou.mineralM = data.total.mineral.circularity.Cs;
            ciData.eou.mineralCI = data.total.mineral.circularity.Cis;
            ciData.eou.organicM = data.total.organic.circularity.Cs;
            ciData.eou.organicCI = data.total.organic.circularity.Cis;
            ciData.eou.timberM = data.total.timber.circularity.Cs;
            ciData.eou.timberCI = data.total.timber.circularity.Cis;

            // Every pathway share divides by the total mass M. When M is 0, double division yields
            // NaN for a zero mass and infinity otherwise. No exception is thrown.
            pathwaysData.reusedM = data.total.everything.Mpu;
            pathwaysData.reusedCI = pathwaysData.reusedM / data.total.everything.M;
            pathwaysData.recycledM = data.total.everything.Mpc;
            pathwaysData.recycledCI = pathwaysData.recycledM / data.total.everything.M;
            pathwaysData.renewableM = data.total.everything.Mpn;
            pathwaysData.renewableCI = pathwaysData.renewableM / data.total.everything.M;
            // Virgin mass is whatever is not reused, recycled or renewable (M minus Cp). With
            // M=100 and Cp=35, virginM=65 and virginCI=0.65.
            pathwaysData.virginM = data.total.everything.M - data.total.everything.circularity.Cp;
            pathwaysData.virginCI = pathwaysData.virginM / data.total.everything.M;
            pathwaysData.reusableM = data.total.everything.Msu;
            pathwaysData.reusableCI = pathwaysData.reusableM / data.total.everything.M;
            pathwaysData.recyclableM = data.total.everything.Msc;
            pathwaysData.recyclableCI = pathwaysData.recyclableM / data.total.everything.M;
            pathwaysData.biodegradableM = data.total.everything.Msm;
            pathwaysData.biodegradableCI = pathwaysData.biodegradableM / data.total.everything.M;
            // Landfill mass is M minus Cs, so it comes from the circulated stock total rather than
            // from a stored field. With M=100 and Cs=60, landfillM=40 and landfillCI=0.40.
            pathwaysData.landfillM = data.total.everything.M - data.total.everything.circularity.Cs;
            pathwaysData.landfillCI = pathwaysData.landfillM / data.total.everything.M;
        }

        /// <summary>
        /// Returns a label and then seven masses in the order total, glass, plastic, metal,
        /// mineral, organic, timber. The row's consumer must keep this order, which differs from
        /// the field order in ShearingLayer.
        /// </summary>
        public List<string> MassTotal()
        {
            return new List<string>{
                "Mass (kg)",
                totalData.total.totalM.ToString("F2"),
                totalData.total.glassM.ToString("F2"),
                totalData.total.plasticM.ToString("F2"),
                totalData.total.metalM.ToString("F2"),
                totalData.total.mineralM.ToString("F2"),
                totalData.total.organicM.ToString("F2"),
                totalData.total.timberM.ToString("F2")
            };
        }

        /// <summary>
        /// Scales fractions to percent and formats them to two decimals, so a totalCI of 0.4567
        /// becomes "45.67". "F2" uses the current culture's decimal separator.
        /// </summary>
        public List<string> CiTotal()
        {
            return new List<string>{
                "CI (%)",
                (totalData.total.totalCI * 100).ToString("F2"),
                (totalData.total.glassCI * 100).ToString("F2"),
                (totalData.total.plasticCI * 100).ToString("F2"),
                (totalData.total.metalCI * 100).ToString("F2"),
                (totalData.total.mineralCI * 100).ToString("F2"),
                (totalData.total.organicCI * 100).ToString("F2"),
                (totalData.total.timberCI * 100).ToString("F2")
            };
        }

        /// <summary>
        /// The masses here are the circulated product masses (Cp), not the raw family masses shown
        /// by MassTotal.
        /// </summary>
        public List<string> MassProduction()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.production.totalM.ToString("F2"),
                ciData.production.glassM.ToString("F2"),
                ciData.production.plasticM.ToString("F2"),
                ciData.production.metalM.ToString("F2"),
                ciData.production.mineralM.ToString("F2"),
                ciData.production.organicM.ToString("F2"),
                ciData.production.timberM.ToString("F2")
            };
        }

        /// <summary>
        /// Each value is Cip times 100, so it can be negative when Wpc exceeds Cp.
        /// </summary>
        public List<string> CiProduction()
        {
            return new List<string>{
                "CI (%)",
                (ciData.production.totalCI * 100).ToString("F2"),
                (ciData.production.glassCI * 100).ToString("F2"),
                (ciData.production.plasticCI * 100).ToString("F2"),
                (ciData.production.metalCI * 100).ToString("F2"),
                (ciData.production.mineralCI * 100).ToString("F2"),
                (ciData.production.organicCI * 100).ToString("F2"),
                (ciData.production.timberCI * 100).ToString("F2")
            };
        }

        /// <summary>
        /// Holds circulated stock masses (Cs) per family, in the same seven-column order as the
        /// other family rows.
        /// </summary>
        public List<string> MassEOU()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.eou.totalM.ToString("F2"),
                ciData.eou.glassM.ToString("F2"),
                ciData.eou.plasticM.ToString("F2"),
                ciData.eou.metalM.ToString("F2"),
                ciData.eou.mineralM.ToString("F2"),
                ciData.eou.organicM.ToString("F2"),
                ciData.eou.timberM.ToString("F2"),
            };
        }

        /// <summary>
        /// Each value is Cis times 100, so it can be negative when Wsc exceeds Cs.
        /// </summary>
        public List<string> CiEOU()
        {
            return new List<string>{
                "CI (%)",
                (ciData.eou.totalCI * 100).ToString("F2"),
                (ciData.eou.glassCI * 100).ToString("F2"),
                (ciData.eou.plasticCI * 100).ToString("F2"),
                (ciData.eou.metalCI * 100).ToString("F2"),
                (ciData.eou.mineralCI * 100).ToString("F2"),
                (ciData.eou.organicCI * 100).ToString("F2"),
                (ciData.eou.timberCI * 100).ToString("F2"),
            };
        }

        /// <summary>
        /// Returns eight values in the order reused, recycled, renewable, virgin, reusable,
        /// recyclable, biodegradable, landfill. The default ToString is used here, so masses are
        /// not rounded to two decimals.
        /// </summary>
        public List<string> MassPathways()
        {
            return new List<string>{
                "Mass (kg)",
                pathwaysData.reusedM.ToString(),
                pathwaysData.recycledM.ToString(),
                pathwaysData.renewableM.ToString(),
                pathwaysData.virginM.ToString(),
                pathwaysData.reusableM.ToString(),
                pathwaysData.recyclableM.ToString(),
                pathwaysData.biodegradableM.ToString(),
                pathwaysData.landfillM.ToString(),
            };
        }

        /// <summary>
        /// Labelled "Mass (%)" because these values are mass shares of the total, not circularity
        /// indicators. The order matches MassPathways.
        /// </summary>
        public List<string> CiPathways()
        {
            return new List<string>{
                "Mass (%)",
                (pathwaysData.reusedCI * 100).ToString("F2"),
                (pathwaysData.recycledCI * 100).ToString("F2"),
                (pathwaysData.renewableCI * 100).ToString("F2"),
                (pathwaysData.virginCI * 100).ToString("F2"),
                (pathwaysData.reusableCI * 100).ToString("F2"),
                (pathwaysData.recyclableCI * 100).ToString("F2"),
                (pathwaysData.biodegradableCI * 100).ToString("F2"),
                (pathwaysData.landfillCI * 100).ToString("F2"),
            };
        }

        /// <summary>
        /// The per-layer rows from here on use the default ToString, so values keep full precision
        /// instead of the two decimals used in the total, production and end-of-use rows.
        /// </summary>
        public List<string> MassSkins()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.skin.totalM.ToString(),
                ciData.skin.glassM.ToString(),
                ciData.skin.plasticM.ToString(),
                ciData.skin.metalM.ToString(),
                ciData.skin.mineralM.ToString(),
                ciData.skin.organicM.ToString(),
                ciData.skin.timberM.ToString()
            };
        }

        /// <summary>
        /// Multiplies each Ci by 100 without rounding, so a Ci of 0.5 becomes "50" and 0.12345
        /// becomes "12.345".
        /// </summary>
        public List<string> CiSkins()
        {
            return new List<string>{
                "CI (%)",
                (ciData.skin.totalCI * 100).ToString(),
                (ciData.skin.glassCI * 100).ToString(),
                (ciData.skin.plasticCI * 100).ToString(),
                (ciData.skin.metalCI * 100).ToString(),
                (ciData.skin.mineralCI * 100).ToString(),
                (ciData.skin.organicCI * 100).ToString(),
                (ciData.skin.timberCI * 100).ToString()
            };
        }

        /// <summary>
        /// Reads the structure circle filled in Load from data.structure. The column order matches
        /// the other family rows.
        /// </summary>
        public List<string> MassStructures()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.structure.totalM.ToString(),
                ciData.structure.glassM.ToString(),
                ciData.structure.plasticM.ToString(),
                ciData.structure.metalM.ToString(),
                ciData.structure.mineralM.ToString(),
                ciData.structure.organicM.ToString(),
                ciData.structure.timberM.ToString()
            };
        }

        /// <summary>
        /// These are the structure layer's own Ci values, not its share of the total.
        /// </summary>
        public List<string> CiStructures()
        {
            return new List<string>{
                "CI (%)",
                (ciData.structure.totalCI * 100).ToString(),
                (ciData.structure.glassCI * 100).ToString(),
                (ciData.structure.plasticCI * 100).ToString(),
                (ciData.structure.metalCI * 100).ToString(),
                (ciData.structure.mineralCI * 100).ToString(),
                (ciData.structure.organicCI * 100).ToString(),
                (ciData.structure.timberCI * 100).ToString()
            };
        }

        /// <summary>
        /// Reads the service circle filled in Load from data.service.
        /// </summary>
        public List<string> MassServices()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.service.totalM.ToString(),
                ciData.service.glassM.ToString(),
                ciData.service.plasticM.ToString(),
                ciData.service.metalM.ToString(),
                ciData.service.mineralM.ToString(),
                ciData.service.organicM.ToString(),
                ciData.service.timberM.ToString()
            };
        }

        public List<string> CiServices()
        {
            return new List<string>{
                "CI (%)",
                (ciData.service.totalCI * 100).ToString(),
                (ciData.service.glassCI * 100).ToString(),
                (ciData.service.plasticCI * 100).ToString(),
                (ciData.service.metalCI * 100).ToString(),
                (ciData.service.mineralCI * 100).ToString(),
                (ciData.service.organicCI * 100).ToString(),
                (ciData.service.timberCI * 100).ToString()
            };
        }

        /// <summary>
        /// Reads the spaceplan circle filled in Load from data.spaceplan.
        /// </summary>
        public List<string> MassSpaceplans()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.spaceplan.totalM.ToString(),
                ciData.spaceplan.glassM.ToString(),
                ciData.spaceplan.plasticM.ToString(),
                ciData.spaceplan.metalM.ToString(),
                ciData.spaceplan.mineralM.ToString(),
                ciData.spaceplan.organicM.ToString(),
                ciData.spaceplan.timberM.ToString()
            };
        }

        public List<string> CiSpaceplans()
        {
            return new List<string>{
                "CI (%)",
                (ciData.spaceplan.totalCI * 100).ToString(),
                (ciData.spaceplan.glassCI * 100).ToString(),
                (ciData.spaceplan.plasticCI * 100).ToString(),
                (ciData.spaceplan.metalCI * 100).ToString(),
                (ciData.spaceplan.mineralCI * 100).ToString(),
                (ciData.spaceplan.organicCI * 100).ToString(),
                (ciData.spaceplan.timberCI * 100).ToString()
            };
        }

        /// <summary>
        /// Reads the stuff circle filled in Load from data.stuff.
        /// </summary>
        public List<string> MassStuffs()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.stuff.totalM.ToString(),
                ciData.stuff.glassM.ToString(),
                ciData.stuff.plasticM.ToString(),
                ciData.stuff.metalM.ToString(),
                ciData.stuff.mineralM.ToString(),
                ciData.stuff.organicM.ToString(),
                ciData.stuff.timberM.ToString()
            };
        }

        public List<string> CiStuffs()
        {
            return new List<string>{
                "CI (%)",
                (ciData.stuff.totalCI * 100).ToString(),
                (ciData.stuff.glassCI * 100).ToString(),
                (ciData.stuff.plasticCI * 100).ToString(),
                (ciData.stuff.metalCI * 100).ToString(),
                (ciData.stuff.mineralCI * 100).ToString(),
                (ciData.stuff.organicCI * 100).ToString(),
                (ciData.stuff.timberCI * 100).ToString()
            };
        }

        /// <summary>
        /// Reads the unknown circle, which Load fills from data.unknown. That layer is where
        /// sub-assemblies with an unmatched layer name put their mass.
        /// </summary>
        public List<string> MassUnknown()
        {
            return new List<string>{
                "Mass (kg)",
                ciData.unknown.totalM.ToString(),
                ciData.unknown.glassM.ToString(),
                ciData.unknown.plasticM.ToString(),
                ciData.unknown.metalM.ToString(),
                ciData.unknown.mineralM.ToString(),
                ciData.unknown.organicM.ToString(),
                ciData.unknown.timberM.ToString()
            };
        }
        /// <summary>
        /// Uses the same unscaled-then-times-100 format as the other layer CI rows.
        /// </summary>
        public List<string> CiUnknown()
        {
            return new List<string>{
                "CI (%)",
                (ciData.unknown.totalCI * 100).ToString(),
                (ciData.unknown.glassCI * 100).ToString(),
                (ciData.unknown.plasticCI * 100).ToString(),
                (ciData.unknown.metalCI * 100).ToString(),
                (ciData.unknown.mineralCI * 100).ToString(),
                (ciData.unknown.organicCI * 100).ToString(),
                (ciData.unknown.timberCI * 100).ToString()
            };
        }
        /// <summary>
        /// Uses the name given to the constructor, or "MaterialPassport" when none was given.
        /// </summary>
        public override string ToString()
        {
            return "Material Passport for " + mpName;
        }

        /// <summary>
        /// Wraps a single DataCircle so the overall totals sit beside CIData and PathwaysData.
        /// </summary>
        public class TotalData
        {
            public DataCircle total = new DataCircle();

            public TotalData()
            {
            }
        }

        /// <summary>
        /// Every field ending in M is a mass, and its partner ending in CI is that mass divided by
        /// the total mass of "everything". These fields are only set by RCMaterialPassport.Load.
        /// </summary>
        public class PathwaysData
        {
            public double reusedM;
            public double reusedCI;
            public double recycledM;
            public double recycledCI;
            public double renewableM;
            public double renewableCI;
            public double virginM;
            public double virginCI;
            public double reusableM;
            public double reusableCI;
            public double recyclableM;
            public double recyclableCI;
            public double biodegradableM;
            public double biodegradableCI;
            public double landfillM;
            public double landfillCI;

            public PathwaysData()
            {
            }
        }
        /// <summary>
        /// Load copies the six layer circles directly from the matching shearing layers. Production
        /// and eou are instead assembled field by field from the total's Cp/Cip and Cs/Cis.
        /// </summary>
        public class CIData
        {
            public DataCircle production = new DataCircle();
            public DataCircle eou = new DataCircle();
            public DataCircle skin = new DataCircle();
            public DataCircle structure = new DataCircle();
            public DataCircle service = new DataCircle();
            public DataCircle spaceplan = new DataCircle();
            public DataCircle stuff = new DataCircle();
            public DataCircle unknown = new DataCircle();

            public CIData()
            {
            }
        }
    }
}
