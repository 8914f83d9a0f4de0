using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using style_maker;
using StyleBuilderUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StyleBuilderUI.Tests
{
    /// <summary>
    /// Joins the program's parts as Program.Main does, over the stroke collections in stubs/.
    /// </summary>
    public sealed class TestProgram : IDisposable
    {
        public readonly StyleMakerApp Core;
        public readonly ApplicationController Controller;
        public readonly MainWindow Window;

        public TestProgram()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "collections")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            Core = new StyleMakerApp(Directory.GetDirectories(Path.Combine(dir, "stubs", "collections")).OrderBy(d => d).ToArray());
            Controller = new ApplicationController(Core);
            Window = new MainWindow(Core, Controller);
            Window.Show();
            Application.DoEvents();
        }

        public T Find<T>(Control root = null) where T : Control
        {
            foreach (Control c in (root ?? Window).Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// Runs the action on the first modal form of type TForm (a file dialog or message box:
        /// Form) that opens, from a timer tick of its message loop, and again on later ticks until
        /// that form closes; for a call that shows a dialog and waits for it.
        /// </summary>
        public static void WhenShown<TForm>(Action<TForm> action) where TForm : Form
        {
            Timer timer = new Timer { Interval = 500 };
            TForm shown = null;
            timer.Tick += (s, e) =>
            {
                shown = shown ?? Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && f.Modal);
                if (shown != null && !shown.Visible)
                {
                    timer.Dispose();
                }
                else if (shown != null)
                {
                    action(shown);
                }
            };
            timer.Start();
        }

        /// <summary>A file name in a new empty folder, which a file dialog lists at once.</summary>
        public static string TempFile(string extension)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "style" + extension);
        }

        /// <summary>Clicks the dialog's button with that text, e.g. a file dialog's "Save".</summary>
        public static void Click(Control dialog, string text)
        {
            foreach (Control c in dialog.Controls)
            {
                if (c is Button && c.Text == text)
                {
                    ((Button)c).PerformClick();
                }
            }
        }

        public void Dispose()
        {
            Window.Dispose();
        }
    }
}
