// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: what
// the parts of the model share. Named definitions (properties, patterns, labels, …) are records of
// one kind; objects (points, frames, areas, …) are records of their kind with their assignments
// under "Kind.Thing" (e.g. "Frame.Section") and their groups as "GroupMember" records.
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>A part of the API that holds named definitions of one kind.</summary>
    public abstract class cDefinitions : cApiPart
    {
        protected cDefinitions(cSapModel model, string kind) : base(model) { Kind = kind; }

        protected string Kind { get; }

        /// <summary>Removes the definition with its settings ("Kind.Thing" records).</summary>
        public int Delete(string Name)
        {
            if (!M.Has(Kind, Name)) return 1;
            M.RemoveObject(Kind, Name);
            return 0;
        }

        public int GetNameList(ref int NumberNames, ref string[] MyName)
        {
            MyName = M.Names(Kind);
            NumberNames = MyName.Length;
            return 0;
        }
    }

    /// <summary>A part of the API that holds objects of one kind.</summary>
    public abstract class cObjects : cApiPart
    {
        protected cObjects(cSapModel model, string kind) : base(model) { Kind = kind; }

        /// <summary>The kind of the object records: "Point", "Frame", "Cable", "Tendon", "Area", "Link", "Solid".</summary>
        protected string Kind { get; }

        /// <summary>Removes the objects with their assignments and group memberships.</summary>
        public int Delete(string Name, eItemType ItemType = eItemType.Objects)
        {
            var targets = M.Targets(Kind, Name, ItemType);
            if (targets == null) return 1;
            foreach (var target in targets) M.RemoveObject(Kind, target);
            return 0;
        }

        public int GetNameList(ref int NumberNames, ref string[] MyName)
        {
            MyName = M.Names(Kind);
            NumberNames = MyName.Length;
            return 0;
        }

        public int SetGroupAssign(string Name, string GroupName, bool Remove = false, eItemType ItemType = eItemType.Objects)
        {
            if (!M.Has("Group", GroupName)) return 1;
            return M.Each(Kind, Name, ItemType, name =>
            {
                M.Remove("GroupMember", GroupName, r => r.S(0) == Kind && r.S(1) == name);
                if (!Remove) M.Add("GroupMember", GroupName, Kind, name);
            });
        }

        public int GetGroupAssign(string Name, ref int NumberGroups, ref string[] Groups)
        {
            if (!M.Has(Kind, Name)) return 1;
            var groups = new System.Collections.Generic.List<string>();
            foreach (var r in M.All("GroupMember"))
            {
                if (r.S(0) == Kind && r.S(1) == Name) groups.Add(r.Name);
            }
            Groups = groups.ToArray();
            NumberGroups = Groups.Length;
            return 0;
        }

        /// <summary>Stores the values as the "Kind.Thing" record of each target; 1 where the object or group is unknown.</summary>
        protected int Assign(string thing, string name, eItemType itemType, params object[] values)
        {
            return M.Each(Kind, name, itemType, target => M.Set(Kind + "." + thing, target, values));
        }

        /// <summary>The object's "Kind.Thing" record, or one with no values where none was set.</summary>
        protected Record Assigned(string thing, string name)
        {
            return M.Get(Kind + "." + thing, name) ?? new Record(Kind + "." + thing, name, new string[0]);
        }

        /// <summary>
        /// Stores the values of each target as the "Kind.Thing" record: as given with Replace, else
        /// added item by item to what the object holds (the first value an array, the rest kept as given).
        /// </summary>
        protected int Accumulate(string thing, string name, eItemType itemType, bool replace, double[] values, params object[] rest)
        {
            return M.Each(Kind, name, itemType, target =>
            {
                var held = replace ? new double[0] : Assigned(thing, target).Ds(0);
                var sum = values.Select((v, i) => v + (i < held.Length ? held[i] : 0)).ToArray();
                M.Set(Kind + "." + thing, target, new object[] { sum }.Concat(rest).ToArray());
            });
        }

        /// <summary>
        /// Adds a load row (pattern first, then the values) to each target; with Replace, first
        /// removes that object's rows of the pattern.
        /// </summary>
        protected int AddLoad(string thing, string name, eItemType itemType, string pattern, bool replace, params object[] values)
        {
            return M.Each(Kind, name, itemType, target =>
            {
                if (replace) M.Remove(Kind + "." + thing, target, r => r.S(0) == pattern);
                M.Add(Kind + "." + thing, target, new object[] { pattern }.Concat(values).ToArray());
            });
        }

        /// <summary>The load rows of each target, object by object; null where the object or group is unknown.</summary>
        protected Record[] Loads(string thing, string name, eItemType itemType)
        {
            return M.Targets(Kind, name, itemType)?.SelectMany(target => M.Find(Kind + "." + thing, target)).ToArray();
        }

        /// <summary>
        /// Adds the point at those coordinates, or finds the one there already; its name is the
        /// user's name where that is free, else the next of "1", "2", ….
        /// </summary>
        protected string AddPoint(double x, double y, double z, string userName = "")
        {
            foreach (var r in M.All("Point"))
            {
                if (System.Math.Abs(r.D(0) - x) < 1e-9 && System.Math.Abs(r.D(1) - y) < 1e-9 && System.Math.Abs(r.D(2) - z) < 1e-9) return r.Name;
            }
            string name = M.NewName("Point", userName);
            M.Add("Point", name, x, y, z);
            return name;
        }
    }

    /// <summary>What frames and areas share: modifiers, local axes, springs, pier and spandrel labels, material overwrite.</summary>
    public abstract class cLineAndAreaObjects : cObjects
    {
        protected cLineAndAreaObjects(cSapModel model, string kind) : base(model, kind) { }

        public int SetModifiers(string Name, ref double[] Value, eItemType ItemType = eItemType.Objects) { return Assign("Modifiers", Name, ItemType, Value); }

        /// <summary>The modifiers as set (as many as were given; none where none were set).</summary>
        public int GetModifiers(string Name, ref double[] Value)
        {
            if (!M.Has(Kind, Name)) return 1;
            Value = Assigned("Modifiers", Name).Ds(0);
            return 0;
        }

        public int SetLocalAxes(string Name, double Ang, eItemType ItemType = eItemType.Objects) { return Assign("LocalAxes", Name, ItemType, Ang); }

        /// <summary>Reads "Kind.LocalAxes": angle, and whether advanced axes are used (only a model file sets that).</summary>
        public int GetLocalAxes(string Name, ref double Ang, ref bool Advanced)
        {
            if (!M.Has(Kind, Name)) return 1;
            var r = Assigned("LocalAxes", Name);
            Ang = r.D(0);
            Advanced = r.B(1);
            return 0;
        }

        public int SetSpringAssignment(string Name, string SpringProp, eItemType ItemType = eItemType.Objects) { return Assign("Spring", Name, ItemType, SpringProp); }

        public int GetSpringAssignment(string Name, ref string SpringProp)
        {
            if (!M.Has(Kind, Name)) return 1;
            SpringProp = Assigned("Spring", Name).S(0);
            return 0;
        }

        public int SetPier(string Name, string PierName, eItemType ItemType = eItemType.Objects) { return Assign("Pier", Name, ItemType, PierName); }

        public int GetPier(string Name, ref string PierName)
        {
            if (!M.Has(Kind, Name)) return 1;
            PierName = Assigned("Pier", Name).S(0);
            return 0;
        }

        public int SetSpandrel(string Name, string SpandrelName, eItemType ItemType = eItemType.Objects) { return Assign("Spandrel", Name, ItemType, SpandrelName); }

        public int GetSpandrel(string Name, ref string SpandrelName)
        {
            if (!M.Has(Kind, Name)) return 1;
            SpandrelName = Assigned("Spandrel", Name).S(0);
            return 0;
        }

        public int SetMaterialOverwrite(string Name, string PropName, eItemType ItemType = eItemType.Objects) { return Assign("MaterialOverwrite", Name, ItemType, PropName); }

        public int GetMaterialOverwrite(string Name, ref string PropName)
        {
            if (!M.Has(Kind, Name)) return 1;
            PropName = Assigned("MaterialOverwrite", Name).S(0);
            return 0;
        }
    }
}
