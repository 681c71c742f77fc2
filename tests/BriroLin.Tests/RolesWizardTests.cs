/*
 * Tests that drive the users-and-roles wizard through its windows and then read the resulting
 * roles back from the server. Each test creates projects as alice, then builds a list of steps
 * that each wait for one window and click through it. The list is handed to StartTests.Run, which
 * runs one step at a time on the UI thread until the wizard closes. The last shared step reads the
 * results list into a map from project name to outcome. Role then reopens each project to check
 * what each user was actually given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BriroLin.Controls.Shared;
using BriroLin.Controls.Users_and_Roles;
using BriroLin.Projects;
using BriroLin.Wizards;
using BriroLin.Wizards.Users_and_Roles_Wizard;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    /// <summary>
    /// The users-and-roles wizard, driven through its windows as a user would.
    /// </summary>
    public class RolesWizardTests : IDisposable
    {
        readonly TestServer server = new TestServer();
        readonly ManagerWrapper alice;

        public RolesWizardTests()
        {
            alice = server.NewUser("alice");
            // bob only needs an account so the wizard can name him, so his signed-in manager is
            // disposed straight away.
            server.NewUser("bob").Dispose();
        }

        public void Dispose()
        {
            alice.Dispose();
            server.Dispose();
        }

        string Create(string title, params string[] evaluators)
        {
            // One role per evaluator name, each from ProjectListTests.Evaluator(), so the names
            // and roles arrays line up by index.
            UserRoleWrapper[] roles = evaluators.Select(e => ProjectListTests.Evaluator()).ToArray();
            using (ProjectWrapper project = alice.CreateProject(title, "", DateTime.Today.AddDays(5), null, null, null, evaluators, roles))
                return project.ID;
        }

        static void Click(Form form, string button)
        {
            // The click is posted rather than performed, so the current step returns true before
            // any window the click opens takes over the UI thread.
            form.BeginInvoke((MethodInvoker)delegate { ((Button)StartTests.Find(form, button)).PerformClick(); });
        }

        /// <summary>
        /// The step returns false, and so is retried on the next timer tick, until a visible form
        /// of type T is open; only then does it act on that form.
        /// </summary>
        static Func<bool> On<T>(Action<T> act) where T : Form
        {
            return () =>
            {
                T form = StartTests.Open<T>();
                if (form != null)
                    act(form);
                return form != null;
            };
        }

        static Func<bool> AnswerMessage()
        {
            return () =>
            {
                // The message form is found by type name and closed through a posted call; until
                // one appears, the step keeps waiting.
                Form box = Application.OpenForms.Cast().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null)
                    box.BeginInvoke((MethodInvoker)delegate { box.Close(); });
                return box != null;
            };
        }

        /// <summary>
        /// Runs the change-roles flow: user gets the rights that edit ticks, on the projects whose
        /// title holds filter. Returns each project's outcome by name.
        /// </summary>
        Dictionary<string, string> ChangeRoles(string option, string user, Action<UserPermissionsControl> edit, string filter)
        {
            ChooseUsersAndRolesWizardWindow wizard = new ChooseUsersAndRolesWizardWindow();
            wizard.Manager = alice;
            List<Func<bool>> steps = new List<Func<bool>>();
            // The wizard is already shown when the first tick fires, so this step never needs to
            // wait.
            steps.Add(() => { ((RadioButton)StartTests.Find(wizard, "changeRolesOption")).Checked = true; Click(wizard, "nextButton"); return true; });
            steps.Add(On<ChangePermissionWizardStartWindow>(w => { ((RadioButton)StartTests.Find(w, option)).Checked = true; Click(w, "okButton"); }));
            // Both change-roles options show a message after the start window, and this step
            // dismisses it.
            steps.Add(AnswerMessage());
            // Only the set option passes through the role-source window, and later through the
            // unspecified-role window.
            if (option == "setOption")
                steps.Add(On<NewRoleSourceWindow>(w => Click(w, "okButton")));
            steps.Add(On<PermissionsWindow>(w =>
            {
                // Add is performed directly, not posted, so the user is in the list before edit
                // ticks boxes and before OK is posted.
                StartTests.Find(w, "userBox").Text = user;
                ((Button)StartTests.Find(w, "addButton")).PerformClick();
                edit((UserPermissionsControl)StartTests.Find(w, "permissionsControl"));
                Click(w, "okButton");
            }));
            if (option == "setOption")
                steps.Add(On<UnspecifiedUserRoleOptionsWindow>(w => Click(w, "okButton")));
            // The filter, confirm and results steps are shared with the remove-user flow, so
            // Finish appends them.
            return Finish(wizard, steps, filter);
        }

        /// <summary>
        /// Picks the projects whose title holds filter, confirms and reads each project's outcome.
        /// </summary>
        static Dictionary<string, string> Finish(ChooseUsersAndRolesWizardWindow wizard, List<Func<bool>> steps, string filter)
        {
            // The results step fills this map, and it is read only after Run returns.
            Dictionary<string, string> outcome = new Dictionary<string, string>();
            steps.Add(On<ChooseFilterWizardWindow>(w =>
            {
                // Tick is performed directly, so the matching projects are ticked before OK is
                // posted.
                StartTests.Find(w, "titleBox").Text = filter;
                ((Button)StartTests.Find(w, "tickButton")).PerformClick();
                Click(w, "okButton");
            }));
            steps.Add(On<ConfirmChangesWindow>(w => Click(w, "okButton")));
            steps.Add(On<WizardResultsWindow>(w =>
            {
                // The first column holds the project title and the second its outcome; a repeated
                // title keeps only its last row.
                foreach (ListViewItem item in ((ListView)StartTests.Find(w, "resultsList")).Items)
                    outcome[item.Text] = item.SubItems[1].Text;
                Click(w, "closeButton");
            }));
            // Run returns once the wizard closes, and it fails the test if any step never ran.
            StartTests.Run(wizard, steps.ToArray());
            return outcome;
        }

        static void Tick(UserPermissionsControl control, string box, bool value)
        {
            ((CheckBox)StartTests.Find(control, box)).Checked = value;
        }

        /// <summary>
        /// Returns null when the user isn't assigned to the project, otherwise a copy of their role
        /// that the caller disposes.
        /// </summary>
        UserRoleWrapper Role(string id, string user)
        {
            using (ProjectWrapper project = alice.GetProjectByID(id))
                return project.GetAssigneeIndex(user) < 0 ? null : project.GetAssigneeRoleCopy(user);
        }

        [Fact]
        public void SetGivesTheRoleChosenAndLeavesTheOthers()
        {
            string id = Create("Roof", "alice");
            // Nothing is ticked, so bob gets whatever the set option gives by default; the
            // assertions expect a worker who can turn in but not evaluate.
            Dictionary<string, string> outcome = ChangeRoles("setOption", "bob", control => { }, "Roof");
            Assert.Equal("Success", Assert.Single(outcome).Value);
            using (UserRoleWrapper bob = Role(id, "bob"))
                Assert.True(bob.IsWorker && bob.CanTurnIn && !bob.CanEvaluate);
            using (UserRoleWrapper own = Role(id, "alice"))
                Assert.True(own.CanEvaluate && own.CanChangeRoles);
        }

        [Fact]
        public void AddGivesOnlyTheRightTicked()
        {
            string id = Create("Roof", "alice");
            // Only canAttachFiles is ticked, so the add option must leave bob's other rights off.
            Dictionary<string, string> outcome = ChangeRoles("addOption", "bob", control => Tick(control, "canAttachFiles", true), "Roof");
            Assert.Equal("Success", Assert.Single(outcome).Value);
            using (UserRoleWrapper bob = Role(id, "bob"))
                Assert.True(bob.CanAttachFiles && !bob.IsWorker && !bob.CanAddNotes);
        }

        [Fact]
        public void LimitIsRefusedWhereNoEvaluatorWouldRemain()
        {
            // In "Job alone" alice is the only evaluator; in "Job shared" bob evaluates too.
            string alone = Create("Job alone", "alice");
            string shared = Create("Job shared", "alice", "bob");
            Dictionary<string, string> outcome = ChangeRoles("limitOption", "alice", control =>
            {
                // Every right in the panel stays ticked except canEvaluate, so only evaluate is
                // taken from alice.
                foreach (CheckBox box in StartTests.Find(control, "permissionsPanel").Controls.OfType<CheckBox>())
                    box.Checked = box.Name != "canEvaluate";
            }, "Job");
            Assert.StartsWith("Failed: No remaining user would have Can Evaluate", outcome["Job alone"]);
            Assert.Equal("Success", outcome["Job shared"]);
            using (UserRoleWrapper own = Role(alone, "alice"))
                Assert.True(own.CanEvaluate);
            using (UserRoleWrapper own = Role(shared, "alice"))
                Assert.True(!own.CanEvaluate && own.CanChangeRoles && own.CanAddNotes);
        }

        [Fact]
        public void RemoveUserTakesTheUserOffTheProjectsChosen()
        {
            string roof = Create("Roof", "alice", "bob");
            string shed = Create("Shed", "alice", "bob");
            ChooseUsersAndRolesWizardWindow wizard = new ChooseUsersAndRolesWizardWindow();
            wizard.Manager = alice;
            List<Func<bool>> steps = new List<Func<bool>>();
            // The wizard's default option is left as it is, and Next leads to the remove-user
            // path.
            steps.Add(() => { Click(wizard, "nextButton"); return true; });
            steps.Add(AnswerMessage());
            steps.Add(On<MultipleRecipientsWindow>(w =>
            {
                StartTests.Find(w, "userBox").Text = "bob";
                ((Button)StartTests.Find(w, "addButton")).PerformClick();
                Click(w, "okButton");
            }));
            // Only "Roof" matches the filter, so "Shed" must keep bob with his evaluator rights.
            Assert.Equal("Success", Assert.Single(Finish(wizard, steps, "Roof")).Value);
            Assert.Null(Role(roof, "bob"));
            using (UserRoleWrapper bob = Role(shed, "bob"))
                Assert.True(bob.CanEvaluate);
        }
    }
}
