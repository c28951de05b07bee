// Stand-in for the analysis program's API (CSiAPIv1), which can't be had here. This file: the
// database tables, each a table key with its field keys and rows.
using System.Collections.Generic;
using System.Linq;

namespace CSiAPIv1
{
    /// <summary>
    /// The tables are "Table" records (name = table key, values field keys joined by ';', table
    /// name, import type, version) and "TableRow" records (name = table key, values the row's cells
    /// in field key order). Edits wait in memory until ApplyEditedTables.
    /// </summary>
    public class cDatabaseTables : cApiPart
    {
        internal cDatabaseTables(cSapModel model) : base(model) { }

        /// <summary>A table as read or edited: version, field keys and rows of cells.</summary>
        private class Table
        {
            public int Version;
            public string[] Keys;
            public List<string[]> Rows;
        }

        private readonly Dictionary<string, Table> pending = new Dictionary<string, Table>();

        /// <summary>
        /// The tables whose rows are objects of a kind, named by each row's first cell: applying
        /// rows adds the objects they name (a record with no values, or with its points where
        /// PointFields says), deleting an object takes its rows.
        /// </summary>
        internal static readonly Dictionary<string, string> ObjectTables = new Dictionary<string, string>
        {
            { "Tendon Object Connectivity", "Tendon" },
            { "Strip Object Connectivity", "DesignStrip" },
            { "Concrete Slab Design Overwrites - Strip Based", "DesignStrip" },
        };

        /// <summary>
        /// The object tables whose rows give each object its points: the field keys of the cells
        /// naming them, in row order (those left empty skipped), wherever the table lays them out.
        /// Applying them sets the object's record from its rows: "Tendon" [point names] (Point);
        /// "DesignStrip" [point names, their x, y, z] (StartPoint and EndPoint). The points are
        /// "Point" records; the rows stay the tables' and go with the object when it is deleted.
        /// </summary>
        private static readonly Dictionary<string, string[]> PointFields = new Dictionary<string, string[]>
        {
            { "Tendon Object Connectivity", new[] { "Point" } },
            { "Strip Object Connectivity", new[] { "StartPoint", "EndPoint" } },
        };

        /// <summary>The fields whose value selects a row for display by case or combination.</summary>
        private static readonly string[] CaseFields = { "OutputCase", "LoadCase", "Combo" };

        /// <summary>The table the model holds; null where it holds none of that key.</summary>
        private Table Held(string key)
        {
            if (key == null) return null;
            var table = M.Get("Table", key);
            if (table == null && !M.Has("TableRow", key)) return null;
            var keys = table?.Ss(0) ?? new string[0];
            return new Table
            {
                Version = table?.I(3) ?? 0,
                Keys = keys,
                Rows = M.Find("TableRow", key).Select(r => keys.Length == 0 ? r.Values : keys.Select((k, i) => r.S(i)).ToArray()).ToList(),
            };
        }

        public int GetAllTables(ref int NumberTables, ref string[] TableKey, ref string[] TableName, ref int[] ImportType, ref bool[] IsEmpty)
        {
            TableKey = M.Names("Table").Union(M.Names("TableRow")).ToArray();
            var tables = TableKey.Select(key => M.Get("Table", key)).ToArray();
            TableName = TableKey.Select((key, i) => tables[i] == null || tables[i].S(1) == "" ? key : tables[i].S(1)).ToArray();
            ImportType = tables.Select(t => t?.I(2) ?? 0).ToArray();
            IsEmpty = TableKey.Select(key => !M.Has("TableRow", key)).ToArray();
            NumberTables = TableKey.Length;
            return 0;
        }

        /// <summary>The table with the edit waiting for it, if any, all rows (GroupName is not applied); 1 where there is no such table.</summary>
        public int GetTableForEditingArray(string TableKey, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            var table = TableKey != null && pending.TryGetValue(TableKey, out var edit) ? edit : Held(TableKey);
            if (table == null) return 1;
            TableVersion = table.Version;
            FieldsKeysIncluded = table.Keys.ToArray();
            NumberRecords = table.Rows.Count;
            TableData = table.Rows.SelectMany(row => row).ToArray();
            return 0;
        }

        /// <summary>
        /// The table as the model holds it, with the fields asked for (all where none are) and,
        /// where cases or combinations were selected for display, only the rows whose OutputCase,
        /// LoadCase and Combo fields hold selected ones (GroupName is not applied).
        /// </summary>
        public int GetTableForDisplayArray(string TableKey, ref string[] FieldKeyList, string GroupName, ref int TableVersion, ref string[] FieldsKeysIncluded, ref int NumberRecords, ref string[] TableData)
        {
            var table = Held(TableKey);
            if (table == null) return 1;
            var asked = (FieldKeyList ?? new string[0]).Where(k => !string.IsNullOrEmpty(k)).ToArray();
            var fields = asked.Length == 0 ? table.Keys : asked.Where(table.Keys.Contains).ToArray();
            var columns = fields.Select(k => System.Array.IndexOf(table.Keys, k)).ToArray();
            var selected = new HashSet<string>(M.Find("Table.Display", "Cases").Concat(M.Find("Table.Display", "Combos")).SelectMany(r => r.Values));
            var caseColumns = CaseFields.Select(k => System.Array.IndexOf(table.Keys, k)).Where(i => i >= 0).ToArray();
            var rows = table.Rows.Where(row => selected.Count == 0 || caseColumns.All(i => selected.Contains(row[i]))).ToList();
            TableVersion = table.Version;
            FieldsKeysIncluded = fields;
            NumberRecords = rows.Count;
            TableData = rows.SelectMany(row => columns.Select(i => row[i])).ToArray();
            return 0;
        }

        /// <summary>Keeps "Table.Display" record "Cases": values the load cases (of those given) selected for display.</summary>
        public int SetLoadCasesSelectedForDisplay(ref string[] LoadCaseList) { return SelectForDisplay("LoadCase", "Cases", LoadCaseList); }

        /// <summary>Keeps "Table.Display" record "Combos": values the combinations (of those given) selected for display.</summary>
        public int SetLoadCombinationsSelectedForDisplay(ref string[] LoadCombinationList) { return SelectForDisplay("RespCombo", "Combos", LoadCombinationList); }

        /// <summary>Selects the names that are of that kind; 1 where some are not.</summary>
        private int SelectForDisplay(string kind, string what, string[] names)
        {
            names = names ?? new string[0];
            var known = names.Where(name => name != null && M.Has(kind, name)).ToArray();
            M.Set("Table.Display", what, known);
            return known.Length == names.Length ? 0 : 1;
        }

        /// <summary>
        /// Keeps the edit until ApplyEditedTables: rows of as many cells as there are field keys
        /// (where none are given, TableData split into NumberRecords rows).
        /// </summary>
        public int SetTableForEditingArray(string TableKey, ref int TableVersion, ref string[] FieldsKeysIncluded, int NumberRecords, ref string[] TableData)
        {
            if (TableKey == null) return 1;
            var keys = FieldsKeysIncluded ?? new string[0];
            var data = TableData ?? new string[0];
            int width = keys.Length > 0 ? keys.Length : NumberRecords > 0 ? data.Length / NumberRecords : data.Length;
            var rows = new List<string[]>();
            for (int i = 0; width > 0 && i < data.Length; i += width) rows.Add(data.Skip(i).Take(width).ToArray());
            pending[TableKey] = new Table { Version = TableVersion, Keys = keys.ToArray(), Rows = rows };
            return 0;
        }

        /// <summary>
        /// Commits the waiting edits: each table's rows become the edit's, cells put under the
        /// table's field keys (keys it lacks are added; a table it lacks is created). Nothing is
        /// checked, so there are no errors or warnings: one info message a table.
        /// </summary>
        public int ApplyEditedTables(bool FillImportLog, ref int NumFatalErrors, ref int NumErrorMsgs, ref int NumWarnMsgs, ref int NumInfoMsgs, ref string ImportLog)
        {
            var log = new List<string>();
            foreach (var edit in pending)
            {
                var old = M.Get("Table", edit.Key);
                var keys = old?.Ss(0) ?? new string[0];
                var rows = edit.Value.Rows;
                if (edit.Value.Keys.Length > 0)
                {
                    keys = keys.Concat(edit.Value.Keys.Where(k => !keys.Contains(k))).ToArray();
                    var at = edit.Value.Keys.Select(k => System.Array.IndexOf(keys, k)).ToArray();
                    rows = rows.Select(row =>
                    {
                        var cells = new string[keys.Length];
                        for (int j = 0; j < row.Length; j++) cells[at[j]] = row[j];
                        return cells;
                    }).ToList();
                }
                M.Set("Table", edit.Key, keys, old == null ? edit.Key : old.S(1), old?.S(2) ?? "", edit.Value.Version);
                M.Remove("TableRow", edit.Key);
                foreach (var row in rows) M.Add("TableRow", edit.Key, row);
                if (ObjectTables.TryGetValue(edit.Key, out var kind))
                {
                    foreach (var name in rows.Select(row => row.FirstOrDefault()).Distinct())
                    {
                        if (string.IsNullOrEmpty(name)) continue;
                        if (PointFields.TryGetValue(edit.Key, out var fields)) M.Set(kind, name, PointValues(kind, rows.Where(row => row.FirstOrDefault() == name), fields.Select(f => System.Array.IndexOf(keys, f)).ToArray()));
                        else if (!M.Has(kind, name)) M.Add(kind, name);
                    }
                }
                log.Add(edit.Key + ": " + rows.Count + " records");
            }
            NumFatalErrors = 0;
            NumErrorMsgs = 0;
            NumWarnMsgs = 0;
            NumInfoMsgs = log.Count;
            ImportLog = FillImportLog ? string.Join("\n", log) : "";
            pending.Clear();
            return 0;
        }

        /// <summary>The object's record values from its rows: the point names, and for a strip their x, y, z (0 for a point the model lacks).</summary>
        private object[] PointValues(string kind, IEnumerable<string[]> rows, int[] cells)
        {
            var points = rows.SelectMany(row => cells.Where(c => c >= 0 && c < row.Length && !string.IsNullOrEmpty(row[c])).Select(c => row[c])).ToArray();
            if (kind == "Tendon") return new object[] { points };
            var xyz = points.Select(p => M.Coordinates(p) ?? new double[3]).ToArray();
            return new object[] { points, xyz.Select(c => c[0]), xyz.Select(c => c[1]), xyz.Select(c => c[2]) };
        }

        /// <summary>Drops the edits waiting.</summary>
        public int CancelTableEditing()
        {
            pending.Clear();
            return 0;
        }
    }
}
