using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obremex.LuckyDraw.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obremex.LuckyDraw.Tests
{
    /// <summary>
    /// The program folder of the tests (the runner sits next to Tests.dll, so it is
    /// Application.StartupPath) and the ways into the running program.
    /// </summary>
    internal static class TestHome
    {
        public static string Root => Application.StartupPath;

        /// <summary>An empty program folder's database: database\current.db made anew.</summary>
        public static void FreshDatabase()
        {
            Directory.CreateDirectory(Path.Combine(Root, "database"));
            File.Delete(Path.Combine(Root, "database", "current.db"));
            File.Delete(Path.Combine(Root, "result.cache"));
            Assert.True(DBController.connect_db("app"));
            DBController.update_schema();
        }

        /// <summary>
        /// A program folder as shipped (no settings, the default schema copied anew from
        /// Sample.xml, no results) whose fresh database holds count names (Col1 name, Col2
        /// department).
        /// </summary>
        public static void FreshNames(int count)
        {
            File.Delete(Path.Combine(Root, "config.ini"));
            File.Delete(Path.Combine(Root, "Schema", "系统默认.xml"));
            SchemaManager.Instance.Results.Clear();
            FreshDatabase();
            // no pause between a stop and the next start
            BLL.Setting.set_setting("NextDelay", "0");
            Assert.True(BLL.LuckyName.batch_add(Enumerable.Range(1, count)
                .Select(i => new Number() { Col1 = "名单" + i.ToString("D2"), Col2 = "部门" + (i % 3) }).ToList()));
        }

        /// <summary>
        /// Starts Program.Main on its own UI thread, waits for the main window, runs the check on
        /// the test thread (UI work goes through OnUI()), then closes the program.
        /// </summary>
        public static void RunMain(Action<MainForm> check)
        {
            Global.Instance.mainForm = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    typeof(DBController).Assembly.GetType("Obremex.LuckyDraw.Program")
                        .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            // a program that does not end must not keep the runner from ending
            thread.IsBackground = true;
            thread.Start();
            MainForm form = null;
            WaitFor(() => (form = Global.Instance.mainForm) != null && form.IsHandleCreated && form.Visible || !thread.IsAlive, 30);
            Assert.True(thread.IsAlive, "Main ended before its window showed: " + error);
            // the start is over once the window has shown its console
            WaitFor(() => OnUI(() => form.OwnedForms.OfType<ControllerForm>().Any(f => f.Visible)), 30);
            // and the window system has mapped the windows it showed
            Thread.Sleep(500);
            Exception failed = null;
            try
            {
                check(form);
            }
            catch (Exception ex)
            {
                failed = ex;
            }
            OnUI(form.Close);
            Assert.True(thread.Join(30000), "the program did not end, after: " + failed);
            // the program's worker loops end their last pass (a process would end them)
            Thread.Sleep(500);
            if (failed != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            }
            Assert.Null(error);
        }

        /// <summary>Runs the action on the main window's UI thread.</summary>
        public static void OnUI(Action action)
        {
            Call(Global.Instance.mainForm, action);
        }

        public static T OnUI<T>(Func<T> func)
        {
            return (T)Call(Global.Instance.mainForm, func);
        }

        /// <summary>
        /// Control.Invoke with a bound: a UI thread that no longer takes calls fails the test
        /// instead of keeping the runner waiting for ever.
        /// </summary>
        static object Call(Control control, Delegate method)
        {
            if (!control.InvokeRequired)
            {
                return method.DynamicInvoke();
            }
            IAsyncResult call = control.BeginInvoke(method);
            Assert.True(call.AsyncWaitHandle.WaitOne(60000), "the UI thread did not take the call");
            return control.EndInvoke(call);
        }

        /// <summary>Waits until the condition holds; fails after the given seconds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits for an open dialog of type T (shown modally by the program) and answers it on its
        /// UI thread.
        /// </summary>
        public static void Answer<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            T dialog = null;
            WaitFor(() =>
            {
                MainForm main = Global.Instance.mainForm;
                return main != null && main.IsHandleCreated && (dialog = (T)Call(main, new Func<T>(() =>
                    Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)))))) != null;
            }, 30);
            Call(dialog, new Action(() => answer(dialog)));
        }

        /// <summary>Answers the message box that the program shows with the given button.</summary>
        public static void AnswerMessageBox(DialogResult result)
        {
            Answer<Form>(box => box.DialogResult = result, box => box.GetType().Name == "MessageBoxForm");
        }

        /// <summary>Types the path into the program's open- or save-file dialog and presses its Open/Save button.</summary>
        public static void ChooseFile(string path)
        {
            Answer<Form>(f =>
            {
                object dialog = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                T Field<T>(string name) => (T)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                Field<ComboBox>("fileNameComboBox").Text = path;
                Field<Button>("openSaveButton").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        /// <summary>Clicks the named button of a form.</summary>
        public static void Click(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }
    }
}
