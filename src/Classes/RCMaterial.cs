/*
 * Describes materials by name, family, id, density and circularity fractions, and gathers them
 * into a library keyed by id. RCMaterial converts to and from a list of string columns with Load
 * and ToList. Its Check methods filter by id, family or name, with a blank filter matching
 * everything. RCMaterialLibrary adds single materials, lists or other libraries into one
 * dictionary and emits one ToList row per material through ToCSV.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Rhino;
using Rhino.Geometry;

namespace RhinoCircular.Classes
{
    public class RCMaterial
    {

        /// <summary>
        /// id is the library key; a blank id given to the parameter constructor or to Load is
        /// replaced by a new GUID string.
        /// </summary>
        public string name, family, id;
        // D: Density Mg/m3
        public double D, Pn, Pc, Ep, Sc, Es, Se, Sm;

        /// <summary>
        /// Default constructor
        /// </summary>
        public RCMaterial()
        {
            // Family and id stay null and every number zero here, so such a material cannot be
            // added to a library.
            this.name = "Invalid Material";
        }

        public RCMaterial(string name, string family, string id, double D, double Pn, double Pc, double Ep, double Sc, double Es, double Se, double Sm)
        {
            this.name = name;
            this.family = family;
            this.id = id;
            this.D = D;
            this.Pn = Pn;
            this.Pc = Pc;
            this.Ep = Ep;
            this.Sc = Sc;
            this.Es = Es;
            this.Se = Se;
            this.Sm = Sm;
            if (string.IsNullOrWhiteSpace(this.id))
            {
                this.id = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Removes all the data in the material.
        /// </summary>
        public void clear()
        {
            this.name = "";
            this.family = "";
            this.id = "";
            this.D = 0.0;
            this.Pn = 0.0;
            this.Pc = 0.0;
            // Ep is reset to 0.01 rather than zero, which keeps the division by Ep in RCItem.Calc
            // finite for a cleared material.
            this.Ep = 0.01;
            this.Sc = 0.0;
            this.Es = 0.0;
            this.Se = 0.0;
            this.Sm = 0.0;
        }

        /// <summary>
        /// Column order is name, id, family, D, Pc, Pn, Ep, Sc, Se, Sm, Es, which matches ToList so
        /// a saved row reloads unchanged. At least 11 columns are needed, and Double.Parse reads a
        /// decimal point whatever the culture and throws on bad numbers.
        /// </summary>
        public string Load(string[] columns)
        {
            // Clearing first means a rejected row leaves an empty material, and a Double.Parse
            // failure leaves the fields before the bad column filled and the rest cleared.
            this.clear();
            if (string.IsNullOrWhiteSpace(columns[0]))
            {
                // Only the name column is checked; a blank name rejects the row before any other
                // column is read.
                return "Did not Load";
            }
            this.name = columns[0];
            this.family = columns[2];
            this.id = columns[1];
            this.D = Double.Parse(columns[3], CultureInfo.InvariantCulture);
            this.Pn = Double.Parse(columns[5], CultureInfo.InvariantCulture);
            this.Pc = Double.Parse(columns[4], CultureInfo.InvariantCulture);
            this.Ep = Double.Parse(columns[6], CultureInfo.InvariantCulture);
            this.Sc = Double.Parse(columns[7], CultureInfo.InvariantCulture);
            this.Es = Double.Parse(columns[10], CultureInfo.InvariantCulture);
            this.Se = Double.Parse(columns[8], CultureInfo.InvariantCulture);
            this.Sm = Double.Parse(columns[9], CultureInfo.InvariantCulture);
            if (string.IsNullOrWhiteSpace(id))
            {
                this.id = Guid.NewGuid().ToString();
            }
            // Success returns the ToString text, such as "Material: Oak, Family: Timber", so
            // callers can tell it from the rejection message.
            return this.ToString();
        }

        /// <summary>
        /// Returns true if ID is not present or if it matches. 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckID(string id)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(id))
            {
                result = true;
            }
            else if (this.id == id)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true if family is not present or if it matches. 
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public bool CheckFamily(string family)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(family))
            {
                result = true;
            }
            else if (this.family == family)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns true if name is not present or if it contains the search phrase.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool CheckName(string name)
        {
            bool result = false;
            if (string.IsNullOrWhiteSpace(name))
            {
                result = true;
            }
            else if (this.name.Contains(name))
            {
                result = true;
            }
            return result;
        }

        public List<string> ToList()
        {
            return new List<string> { this.name, this.id, this.family, this.D.ToString(CultureInfo.InvariantCulture), this.Pc.ToString(CultureInfo.InvariantCulture), this.Pn.ToString(CultureInfo.InvariantCulture), this.Ep.ToString(CultureInfo.InvariantCulture), this.Sc.ToString(CultureInfo.InvariantCulture), this.Se.ToString(CultureInfo.InvariantCulture), this.Sm.ToString(CultureInfo.InvariantCulture), this.Es.ToString(CultureInfo.InvariantCulture) };
        }

        public override string ToString()
        {
            return $"Material: {this.name}, Family: {this.family}";
        }
    }

    public class RCMaterialLibrary
    {
        /// <summary>
        /// Keys are material ids; the stored objects are the same instances passed in, so later
        /// edits to a material show in the library.
        /// </summary>
        public Dictionary<string, RCMaterial> matLib = new Dictionary<string, RCMaterial>();

        public RCMaterialLibrary()
        {
        }

        public RCMaterialLibrary(List<RCMaterial> mats)
        {
            this.Add(mats);
        }

        public RCMaterialLibrary(RCMaterial mat)
        {
            this.Add(mat);
        }

        public void Add(List<RCMaterial> mats)
        {
            foreach (var m in mats)
            {
                this.Add(m);
            }
        }

        public void Add(RCMaterial mat)
        {
            // Dictionary.Add throws on a duplicate or null id, so adding a list or library stops
            // at the first clash, and the materials added before it stay in the library.
            this.matLib.Add(mat.id, mat);
        }

        public void Add(RCMaterialLibrary library)
        {
            foreach (KeyValuePair<string, RCMaterial> mat in library.matLib)
            {
                this.Add(mat.Value);
            }
        }

        public List<List<string>> ToCSV()
        {
            var csv = new List<List<string>>();
               
            // Rows follow dictionary enumeration order, which is not guaranteed to match insertion
            // order.
            foreach (KeyValuePair<string, RCMaterial> mat in this.matLib)
            {
                csv.Add(mat.Value.ToList());
            }
            return csv;
        }

        public override string ToString()
        {
            return "Material Library: " + matLib.Count + " material(s)";
        }

    }
}
