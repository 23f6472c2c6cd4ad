using System;
using System.Windows.Forms;

namespace FenneVo
{
    public partial class frmProg : Form
    {
        string lastMessage= null;
        public frmProg()
        {
            InitializeComponent();
            prog.Maximum = 50;
            prog.Minimum = 0;
            prog.Value = 0;
        }

        private void tmrMoveProg_Tick(object sender, EventArgs e)
        {
            // Wrapping to 0 at Maximum keeps the increment within 0..50, so the bar loops.
            if (prog.Value == prog.Maximum)
            {
                prog.Value = 0;
            }
            prog.Value = prog.Value + 1;
            this.Text = lastMessage;
            // Closes when the last message is the upload's or the save's last one; any other text
            // keeps the window looping.
            if (this.Text == "Uploading.... Finished" || this.Text == "Saved")
            {
                tmrMoveProg.Stop();
                this.Close();
            }
        }
        public void setNewMessage(string message)
        {
            lastMessage = message;
        }

        private void frmProg_Shown(object sender, EventArgs e)
        {
            tmrMoveProg.Start();
        }

        private void frmProg_FormClosing(object sender, FormClosingEventArgs e)
        {
            tmrMoveProg.Stop();
        }
    }
}
