/*
 * Searches the Python scripts under ScriptingDirectory, rescanning on every change of the search
 * text and refilling the list with matching script names. When GetScriptSummary is set, it also
 * adds matching member names found in each script's text. The caller sets those two properties
 * before typing starts. After the dialog closes with OK, the caller reads SelectedResult and
 * NavigateToNode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeltaShell.Plugins.Scripting;
using DeltaShell.Plugins.Toolbox.Gui.Properties;

namespace DeltaShell.Plugins.Toolbox.Gui.Views
{
    /// <summary>
    /// Searches the names of the scripts under a folder, and of their members, for the typed text
    /// (ignoring case); OK or a double-click on a result picks it.
    /// </summary>
    public class SearchToolboxDialog : Form
    {
        private readonly TextBox searchText = new TextBox { Dock = DockStyle.Top };
        private readonly ListBox results = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
        private readonly CheckBox navigateToNode = new CheckBox { Dock = DockStyle.Bottom, Text = "Select in toolbox", Checked = true };

        public SearchToolboxDialog()
        {
            var ok = new Button { Text = "OK", Dock = DockStyle.Right, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // results is added first, so its Fill docking takes only the space left after the
            // button panel, check box and text box are docked; WinForms docks the later-added
            // controls first.
            Controls.Add(results);
            Controls.Add(searchText);
            Controls.Add(navigateToNode);
            Controls.Add(buttons);
            // Enter and Escape act as OK and Cancel, and the buttons' DialogResult values close
            // the form.
            AcceptButton = ok;
            CancelButton = cancel;
            Text = Resources.ToolboxItem_Name_Find_in_folder;
            StartPosition = FormStartPosition.CenterParent;
            Width = 400;
            Height = 400;

            searchText.TextChanged += (s, e) => Search();
            // Setting DialogResult closes the dialog, so a double-click works like OK, with the
            // clicked item as the selection.
            results.DoubleClick += (s, e) => DialogResult = DialogResult.OK;
        }

        public string ScriptingDirectory { get; set; }

        /// <summary>
        /// Takes a script's whole text and returns its members; when it is null, only file names
        /// are searched.
        /// </summary>
        public Func<string, IList<ScriptMemberInfo>> GetScriptSummary { get; set; }

        public ToolBoxSearchResult SelectedResult
        {
            // Null when nothing is selected.
            get { return results.SelectedItem as ToolBoxSearchResult; }
        }

        public bool NavigateToNode
        {
            get { return navigateToNode.Checked; }
        }

        private void Search()
        {
            results.Items.Clear();
            var text = searchText.Text;
            // An empty search text or an unset or missing folder leaves the list empty.
            if (string.IsNullOrEmpty(text) || !Directory.Exists(ScriptingDirectory))
            {
                return;
            }

            var files = Directory.EnumerateFiles(ScriptingDirectory, "*.py", SearchOption.AllDirectories)
                .Where(f => Path.GetFileName(f).ToLower() != "__init__.py");
            foreach (var file in files)
            {
                var name = Path.GetFileNameWithoutExtension(file);
                if (Contains(name, text))
                {
                    results.Items.Add(new ToolBoxSearchResult { Name = name, FilePath = file, FileDescription = file, Image = Resources.script });
                }
                if (GetScriptSummary == null)
                {
                    continue;
                }
                // Members are searched even when the file name does not match, so one file can
                // yield a script entry and several member entries. Member entries read "member
                // (script)", with one icon for methods and another for every other member type.
                foreach (var member in GetScriptSummary(File.ReadAllText(file)).Where(m => Contains(m.Name, text)))
                {
                    results.Items.Add(new ToolBoxSearchResult
                    {
                        Name = string.Format("{0} ({1})", member.Name, name),
                        FilePath = file,
                        FileDescription = file,
                        ScriptMemberInfo = member,
                        Image = member.MemberType == MemberTypes.Method ? Resources.asterisk_small : Resources.status_offline
                    });
                }
            }
        }

        private static bool Contains(string name, string text)
        {
            // Ordinal comparison ignoring case; for example, "gr" matches "Grid".
            return name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
