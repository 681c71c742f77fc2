/*
 * First-run setup tests, plus the window-driving helpers that the wizard tests share. Run shows a
 * form and polls a list of steps on a UI timer: each step returns false to wait, or true to move
 * on. Open and Find locate windows and controls by type and by name. Every test points
 * Interface.ConfigFile into a fresh server folder, so no config file exists until setup writes
 * one.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using BriroLin.InitialSetup;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class StartTests : IDisposable
    {
        readonly TestServer server = new TestServer();

        public StartTests()
        {
            // Because the file sits in a new folder for each test, its absence can be asserted
            // after setup is declined.
            Interface.ConfigFile = Path.Combine(server.Folder, "config", "MMConfig.txt");
        }

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// Runs window until it closes; each step runs on the UI thread, once the one before it has
        /// returned true.
        /// </summary>
        internal static void Run(Form window, params Func<bool>[] steps)
        {
            int next = 0;
            // After 60 seconds every open form is closed, which ends Application.Run. The assert
            // then fails, as in three steps with two done, where Equal(3, 2) fails.
            DateTime deadline = DateTime.Now.AddSeconds(60);
            // A WinForms timer ticks on the UI thread, so steps can touch controls directly.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                if (DateTime.Now > deadline)
                {
                    timer.Stop();
                    // Closing forms changes the collection, so the loop walks a copy.
                    foreach (Form form in Application.OpenForms.Cast())
                        form.Close();
                }
                else if (next < steps.Length && steps[next]())
                    next++;
            };
            timer.Start();
            Application.Run(window);
            timer.Dispose();
            Assert.Equal(steps.Length, next);
        }

        internal static T Open<T>() where T : Form
        {
            // Hidden forms of type T are skipped, and the first visible one is returned.
            foreach (Form form in Application.OpenForms.Cast())
                if (form is T && form.Visible)
                    return (T)form;
            return null;
        }

        internal static Control Find(Control parent, string name)
        {
            // The search covers all nested controls; a name that isn't found throws, which fails
            // the test.
            return parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Returns false until the EULA window is shown. Agreeing clicks Next and declining clicks
        /// Cancel, both directly.
        /// </summary>
        static bool AnswerEula(bool agree)
        {
            EULA eula = Open<EULA>();
            if (eula == null)
                return false;
            ((RadioButton)Find(eula, agree ? "agreeOption" : "disagreeOption")).Checked = true;
            ((Button)Find(eula, agree ? "nextButton" : "cancelButton")).PerformClick();
            return true;
        }

        [Fact]
        public void SetupWritesAConfigThatSignsIn()
        {
            WelcomeWindow welcome = new WelcomeWindow();
            Run(welcome,
                () => AnswerEula(true),
                () =>
                {
                    // This step waits until the EULA window has closed.
                    if (Open<EULA>() != null)
                        return false;
                    Find(welcome, "userNameBox").Text = "alice";
                    Find(welcome, "passwordBox").Text = "secret";
                    Find(welcome, "serverBox").Text = "127.0.0.1";
                    Find(welcome, "portBox").Text = server.Port.ToString();
                    Find(welcome, "userFolderBox").Text = Path.Combine(server.Folder, "alice");
                    ((Button)Find(welcome, "finishButton")).PerformClick();
                    return true;
                },
                () =>
                {
                    // This step waits for the main window and checks it signed in as alice.
                    Interface main = Open<Interface>();
                    if (main == null)
                        return false;
                    Assert.Equal("alice", main.Manager.UserName);
                    main.Close();
                    return true;
                });

            // After setup, the saved config must load, name alice and sign in against the test
            // server.
            ManagerConfigWrapper config = new ManagerConfigWrapper();
            Assert.True(config.Load(Interface.ConfigFile));
            Assert.Equal("alice", config.UserName);
            using (ManagerWrapper manager = new ManagerWrapper(config))
                manager.Login();
        }

        [Fact]
        public void WithoutAgreementNoConfigIsWritten()
        {
            // Only the decline step runs, so setup never gets far enough to write a config.
            Run(new WelcomeWindow(), () => AnswerEula(false));
            Assert.False(File.Exists(Interface.ConfigFile));
        }
    }

    static class FormCollectionExtensions
    {
        /// <summary>
        /// A copy of the open forms, so that a step may close one while they are listed.
        /// </summary>
        public static Form[] Cast(this FormCollection forms)
        {
            // A copy of the open forms lets a loop close forms without changing the array it
            // walks.
            Form[] copy = new Form[forms.Count];
            for (int i = 0; i < copy.Length; i++)
                copy[i] = forms[i];
            return copy;
        }
    }
}
