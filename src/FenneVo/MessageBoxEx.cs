/*
 * Shows a modal dialog with a centred label and an OK button. A Windows Forms timer closes the
 * dialog on its first tick, so the call returns OK when the button is pressed, or Cancel once
 * timeout milliseconds pass.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenneVo
{
    /// <summary>
    /// A message box with an OK button that closes itself after the given time in milliseconds.
    /// </summary>
    class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, int timeout)
        {
            using (Form box = new Form { Text = caption, ClientSize = new Size(360, 90), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen })
            using (Timer timer = new Timer { Interval = timeout })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // Docking starts with the last control added, so the button added next takes the
                // bottom edge first and this label fills the space left.
                box.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                box.Controls.Add(ok);
                box.AcceptButton = ok;
                // Stopping first keeps a second tick from closing the form again. The tick runs on
                // the UI thread through ShowDialog's modal loop.
                timer.Tick += delegate { timer.Stop(); box.Close(); };
                timer.Start();
                return box.ShowDialog();
            }
        }
    }
}
