// Stand-in for the Fluent ribbon (assembly Fluent), which no registry serves: the four controls the
// toolbox's Ribbon.xaml uses, on plain WPF controls. WPF does not run under Mono.
namespace Fluent
{
    public class Ribbon : System.Windows.Controls.ItemsControl
    {
    }

    public class RibbonTabItem : System.Windows.Controls.HeaderedItemsControl
    {
    }

    public class RibbonGroupBox : System.Windows.Controls.HeaderedItemsControl
    {
    }

    public class ToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
        public object Header { get; set; }
    }
}
