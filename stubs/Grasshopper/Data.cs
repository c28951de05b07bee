// Stand-in for the Grasshopper SDK (Grasshopper.Kernel.Data and Grasshopper.DataTree), which
// can't be had here: paths and trees of branches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IComparable<GH_Path>, IEquatable<GH_Path>
    {
        public GH_Path(params int[] indices) { Indices = indices.Length == 0 ? new[] { 0 } : indices; }
        public int[] Indices { get; }
        public override string ToString() => "{" + string.Join(";", Indices) + "}";
        public bool Equals(GH_Path other) => other != null && Indices.SequenceEqual(other.Indices);
        public override bool Equals(object obj) => Equals(obj as GH_Path);
        public override int GetHashCode() => ToString().GetHashCode();

        public int CompareTo(GH_Path other)
        {
            for (int i = 0; i < Math.Min(Indices.Length, other.Indices.Length); i++)
            {
                if (Indices[i] != other.Indices[i]) return Indices[i].CompareTo(other.Indices[i]);
            }
            return Indices.Length.CompareTo(other.Indices.Length);
        }
    }

    /// <summary>A parameter's own values.</summary>
    public class GH_Structure : List<object>
    {
        /// <summary>
        /// Here GH_Structure is a flat list of objects, and ClearData empties that list.
        /// Grasshopper's GH_Structure&lt;T&gt; is instead a generic tree whose items sit in
        /// branches under GH_Path keys.
        /// </summary>
        public void ClearData() { Clear(); }
    }

    public interface IGH_DataTree
    {
        IList<GH_Path> Paths { get; }
        IList Items(GH_Path path);
    }
}

namespace Grasshopper
{
    /// <summary>Branches of items, each under a path, in the order they were made.</summary>
    public class DataTree<T> : IGH_DataTree
    {
        private readonly List<GH_Path> paths = new List<GH_Path>();
        private readonly Dictionary<GH_Path, List<T>> branches = new Dictionary<GH_Path, List<T>>();

        public IList<GH_Path> Paths => paths;
        public int BranchCount => paths.Count;
        public List<T> Branch(GH_Path path) => branches[path];
        IList IGH_DataTree.Items(GH_Path path) => branches[path];

        public List<T> EnsurePath(GH_Path path)
        {
            if (!branches.TryGetValue(path, out List<T> branch))
            {
                branch = new List<T>();
                branches.Add(path, branch);
                paths.Add(path);
            }
            return branch;
        }

        public void Add(T item, GH_Path path) { EnsurePath(path).Add(item); }
        /// <summary>Adds to the last branch ({0} where there is none).</summary>
        public void Add(T item) { Add(item, paths.Count > 0 ? paths[paths.Count - 1] : new GH_Path(0)); }
        public void AddRange(IEnumerable<T> items, GH_Path path) { EnsurePath(path).AddRange(items); }
        public void Clear() { paths.Clear(); branches.Clear(); }
        public List<T> AllData() => paths.SelectMany(p => branches[p]).ToList();
    }
}
