/*
 * Describes a plug-in with a fixed name, display name, description and version. It offers one
 * model type and one data item type in the "Ecology" category, each created on demand by a
 * delegate.
 */
using System.Collections.Generic;
using DelftTools.Shell.Core;
using WFDExplorer.EcologyKnowledgeBase.DecisionTrees;

namespace Examples
{
    /// <summary>
    /// A plug-in of the example that offers the ecology knowledge model and its knowledge tables
    /// for the palette.
    /// </summary>
    public class ExamplePlugin : ApplicationPlugin
    {
        public override string Name
        {
            get { return "Example"; }
        }

        public override string DisplayName
        {
            get { return "Example plug-in"; }
        }

        public override string Description
        {
            get { return "Offers a model and a data item to the toolbox"; }
        }

        public override string Version
        {
            get { return "1.0"; }
        }

        public override IEnumerable<ModelInfo> GetModelInfos()
        {
            // Each CreateModel call makes a new model; owner is not used.
            yield return new ModelInfo { Name = "Ecology knowledge model", Category = "Ecology", CreateModel = owner => new EcologyKnowledgeModel() };
        }

        public override IEnumerable<DataItemInfo> GetDataItemInfos()
        {
            yield return new DataItemInfo
            {
                Name = "Ecology knowledge tables", Category = "Ecology",
                CreateData = owner => new EcologyKnowledgeModel().EcologyKnowledgeModelData
            };
        }
    }
}
