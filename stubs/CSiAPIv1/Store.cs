// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// model, a plain in-memory store of records (kind, name, values), and the model file that holds
// them, one record a line, tab-separated. Written for this project from how src/ calls the API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>One record of the model: what kind it is, its name and its values as text.</summary>
    public class Record
    {
        public Record(string kind, string name, string[] values)
        {
            Kind = kind; Name = name; Values = values;
        }

        public string Kind { get; }
        public string Name { get; }
        public string[] Values { get; set; }

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private string At(int i) => i < Values.Length ? Values[i] : "";

        public string S(int i) => At(i);
        public double D(int i) => At(i) == "" ? 0 : double.Parse(At(i), Inv);
        public int I(int i) => At(i) == "" ? 0 : int.Parse(At(i), Inv);
        public bool B(int i) => At(i) == "" ? false : bool.Parse(At(i));
        public string[] Ss(int i) => At(i) == "" ? new string[0] : At(i).Split(';');
        public double[] Ds(int i) => Ss(i).Select(x => double.Parse(x, Inv)).ToArray();
        public int[] Is(int i) => Ss(i).Select(x => int.Parse(x, Inv)).ToArray();
        public bool[] Bs(int i) => Ss(i).Select(bool.Parse).ToArray();

        /// <summary>A value as the file holds it: numbers invariant, enums by number, arrays joined by ';'.</summary>
        public static string Encode(object value)
        {
            switch (value)
            {
                case null: return "";
                case string s: return s;
                case Enum e: return Convert.ToInt32(e).ToString(Inv);
                case double d: return d.ToString("R", Inv);
                case IEnumerable items: return string.Join(";", items.Cast<object>().Select(Encode));
                default: return Convert.ToString(value, Inv);
            }
        }

        public override string ToString() => string.Join("\t", new[] { Kind, Name }.Concat(Values));
    }

    /// <summary>
    /// The records of one model, in the order they were made. A kind and a name usually name one
    /// record; kinds that hold several rows under one name (loads, results, group members) add them.
    /// </summary>
    public class ModelStore
    {
        private readonly List<Record> records = new List<Record>();

        public IEnumerable<Record> All(string kind) => records.Where(r => r.Kind == kind);
        public IEnumerable<Record> Find(string kind, string name) => records.Where(r => r.Kind == kind && r.Name == name);
        public Record Get(string kind, string name) => Find(kind, name).FirstOrDefault();
        public bool Has(string kind, string name) => Get(kind, name) != null;
        public string[] Names(string kind) => All(kind).Select(r => r.Name).Distinct().ToArray();

        /// <summary>Stores the record, replacing the one of that kind and name.</summary>
        public Record Set(string kind, string name, params object[] values)
        {
            var record = Get(kind, name);
            if (record == null) return Add(kind, name, values);
            record.Values = values.Select(Record.Encode).ToArray();
            return record;
        }

        /// <summary>Adds one more record of that kind and name.</summary>
        public Record Add(string kind, string name, params object[] values)
        {
            var record = new Record(kind, name, values.Select(Record.Encode).ToArray());
            records.Add(record);
            return record;
        }

        /// <summary>Removes the records of that kind and name (and, given a test, only those it picks); returns how many.</summary>
        public int Remove(string kind, string name, Func<Record, bool> which = null)
        {
            return records.RemoveAll(r => r.Kind == kind && r.Name == name && (which == null || which(r)));
        }

        /// <summary>Removes the object's record with its assignments ("Frame" also takes "Frame.Section", …) and its table rows.</summary>
        public void RemoveObject(string kind, string name)
        {
            records.RemoveAll(r => r.Name == name && (r.Kind == kind || r.Kind.StartsWith(kind + ".", StringComparison.Ordinal)));
            records.RemoveAll(r => r.Kind == "GroupMember" && r.S(0) == kind && r.S(1) == name);
            records.RemoveAll(r => r.Kind == "TableRow" && cDatabaseTables.ObjectTables.TryGetValue(r.Name, out var k) && k == kind && r.S(0) == name);
        }

        /// <summary>The first of "1", "2", … that no record of the kind is named, or the user's name where it is free.</summary>
        public string NewName(string kind, string userName)
        {
            if (!string.IsNullOrEmpty(userName) && !Has(kind, userName)) return userName;
            int n = 1;
            while (Has(kind, n.ToString(CultureInfo.InvariantCulture))) n++;
            return n.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The names an assignment call acts on: the object itself, each object of that kind in the
        /// group, or none for the selection (there is none). Null where the object or group is unknown.
        /// </summary>
        public string[] Targets(string kind, string name, eItemType itemType)
        {
            switch (itemType)
            {
                case eItemType.Objects: return Has(kind, name) ? new[] { name } : null;
                case eItemType.Group:
                    if (!Has("Group", name)) return null;
                    return Find("GroupMember", name).Where(r => r.S(0) == kind).Select(r => r.S(1)).ToArray();
                default: return new string[0];
            }
        }

        /// <summary>Runs the action on each target; 1 where the object or group is unknown, else 0.</summary>
        public int Each(string kind, string name, eItemType itemType, Action<string> action)
        {
            var targets = Targets(kind, name, itemType);
            if (targets == null) return 1;
            foreach (var target in targets) action(target);
            return 0;
        }

        /// <summary>The "Point" record's coordinates (x, y, z); null where the model holds no such point.</summary>
        public double[] Coordinates(string point)
        {
            var r = point == null ? null : Get("Point", point);
            return r == null ? null : new[] { r.D(0), r.D(1), r.D(2) };
        }

        /// <summary>The elevation of the story (value 0 of its "Story" record: elevation, height, …); null where there is none.</summary>
        public double? Elevation(string story)
        {
            var r = story == null ? null : Get("Story", story);
            return r == null ? (double?)null : r.D(0);
        }

        /// <summary>Whether the point lies at that elevation.</summary>
        public bool IsAt(string point, double elevation)
        {
            var xyz = Coordinates(point);
            return xyz != null && Math.Abs(xyz[2] - elevation) < 1e-6;
        }

        /// <summary>The model file the program opened; null for a blank model.</summary>
        public string FilePath { get; private set; }

        public static ModelStore Load(string path)
        {
            var model = new ModelStore { FilePath = path };
            foreach (var line in File.ReadAllLines(path))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                var cells = line.Split('\t');
                model.records.Add(new Record(cells[0], cells.Length > 1 ? cells[1] : "", cells.Skip(2).ToArray()));
            }
            return model;
        }

        /// <summary>Writes the model file at the path, or where it was opened from where the path is blank.</summary>
        public void Save(string path)
        {
            File.WriteAllLines(string.IsNullOrEmpty(path) ? FilePath : path, records.Select(r => r.ToString()));
        }
    }
}
