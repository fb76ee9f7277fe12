/*
 * Holds the layer data of an archetype in two forms. RCArchetypeLayer_1 keeps parallel lists,
 * where index i in layerNumbers, materials, thickness, fills and Suis together describes one
 * material. RCArchetypeLayer keeps a single material per layer in plain fields. Both classes turn
 * their values into lists of strings through ToList.
 */
using System.Collections.Generic;

namespace RhinoCircular.Classes
{
    /// <summary>
    /// The five lists stay in step only because every add writes to all of them together, as the
    /// single-material constructor and AddMaterial do. Nothing here checks that their lengths
    /// match.
    /// </summary>
    public class RCArchetypeLayer_1
    {
        public List<int> layerNumbers = new List<int>();
        public List<RCMaterial> materials = new List<RCMaterial>();
        public List<double> thickness = new List<double>();
        public List<double> fills = new List<double>();
        public List<double> Suis = new List<double>();
        public RCArchetypeLayer_1()
        {         
        }

        public RCArchetypeLayer_1(int layerNumber, RCMaterial material, double thickness, double fill, double Sui)
        {
            this.layerNumbers.Add(layerNumber);
            this.materials.Add(material);
            this.thickness.Add(thickness);
            this.fills.Add(fill);
            this.Suis.Add(Sui);
        }
        /// <summary>
        /// Stores the caller's lists themselves, not copies, so later changes made through either
        /// reference show up in both.
        /// </summary>
        public RCArchetypeLayer_1(List<int> layerNumbers, List<RCMaterial> materials, List<double> thicknesses, List<double> fills, List<double> Suis)
        {
            this.layerNumbers = layerNumbers;
            this.materials = materials;
            this.thickness = thicknesses;
            this.fills = fills;
            this.Suis = Suis;
        }

        /// <summary>
        /// Appends one material at the same index of every list. Calling it twice with the same
        /// values adds a duplicate entry.
        /// </summary>
        public void AddMaterial(int layerNumber, RCMaterial material, double thickness, double fill, double Sui)
        {
            this.layerNumbers.Add(layerNumber);
            this.materials.Add(material);
            this.thickness.Add(thickness);
            this.fills.Add(fill);
            this.Suis.Add(Sui);
        }
        public List<string> ToList()
        {
            // Each list's values joined by commas, one entry per material.
            return new List<string> { string.Join(",", layerNumbers), string.Join(",", thickness), string.Join(",", fills), string.Join(",", Suis) };
        }  
    }
    public class RCArchetypeLayer
    {
        public int layerNumber;
        public RCMaterial material;
        public double thickness;
        public double fill;
        public double Sui; // Sui = Sustainability Indicator per m2 layer ; NUMBER PROVIDED HERE IS CALCULATED OVER THE SURFACE

        public RCArchetypeLayer(int layerNumber, RCMaterial material, double thickness, double fill, double Sui)
        {
            this.layerNumber = layerNumber;
            this.material = material;
            this.thickness = thickness;
            this.fill = fill;
            this.Sui = Sui;

        }
        /// <summary>
        /// A null material throws here when material.name is read. The numbers are formatted with
        /// the current culture.
        /// </summary>
        public List<string> ToList()
        {
            return new List<string> { layerNumber.ToString(), material.name, material.id, thickness.ToString(), fill.ToString(), Sui.ToString() };
        }
    }
}
