using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SliderBarCore;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// Sets the program-wide state that the survey classes read (settings, script names, the
    /// slider script) without the message boxes of global.init, copies sample surveys into a
    /// fresh folder so a test can change them, and works the published-survey window as a user.
    /// </summary>
    internal static class SurveyTestSetup
    {
        internal static readonly object Lock = new object();

        internal static string RepoDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !Directory.Exists(Path.Combine(dir, "SliderBarCore", "SliderBar")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        internal static string SliderBarDir()
        {
            return Path.Combine(RepoDir(), "SliderBarCore", "SliderBar");
        }

        internal static void Init()
        {
            global.isPollMode = true;
            global.init();
            global.isPollMode = false;
            global.isStandAloneMode = true;
            global.fromMainForm = false;
            global.selectedQNames.Clear();
            global.appSett.debug_mode = false;
            global.accessName = null;
            global.appSett.imagesDirectory = Path.Combine(SliderBarDir(), "images") + Path.DirectorySeparatorChar;
            jsFile jf = new jsFile(Path.Combine(SliderBarDir(), "js_functions_sbar.txt"));
            jf.setLineList();
            global.jFile = jf;
        }

        /// <summary>Copies a sample survey to a new temporary folder and returns the copy's path.</summary>
        internal static string CopySample(string fileName)
        {
            string src = Path.Combine(RepoDir(), "tests", "data", "surveys", fileName);
            string dir = Path.Combine(Path.GetTempPath(), "sbcsurvey_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string dest = Path.Combine(dir, fileName);
            File.Copy(src, dest);
            return dest;
        }

        /// <summary>The published-survey window started with a survey, as Main starts it.</summary>
        internal static frmMain OpenMain(string path)
        {
            frmMain main = new frmMain(path);
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// Add, Clone or Edit from the window's toolbar: the wizard opens over it (modal) and, as a
        /// user would, selects the questions to get the slider (Add, Clone), loads a shipped
        /// template with Browse (Add, Edit), then Finish. Edit works on the questions selected in the
        /// window's list; Clone on the one named in place of the template.
        /// </summary>
        internal static void Give(frmMain main, string action, string template, params string[] questions)
        {
            ListBox list = (ListBox)Field(main, "lstList");
            if (action != "addItems")
            {
                list.ClearSelected();
                foreach (string q in (action == "cloneItems" ? new[] { template } : questions))
                    list.SetSelected(list.Items.IndexOf(q), true);
            }
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                frmAddModify wizard = Application.OpenForms.OfType<frmAddModify>().FirstOrDefault(f => f.Visible && f.Modal);
                if (wizard == null)
                    return;
                timer.Stop();
                if (action != "editItems")
                    foreach (string q in questions)
                        wizard.lstQus.SetSelected(wizard.lstQus.Items.IndexOf(q), true);
                if (action != "cloneItems")
                    wizard.loadSlider(global.deserialiseSlider(Path.Combine(SliderBarDir(), "templates", template)));
                Call(wizard, "cmdFinish_Click", wizard.cmdFinish, EventArgs.Empty);
                // A Finish that is refused leaves the wizard open; it is closed, so the test goes on.
                if (wizard.Visible)
                    wizard.Close();
            };
            timer.Start();
            Call(main, action);
            timer.Dispose();
        }

        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        internal static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Runs the action; every message box it shows is read and given the answer.</summary>
        internal static List<string> Answering(DialogResult answer, Action action)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    seen.Add((string)Field(box, "msgbox_text"));
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }
    }
}
