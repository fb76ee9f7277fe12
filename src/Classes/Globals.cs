/*
 * Shares static state across the plugin: a string-keyed CustomDisplay dictionary, a list of names
 * and a list of random floats, plus a helper that produces such floats.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel.Types;

using Rhino.Geometry;
using Rhino.Display;
using Rhino.DocObjects;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;


namespace RhinoCircular.Classes
{
    public static class Globals
    {
        public static List<float> GenerateRndNumbers(int n)
        {
            var rnd = new Random();
            var results = new List<float>();
            for (int i = 0; i < n; i++)
            {
                // NextDouble is in [0,1), so each value lies in [-0.5, 0.5); an n of zero or less
                // yields an empty list.
                float number = (float)rnd.NextDouble() - 0.5f;
                results.Add(number);
            }
            return results;
        }

        public static Dictionary<string, CustomDisplay> MPDic = new Dictionary<string, CustomDisplay>();
        public static List<string> names = new List<string>();
        public static List<float> rndNumbers = new List<float>();
    }
}
