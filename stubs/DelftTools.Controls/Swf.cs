// Stand-in for the maker's controls library (DelftTools.Controls.Swf): a context menu as a menu item,
// and a dialog that asks for one line of text.
using System;
using System.Windows.Forms;

namespace DelftTools.Controls.Swf
{
    public class MenuItemContextMenuStripAdapter : IMenuItem
    {
        public MenuItemContextMenuStripAdapter(ContextMenuStrip contextMenuStrip)
        {
            ContextMenuStrip = contextMenuStrip;
        }

        public ContextMenuStrip ContextMenuStrip { get; private set; }
    }

    /// <summary>OK closes the dialog only when the text passes ValidationMethod; else ValidationErrorMsg is shown.</summary>
    public class InputTextDialog : Form
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Top };

        public InputTextDialog()
        {
            var ok = new Button { Text = "OK", Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(buttons);
            Controls.Add(textBox);
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(320, 56);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ok.Click += (s, e) =>
            {
                if (ValidationMethod == null || ValidationMethod(textBox.Text))
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(this, ValidationErrorMsg, Text);
                }
            };
        }

        public string EnteredText
        {
            get { return textBox.Text; }
        }

        public string ValidationErrorMsg { get; set; }

        public Func<string, bool> ValidationMethod { get; set; }
    }
}
