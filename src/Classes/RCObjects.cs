using System;
using System.Collections.Generic;
using System.Linq;

using RhinoCircular.Classes;
using Rhino.Geometry;
using Newtonsoft.Json;

namespace RhinoCircular.Classes
{
    /// <summary>
    /// RCObject is an object that can be circularly assessed. It has fields for circularity. It can also 
    /// be linked to external material databases and provide estimate material weights and densities 
    /// based on approximated volumes.
    /// </summary>
    public class RCObject
    {
        public string name = "";
        public RCMaterialPassportData passport = new RCMaterialPassportData();

        public RCObject()
        {

        }

        public void Tally()
        {
            passport.Tally();
        }

        /// <summary>
        /// recalculates all circularity indicators
        /// </summary>
        public void CalculateCircularity()
        {
            passport.CalculateCircularity();
        }

        /// <summary>
        /// updates one RCObject with the information of another
        /// </summary>
        /// <param name="thing">The RCObject to add</param>
        public void Add(RCObject thing)
        {
            passport.Add(thing.passport);
        }
        /// <summary>
        /// updates one RCObject with the information of a List of other RCObjects
        /// </summary>
        /// <param name="list">The list of RCObject to add</param>
        public void Add(List<RCObject> list)
        {
            foreach (RCObject that in list)
            {
                Add(that);
            }
        }
    }

    public class RCSubAssembly : RCObject
    {
        public string guid;
        public List<RCItem> itemList;
        public List<double> layerThicknessList;
        public bool fromArchetype;
        public string SL;

        public RCSubAssembly()
        {
            this.name = "Invalid Sub-Assembly";
        }

        /// <summary>
        /// A null name falls back to "RCSubAssembly"; the overload that takes thicknesses does not
        /// do this and keeps the name as null.
        /// </summary>
        public RCSubAssembly(string name, List<RCItem> itemList, string SL)
        {
            this.guid = "NaN";
            this.name = (name == null) ? "RCSubAssembly" : name;
            this.itemList = itemList;
            this.SL = SL;
            // The order matters: Calc gathers the item masses, Tally builds the totals, and only
            // after that can CalculateCircularity derive indicators from the summed masses.
            Calc();
            Tally();
            CalculateCircularity();
        }

        public RCSubAssembly(string name, List<RCItem> itemList, string SL, List<double> layerThicknessList)
        {
            this.guid = "NaN";
            this.name = name;
            this.itemList = itemList;
            this.SL = SL;
            this.layerThicknessList = layerThicknessList;
            this.fromArchetype = true;
            Calc();
            Tally();
            CalculateCircularity();
        }

        /// <summary>
        /// Creates a Layer of an Assembly based on the contained mass of Items in a Shearing Layer
        /// </summary>
        public void Calc()
        {
            // The item passports are summed into a scratch object, and only its unknown layer is
            // used, so item masses are expected to sit in each item's unknown layer until this
            // reassigns them to SL.
            RCMaterialPassportData passportData = new RCMaterialPassportData();
            foreach (RCItem item in itemList)
            {
                item.Calc();
                passportData.Add(item.passport);
            }


            // The match on SL is exact and case-sensitive, any other value falls back to unknown,
            // and a null SL throws here.
            if (SL.Equals("Skin"))
            {
                // This assigns by reference, and the previous layer is replaced rather than added
                // to, so calling Calc again does not double-count.
                this.passport.skin = passportData.unknown;
            }
            else if (SL.Equals("Structure"))
            {
                this.passport.structure = passportData.unknown;
            }
            else if (SL.Equals("Service"))
            {
                this.passport.service = passportData.unknown;
            }
            else if (SL.Equals("Spaceplan"))
            {
                this.passport.spaceplan = passportData.unknown;
            }
            else if (SL.Equals("Stuff"))
            {
                this.passport.stuff = passportData.unknown;
            }
            else
            {
                this.passport.unknown = passportData.unknown;
            }
            Tally();
        }

        public string Dump()
        {
            List<string> contents = new List<string>();

            foreach (RCItem item in this.itemList)
            {
                contents.Add(item.Dump());
            }

            return String.Join(";", contents);
        }

        public override string ToString()
        {
            return "Sub-Assembly: " + this.name + " Shearing Layer: " + this.SL;
        }
    }
}
