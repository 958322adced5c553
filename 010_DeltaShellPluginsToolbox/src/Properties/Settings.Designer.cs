namespace DeltaShell.Plugins.Toolbox.Properties
{
    using System.Diagnostics;
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;


    [CompilerGenerated()]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("")]
        public string CustomScriptingFolder
        {
            get
            {
                return ((string)(this["CustomScriptingFolder"]));
            }
            set
            {
                this["CustomScriptingFolder"] = value;
            }
        }
    }
}
