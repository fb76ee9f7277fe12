// Stand-in for the host (Grasshopper's geometry goo), not the host: a Brep wrapped with the id of
// the Rhino object it was referenced from.
using System;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_GeometricGoo
    {
        Guid ReferenceID { get; }
    }

    public class GH_Brep : IGH_GeometricGoo
    {
        public GH_Brep(Brep brep)
        {
            Value = brep;
        }

        internal Brep Value { get; }

        public Guid ReferenceID { get; set; }
    }
}
