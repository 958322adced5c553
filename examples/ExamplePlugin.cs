using System.Collections.Generic;
using DelftTools.Shell.Core;

namespace Examples
{
    /// <summary>A plug-in of the example that offers a model and a data item for the palette.</summary>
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
            yield break;
        }

        public override IEnumerable<DataItemInfo> GetDataItemInfos()
        {
            yield break;
        }
    }
}
