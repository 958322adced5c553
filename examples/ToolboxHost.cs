using System.IO;
using System.Windows.Forms;
using DelftTools.Shell.Core;
using DelftTools.Shell.Gui;
using DeltaShell.Plugins.Toolbox;
using DeltaShell.Plugins.Toolbox.Gui;
using DeltaShell.Plugins.Toolbox.Gui.Commands;

namespace Examples
{
    /// <summary>
    /// The program's start: does the host's part only. It sends the log to the console, registers
    /// the toolbox plug-ins and one plug-in of its own, activates them in that order and shows the
    /// main window.
    /// </summary>
    public static class ToolboxHost
    {
        public static void Run()
        {
            log4net.Config.BasicConfigurator.Configure();
            System.Windows.Forms.Application.EnableVisualStyles();
            var application = new HostApplication();
            application.AddPlugin(new ExamplePlugin());
            application.AddPlugin(new ToolboxApplicationPlugin());
            var gui = new HostGui(application);
            gui.AddPlugin(new ToolboxGuiPlugin());
            gui.AddMenuCommand("View", "Toolbox", new ShowToolboxCommand { Gui = gui });

            AddSampleScripts(Path.Combine(Path.GetDirectoryName(typeof(ToolboxApplicationPlugin).Assembly.Location), "Scripts"));
            application.Run();
            gui.Run();
            System.Windows.Forms.Application.Run(gui.MainWindow);
        }

        /// <summary>Fills the default scripts folder with two sample scripts when it is made.</summary>
        private static void AddSampleScripts(string folder)
        {
            if (Directory.Exists(folder))
            {
                return;
            }
            Directory.CreateDirectory(Path.Combine(folder, "tools"));
            File.WriteAllText(Path.Combine(folder, "tools", "__init__.py"), "");
            File.WriteAllText(Path.Combine(folder, "tools", "geometry.py"),
                "def area(width, height):\n    return width * height\n\nclass Rectangle:\n    def __init__(self, width, height):\n        self.width = width\n        self.height = height\n");
            File.WriteAllText(Path.Combine(folder, "hello.py"),
                "from tools.geometry import area\nprint('area of 3 x 4: %d' % area(3, 4))\n");
        }
    }
}
