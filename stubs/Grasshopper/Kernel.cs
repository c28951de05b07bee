// Stand-in for the Grasshopper SDK (Grasshopper.Kernel), which can't be had here: components,
// their parameters, one solution of a component, runtime messages, the value table and menus.
// Written for this project from how src/ calls it; the host (examples/KuduHost) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Data;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }

    public enum GH_ParameterSide { Input, Output }

    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }

    [Flags]
    public enum GH_Exposure
    {
        hidden = -1, primary = 2, secondary = 4, tertiary = 8, quarternary = 16,
        quinary = 32, senary = 64, septenary = 128, obscure = 65536
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => null;
        public virtual Bitmap Icon => null;
        public virtual string Description => null;
        public virtual Guid Id => Guid.Empty;
        public virtual string AuthorName => null;
        public virtual string AuthorContact => null;
    }

    public interface IGH_Param
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        GH_ParamAccess Access { get; set; }
        bool Optional { get; set; }
        /// <summary>The type of the values this parameter holds.</summary>
        Type Type { get; }
        /// <summary>The values used when nothing else is set (an input's default).</summary>
        GH_Structure PersistentData { get; }
        /// <summary>The data of the current solution: an input's values, an output's results.</summary>
        DataTree<object> VolatileData { get; }
        /// <summary>Adds items to a branch of the current solution's data.</summary>
        void AddVolatileDataList(GH_Path path, IEnumerable list);
        void ClearRuntimeMessages();
        /// <summary>Clears the data of the current solution.</summary>
        void ClearData();
    }

    /// <summary>What a preview draws with; nothing is drawn here.</summary>
    public interface IGH_PreviewArgs { }

    public interface IGH_DataAccess
    {
        int Iteration { get; }
        bool GetData<T>(int index, ref T destination);
        bool GetData<T>(string name, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataList<T>(string name, List<T> list);
        bool SetData(int index, object data);
        bool SetData(string name, object data);
        bool SetDataList(int index, IEnumerable data);
        bool SetDataList(string name, IEnumerable data);
        bool SetDataTree(int index, IGH_DataTree tree);
    }

    public interface IGH_VariableParameterComponent
    {
        bool CanInsertParameter(GH_ParameterSide side, int index);
        bool CanRemoveParameter(GH_ParameterSide side, int index);
        IGH_Param CreateParameter(GH_ParameterSide side, int index);
        bool DestroyParameter(GH_ParameterSide side, int index);
        void VariableParameterMaintenance();
    }

    public abstract class GH_DocumentObject
    {
        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subCategory;
        }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        public abstract Guid ComponentGuid { get; }
        protected virtual Bitmap Icon => null;
        public Bitmap Icon_24x24 => Icon;

        /// <summary>True once ExpireSolution asked for a new solution that has not run yet.</summary>
        public bool Expired { get; private set; }
        /// <summary>
        /// The recompute argument is ignored and no solution is run or scheduled: only Expired is
        /// set, and it stays set until ComputeData clears it. In Grasshopper, ExpireSolution(true)
        /// also asks the document for a new solution.
        /// </summary>
        public void ExpireSolution(bool recompute) { Expired = true; }
        protected void ClearExpired() { Expired = false; }

        /// <summary>No undo here: the event is only named.</summary>
        public Guid RecordUndoEvent(string name) { return Guid.NewGuid(); }

        public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click, bool enabled, bool @checked)
        {
            var item = new ToolStripMenuItem(text) { Enabled = enabled, Checked = @checked };
            if (click != null) item.Click += click;
            menu.Items.Add(item);
            return item;
        }

        public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click)
        {
            return Menu_AppendItem(menu, text, click, true, false);
        }
    }

    public abstract class GH_ActiveObject : GH_DocumentObject
    {
        private readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();

        protected GH_ActiveObject(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory) { }

        public string Message { get; set; }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            var message = new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text);
            if (!messages.Contains(message)) messages.Add(message);
        }

        public void ClearRuntimeMessages() { messages.Clear(); }

        public IList<KeyValuePair<GH_RuntimeMessageLevel, string>> RuntimeMessageList => messages;

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            return messages.Where(m => m.Key == level).Select(m => m.Value).ToList();
        }
    }

    public abstract class GH_Component : GH_ActiveObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            Params = new GH_ComponentParamServer();
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        protected virtual void BeforeSolveInstance() { }
        protected virtual void AfterSolveInstance() { }
        protected virtual void ValuesChanged() { }
        protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }
        /// <summary>
        /// The base body is empty here, so a component that falls back to it or calls base draws
        /// nothing. Grasshopper's base implementation draws the preview wires of the component's
        /// parameters.
        /// </summary>
        public virtual void DrawViewportWires(IGH_PreviewArgs args) { }

        /// <summary>Reads the component back from a saved file; the host opens none, so nothing is read.</summary>
        public virtual bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }

        /// <summary>The model tolerance of the Rhino document.</summary>
        public static double DocumentTolerance() { return Rhino.RhinoDoc.ActiveDoc.ModelAbsoluteTolerance; }

        // The value table: named values that persist with the component.
        public int GetValue(string name, int @default) { return values.TryGetValue(name, out object v) ? (int)v : @default; }
        public bool GetValue(string name, bool @default) { return values.TryGetValue(name, out object v) ? (bool)v : @default; }
        public string GetValue(string name, string @default) { return values.TryGetValue(name, out object v) ? (string)v : @default; }
        public double GetValue(string name, double @default) { return values.TryGetValue(name, out object v) ? (double)v : @default; }
        public void SetValue(string name, int value) { SetValueAndNotify(name, value); }
        public void SetValue(string name, bool value) { SetValueAndNotify(name, value); }
        public void SetValue(string name, string value) { SetValueAndNotify(name, value); }
        public void SetValue(string name, double value) { SetValueAndNotify(name, value); }

        private void SetValueAndNotify(string name, object value)
        {
            values[name] = value;
            ValuesChanged();
        }

        /// <summary>The component's context menu, with the items the component appends.</summary>
        public ToolStripDropDown CreateMenu()
        {
            // The menu holds only what AppendAdditionalComponentMenuItems adds to an empty
            // drop-down. Grasshopper puts its standard component items, such as Preview, Enable
            // and Bake, in the menu ahead of the appended ones.
            var menu = new ToolStripDropDownMenu();
            AppendAdditionalComponentMenuItems(menu);
            return menu;
        }

        /// <summary>
        /// One solution: clears outputs and messages, then BeforeSolveInstance, one SolveInstance
        /// per iteration (unless an input that isn't optional has no data) and AfterSolveInstance.
        /// </summary>
        public void ComputeData()
        {
            ClearExpired();
            ClearRuntimeMessages();
            foreach (var p in Params.Output) p.VolatileData.Clear();
            BeforeSolveInstance();
            var missing = Params.Input.FirstOrDefault(p => !p.Optional && GH_DataAccess.InputItems(p).Count == 0);
            if (missing != null)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input parameter " + missing.Name + " failed to collect data");
            }
            else
            {
                // Only item inputs set the count, each through its flattened item total, and list
                // and tree inputs add no iterations. Grasshopper also matches branches, and runs a
                // list input once per branch. Example: item inputs holding 3 and 1 values give 3
                // iterations. With no item inputs, DefaultIfEmpty yields 1, and Math.Max keeps the
                // count at least 1 even when an optional item input is empty.
                int iterations = Params.Input.Where(p => p.Access == GH_ParamAccess.item)
                    .Select(p => GH_DataAccess.InputItems(p).Count).DefaultIfEmpty(1).Max();
                iterations = Math.Max(iterations, 1);
                for (int i = 0; i < iterations; i++)
                {
                    // As on the canvas, an exception in a solution becomes the component's error.
                    try { SolveInstance(new GH_DataAccess(this, i, iterations)); }
                    catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + e.Message); }
                }
            }
            AfterSolveInstance();
        }

        public class GH_InputParamManager : GH_ParamManager
        {
            public GH_InputParamManager(GH_Component owner) : base(owner) { }
            protected override List<IGH_Param> List => Owner.Params.Input;

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool @default) => Add(new Parameters.Param_Boolean(), name, nickname, description, access, new object[] { @default });
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) => Add(new Parameters.Param_Integer(), name, nickname, description, access, new object[] { @default });
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) => Add(new Parameters.Param_Number(), name, nickname, description, access, new object[] { @default });
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default) => Add(new Parameters.Param_String(), name, nickname, description, access, new object[] { @default });
        }

        public class GH_OutputParamManager : GH_ParamManager
        {
            public GH_OutputParamManager(GH_Component owner) : base(owner) { }
            protected override List<IGH_Param> List => Owner.Params.Output;
        }
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();

        public bool RegisterInputParam(IGH_Param param) { Input.Add(param); return true; }
        public bool RegisterInputParam(IGH_Param param, int pIndex) { Input.Insert(pIndex, param); return true; }
        public bool RegisterOutputParam(IGH_Param param) { Output.Add(param); return true; }
        public bool RegisterOutputParam(IGH_Param param, int pIndex) { Output.Insert(pIndex, param); return true; }
        public bool UnregisterInputParameter(IGH_Param param) { return Input.Remove(param); }
        public bool UnregisterOutputParameter(IGH_Param param) { return Output.Remove(param); }
        public bool IsInputParam(IGH_Param param) { return Input.Contains(param); }
        public bool IsOutputParam(IGH_Param param) { return Output.Contains(param); }
        public void Clear() { Input.Clear(); Output.Clear(); }
        /// <summary>
        /// Empty body: nothing is notified or laid out again after parameters are added or removed,
        /// unlike Grasshopper, where this step refreshes the component after a parameter change.
        /// </summary>
        public void OnParametersChanged() { }
    }

    public abstract class GH_ParamManager
    {
        protected GH_ParamManager(GH_Component owner) { Owner = owner; }
        protected GH_Component Owner { get; }
        protected abstract List<IGH_Param> List { get; }

        public IGH_Param this[int index] => List[index];
        public int ParamCount => List.Count;

        public int AddParameter(IGH_Param param)
        {
            List.Add(param);
            return List.Count - 1;
        }

        public int AddParameter(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access)
        {
            param.Name = name; param.NickName = nickname; param.Description = description; param.Access = access;
            return AddParameter(param);
        }

        protected int Add(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access, object[] defaults)
        {
            if (defaults != null) ((Parameters.GH_Param)param).SetPersistentData(defaults);
            return AddParameter(param, name, nickname, description, access);
        }

        public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Boolean(), name, nickname, description, access, null);
        public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Integer(), name, nickname, description, access, null);
        public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Number(), name, nickname, description, access, null);
        public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_String(), name, nickname, description, access, null);
        public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Point(), name, nickname, description, access, null);
        public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Vector(), name, nickname, description, access, null);
        public int AddLineParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Line(), name, nickname, description, access, null);
        public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Curve(), name, nickname, description, access, null);
        public int AddBrepParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Brep(), name, nickname, description, access, null);
        public int AddMeshParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Mesh(), name, nickname, description, access, null);
        public int AddIntervalParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Interval(), name, nickname, description, access, null);
        public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_Colour(), name, nickname, description, access, null);
        public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Parameters.Param_GenericObject(), name, nickname, description, access, null);
    }

    /// <summary>
    /// Data access for one iteration. An item input gives its item at the iteration (its last
    /// item past its end); a list input gives all its items. Item outputs collect the iterations'
    /// items in branch {0}; list outputs get branch {i} where there are several iterations; a
    /// tree set in each iteration is added to the output (items on a path it holds appended).
    /// </summary>
    internal class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component owner;
        private readonly int iterations;

        public GH_DataAccess(GH_Component owner, int iteration, int iterations)
        {
            this.owner = owner; Iteration = iteration; this.iterations = iterations;
        }

        public int Iteration { get; }

        internal static List<object> InputItems(IGH_Param p)
        {
            var items = p.VolatileData.AllData();
            return items.Count > 0 ? items : p.PersistentData;
        }

        private IGH_Param Input(string name) => owner.Params.Input.FirstOrDefault(p => p.Name == name || p.NickName == name);
        private IGH_Param Output(string name) => owner.Params.Output.FirstOrDefault(p => p.Name == name || p.NickName == name);

        public bool GetData<T>(int index, ref T destination)
        {
            return index >= 0 && index < owner.Params.Input.Count && GetData(owner.Params.Input[index], ref destination);
        }

        public bool GetData<T>(string name, ref T destination)
        {
            var p = Input(name);
            return p != null && GetData(p, ref destination);
        }

        private bool GetData<T>(IGH_Param p, ref T destination)
        {
            var items = InputItems(p);
            if (items.Count == 0) return false;
            if (!GH_Convert.TryCast(items[Math.Min(Iteration, items.Count - 1)], out T value)) return false;
            destination = value;
            return true;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            return index >= 0 && index < owner.Params.Input.Count && GetDataList(owner.Params.Input[index], list);
        }

        public bool GetDataList<T>(string name, List<T> list)
        {
            var p = Input(name);
            return p != null && GetDataList(p, list);
        }

        private static bool GetDataList<T>(IGH_Param p, List<T> list)
        {
            var items = InputItems(p);
            if (items.Count == 0) return false;
            foreach (var item in items)
            {
                if (!GH_Convert.TryCast(item, out T value)) return false;
                list.Add(value);
            }
            return true;
        }

        public bool SetData(int index, object data) => index >= 0 && index < owner.Params.Output.Count && SetData(owner.Params.Output[index], data);
        public bool SetData(string name, object data) { var p = Output(name); return p != null && SetData(p, data); }

        private bool SetData(IGH_Param p, object data)
        {
            if (p.Access == GH_ParamAccess.item)
            {
                var branch = p.VolatileData.EnsurePath(new GH_Path(0));
                while (branch.Count <= Iteration) branch.Add(null);
                branch[Iteration] = data;
            }
            else
            {
                SetDataList(p, new[] { data });
            }
            return true;
        }

        public bool SetDataList(int index, IEnumerable data) => index >= 0 && index < owner.Params.Output.Count && SetDataList(owner.Params.Output[index], data);
        public bool SetDataList(string name, IEnumerable data) { var p = Output(name); return p != null && SetDataList(p, data); }

        private bool SetDataList(IGH_Param p, IEnumerable data)
        {
            var branch = p.VolatileData.EnsurePath(iterations > 1 ? new GH_Path(Iteration) : new GH_Path(0));
            branch.Clear();
            if (data != null) foreach (var item in data) branch.Add(item);
            return true;
        }

        public bool SetDataTree(int index, IGH_DataTree tree)
        {
            if (index < 0 || index >= owner.Params.Output.Count) return false;
            var target = owner.Params.Output[index].VolatileData;
            foreach (var path in tree.Paths)
            {
                target.EnsurePath(path).AddRange(tree.Items(path).Cast<object>());
            }
            return true;
        }
    }

    /// <summary>Grasshopper's usual casts between numbers, integers, text and booleans.</summary>
    public static class GH_Convert
    {
        public static bool TryCast<T>(object item, out T value)
        {
            value = default(T);
            if (item is Types.IGH_Goo goo) item = goo.ScriptVariable();
            if (item == null) return false;
            if (item is T t) { value = t; return true; }
            var culture = System.Globalization.CultureInfo.InvariantCulture;
            try
            {
                object converted;
                // Only string, int, double, bool and object targets get a conversion. Any other T
                // succeeds only when the item already is a T, so a Line asked for as a Curve gives
                // false, where Grasshopper's casts would turn it into a curve. A double becomes an
                // int only when it is whole: 2.0 gives 2, while 2.5 gives false.
                if (typeof(T) == typeof(string)) converted = Convert.ToString(item, culture);
                else if (typeof(T) == typeof(bool) && item is string s) converted = bool.Parse(s);
                else if (typeof(T) == typeof(int) && item is double d)
                {
                    if (d != Math.Round(d)) return false;
                    converted = (int)d;
                }
                else if (typeof(T) == typeof(int) || typeof(T) == typeof(double) || typeof(T) == typeof(bool)) converted = Convert.ChangeType(item, typeof(T), culture);
                else if (typeof(T) == typeof(object)) converted = item;
                else return false;
                value = (T)converted;
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }
    }
}
