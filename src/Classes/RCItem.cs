/*
 * Models one building element made of a material and a volume, and derives its mass flows from the
 * material's coefficients. Calc turns volume and density into total mass and splits it into
 * primary and secondary shares. It stores the ten results in a MaterialFamily under the material's
 * family slot of the inherited passport, then tallies. The constructors run Calc, Tally and
 * CalculateCircularity in that order.
 */
using Rhino;
using Rhino.Geometry;

namespace RhinoCircular.Classes
{
    public class RCItem : RCObject
    {
        public string guid;
        public RCMaterial mat;

        public double volume;
        //Primary Sources
        public double Pui;
        //Secondary Sources
        public double Sui;

        public Brep brep;
        // Calculation
        public double Mi;
        public double Mpui;
        public double Mpci;
        public double Mpni;
        public double Msui;
        public double Msmi;
        public double Msci;
        public double Msei;
        public double Wpci;
        public double Wsci;

        public RCItem()
        {
            this.guid = "NaN";
        }

        /// <summary>
        /// mat must be non-null, since Calc reads its density and coefficients at once; a null name
        /// becomes "RCItem".
        /// </summary>
        public RCItem(string name, RCMaterial mat, double v, double Pui = 0.0, double Sui = 0.0)
        {
            this.guid = "NaN";
            this.name = (name == null) ? "RCItem" : name;
            this.mat = mat;
            this.volume = v;
            this.Pui = Pui;
            this.Sui = Sui;
            Calc();
            Tally();
            CalculateCircularity();
        }

        public RCItem(string name, RCMaterial mat, double v, double Pui = 0.0, double Sui = 0.0, Brep brep = null)
        {
            this.guid = "NaN";
            this.name = name;
            this.mat = mat;
            this.volume = v;
            this.Pui = Pui;
            this.Sui = Sui;
            this.brep = brep;
            Calc();
            Tally();
            CalculateCircularity();
        }

        public void Calc()
        {
            // Example: volume 2 and D 2.5 give Mi 5; Pui 0.2 makes Mpui 1, and Pc 0.5 of the
            // remaining 4 makes Mpci 2; Sui 0.1 leaves 4.5, and Sc 0.4 of that gives Msci 1.8.
            this.Mi = volume * mat.D;
            Mpui = this.Mi * this.Pui;
            Mpci = (Mi - Mpui) * mat.Pc;
            Mpni = (Mi - Mpui) * mat.Pn;
            Msui = this.Mi * this.Sui;
            Msmi = (Mi - Msui) * mat.Sm;
            Msci = (Mi - Msui) * mat.Sc;
            Msei = (Mi - Msui) * mat.Se;
            // With Mpci 2 and Ep 0.8, Wpci is 2·0.2/0.8 = 0.5; an Ep of zero makes this double
            // division give infinity or NaN rather than throw.
            Wpci = Mpci*(1-mat.Ep)/mat.Ep;
            Wsci = Msci * (1 - mat.Es);
            MaterialFamily mf = new MaterialFamily(Mi, Mpui, Mpci, Mpni, Msui, Msmi, Msci, Msei, Wpci, Wsci);
            // Family names must match exactly; each matched family also replaces everything with
            // this item's values, and an unmatched family leaves the passport unchanged.
            if (mat.family == "Glass")
            {
                passport.unknown.glass = mf;
                passport.unknown.everything = mf;
            }
            else if (mat.family == "Metal")
            {
                passport.unknown.metal = mf;
                passport.unknown.everything = mf;
            }
            else if (mat.family == "Mineral")
            {
                passport.unknown.mineral = mf;
                passport.unknown.everything = mf;
            }
            else if (mat.family == "Plastic")
            {
                passport.unknown.plastic = mf;
                passport.unknown.everything = mf;
            }
            else if (mat.family == "Timber")
            {
                passport.unknown.timber = mf;
                passport.unknown.everything = mf;
            }
            else if (mat.family == "Organic")
            {
                passport.unknown.organic = mf;
                passport.unknown.everything = mf;
            }
            Tally();
        }

        public string Dump()
        {
            return $"({Mi},{Mpui},{Mpci},{Mpni},{Msui},{Msmi},{Msci},{Msei},{Wpci},{Wsci})";
        }

        public void Dfd(double value)
        {
            // Only stores Sui; the derived masses stay stale until Calc runs again.
            this.Sui = value;
        }

        public override string ToString()
        {
            return $"Item: {this.name}, Amount: {this.volume} m3";
        }
    }
}
