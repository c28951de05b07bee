// Stand-in for the Grasshopper SDK (Grasshopper.Kernel.Types), which can't be had here: the
// wrapper for a value, as the components hand one in.
namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        object ScriptVariable();
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected GH_Goo(T value) { Value = value; }
        public T Value { get; set; }
        public object ScriptVariable() { return Value; }
    }

    public class GH_Boolean : GH_Goo<bool>
    {
        public GH_Boolean(bool value) : base(value) { }
    }
}

// Namespaces that files of src/ name in a using directive, with nothing used from them.
namespace Grasshopper.Kernel.Types.Transforms { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Special { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Undo { internal static class NamespaceAnchor { } }
namespace Grasshopper.Kernel.Geometry { internal static class NamespaceAnchor { } }
namespace Grasshopper.GUI { internal static class NamespaceAnchor { } }
namespace Grasshopper.GUI.Canvas { internal static class NamespaceAnchor { } }
namespace Grasshopper.GUI.HTML { internal static class NamespaceAnchor { } }
namespace Grasshopper { public static class Instances { } }
