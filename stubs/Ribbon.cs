// Stand-in for VSTO's ribbon runtime (Microsoft.Office.Tools.Ribbon): buttons and separators are
// Windows Forms controls that the host's window shows, so label, image and enabled state stay
// live and a click raises Click. Only the members the add-in calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// Models ribbon buttons and separators as Windows Forms controls held in tabs and groups. Each
    /// ribbon registers itself with its factory, so a collection can find it again by type.
    /// </summary>
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public class RibbonUIEventArgs : EventArgs { }
    public class RibbonControlEventArgs : EventArgs { }
    public enum RibbonControlIdType { Custom, Office }
    public class RibbonControlId { public RibbonControlIdType ControlIdType { get; set; } }

    public class RibbonFactory
    {
        internal readonly List<RibbonBase> Ribbons = new List<RibbonBase>();
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonSeparator CreateRibbonSeparator() { return new RibbonSeparator(); }
    }

    public abstract class RibbonBase : Component
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
            factory.Ribbons.Add(this);
        }

        public RibbonFactory Factory { get; }
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;
        public event EventHandler Close;

        internal void OnLoad() { Load?.Invoke(this, new RibbonUIEventArgs()); }
        internal void OnClose() { Close?.Invoke(this, EventArgs.Empty); }
    }

    public abstract class RibbonCollectionBase
    {
        readonly RibbonFactory factory;

        protected RibbonCollectionBase(RibbonFactory factory) { this.factory = factory; }

        protected T GetRibbon<T>() where T : RibbonBase { return factory.Ribbons.OfType<T>().FirstOrDefault(); }
    }

    // Tabs and groups are laid out by the host's window when it shows them.
    public class RibbonComponent
    {
        public string Name { get; set; }
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }

    public class RibbonTab : RibbonComponent
    {
        public string Label { get; set; }
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public abstract class RibbonControl : RibbonComponent
    {
        internal readonly Control Control;
        protected RibbonControl(Control control) { Control = control; }
    }

    public class RibbonSeparator : RibbonControl
    {
        public RibbonSeparator() : base(new Label { Width = 2, Height = 80, BorderStyle = BorderStyle.Fixed3D }) { }
    }

    public class RibbonButton : RibbonControl
    {
        public RibbonButton() : base(new Button { AutoSize = true, TextImageRelation = TextImageRelation.ImageAboveText })
        {
            Control.Click += delegate { Click?.Invoke(this, new RibbonControlEventArgs()); };
        }

        public event RibbonControlEventHandler Click;
        public string Label { get { return Control.Text; } set { Control.Text = value; } }
        public bool Enabled { get { return Control.Enabled; } set { Control.Enabled = value; } }
        public Image Image { get { return ((Button)Control).Image; } set { ((Button)Control).Image = value; } }
        /// <summary>
        /// ShowImage, ScreenTip and ControlSize are only stored: the image shows whatever ShowImage
        /// says, and no tip or large size appears, unlike Office.
        /// </summary>
        public bool ShowImage { get; set; }
        public string ScreenTip { get; set; }
        public Core.RibbonControlSize ControlSize { get; set; }
    }
}
