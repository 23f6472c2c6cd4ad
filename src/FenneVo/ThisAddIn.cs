/*
 * Sets up a PowerPoint add-in: the constructor publishes the factory and add-in through static
 * Globals fields, keeps the application object and builds a task pane collection, while the ribbon
 * override supplies one ribbon.
 */
namespace FenneVo
{
    public partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Tools.CustomTaskPaneCollection CustomTaskPanes;
        internal Microsoft.Office.Interop.PowerPoint.Application Application;

        public ThisAddIn(Microsoft.Office.Tools.Factory factory, Microsoft.Office.Interop.PowerPoint.Application application)
        {
            // These static fields hold whichever instance was constructed last, letting other code
            // reach it without a passed reference.
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.Application = application;
            this.CustomTaskPanes = factory.CreateCustomTaskPaneCollection();
        }

        protected override Microsoft.Office.Tools.Ribbon.RibbonBase[] CreateRibbonObjects()
        {
            // A one-element array, so Ribbon1 is the only ribbon created.
            return new Microsoft.Office.Tools.Ribbon.RibbonBase[] { new Ribbon1() };
        }
    }

    internal sealed partial class Globals
    {
        internal static ThisAddIn ThisAddIn;
        internal static Microsoft.Office.Tools.Factory Factory;
    }

    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        /// <summary>
        /// Only forwards the ribbon factory to the base class.
        /// </summary>
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
        }
    }
}
