// Stand-in for the Grasshopper SDK (Grasshopper.Kernel.Parameters), which can't be had here:
// the parameter types the components use, each holding values of one type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Parameters
{
    public abstract class GH_Param : IGH_Param
    {
        protected GH_Param(Type type) { Type = type; }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public Type Type { get; }
        public GH_Structure PersistentData { get; } = new GH_Structure();
        public DataTree<object> VolatileData { get; } = new DataTree<object>();
        /// <summary>A parameter here holds no runtime messages of its own.</summary>
        public void ClearRuntimeMessages() { }
        public void ClearData() { VolatileData.Clear(); }
        public void AddVolatileDataList(GH_Path path, IEnumerable list) { foreach (var item in list) VolatileData.Add(item, path); }

        /// <summary>Sets the default values; an array or list given as one value gives its items.</summary>
        public void SetPersistentData(params object[] values)
        {
            PersistentData.Clear();
            foreach (var value in values)
            {
                if (value is IEnumerable items && !(value is string))
                {
                    foreach (var item in items) PersistentData.Add(item);
                }
                else
                {
                    PersistentData.Add(value is IGH_Goo goo ? goo.ScriptVariable() : value);
                }
            }
        }
    }

    public abstract class GH_PersistentParam<T> : GH_Param
    {
        protected GH_PersistentParam() : base(typeof(T)) { }
    }

    /// <summary>A parameter whose values can also be picked by name from a list of named values.</summary>
    public abstract class Param_Named<T> : GH_PersistentParam<T>
    {
        public List<KeyValuePair<string, T>> NamedValues { get; } = new List<KeyValuePair<string, T>>();
        public void AddNamedValue(string name, T value) { NamedValues.Add(new KeyValuePair<string, T>(name, value)); }
    }

    public class Param_Boolean : GH_PersistentParam<bool> { }
    public class Param_Integer : Param_Named<int> { }
    public class Param_Number : Param_Named<double> { }
    public class Param_String : GH_PersistentParam<string> { }
    public class Param_Point : GH_PersistentParam<Point3d> { }
    public class Param_Vector : GH_PersistentParam<Vector3d> { }
    public class Param_Line : GH_PersistentParam<Line> { }
    public class Param_Curve : GH_PersistentParam<Curve> { }
    public class Param_Brep : GH_PersistentParam<Brep> { }
    public class Param_Mesh : GH_PersistentParam<Mesh> { }
    public class Param_Interval : GH_PersistentParam<Interval> { }
    public class Param_Colour : GH_PersistentParam<Color> { }
    public class Param_GenericObject : GH_PersistentParam<object> { }
}
