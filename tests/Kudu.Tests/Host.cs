// Runs short definitions through the host's runner against a model file of the stand-in, as the
// tests' one way in.
using System;
using System.IO;
using System.Linq;
using CSiAPIv1;
using Grasshopper.Kernel;
using KuduHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kudu.Tests
{
    public class Host
    {
        private static readonly Library library = Library.Load(typeof(Kudu.Attach).Assembly.Location);

        private Host(DefinitionRunner runner, string output)
        {
            Runner = runner; Output = output;
        }

        public DefinitionRunner Runner { get; }
        /// <summary>What the host printed.</summary>
        public string Output { get; }
        /// <summary>The attached program's model.</summary>
        public static ModelStore Model => Utilities.SapModel.Store;

        /// <summary>
        /// Runs the definition with the program running on a new model file holding those lines
        /// (records, tab-separated; '|' stands for a tab). Units default to mm; the definition
        /// starts by attaching unless it says otherwise.
        /// </summary>
        public static Host Run(string definition, string model = "", bool attach = true)
        {
            string path = Path.GetTempFileName();
            System.IO.File.WriteAllText(path, model.Replace('|', '\t'));
            Environment.SetEnvironmentVariable("CSIAPI_MODEL", path);
            var writer = new StringWriter();
            var runner = new DefinitionRunner(library, writer);
            string start = "units mm\n" + (attach ? "Attach\n  Run? = true\n" : "");
            runner.Run((start + definition).Split('\n'));
            return new Host(runner, writer.ToString());
        }

        public GH_Component this[string component] => Runner.Canvas[component];

        /// <summary>The items of a component's output, all branches in order.</summary>
        public object[] Out(string component, string output)
        {
            return this[component].Params.Output.First(p => p.Name == output).VolatileData.AllData().ToArray();
        }

        public string[] Messages(string component)
        {
            return this[component].RuntimeMessageList.Select(m => m.Key + ": " + m.Value).ToArray();
        }
    }
}
