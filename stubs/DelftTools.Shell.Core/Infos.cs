// Stand-in for the maker's host application (DelftTools.Shell.Core): how a plug-in offers the models
// and data items it can create. The argument of the delegates is the owner, the project's folder.
using System;
using System.Drawing;

namespace DelftTools.Shell.Core
{
    public class ModelInfo
    {
        public string Name { get; set; }

        public string Category { get; set; }

        public Image Image { get; set; }

        public Func<object, object> CreateModel { get; set; }

        public Func<object, bool> AdditionalOwnerCheck { get; set; }
    }

    public class DataItemInfo
    {
        public string Name { get; set; }

        public string Category { get; set; }

        public Image Image { get; set; }

        public Func<object, object> CreateData { get; set; }

        public Func<object, bool> AdditionalOwnerCheck { get; set; }
    }
}
