/*
 * Picks an example by the first command-line argument, runs it and returns 0. With no argument, or
 * an unknown one, it prints the usage line to standard error and returns 2.
 */
using System;

namespace Examples
{
    public static class Program
    {
        /// <summary>
        /// The toolbox example opens Windows Forms windows, which need a single-threaded apartment
        /// thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "licence":
                    LicenceExample.Run();
                    return 0;
                case "modules":
                    ModulesExample.Run();
                    return 0;
                case "ecology":
                    EcologyExample.Run();
                    return 0;
                case "map":
                    MapExample.Run();
                    return 0;
                case "toolbox":
                    ToolboxHost.Run();
                    return 0;
                default:
                    Console.Error.WriteLine("usage: bash example.sh licence|modules|ecology|map|toolbox");
                    return 2;
            }
        }
    }
}
