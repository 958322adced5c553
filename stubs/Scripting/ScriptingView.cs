// Stand-in for the maker's scripting plug-in (DeltaShell.Plugins.Scripting.Gui.Forms): a plain text
// editor view of a Script that saves to its Path.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DelftTools.Controls;

namespace DeltaShell.Plugins.Scripting.Gui.Forms
{
    public interface IScriptingView : IView
    {
        bool ReadOnly { get; }

        string Path { get; set; }

        /// <summary>Inserts the text at the position, or at the caret for -1.</summary>
        void AddText(string text, int position);
    }

    public class ScriptingView : UserControl, IScriptingView
    {
        private readonly TextBox editor = new TextBox
        {
            Multiline = true, AcceptsTab = true, WordWrap = false, ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 10)
        };
        private Script script;

        public ScriptingView()
        {
            var save = new ToolStripButton("Save");
            save.Click += (s, e) => Save();
            Controls.Add(editor);
            Controls.Add(new ToolStrip(save));
            editor.TextChanged += (s, e) =>
            {
                if (script != null)
                {
                    script.Code = editor.Text;
                }
            };
            editor.KeyDown += (s, e) =>
            {
                if (e.Control && e.KeyCode == Keys.S)
                {
                    Save();
                }
            };
        }

        public object Data
        {
            get { return script; }
            set
            {
                script = (Script)value;
                editor.Text = script == null ? "" : script.Code;
                Text = script == null ? "" : script.Name;
            }
        }

        public Image Image { get; set; }

        public ViewInfo ViewInfo { get; set; }

        bool IView.Visible
        {
            get { return Visible; }
        }

        public string Path { get; set; }

        public bool ReadOnly
        {
            get { return editor.ReadOnly; }
            set { editor.ReadOnly = value; }
        }

        public void EnsureVisible(object item)
        {
        }

        public void AddText(string text, int position)
        {
            editor.SelectionStart = position < 0 ? editor.SelectionStart : position;
            editor.SelectionLength = 0;
            editor.SelectedText = text;
        }

        /// <summary>Puts the caret at the start of the line, counted from 1, and scrolls it into view.</summary>
        public void ScrollToLine(int line)
        {
            var index = editor.GetFirstCharIndexFromLine(Math.Max(0, line - 1));
            if (index >= 0)
            {
                editor.SelectionStart = index;
                editor.SelectionLength = 0;
                editor.ScrollToCaret();
            }
        }

        public void Save()
        {
            if (Path != null)
            {
                File.WriteAllText(Path, editor.Text);
            }
        }
    }
}
