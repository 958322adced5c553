/*
 * Toggles the toolbox tree view in the GUI's tool window area. Executing removes the view when it
 * is shown and otherwise asks the toolbox GUI plugin to add it. Checked reports whether the view
 * is currently shown.
 */
using System.Linq;
using DelftTools.Controls;
using DelftTools.Shell.Gui;

namespace DeltaShell.Plugins.Toolbox.Gui.Commands
{
	public class ShowToolboxCommand : Command, IGuiCommand
	{
		protected override void OnExecute(params object[] arguments)
		{
			if(ToolBoxPlugin == null || ToolBoxPlugin.ToolboxTreeView == null)
				return;

			// Membership in ToolWindowViews is the only record of whether the toolbox is shown, so
			// Checked and this toggle always agree.
			if (Gui.ToolWindowViews.Contains(ToolBoxPlugin.ToolboxTreeView))
			{
				Gui.ToolWindowViews.Remove(ToolBoxPlugin.ToolboxTreeView);
			}
			else
			{
				ToolBoxPlugin.AddToolbox();
			}
		}

	    /// <summary>
        /// Command is always enabled
        /// </summary>
	    public override bool Enabled
	    {
	        get { return true; }
	    }

		private ToolboxGuiPlugin ToolBoxPlugin
		{
			get
			{
				if(Gui != null && Gui.Plugins != null)
				{
					return Gui.Plugins.OfType<ToolboxGuiPlugin>().FirstOrDefault();
				}
				return null;
			}
		}

		public override bool Checked
		{
			get
			{
				if(Gui == null || Gui.ToolWindowViews == null || ToolBoxPlugin == null)
					return false;

				return Gui.ToolWindowViews.Contains(ToolBoxPlugin.ToolboxTreeView);
			}
		}

		public IGui Gui { get; set; }
	}
}
