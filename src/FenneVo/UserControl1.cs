/*
 * A task-pane control with a destination text box above a Send button. Clicking Send hides the
 * pane and passes the box's text to the ribbon's setAddrAndSend.
 */
using System;
using System.Windows.Forms;

namespace FenneVo
{
    public partial class UserControl1 : UserControl
    {
        private Ribbon1 ribbon;
        private Microsoft.Office.Tools.CustomTaskPane taskPane;
        private TextBox txtDestination = new TextBox { Dock = DockStyle.Top };
        private Button btnSend = new Button { Text = "Send", Dock = DockStyle.Top };

        public UserControl1()
        {
            // Top-docked controls added later dock first, so the text box ends up above the
            // button.
            Controls.Add(btnSend);
            Controls.Add(txtDestination);
            btnSend.Click += new EventHandler(btnSend_Click);
        }

        public void SetTaskPane(Ribbon1 ribbon, Microsoft.Office.Tools.CustomTaskPane taskPane, string destination)
        {
            this.ribbon = ribbon;
            this.taskPane = taskPane;
            txtDestination.Text = destination;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // SetTaskPane must have run before any click, otherwise ribbon and taskPane are still
            // null here.
            taskPane.Visible = false;
            ribbon.setAddrAndSend(txtDestination.Text);
        }
    }
}
