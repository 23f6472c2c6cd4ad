// Stand-in for PowerPoint itself: it opens the deck named on its command line as the active
// presentation, loads the add-in FenneVo.dll from beside it, creates its add-in class and its
// ribbons, raises their Load and shows one window with the ribbon's tab, a left area for task panes
// and the presentation's name. Closing the window raises the ribbons' Close.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Ribbon;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public static class Host
    {
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.Run(Load(args.Length > 0 ? args[0] : null));
        }

        public static HostWindow Load(string deck)
        {
            var application = new Microsoft.Office.Interop.PowerPoint.Application();
            application.ActivePresentation = deck == null ? new Presentation(application, "Presentation1")
                : application.Presentations.Open(Path.GetFullPath(deck));
            var window = new HostWindow(Path.GetFileName(application.ActivePresentation.FullName));

            Type addInType = Assembly.Load("FenneVo").GetTypes().First(t => t.IsSubclassOf(typeof(AddInBase)));
            var addIn = (AddInBase)Activator.CreateInstance(addInType, new Factory(window.TaskPaneArea), application);
            RibbonBase[] ribbons = addIn.CreateRibbonObjects();
            foreach (RibbonBase ribbon in ribbons)
                ribbon.OnLoad();
            window.ShowRibbons(ribbons);
            return window;
        }
    }
}

namespace Microsoft.VisualStudio.Tools.Ribbon
{
    public class HostWindow : Form
    {
        internal readonly Panel TaskPaneArea = new Panel { Dock = DockStyle.Left, Width = 260 };
        readonly TabControl ribbonTabs = new TabControl { Dock = DockStyle.Top, Height = 130 };
        RibbonBase[] ribbons;

        public HostWindow(string presentationName)
        {
            Text = presentationName + " - PowerPoint";
            Size = new Size(900, 500);
            Controls.Add(new Label { Text = presentationName, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(TaskPaneArea);
            Controls.Add(ribbonTabs);
        }

        internal void ShowRibbons(RibbonBase[] ribbons)
        {
            this.ribbons = ribbons;
            foreach (RibbonTab tab in ribbons.SelectMany(r => r.Tabs))
            {
                var page = new TabPage(tab.Label);
                var row = new FlowLayoutPanel { Dock = DockStyle.Fill };
                foreach (RibbonControl item in tab.Groups.SelectMany(g => g.Items))
                    row.Controls.Add(item.Control);
                page.Controls.Add(row);
                ribbonTabs.TabPages.Add(page);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (RibbonBase ribbon in ribbons)
                ribbon.OnClose();
            base.OnFormClosed(e);
        }
    }
}
