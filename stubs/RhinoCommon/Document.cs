// Stand-in for the host (RhinoCommon's RhinoDoc and dimension styles), not the host: one
// document whose style table holds the style named "Default".
using System.Collections.Generic;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;

namespace Rhino
{
    public class RhinoDoc
    {
        static RhinoDoc active;

        public static RhinoDoc ActiveDoc => active ?? (active = new RhinoDoc());

        public DimStyleTable DimStyles { get; } = new DimStyleTable();
    }
}

namespace Rhino.DocObjects
{
    public class DimensionStyle
    {
        internal readonly string Name;

        internal DimensionStyle(string name)
        {
            Name = name;
        }
    }
}

namespace Rhino.DocObjects.Tables
{
    public class DimStyleTable
    {
        readonly List<DimensionStyle> styles = new List<DimensionStyle> { new DimensionStyle("Default") };

        /// <summary>The style of that name, or null when the table has none.</summary>
        public DimensionStyle FindName(string name)
        {
            return styles.Find(style => style.Name == name);
        }

        /// <summary>The style new annotations take, the first in the table.</summary>
        public DimensionStyle Current => styles[0];
    }
}
