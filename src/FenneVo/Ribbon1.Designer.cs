namespace FenneVo
{
    using System;
    
    
    public partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        private System.ComponentModel.IContainer components = null;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PowerPointVSTRibbonGenerator", "1.0.0.0")]
        public Ribbon1()
                : base(Globals.Factory.GetRibbonFactory())
        {
            this.InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PowerPointVSTRibbonGenerator", "1.0.0.0")]
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (components != null)))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator2;
        private System.ComponentModel.BackgroundWorker backgroundWorkerEmailServices;
        private System.ComponentModel.BackgroundWorker bgwUploadToFTP;
        internal Microsoft.Office.Tools.Ribbon.RibbonSeparator separator1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSaveToFile;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PowerPointVSTRibbonGenerator", "1.0.0.0")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ribbon1));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEmailServices = new System.ComponentModel.BackgroundWorker();
            this.bgwUploadToFTP = new System.ComponentModel.BackgroundWorker();
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.button1 = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.button2 = this.Factory.CreateRibbonButton();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.btnSaveToFile = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorkerEmailServices
            // 
            this.backgroundWorkerEmailServices.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEmailServices_DoWork);
            this.backgroundWorkerEmailServices.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEmailServices_RunWorkerCompleted);
            // 
            // bgwUploadToFTP
            // 
            this.bgwUploadToFTP.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwUploadToFTP_DoWork);
            this.bgwUploadToFTP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwUploadToFTP_RunWorkerCompleted);
            this.bgwUploadToFTP.WorkerReportsProgress = true;
            this.bgwUploadToFTP.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwUploadToFTP_ProgressChanged);
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group1);
            this.tab1.Label = "AlmeVel";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.button1);
            this.group1.Items.Add(this.separator2);
            this.group1.Items.Add(this.button2);
            this.group1.Items.Add(this.separator1);
            this.group1.Items.Add(this.btnSaveToFile);
            this.group1.Name = "group1";
            // 
            // button1
            // 
            this.button1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Label = "Send : ";
            this.button1.Name = "button1";
            this.button1.ScreenTip = "Send the presentation to your email address";
            this.button1.ShowImage = true;
            this.button1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button1_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // button2
            // 
            this.button2.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Label = "Send to...    ";
            this.button2.Name = "button2";
            this.button2.ScreenTip = "Change destination email address";
            this.button2.ShowImage = true;
            this.button2.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button2_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // btnSaveToFile
            // 
            this.btnSaveToFile.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnSaveToFile.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveToFile.Image")));
            this.btnSaveToFile.Label = "Save To File";
            this.btnSaveToFile.Name = "btnSaveToFile";
            this.btnSaveToFile.ScreenTip = "Change destination email address";
            this.btnSaveToFile.ShowImage = true;
            this.btnSaveToFile.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSaveToFile_Click);
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.RibbonType = "Microsoft.PowerPoint.Presentation";
            this.Tabs.Add(this.tab1);
            this.Close += new System.EventHandler(this.Ribbon1_Close);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();

        }
    }

    partial class ThisRibbonCollection
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PowerPointVSTRibbonGenerator", "1.0.0.0")]
        internal Ribbon1 Ribbon1
        {
            get
            {
                return this.GetRibbon<Ribbon1>();
            }
        }
    }
}
