/*
 * Groups sub-assemblies into one assembly. Calc recalculates each sub-assembly, sums their
 * passports into a new passport and then tallies it. Dump joins the sub-assemblies' dumps with
 * "|".
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using RhinoCircular.Classes;

namespace RhinoCircular.Classes
{
    public class RCAssembly : RCObject
    {
        public string guid;
        public List<RCSubAssembly> subList;

        /// <summary>
        /// subList is kept as given. A null list makes Calc, Dump and ToString throw.
        /// </summary>
        public RCAssembly(string name, List<RCSubAssembly> subList) 
        {
            this.guid = "NaN";
            this.name = name == null ? "RCAssembly" : name;
            this.subList = subList;


        }
        public void Calc()
        {
            RCMaterialPassportData tmpPD = new RCMaterialPassportData();

            // Each sub-assembly is recalculated before its passport is added; with an empty
            // subList, passport is reset to an empty sum.
            foreach (var sub in subList)
            {
                sub.Calc();
                tmpPD.Add(sub.passport);

            }
            // The total is assigned before Tally runs, so Tally works on the new sum.
            this.passport = tmpPD;
            this.Tally();
        }
        public string Dump()
        {
            List<string> strings = new List<string>
            {
            };

            foreach (var item in subList)
            {
                strings.Add(item.Dump());
            }

            // An empty subList yields an empty string.
            return string.Join("|", strings);
        }

        public override string ToString()
        {
            return "Assembly: " + this.name + ", Sub-Assemblies: " + subList.Count;
        }
    }
}
