// Stand-in for the host (Grasshopper's data paths, structures and trees), not the host: data is
// kept in branches named by paths, in the order it was added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IEquatable<GH_Path>
    {
        readonly int[] indices;

        public GH_Path(params int[] indices)
        {
            this.indices = (int[])indices.Clone();
        }

        public bool Equals(GH_Path other)
        {
            return other != null && indices.SequenceEqual(other.indices);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as GH_Path);
        }

        public override int GetHashCode()
        {
            return indices.Aggregate(17, (hash, i) => hash * 31 + i);
        }

        public override string ToString()
        {
            return "{" + string.Join(";", indices) + "}";
        }
    }

    public interface IGH_DataTree
    {
        IList<GH_Path> Paths { get; }
        IList Branch(GH_Path path);
    }

    /// <summary>The data a parameter holds, branch by branch.</summary>
    public class GH_Structure
    {
        /// <summary>
        /// Unlike Grasshopper's GH_Structure&lt;T&gt;, which is generic over goo types, this one is
        /// not generic and keeps each item as the plain object it was given.
        /// </summary>
        readonly List<GH_Path> paths = new List<GH_Path>();
        readonly Dictionary<GH_Path, List<object>> branches = new Dictionary<GH_Path, List<object>>();

        public IList<GH_Path> Paths => paths.AsReadOnly();

        public IList<object> Branch(GH_Path path)
        {
            List<object> branch;
            return branches.TryGetValue(path, out branch) ? branch.AsReadOnly() : null;
        }

        public IEnumerable<object> AllData(bool skipNulls)
        {
            return paths.SelectMany(path => branches[path]).Where(item => !skipNulls || item != null);
        }

        public void ClearData()
        {
            paths.Clear();
            branches.Clear();
        }

        /// <summary>
        /// Internal here and taking the path first, whereas Grasshopper's GH_Structure&lt;T&gt;
        /// exposes a public Append(data, path).
        /// </summary>
        internal void Append(GH_Path path, object item)
        {
            if (!branches.ContainsKey(path))
            {
                paths.Add(path);
                branches[path] = new List<object>();
            }
            branches[path].Add(item);
        }
    }
}

namespace Grasshopper
{
    public class DataTree<T> : IGH_DataTree
    {
        readonly List<GH_Path> paths = new List<GH_Path>();
        readonly Dictionary<GH_Path, List<T>> branches = new Dictionary<GH_Path, List<T>>();

        public IList<GH_Path> Paths => paths.AsReadOnly();

        /// <summary>The branch at path, or null when the tree has no such path.</summary>
        public List<T> Branch(GH_Path path)
        {
            List<T> branch;
            return branches.TryGetValue(path, out branch) ? branch : null;
        }

        IList IGH_DataTree.Branch(GH_Path path)
        {
            return Branch(path);
        }

        public void AddRange(IEnumerable<T> data, GH_Path path)
        {
            if (!branches.ContainsKey(path))
            {
                paths.Add(path);
                branches[path] = new List<T>();
            }
            branches[path].AddRange(data);
        }

        public void AddRange(IEnumerable<T> data)
        {
            AddRange(data, new GH_Path(0));
        }
    }
}
