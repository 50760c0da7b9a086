using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs the program as Program.Main does after its single-instance check (new SDMainController,
    /// which ends in Application.Run) on a UI thread of its own, in a fresh home folder, and lets a
    /// test find its forms and act on them on that thread.
    /// </summary>
    public sealed class ProgramHarness : IDisposable
    {
        public readonly string Home;
        public Exception Failure;
        private readonly Thread m_thread;

        /// <param name="fresh">A first start: no trial recorded and no Config.ini.</param>
        public ProgramHarness(bool fresh = true)
        {
            Home = Path.Combine(Path.GetTempPath(), "sdtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            if (fresh)
            {
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(SELVORIO.SDResources.IDS_REGISTRY_PATH, false);
                File.Delete(ConfigPath);
            }
            m_thread = new Thread(() =>
            {
                try { new SDController.SDMainController(); }
                catch (Exception ex) { Failure = ex; }
            });
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.IsBackground = true;
            m_thread.Start();
        }

        /// <summary>Config.ini, next to the executable.</summary>
        public static string ConfigPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(SDController.SDMainController).Assembly.Location), "Config.ini"); }
        }

        /// <summary>The notes folder: SDResources.IDS_WORKING_DIR under this home.</summary>
        public string NotesDir
        {
            get { return SELVORIO.SDResources.IDS_WORKING_DIR; }
        }

        public static T WaitFor<T>(Func<T, bool> match = null, int timeoutMs = 30000) where T : Form
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (DateTime.Now < end)
            {
                T form = OpenForms().OfType<T>().FirstOrDefault(f => f.IsHandleCreated && f.Visible && (match == null || match(f)));
                // A screen is ready once Load has given it the display's size.
                if (form != null && (!(form is TelvaRo.SDBaseForm) || Ui(form, () => form.Size) == Screen.PrimaryScreen.WorkingArea.Size))
                {
                    Ui(form, () => Application.DoEvents());
                    return form;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no " + typeof(T).Name + " appeared");
        }

        /// <summary>The open forms, read off the UI thread: a read that meets a form being opened or
        /// closed is made again.</summary>
        static Form[] OpenForms()
        {
            while (true)
                try { return Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { }
        }

        /// <summary>Runs an action on the form's UI thread and waits for it; a UI thread that
        /// doesn't answer fails the test instead of hanging it.</summary>
        public static void Ui(Control c, Action a)
        {
            Ui<object>(c, () => { a(); return null; });
        }

        public static R Ui<R>(Control c, Func<R> f)
        {
            if (!c.InvokeRequired)
                return f();
            IAsyncResult call = c.BeginInvoke(f);
            if (!call.AsyncWaitHandle.WaitOne(30000))
                throw new TimeoutException("the UI thread did not answer");
            return (R)c.EndInvoke(call);
        }

        /// <summary>Reads a field of a form or control, private ones too.</summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Raises a control's or menu's own event as a user action does (click, key, double-click).</summary>
        public static void Raise(object target, string method, EventArgs e)
        {
            target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }

        /// <summary>Clicks a menu item, found by the texts along its path, from the form's menu.</summary>
        public static void ClickMenu(Form form, params string[] path)
        {
            Ui(form, () =>
            {
                Menu menu = form.Menu;
                MenuItem item = null;
                foreach (string text in path)
                {
                    item = menu.MenuItems.Cast<MenuItem>().First(m => m.Text == text);
                    menu = item;
                }
                item.PerformClick();
            });
        }

        /// <summary>Clicks a menu item without waiting for it: for items that open a modal box.</summary>
        public static void ClickMenuLater(Form form, params string[] path)
        {
            form.BeginInvoke((Action)(() => ClickMenu(form, path)));
        }

        /// <summary>Answers the next message box with the button of that text, waits until the code
        /// that asked has gone on, and returns the box's text.</summary>
        public static string Answer(string button = "OK")
        {
            Form box = WaitFor<Form>(f => f.GetType().Name == "MessageBoxForm");
            string text = Ui(box, () => Field<string>(box, "msgbox_text"));
            box.BeginInvoke((Action)(() => box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick()));
            for (int i = 0; i < 100 && OpenForms().Contains(box); i++)
                Thread.Sleep(50);
            // The box's own message loop ends just after it is closed; a call queued after that
            // runs once the code that asked has returned.
            Thread.Sleep(300);
            TelvaRo.SDListForm list = OpenForms().OfType<TelvaRo.SDListForm>().FirstOrDefault();
            if (list != null)
                Ui(list, () => { });
            return text;
        }

        /// <summary>Starts and goes past the registration dialog with its Trial soft-key.</summary>
        public TelvaRo.SDListForm StartOnTrial()
        {
            TelvaRo.SDRegistration registration = WaitFor<TelvaRo.SDRegistration>();
            ClickMenu(registration, SELVORIO.SDResources.IDS_TRIALMENUITEM_REGISTRATION);
            return WaitFor<TelvaRo.SDListForm>();
        }

        /// <summary>Leaves through Options ▸ Exit and waits for the message loop to end.</summary>
        public bool Exit(int timeoutMs = 30000)
        {
            TelvaRo.SDListForm list = Application.OpenForms.OfType<TelvaRo.SDListForm>().FirstOrDefault();
            if (list != null)
                list.BeginInvoke((Action)(() => ((Menu)list.Menu).MenuItems.Cast<MenuItem>()
                    .First(m => m.Text == SELVORIO.SDResources.IDS_MENU_OPTIONS).MenuItems.Cast<MenuItem>()
                    .First(m => m.Text == "Exit").PerformClick()));
            return m_thread.Join(timeoutMs);
        }

        public void Dispose()
        {
            if (m_thread.IsAlive)
            {
                try { Exit(10000); }
                catch (Exception) { }
            }
            // Two programs' UI threads must never run at once: end a run that is stuck.
            if (m_thread.IsAlive)
            {
                m_thread.Abort();
                m_thread.Join(10000);
            }
            // A user's process starts once: the services subscribe to the forms' static events in
            // their constructors. Before the next start in this process, drop what this run added.
            foreach (Type type in typeof(SDController.SDMainController).Assembly.GetTypes())
                foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType) && !field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, null);
        }
    }
}
