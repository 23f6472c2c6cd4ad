using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.VisualStudio.Tools.Ribbon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenneVo.Tests
{
    // Runs the stand-in PowerPoint with the add-in, as a user runs it. Every host of the test run
    // shares one UI thread: Mono's Windows Forms posts BackgroundWorker events to the first one.
    sealed class RunningHost : IDisposable
    {
        static readonly Control UiThread = StartUiThread();
        public readonly HostWindow Window;

        static Control StartUiThread()
        {
            var ready = new ManualResetEventSlim();
            Control control = null;
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                System.Windows.Forms.Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return control;
        }

        public RunningHost(string deck)
        {
            Window = (HostWindow)UiThread.Invoke(new Func<HostWindow>(() =>
            {
                HostWindow window = Host.Load(deck);
                window.Show();
                return window;
            }));
        }

        public T Find<T>(Func<T, bool> match) where T : Control
        {
            return On(() => All(Window).OfType<T>().FirstOrDefault(match));
        }

        static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        public void Click(string label)
        {
            Button button = Find<Button>(b => b.Text.Trim() == label);
            Window.BeginInvoke(new Action(button.PerformClick));
        }

        // Confirms the address in the pane that Send to... opens.
        public void SendTo(string address)
        {
            Click("Send to...");
            TextBox box = Find<TextBox>(t => t.Visible);
            On(() => box.Text = address);
            Click("Send");
        }

        public T On<T>(Func<T> read)
        {
            return (T)Window.Invoke(read);
        }

        // Waits for an open window of the given title and closes it.
        public bool WaitForForm(string title)
        {
            Form form = null;
            return Until(() => (form = On(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title))) != null)
                && form.BeginInvoke(new Action(form.Close)) != null;
        }

        public static bool Until(Func<bool> condition)
        {
            for (int i = 0; i < 600; i++, Thread.Sleep(100))
                if (condition())
                    return true;
            return false;
        }

        public void Dispose()
        {
            // Under Mono a window that a message box still disables ignores Close.
            Assert.True(Until(() => On(() => Window.Enabled)));
            // Closing PowerPoint ends its process, and every window of it goes.
            Window.Invoke(new Action(() =>
            {
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                    form.Close();
            }));
        }
    }
}
