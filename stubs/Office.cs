// Stand-in for Office's shared types (Microsoft.Office.Core) and for the VSTO add-in runtime
// (Microsoft.Office.Tools): the add-in base, its factory and the custom task panes, which dock in
// the host window's left area. Only the members the add-in calls.
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft = 0 }
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Tools
{
    public abstract class AddInBase
    {
        protected internal abstract RibbonBase[] CreateRibbonObjects();
    }

    public class Factory
    {
        readonly Control taskPaneArea;
        readonly RibbonFactory ribbonFactory = new RibbonFactory();

        public Factory(Control taskPaneArea) { this.taskPaneArea = taskPaneArea; }

        public RibbonFactory GetRibbonFactory() { return ribbonFactory; }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection() { return new CustomTaskPaneCollection(taskPaneArea); }
    }

    public class CustomTaskPaneCollection
    {
        readonly Control area;

        internal CustomTaskPaneCollection(Control area) { this.area = area; }

        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(title);
            control.Dock = DockStyle.Fill;
            pane.Frame.Controls.Add(control);
            area.Controls.Add(pane.Frame);
            return pane;
        }
    }

    public class CustomTaskPane
    {
        internal readonly GroupBox Frame;

        internal CustomTaskPane(string title) { Frame = new GroupBox { Text = title, Dock = DockStyle.Fill, Visible = false }; }

        public Core.MsoCTPDockPosition DockPosition { get; set; }

        public bool Visible
        {
            get { return Frame.Visible; }
            set { Frame.Visible = value; }
        }
    }
}
