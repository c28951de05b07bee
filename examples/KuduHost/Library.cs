// The host's part: finds the library's components and its assembly information through the
// assembly, as Grasshopper finds them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Grasshopper.Kernel;

namespace KuduHost
{
    public class Library
    {
        /// <summary>
        /// Private, so instances come only from Load.
        /// </summary>
        private Library(GH_AssemblyInfo info, List<Type> components)
        {
            Info = info; Components = components;
        }

        public GH_AssemblyInfo Info { get; }
        public List<Type> Components { get; }

        public static Library Load(string path)
        {
            var assembly = Assembly.LoadFrom(path);
            // Only public, non-abstract types with a public parameterless constructor are kept,
            // because both the info and the components are created through Activator.
            var types = assembly.GetExportedTypes().Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToList();
            // The first type that derives from GH_AssemblyInfo is instantiated; if there is none,
            // Info is null.
            var info = types.Where(t => typeof(GH_AssemblyInfo).IsAssignableFrom(t)).Select(t => (GH_AssemblyInfo)Activator.CreateInstance(t)).FirstOrDefault();
            return new Library(info, types.Where(t => typeof(GH_Component).IsAssignableFrom(t)).ToList());
        }

        /// <summary>A new component of the type with that display name (class name where names repeat).</summary>
        public GH_Component Create(string name)
        {
            // A class name is matched first. A display name is only known after construction, so
            // the fallback creates one instance of every component to read its Name.
            var type = Components.FirstOrDefault(t => t.Name == name);
            if (type == null)
            {
                var named = Components.Select(t => (GH_Component)Activator.CreateInstance(t)).Where(c => c.Name == name).ToList();
                // Exactly one component with that display name is returned. When several share it,
                // the error lists their class names so the definition can use one of those
                // instead.
                if (named.Count == 1) return named[0];
                if (named.Count > 1) throw new ArgumentException("'" + name + "' names several components; give the class name: " + string.Join(", ", named.Select(c => c.GetType().Name)));
                throw new ArgumentException("no component '" + name + "'");
            }
            return (GH_Component)Activator.CreateInstance(type);
        }

        /// <summary>The components by category, subcategory and name, as the toolbar shows them.</summary>
        public void List(TextWriter output)
        {
            output.WriteLine(Info.Name + ": " + Info.Description);
            // Every component is instantiated to read its category, subcategory and name, which
            // become the sort keys in that order.
            var components = Components.Select(t => (GH_Component)Activator.CreateInstance(t))
                .OrderBy(c => c.Category).ThenBy(c => c.SubCategory).ThenBy(c => c.Name).ToList();
            foreach (var c in components)
            {
                // Components whose exposure is hidden are still listed, marked " (hidden)".
                string hidden = c.Exposure == GH_Exposure.hidden ? " (hidden)" : "";
                output.WriteLine(c.Category + " | " + c.SubCategory + " | " + c.Name + " | " + c.NickName + hidden);
            }
            output.WriteLine(components.Count + " components");
        }
    }
}
