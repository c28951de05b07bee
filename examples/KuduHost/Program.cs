// The host's part: Grasshopper and Rhino can't be had here, so this console program loads the
// library as Grasshopper does and runs its components the way a user runs them on the canvas.
using System;
using System.IO;

namespace KuduHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var library = Library.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Kudu.dll"));
            if (args.Length == 0)
            {
                library.List(Console.Out);
                return 0;
            }
            try
            {
                new DefinitionRunner(library, Console.Out).Run(File.ReadAllLines(args[0]));
                return 0;
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IOException)
            {
                Console.Error.WriteLine("KuduHost: " + e.Message);
                return 1;
            }
        }
    }
}
