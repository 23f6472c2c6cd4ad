namespace FenneVo
{
    partial class frmProg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.prog = new System.Windows.Forms.ProgressBar();
            this.tmrMoveProg = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // prog
            // 
            this.prog.Location = new System.Drawing.Point(12, 12);
            this.prog.Name = "prog";
            this.prog.Size = new System.Drawing.Size(369, 23);
            this.prog.TabIndex = 0;
            // 
            // tmrMoveProg
            // 
            this.tmrMoveProg.Enabled = true;
            this.tmrMoveProg.Tick += new System.EventHandler(this.tmrMoveProg_Tick);
            // 
            // frmProg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 45);
            this.Controls.Add(this.prog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Upload In Progress";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProg_FormClosing);
            this.Shown += new System.EventHandler(this.frmProg_Shown);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ProgressBar prog;
        private System.Windows.Forms.Timer tmrMoveProg;
    }
}
