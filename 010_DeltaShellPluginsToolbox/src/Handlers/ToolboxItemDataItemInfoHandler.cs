/*
 * Handles toolbox items that add new data to the project. On activation it asks the item's
 * DataItemInfo to create data for the project root folder and adds the result to that folder.
 */
using System.Drawing;
using DelftTools.Shell.Core;
using DeltaShell.Plugins.Toolbox.Entities;

namespace DeltaShell.Plugins.Toolbox.Handlers
{
    public class ToolboxItemDataItemInfoHandler : ToolboxItemHandlerBase<ToolboxItemDataItemInfo>
    {
        public override string Name
        {
            get { return Properties.Resources.ToolboxItemDataItemInfoHandler_Name_Add_new_item; }
        }

        public override Image Image
        {
            get { return null; }
        }

        protected override bool OnActivate(ToolboxItemDataItemInfo toolboxItem)
        {
            object createdData = toolboxItem.DataItemInfo.CreateData(Application.Project.RootFolder);
            // A null result reports failure and leaves the root folder unchanged.
            if (createdData == null)
            {
                return false;
            }

            Application.Project.RootFolder.Add(createdData);
            return true;
        }

        protected override bool OnCanActivate(ToolboxItemDataItemInfo toolboxItem)
        {
            // These checks guard OnActivate, which does no null checks of its own, so Application
            // must be assigned before any activation.
            return toolboxItem.DataItemInfo != null && toolboxItem.DataItemInfo.CreateData != null &&
                   Application != null && Application.Project != null;
        }

        public IApplication Application { get; set; }
    }
}
