/*
 * Handles toolbox items that create models. On activation it asks the item's ModelInfo for a new
 * model built against the project root folder and adds that model to the folder.
 */
using System.Drawing;
using DelftTools.Shell.Core;
using DeltaShell.Plugins.Toolbox.Entities;

namespace DeltaShell.Plugins.Toolbox.Handlers
{
    public class ToolboxItemModelInfoHandler : ToolboxItemHandlerBase<ToolboxItemModelInfo>
    {
        public override string Name
        {
            get { return Properties.Resources.ToolboxItemModelInfoHandler_Name_Add_new_model; }
        }

        public override Image Image
        {
            get { return null; }
        }

        protected override bool OnActivate(ToolboxItemModelInfo toolboxItem)
        {
            // Unlike the data item handler, this adds the created model without a null check and
            // always reports success.
            Application.Project.RootFolder.Add(toolboxItem.ModelInfo.CreateModel(Application.Project.RootFolder));
            return true;
        }

        protected override bool OnCanActivate(ToolboxItemModelInfo toolboxItem)
        {
            return toolboxItem.ModelInfo != null && toolboxItem.ModelInfo.CreateModel != null && Application != null &&
                   Application.Project != null;
        }

        public IApplication Application { get; set; }
    }
}
