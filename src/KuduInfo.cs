/*
 * Supplies the assembly metadata that Grasshopper shows for the plug-in: its name, description,
 * author fields and a fixed identifier. Icon returns null, so the assembly has no icon of its own.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;

namespace Kudu
{
  public class KuduInfo : GH_AssemblyInfo
  {
    public override string Name
    {
      get
      {
        return "Kudu";
      }
    }
    public override Bitmap Icon
    {
      get
      {
        return null;
      }
    }

    public override string Description
    {
      get
      {
        return "Kudu is a Grasshopper component library which exposes CSi API methods, allowing control of SAP2000, ETABS, and SAFE functionality from within Grasshopper.";
      }
    }
    public override Guid Id
    {
      get
      {
        // Grasshopper tells plug-in assemblies apart by this Id, so changing it makes the assembly
        // count as a different plug-in.
        return new Guid("AEC16171-75C2-4E7B-81A6-5259C021B17E");
      }
    }

      public override string AuthorName
      {
          get
          {
              return "Alex Example, Sam Sample";
          }
      }
      public override string AuthorContact
      {
          get
          {
              return "";
          }
      }
  }
}
