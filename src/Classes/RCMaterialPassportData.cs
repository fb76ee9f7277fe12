using System;
using System.Collections.Generic;
using System.Linq;

using RhinoCircular.Classes;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace RhinoCircular.Classes
{
    public class RCMaterialPassportData
    {
        public ShearingLayer skin = new ShearingLayer();
        public ShearingLayer structure = new ShearingLayer();
        public ShearingLayer service = new ShearingLayer();
        public ShearingLayer spaceplan = new ShearingLayer();
        public ShearingLayer stuff = new ShearingLayer();
        public ShearingLayer unknown = new ShearingLayer();

        public ShearingLayer total = new ShearingLayer();

        public string time = "Never!!";

        public RCMaterialPassportData()
        {

        }

        /// <summary>
        /// Layers must be tallied before they are summed into total, because each layer's
        /// everything family is rebuilt only inside ShearingLayer.Tally.
        /// </summary>
        public void Tally()
        {
            skin.Tally();
            structure.Tally();
            service.Tally();
            spaceplan.Tally();
            stuff.Tally();
            unknown.Tally();

            // Replacing total with a fresh object keeps repeated tallies from adding the layers a
            // second time onto the previous sum.
            this.total = new ShearingLayer();
            total.Add(new List<ShearingLayer> { skin, structure, service, spaceplan, stuff, unknown });
        }

        /// <summary>
        /// Indicators are not additive, so they are recomputed here from the summed masses instead
        /// of being summed themselves; Add never touches circularity.
        /// </summary>
        public void CalculateCircularity()
        {
            skin.CalculateCircularity();
            structure.CalculateCircularity();
            service.CalculateCircularity();
            spaceplan.CalculateCircularity();
            stuff.CalculateCircularity();
            unknown.CalculateCircularity();
            total.CalculateCircularity();
            // The timestamp uses local time and the current culture's format, so it is meant for
            // display and not for parsing.
            time = "at " + DateTime.Now.ToString();
        }

        public void Add(RCMaterialPassportData that)
        {
            skin.Add(that.skin);
            structure.Add(that.structure);
            service.Add(that.service);
            spaceplan.Add(that.spaceplan);
            stuff.Add(that.stuff);
            unknown.Add(that.unknown);
            // Adding both layers and total keeps total consistent without a re-tally, provided
            // that both sides were consistent to begin with.
            total.Add(that.total);
        }

        public void Add(List<RCMaterialPassportData> list)
        {
            foreach (RCMaterialPassportData that in list)
            {
                Add(that);
            }
        }

        public void Load(RCItem item)
        {
            Add(item.passport);
        }

        public void Load(RCSubAssembly subassembly)
        {
            Add(subassembly.passport);
        }

        public void Load(RCAssembly assembly)
        {
            Add(assembly.passport);
        }

        public override string ToString()
        {
            return "Material Passport Data last calculated " + time;
        }

        public string Dump()
        {
            // Layers are joined with ";" and the families inside each layer with ",", so a reader
            // that splits the string has to split on ";" first.
            List<string> list = new List<string>() {
                total.Dump(),
                skin.Dump(),
                structure.Dump(),
                service.Dump(),
                spaceplan.Dump(),
                stuff.Dump(),
                unknown.Dump()
            };

            return String.Join(";", list);
        }
    }

    public class ShearingLayer
    {
        // Material Families
        public MaterialFamily glass = new MaterialFamily();
        public MaterialFamily metal = new MaterialFamily();
        public MaterialFamily mineral = new MaterialFamily();
        public MaterialFamily plastic = new MaterialFamily();
        public MaterialFamily timber = new MaterialFamily();
        public MaterialFamily organic = new MaterialFamily();

        // Total Material Mass
        public MaterialFamily everything = new MaterialFamily();

        /// <summary>
        /// Default Constructor Method that const a Shearing Layer.
        /// It is needed to create an empty Shearing Layer
        /// </summary>
        public ShearingLayer()
        {

        }

        /// <summary>
        /// Updates the 'Everything' Material Family based on all the values from each individual Material Family
        /// </summary>
        public void Tally()
        {
            // Rebuilding everything from zero makes Tally idempotent; adding onto the old value
            // would double-count on every call.
            everything = new MaterialFamily();
            everything.Add(new List<MaterialFamily> { glass, metal, mineral, plastic, timber, organic });
        }

        /// <summary>
        /// Calculates the individual Circularity value for each Material Family
        /// </summary>
        public void CalculateCircularity()
        {
            glass.CalaculateCircularity();
            metal.CalaculateCircularity();
            mineral.CalaculateCircularity();
            plastic.CalaculateCircularity();
            timber.CalaculateCircularity();
            organic.CalaculateCircularity();
            everything.CalaculateCircularity();
        }

        public void Add(ShearingLayer that)
        {
            glass.Add(that.glass);
            metal.Add(that.metal);
            mineral.Add(that.mineral);
            plastic.Add(that.plastic);
            timber.Add(that.timber);
            organic.Add(that.organic);
            // everything is summed directly here rather than recomputed, so it matches the six
            // families only when both operands were tallied.
            everything.Add(that.everything);
        }

        public void Add(List<ShearingLayer> list)
        {
            foreach (ShearingLayer that in list)
            {
                Add(that);
            }
        }

        public override string ToString()
        {
            return everything.ToString();
        }

        public string Dump()
        {
            // A dump shows seven entries per layer: everything followed by the six families.
            List<string> list = new List<string>() {
                everything.ToString(),
                glass.ToString(),
                metal.ToString(),
                mineral.ToString(),
                plastic.ToString(),
                timber.ToString(),
                organic.ToString()
            };

            return String.Join(",", list);
        }
    }

    public class MaterialFamily
    {
        // All the values needed to compute the Circularity of a assembly
        public double M;       // Total material mass
        public double Mpu;    // material products reused
        public double Mpc;   // material products recycled
        public double Mpn;   // material products fully recyclable
        public double Msu;   // material stocks reusable
        public double Msm;   // material stocks biodegradable
        public double Msc;   // material stocks recyclable
        public double Mse;   // Material stocks going to landfill
        public double Wpc;   // mass to landfill for processing recycled-based feedstock for production
        public double Wsc;   // mass to landfill for the processing of materials for end-of-use management

        // Circularity and other related values
        public CircularityIndicators circularity = new CircularityIndicators();

        /// <summary>
        /// Default Material Constructor Method that const a Material Family.
        /// It is needed to create an empty Material Family
        /// </summary>
        public MaterialFamily() { }

        /// <summary>
        /// Paramentrized Material Constructor Method that const a Material Family.
        /// </summary>
        /// <param name="M">the Total material mass</param>
        /// <param name="Mpu">the material products reused</param>
        /// <param name="Mpc">the material products recycled</param>
        /// <param name="Mpn">the material products fully recyclable</param>
        /// <param name="Msu">the material stocks reusable</param>
        /// <param name="Msm">the material stocks biodegradable</param>
        /// <param name="Msc">the material stocks recyclable</param>
        /// <param name="Mse">the material stocks going to landfill</param>
        /// <param name="Wpc">the mass to landfill for processing recycled-based feedstock for production</param>
        /// <param name="Wsc">the mass to landfill for the processing of materials for end-of-use management</param>
        public MaterialFamily(double M, double Mpu, double Mpc, double Mpn, double Msu, double Msm, double Msc, double Mse, double Wpc, double Wsc)
        {
            this.M = M;
            this.Mpu = Mpu;
            this.Mpc = Mpc;
            this.Mpn = Mpn;
            this.Msu = Msu;
            this.Msm = Msm;
            this.Msc = Msc;
            this.Mse = Mse;
            this.Wpc = Wpc;
            this.Wsc = Wsc;
        }

        /// <summary>
        /// Updates the Circularity value based on the individual circularityvalues of this Material Family.
        /// It will create a new [CircularityIndicators] and assign it to this.circularity field
        /// </summary>
        public void CalaculateCircularity()
        {
            // The indicators are a snapshot of the masses at the time of this call; any later Add
            // leaves circularity stale until this runs again.
            circularity = new CircularityIndicators(M, Mpu, Mpc, Mpn, Msu, Msm, Msc, Mse, Wpc, Wsc);
        }

        public void Add(MaterialFamily that)
        {
            M += that.M;                // Total material mass
            Mpu += that.Mpu;            // material products reused
            Mpc += that.Mpc;            // material products recycled
            Mpn += that.Mpn;            // material products fully recyclable
            Msu += that.Msu;            // material stocks reusable
            Msm += that.Msm;            // material stocks biodegradable
            Msc += that.Msc;            // material stocks recyclable
            Mse += that.Mse;            // Material stocks going to landfill
            Wpc += that.Wpc;            // mass to landfill for processing recycled-based feedstock for production
            Wsc += that.Wsc;            // mass to landfill for the processing of materials for end-of-use management
        }

        public void Add(List<MaterialFamily> list)
        {
            foreach (MaterialFamily that in list)
            {
                Add(that);
            }
        }

        public override string ToString()
        {
            return "[(" + M + "," + Mpu + "," + Mpc + "," + Mpn + "," + Msu + "," + Msm + "," + Msc + "," + Mse + "," + Wpc + "," + Wsc + ")," + circularity + "]";
        }
    }

    public class CircularityIndicators
    {
        // Calculation of the total value of material circulated
        // Theoretically this values is on [0,1] intervale but could be negative.
        public double Cp;   // total mass in products that is circulated by being directly reused, or recycled, or is biobased or renewable
        public double Cip;   // indicator of quantity of material loops for productss

        // Calculation of the total value of material circulated
        // Theoretically this values is on [0,1] intervale but could be negative.
        public double Cs;     // total mass of material stocks circulated by being directly reused, or biodegraded, or recycled;
        public double Wsc;   // total mass of inputs for end-of-use management - not directly reused or recycled
        public double Cis;   // indicator of quantity of material loops for material stocks

        // Waste calculation
        public double Wpc;    // total mass sent to landfill for the processing of recycled-based feedstock
        public double W;    // total mass of residual waste sent to landfill

        // Percentage of the material sent to landfill
        // Theoretically this values is on [0,1] intervale but could be negative.
        public double LFI;   // landfill indicator

        // Circularity value
        public double Ci;   // the circularity indicator - This is the value used to compute the Material Circularity Indicator of an Assembly, Subassembly or Item

        /// <summary>
        /// Default Circularity Indicators Constructor Method that const all circularity indicators.
        /// It is needed to create an empty Material Family
        /// </summary>
        public CircularityIndicators()
        {
        }

        /// <summary>
        /// Computes all circularity indicators from the given material masses.
        /// </summary>
        /// <param name="M">the Total material mass</param>
        /// <param name="Mpu">the material products reused</param>
        /// <param name="Mpc">the material products recycled</param>
        /// <param name="Mpn">the material products fully recyclable</param>
        /// <param name="Msu">the material stocks reusable</param>
        /// <param name="Msm">the material stocks biodegradable</param>
        /// <param name="Msc">the material stocks recyclable</param>
        /// <param name="Mse">the material stocks going to landfill</param>
        /// <param name="Wpc">the mass to landfill for processing recycled-based feedstock for production</param>
        /// <param name="Wsc">the mass to landfill for the processing of materials for end-of-use management</param>
        public CircularityIndicators(double M, double Mpu, double Mpc, double Mpn, double Msu, double Msm, double Msc, double Mse, double Wpc, double Wsc)
        {
            Cp = Mpu + Mpc + Mpn;                         // total mass in products that is circulated by being directly reused, or recycled, or is biobased or renewable
            // Dividing by M makes an empty family (M = 0) produce NaN or infinity instead of
            // throwing. As an example, Cp = 300, Wpc = 20 and M = 1000 give Cip = 0.28.
            Cip = (Cp - Wpc) / M;                           // indicator of quantity of material loops for productss

            Cs = Msu + Msm + Msc;                         // total mass of material stocks circulated by being directly reused, or biodegraded, or recycled;
            this.Wsc = Wsc;                               // total mass sent to landfill for the processing of materials for end-of-use management
            Cis = (Cs - Wsc) / M;                           // indicator of quantity of material loops for material stocks
            this.Wpc = Wpc;                               // total mass sent to landfill for the processing of recycled-based feedstock

            // Half of the combined processing waste is added, so that waste counted on both the
            // production side and the end-of-use side is not counted twice; with M = 1000, Cs =
            // 600, Wpc = 20 and Wsc = 40, W = 430.
            W = M - Cs + (Wpc + Wsc) / 2;                         // total mass of residual waste - not directly recycled - sent to landfill - to correct double counting
            // With the same numbers and Cp = 300: (1000 - 300 + 430) / (2000 + (20 - 40) / 2) =
            // 1130 / 1990 ≈ 0.568, which gives Ci ≈ 0.432. Zero mass makes the result NaN.
            LFI = (M - Cp + W) / (2 * M + (Wpc - Wsc) / 2);                         // landfill indicator to correct double counting  
            Ci = 1 - LFI;                           // the circularity indicator
        }

        public override string ToString()
        {
            return "(" + Cp + "," + Cip + "," + Cs + "," + Wsc + "," + Cis + "," + Wpc + "," + W + "," + LFI + "," + Ci + ")";
        }
    }

    public class DataCircle
    {
        public double totalM;
        public double totalCI;

        public double glassM;
        public double glassCI;

        public double plasticM;
        public double plasticCI;

        public double metalM;
        public double metalCI;

        public double mineralM;
        public double mineralCI;

        public double organicM;
        public double organicCI;

        public double timberM;
        public double timberCI;

        public DataCircle()
        {

        }

        /// <summary>
        /// Takes M and Ci from every family; the layer must already have been tallied and
        /// calculated, otherwise totalM and every CI value remain zero.
        /// </summary>
        public void Load(ShearingLayer shearingLayer)
        {
            this.totalM = shearingLayer.everything.M;
            this.totalCI = shearingLayer.everything.circularity.Ci;
            this.glassM = shearingLayer.glass.M;
            this.glassCI = shearingLayer.glass.circularity.Ci;
            this.plasticM = shearingLayer.plastic.M;
            this.plasticCI = shearingLayer.plastic.circularity.Ci;
            this.metalM = shearingLayer.metal.M;
            this.metalCI = shearingLayer.metal.circularity.Ci;
            this.mineralM = shearingLayer.mineral.M;
            this.mineralCI = shearingLayer.mineral.circularity.Ci;
            this.organicM = shearingLayer.organic.M;
            this.organicCI = shearingLayer.organic.circularity.Ci;
            this.timberM = shearingLayer.timber.M;
            this.timberCI = shearingLayer.timber.circularity.Ci;
        }
    }

    public class DataEntry
    {
        public string category;
        public double mass;
        public double percentage;

        public DataEntry()
        {
        }

        public DataEntry(string category, double mass, double percentage)
        {
            this.category = category;
            this.mass = mass;
            this.percentage = percentage;
        }

        public override string ToString()
        {
            // The "P" format multiplies by 100 itself, so percentage is expected to hold a
            // fraction such as 0.25 and not 25.
            return this.category + ": " + this.mass.ToString("F2") + " kg, " + this.percentage.ToString("P");
        }
    }
}
