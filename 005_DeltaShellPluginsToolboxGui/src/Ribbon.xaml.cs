/*
 * Ribbon control that offers a single command for showing the toolbox window. A click on its
 * button executes that command and then syncs the button's checked state with the command's
 * Checked value.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DelftTools.Controls;
using DelftTools.Shell.Gui.Forms;
using DeltaShell.Plugins.Toolbox.Gui.Commands;
using DeltaShell.Plugins.Toolbox.Gui.Properties;

namespace DeltaShell.Plugins.Toolbox.Gui
{
    /// <summary>
    /// Interaction logic for Ribbon.xaml
    /// </summary>
    public partial class Ribbon : UserControl, IRibbonCommandHandler
    {
        /// <summary>
        /// One instance serves both Commands and the click handler, so the checked state read in
        /// ValidateItems belongs to the same command that was executed.
        /// </summary>
        private readonly ShowToolboxCommand showToolboxCommand = new ShowToolboxCommand();

        public Ribbon()
        {
            InitializeComponent();
        }

        public IEnumerable<ICommand> Commands
        {
            get
            {
                yield return showToolboxCommand; 
            }
        }

        public object GetRibbonControl()
        {
            return RibbonControl;
        }

        public void ValidateItems()
        {
            ButtonShowToolboxWindow.IsChecked = showToolboxCommand.Checked;
        }

        /// <summary>
        /// This ribbon shows no contextual tab for any group or tab name.
        /// </summary>
        public bool IsContextualTabVisible(string tabGroupName, string tabName)
        {
            return false;
        }

        private void ButtonShowToolboxWindow_OnClick(object sender, RoutedEventArgs e)
        {
            showToolboxCommand.Execute();
            // Executing the command can change Checked, so the button state is synced again
            // straight after.
            ValidateItems();
        }
    }
}
