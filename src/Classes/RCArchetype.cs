using Newtonsoft.Json;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Security.Policy;

namespace RhinoCircular.Classes
{
    /// <summary>
    /// Layered build-up. The old list form and the dictionary form are kept side by side; thickness
    /// is computed separately for each.
    /// </summary>
    public class RCArchetype : RCObject
    {
        public double thickness;
        public List<RCArchetypeLayer> layers = new List<RCArchetypeLayer>();                    //old version
        public List<RCArchetypeLayer_1> layers_1 = new List<RCArchetypeLayer_1>();              //one archetypeLayer per materialLayer
        /// <summary>
        /// Keyed by layer number, so several materials that share a layer number sit in one entry.
        /// </summary>
        public Dictionary<int, RCArchetypeLayer_1> layersDict = new Dictionary<int, RCArchetypeLayer_1>();  //a dict that stores all archetypeLayers and none doublicates

        public RCArchetype() 
        {
        }
        public RCArchetype(string name, List<RCArchetypeLayer> layers)
        {
            this.name = name == null ? "RCArchetype" : name;
            this.layers = layers;
        }
        public RCArchetype(string name) {
            this.name = name == null ? "RCArchetype" : name;
        }
        /// <summary>
        /// Old version of thickness Method
        /// </summary>
        void Thickness() {
            thickness = 0;
            // Sums every layer in the old list, whatever numbers the layers carry.
            int totalLayers = layers.Count;
            for (int i = 0; i < totalLayers; i++)
            {
                thickness += layers[i].thickness;
            }
        }
        void Thickness_1()
        {
            thickness = 0;

            // Only the first material's thickness in each layer is summed, because materials
            // sharing a layer number lie side by side. For example, layers {1: [0.2, 0.2], 2:
            // [0.05]} give 0.25 m.
            foreach (var archetypeLayer in layersDict)
            {
                thickness += archetypeLayer.Value.thickness[0];
            }
        }
        public override string ToString()
        {
            return "Archetype: " + name + ", thickness (m): " + thickness;
        }
       
        public void Add(RCArchetypeLayer layer)
        {
            layers.Add(layer);
            this.Thickness();
        }

        public void Add(RCArchetypeLayer_1 layer_1)
        {
            layers_1.Add(layer_1);
            // Adds the new layer's first thickness, as Thickness_1 counts a layer.
            thickness += layer_1.thickness[0];
        }

        public void Add(int layerNumber, RCMaterial material, double thickness, double fill, double Sui)
        {
            layers.Add(new RCArchetypeLayer(layerNumber, material, thickness, fill, Sui));
            this.Thickness();
        }
        /// <summary>
        /// A repeated layer number adds the material to the existing layer instead of creating a
        /// new one.
        /// </summary>
        public void Add_1(int layerNumber, RCMaterial material, double thickness, double fill, double Sui)     // new version that uses a dictionary instead of a list.
        {
            if (layersDict.ContainsKey(layerNumber))
            {
                layersDict[layerNumber].AddMaterial(layerNumber, material, thickness, fill, Sui);
            }
            else
            {
                layersDict.Add(layerNumber,new RCArchetypeLayer_1(layerNumber, material, thickness, fill, Sui));
            }
            this.Thickness_1();
        }
        public List<RCItem> ToItems(double area, Brep berp)
        {
            List<RCItem> items = new List<RCItem>();

            foreach(var archetypeLayer in layersDict.Values)
            {
                for (int i = 0; i < archetypeLayer.materials.Count; i++)
                {
                    // Quantity is thickness × fill × area, for example 0.2 m × 0.5 × 10 m² = 1 m³.
                    // Every item in a layer keeps a reference to the same Brep.
                    RCItem item = new RCItem(archetypeLayer.materials[i].name, archetypeLayer.materials[i], archetypeLayer.thickness[i] * archetypeLayer.fills[i] * area, 0, archetypeLayer.Suis[i], berp);
                    items.Add(item);
                }
            }

            return items;
        }
        /// <summary>
        /// Gets the thickness for each layer in an archetype. This is used for the rearrangement of layers in relation to the geometry.
        /// </summary>
        /// <returns>Returns a list of the thickness </returns>
        public List<double> GetItemsLayerThickness()
        {
            List<double> itemLayerThickness = new List<double>();

            // Reads only the old list, so it returns an empty list for archetypes built with
            // Add_1.
            foreach (RCArchetypeLayer layer in this.layers)
            {
                itemLayerThickness.Add(layer.thickness);
            }
            return itemLayerThickness;
        }
    }
}
