// Part of a stand-in for RhinoCommon (Rhino's SDK), written for this project from how the code calls it.
// The plug-in imports these namespaces without using anything from them; each holds one
// internal placeholder so that its `using` directive compiles.

namespace Rhino.Commands { internal static class NamespaceAnchor { } }

namespace Rhino.DocObjects { internal static class NamespaceAnchor { } }

namespace Rhino.DocObjects.Tables { internal static class NamespaceAnchor { } }

namespace Rhino.FileIO { internal static class NamespaceAnchor { } }

namespace Rhino.PlugIns { internal static class NamespaceAnchor { } }

namespace Rhino.UI { internal static class NamespaceAnchor { } }
