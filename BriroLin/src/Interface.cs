/*
 * The main window. Its constructor loads the config from ConfigFile into the static Config; OnLoad
 * then signs in, connects both project lists to the manager, fills them and starts a twenty-second
 * timer that fetches projects changed by others. Changes from the timer or from a newly created
 * project flow through NotifyThatProjectWasUpdated to the two lists, every open project window and
 * every report window. The window tracks its open project and report windows, and each one removes
 * itself when it closes. On closing, the window writes the open projects' IDs to a file in the
 * user folder, and the next start offers to reopen them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// The main window: signs in with the saved settings and opens every other window.
    /// </summary>
    public class Interface : Form
    {
        /// <summary>
        /// Static and writable, so WelcomeWindow saves to the same path this window's constructor
        /// later loads from.
        /// </summary>
        internal static string ConfigFile = ManagerConfigWrapper.DefaultConfigFile;

        /// <summary>
        /// Replaced by each new Interface and set in its constructor, even when sign-in later
        /// fails.
        /// </summary>
        private static ManagerConfigWrapper config = null;
        /// <summary>
        /// The settings loaded from ConfigFile; null until a main window is made.
        /// </summary>
        public static ManagerConfigWrapper Config
        {
            get { return config; }
        }

        /// <summary>
        /// Null until SignIn succeeds, and set back to null when it fails. OnFormClosing and
        /// Dispose test for null for this reason.
        /// </summary>
        private ManagerWrapper manager = null;
        internal ManagerWrapper Manager
        {
            get { return manager; }
        }

        public Interface()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            // Loaded here, before OnLoad calls SignIn, which reads SavePassword, UserName and
            // UserFolder from it.
            config = new ManagerConfigWrapper();
            config.Load(ConfigFile);
        }

        /// <summary>
        /// Runs method on control's thread: at once when already there, else through Invoke. A
        /// control that is gone is left alone.
        /// </summary>
        public static void TryInvoke(Control control, MethodInvoker method)
        {
            try
            {
                // The IsDisposed check covers a control already gone. The ObjectDisposedException
                // catch covers one disposed between the check and the call. Invoke waits until
                // method has run on the control's thread.
                if (control.IsDisposed)
                    return;
                if (control.InvokeRequired)
                    control.Invoke(method);
                else
                    method();
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Tells the user that an action is kept and will be sent when the server can be reached.
        /// </summary>
        public static void NotifyCacheableActionFailure(string message)
        {
            MessageBox.Show(message, "Saved for later", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // On a failed sign-in the window closes before the lists are connected, so the timer
            // never starts.
            if (!SignIn())
            {
                Close();
                return;
            }
            Text = "BriroLin - " + manager.UserName;
            // Both lists share this window's single manager.
            toDoList.Manager = waitingList.Manager = manager;
            toDoList.OwningInterface = waitingList.OwningInterface = this;
            RefreshLists();
            refreshTimer.Start();
            // This runs last because it needs the signed-in manager to look projects up by ID.
            ReopenProjectsOpenOnLastExit();
        }

        private ProjectList[] Lists
        {
            // A new array on each call, to-do list first, then the waiting list.
            get { return new ProjectList[] { toDoList, waitingList }; }
        }

        /// <summary>
        /// Fills the lists anew from the server.
        /// </summary>
        private void RefreshLists()
        {
            try
            {
                Dictionary<string, DateTime> backupProjectTime;
                ProjectList.PopulateLists(manager, Lists, out backupProjectTime);
            }
            catch (MCommunicationException ex)
            {
                // A communication failure leaves the lists as they were and shows the reason in
                // the status bar. Other exceptions pass up.
                statusLabel.Text = "The server could not be reached: " + ex.Message;
            }
        }

        /// <summary>
        /// Shows the changes other users made since the last look.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            ProjectWrapper[] changed;
            try
            {
                changed = manager.FetchChangedProjects();
                // A successful fetch clears any earlier "could not be reached" message.
                statusLabel.Text = "";
            }
            catch (MCommunicationException ex)
            {
                statusLabel.Text = "The server could not be reached: " + ex.Message;
                return;
            }
            NotifyThatProjectWasUpdated(changed);
            // The fetched objects are disposed once every list and window has handled them, so
            // none of them is kept here.
            foreach (ProjectWrapper project in changed)
                project.Dispose();
        }

        /// <summary>
        /// Passes changed projects on to every list.
        /// </summary>
        internal void NotifyThatProjectWasUpdated(ProjectWrapper[] projects)
        {
            foreach (ProjectList list in Lists)
                list.NotifyThatProjectWasUpdated(projects);
            // The loop runs over a copy, so a window leaving projectWindows during it does not
            // break the enumeration.
            foreach (ViewProjectWindow window in projectWindows.ToArray())
                foreach (ProjectWrapper project in projects)
                    if (project != window.Project)
                        window.HandleProjectUpdate(project);
            foreach (BriroLin.Reports.ReportWindow report in reportWindows)
                foreach (ProjectWrapper project in projects)
                    report.HandleProject(project);
        }

        private List<ViewProjectWindow> projectWindows = new List<ViewProjectWindow>();

        /// <summary>
        /// Opens the project's window, which owns the project from now on; a project that is open
        /// already has its window brought forward.
        /// </summary>
        internal void OpenViewProjectWindow(ProjectWrapper project, bool showUpdated)
        {
            // Windows are matched by project ID. Opening project "A" a second time disposes the
            // new object and brings the existing window forward, so only one window per project
            // exists.
            ViewProjectWindow window = projectWindows.Find(w => w.Project.ID == project.ID);
            if (window != null)
            {
                project.Dispose();
                window.Activate();
                return;
            }
            window = new ViewProjectWindow();
            window.SetProject(this, manager, project);
            // Removal on close keeps projectWindows to open windows only, which is what
            // OnFormClosing saves.
            window.FormClosed += delegate { projectWindows.Remove(window); };
            projectWindows.Add(window);
            window.Show();
        }

        private void projectList_ProjectOpenRequested(object sender, EventArgs e)
        {
            // GetProjectByID can return null, for instance for a project no longer reachable; that
            // case only shows a message.
            ProjectWrapper project = manager.GetProjectByID(((ProjectList)sender).SelectedProjectID);
            if (project == null)
                MessageBox.Show(this, "This project could not be opened.", "Could not open project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                OpenViewProjectWindow(project, ((ProjectList)sender).ShowUpdatedColor);
        }

        /// <summary>
        /// The projects open at the last exit are kept in the user folder.
        /// </summary>
        private string OpenProjectsFile
        {
            // The file holds one project ID per line and depends on Config having been loaded.
            get { return System.IO.Path.Combine(config.UserFolder, "OpenProjects.txt"); }
        }

        /// <summary>
        /// Offers to open again the projects that were open when the program last ended.
        /// </summary>
        private void ReopenProjectsOpenOnLastExit()
        {
            if (!System.IO.File.Exists(OpenProjectsFile))
                return;
            List<ProjectWrapper> projects = new List<ProjectWrapper>();
            foreach (string id in System.IO.File.ReadAllLines(OpenProjectsFile))
            {
                // Blank lines are skipped, and IDs the manager no longer finds are dropped without
                // notice.
                ProjectWrapper project = id.Length == 0 ? null : manager.GetProjectByID(id);
                if (project != null)
                    projects.Add(project);
            }
            // With nothing left to offer, no dialog is shown.
            if (projects.Count == 0)
                return;
            using (ProjectsOpenOnLastExitWindow window = new ProjectsOpenOnLastExitWindow())
            {
                window.SetProjectTitles(projects.ConvertAll(p => p.Title).ToArray());
                // Yes hands each project to its own window. Any other answer falls through to the
                // disposal below.
                if (window.ShowDialog(this) == DialogResult.Yes)
                {
                    foreach (ProjectWrapper project in projects)
                        OpenViewProjectWindow(project, true);
                    return;
                }
            }
            foreach (ProjectWrapper project in projects)
                project.Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // This only runs after a successful sign-in; when SignIn failed, the previous file is
            // left untouched.
            if (manager != null)
            {
                System.IO.Directory.CreateDirectory(config.UserFolder);
                // The IDs are written before the windows close, because each close removes its
                // window from projectWindows. With no window open an empty file is written, so the
                // next start offers nothing.
                System.IO.File.WriteAllLines(OpenProjectsFile, projectWindows.ConvertAll(w => w.Project.ID).ToArray());
                // Closing changes projectWindows, hence the copy.
                foreach (ViewProjectWindow window in projectWindows.ToArray())
                    window.Close();
            }
            base.OnFormClosing(e);
        }

        private void editProjectTypesMenuItem_Click(object sender, EventArgs e)
        {
            using (EditProjectTypesWindow window = new EditProjectTypesWindow())
            {
                window.Manager = manager;
                window.ShowDialog(this);
            }
        }

        /// <summary>
        /// Lists the user's groups, each opening its members' window.
        /// </summary>
        private void groupsMenu_DropDownOpening(object sender, EventArgs e)
        {
            // The menu is rebuilt each time it opens, so it always reflects the manager's current
            // groups.
            groupsMenu.DropDownItems.Clear();
            for (int i = 0; i < manager.GroupCount; i++)
            {
                // A fresh local per iteration, so each menu item opens its own group.
                string group = manager.GetGroupName(i);
                groupsMenu.DropDownItems.Add("Manage Group " + group + "...", null, delegate
                {
                    using (BriroLin.Groups.ManageGroupWindow window = new BriroLin.Groups.ManageGroupWindow())
                    {
                        window.Manager = manager;
                        window.GroupName = group;
                        window.ShowDialog(this);
                    }
                });
            }
            groupsMenu.DropDownItems.Add(new ToolStripSeparator());
            groupsMenu.DropDownItems.Add("Change Primary Group...", null, delegate
            {
                using (BriroLin.Accounts.ChangePrimaryGroupWindow window = new BriroLin.Accounts.ChangePrimaryGroupWindow())
                {
                    window.Manager = manager;
                    window.UserToAssign = manager.UserName;
                    window.ShowDialog(this);
                }
            });
        }

        private void editResourcesMenuItem_Click(object sender, EventArgs e)
        {
            using (BriroLin.Gantt.AttachResourceWindow window = new BriroLin.Gantt.AttachResourceWindow())
            {
                window.Manager = manager;
                window.IsEditingEvent = false;
                // Opened with no event and nothing attached, for editing resources on their own.
                window.SetAttachedResourceList(new string[0], new string[0]);
                window.ShowDialog(this);
            }
        }

        private void calendarMenuItem_Click(object sender, EventArgs e)
        {
            CalendarWindow window = new CalendarWindow();
            window.EventOpenRequest += delegate(object source, BriroLin.Calendar.EventOpenRequestEventArgs args)
            {
                ProjectWrapper project = manager.GetProjectByID(args.ProjectID);
                if (project == null)
                    MessageBox.Show(window, "This project could not be opened.", "Could not open project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    OpenViewProjectWindow(project, true);
            };
            window.Manager = manager;
            window.Show();
        }

        private void changeUsersAndRolesMenuItem_Click(object sender, EventArgs e)
        {
            BriroLin.Wizards.ChooseUsersAndRolesWizardWindow window = new BriroLin.Wizards.ChooseUsersAndRolesWizardWindow();
            window.OwningInterface = this;
            window.Manager = manager;
            // The lists are refetched from the server once the wizard window closes.
            window.FormClosed += delegate { RefreshLists(); };
            window.Show();
        }

        private List<BriroLin.Reports.ReportWindow> reportWindows = new List<BriroLin.Reports.ReportWindow>();

        /// <summary>
        /// Lists the saved reports of the user's groups after the new filtered report.
        /// </summary>
        private void reportsMenu_DropDownOpening(object sender, EventArgs e)
        {
            reportsMenu.DropDownItems.Clear();
            // A null definition makes OpenReport ask for a filter instead of filling a saved
            // report.
            reportsMenu.DropDownItems.Add("New Filtered Report...", null, delegate { OpenReport(null); });
            ReportDefWrapper[] definitions = manager.GetReportDefinitions();
            if (definitions.Length > 0)
                reportsMenu.DropDownItems.Add(new ToolStripSeparator());
            foreach (ReportDefWrapper definition in definitions)
            {
                ReportDefWrapper shown = definition;
                // Each item's delegate captures its own definition through shown.
                reportsMenu.DropDownItems.Add(definition.Title + " (" + definition.UserGroup + ")", null, delegate { OpenReport(shown); });
            }
            reportsMenu.DropDownItems.Add(new ToolStripSeparator());
            reportsMenu.DropDownItems.Add("Import Changes From Excel...", null, delegate
            {
                BriroLin.Wizards.ImportChangesFromExcelWizardWindow wizard = new BriroLin.Wizards.ImportChangesFromExcelWizardWindow();
                wizard.OwningInterface = this;
                wizard.Manager = manager;
                wizard.Show();
            });
        }

        /// <summary>
        /// A report of the saved definition, filled; with none, a new report that asks for its
        /// filter first.
        /// </summary>
        private void OpenReport(ReportDefWrapper definition)
        {
            BriroLin.Reports.ReportWindow report = new BriroLin.Reports.ReportWindow();
            report.Manager = manager;
            report.OwningInterface = this;
            report.ReportDefinition = definition;
            report.FormClosed += delegate { reportWindows.Remove(report); };
            // Registered so that later project changes reach this report through
            // NotifyThatProjectWasUpdated.
            reportWindows.Add(report);
            report.Show();
            if (definition == null)
                report.ShowChooseFilterWindow();
            else
            {
                // A saved definition is filled from the manager straight away.
                ProjectList.FillProjectList(manager, report.ProjectList);
                report.NotifyThatProjectWasUpdated(new ProjectWrapper[0]);
            }
        }

        private void newProjectMenuItem_Click(object sender, EventArgs e)
        {
            using (NewProjectWindow window = new NewProjectWindow())
            {
                window.Manager = manager;
                if (window.ShowDialog(this) == DialogResult.OK)
                {
                    // The new project goes through the same path as the timer's changes, so lists
                    // and windows show it without waiting for a tick. It is then disposed rather
                    // than kept.
                    NotifyThatProjectWasUpdated(new ProjectWrapper[] { window.CreatedProject });
                    window.CreatedProject.Dispose();
                }
            }
        }

        /// <summary>
        /// Signs in as the config's user, asking for the password when it isn't saved. A refusal
        /// is shown and gives false.
        /// </summary>
        private bool SignIn()
        {
            // Without a saved password the user is asked on each start. The hash goes only into
            // the in-memory config here.
            if (!config.SavePassword)
            {
                using (PasswordWindow passwordWindow = new PasswordWindow(config.UserName))
                {
                    // Cancelling the password dialog counts as a failed sign-in, and OnLoad closes
                    // the window.
                    if (passwordWindow.ShowDialog() != DialogResult.OK)
                        return false;
                    config.PasswordHash = ManagerWrapper.HashPassword(passwordWindow.Password);
                }
            }
            // On either caught failure below, this manager is disposed and reset to null, which
            // OnLoad and OnFormClosing depend on. Other exception types pass up with manager still
            // set.
            manager = new ManagerWrapper(config);
            try
            {
                manager.Login();
                return true;
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message, "Could not sign in", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (MCommunicationException ex)
            {
                MessageBox.Show("The server could not be reached.  The error was:\n\n" + ex.Message, "Could not sign in", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            manager.Dispose();
            manager = null;
            return false;
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // manager is null when sign-in failed or never ran.
                if (manager != null)
                    manager.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editProjectTypesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editResourcesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.groupsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.calendarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeUsersAndRolesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listsSplitContainer = new System.Windows.Forms.SplitContainer();
            this.toDoLabel = new System.Windows.Forms.Label();
            this.toDoList = new BriroLin.ProjectList();
            this.waitingLabel = new System.Windows.Forms.Label();
            this.waitingList = new BriroLin.ProjectList();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip.SuspendLayout();
            this.listsSplitContainer.Panel1.SuspendLayout();
            this.listsSplitContainer.Panel2.SuspendLayout();
            this.listsSplitContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.editMenu,
            this.projectMenu,
            this.reportsMenu,
            this.groupsMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(784, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitMenuItem});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Text = "&File";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // editMenu
            // 
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editProjectTypesMenuItem,
            this.editResourcesMenuItem});
            this.editMenu.Name = "editMenu";
            this.editMenu.Text = "&Edit";
            // 
            // editProjectTypesMenuItem
            // 
            this.editProjectTypesMenuItem.Name = "editProjectTypesMenuItem";
            this.editProjectTypesMenuItem.Text = "Edit Project &Types...";
            this.editProjectTypesMenuItem.Click += new System.EventHandler(this.editProjectTypesMenuItem_Click);
            // 
            // projectMenu
            // 
            this.projectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newProjectMenuItem,
            this.calendarMenuItem,
            this.changeUsersAndRolesMenuItem});
            this.projectMenu.Name = "projectMenu";
            this.projectMenu.Text = "&Project";
            // 
            // editResourcesMenuItem
            // 
            this.editResourcesMenuItem.Name = "editResourcesMenuItem";
            this.editResourcesMenuItem.Text = "Edit &Resources...";
            this.editResourcesMenuItem.Click += new System.EventHandler(this.editResourcesMenuItem_Click);
            // 
            // calendarMenuItem
            // 
            this.calendarMenuItem.Name = "calendarMenuItem";
            this.calendarMenuItem.Text = "&Calendar...";
            this.calendarMenuItem.Click += new System.EventHandler(this.calendarMenuItem_Click);
            // 
            // changeUsersAndRolesMenuItem
            // 
            this.changeUsersAndRolesMenuItem.Name = "changeUsersAndRolesMenuItem";
            this.changeUsersAndRolesMenuItem.Text = "Change &Users and Roles...";
            this.changeUsersAndRolesMenuItem.Click += new System.EventHandler(this.changeUsersAndRolesMenuItem_Click);
            // 
            // reportsMenu
            // 
            this.reportsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("...")});
            this.reportsMenu.Name = "reportsMenu";
            this.reportsMenu.Text = "&Reports";
            this.reportsMenu.DropDownOpening += new System.EventHandler(this.reportsMenu_DropDownOpening);
            // 
            // groupsMenu
            // 
            this.groupsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            new System.Windows.Forms.ToolStripMenuItem("...")});
            this.groupsMenu.Name = "groupsMenu";
            this.groupsMenu.Text = "&Groups";
            this.groupsMenu.DropDownOpening += new System.EventHandler(this.groupsMenu_DropDownOpening);
            // 
            // newProjectMenuItem
            // 
            this.newProjectMenuItem.Name = "newProjectMenuItem";
            this.newProjectMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newProjectMenuItem.Text = "&New Project...";
            this.newProjectMenuItem.Click += new System.EventHandler(this.newProjectMenuItem_Click);
            // 
            // listsSplitContainer
            // 
            this.listsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listsSplitContainer.Name = "listsSplitContainer";
            this.listsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.listsSplitContainer.Panel1.Controls.Add(this.toDoList);
            this.listsSplitContainer.Panel1.Controls.Add(this.toDoLabel);
            this.listsSplitContainer.Panel2.Controls.Add(this.waitingList);
            this.listsSplitContainer.Panel2.Controls.Add(this.waitingLabel);
            this.listsSplitContainer.SplitterDistance = 260;
            this.listsSplitContainer.TabIndex = 1;
            // 
            // toDoLabel
            // 
            this.toDoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.toDoLabel.Name = "toDoLabel";
            this.toDoLabel.Size = new System.Drawing.Size(784, 18);
            this.toDoLabel.Text = "To-Do List";
            // 
            // toDoList
            // 
            this.toDoList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toDoList.IncludeIf = MiddleManagerWrapper.ReportDefWrapper.InclusionCriterion.ToDoList;
            this.toDoList.Name = "toDoList";
            this.toDoList.TabIndex = 0;
            this.toDoList.ProjectOpenRequested += new System.EventHandler(this.projectList_ProjectOpenRequested);
            // 
            // waitingLabel
            // 
            this.waitingLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.waitingLabel.Name = "waitingLabel";
            this.waitingLabel.Size = new System.Drawing.Size(784, 18);
            this.waitingLabel.Text = "Waiting On Others";
            // 
            // waitingList
            // 
            this.waitingList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.waitingList.IncludeIf = MiddleManagerWrapper.ReportDefWrapper.InclusionCriterion.WaitingOnOthers;
            this.waitingList.Name = "waitingList";
            this.waitingList.TabIndex = 0;
            this.waitingList.ProjectOpenRequested += new System.EventHandler(this.projectList_ProjectOpenRequested);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 20000;
            this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
            // 
            // Interface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.listsSplitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Interface";
            this.Text = "BriroLin";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.listsSplitContainer.Panel1.ResumeLayout(false);
            this.listsSplitContainer.Panel2.ResumeLayout(false);
            this.listsSplitContainer.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenu;
        private System.Windows.Forms.ToolStripMenuItem editProjectTypesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editResourcesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectMenu;
        private System.Windows.Forms.ToolStripMenuItem groupsMenu;
        private System.Windows.Forms.ToolStripMenuItem calendarMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeUsersAndRolesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsMenu;
        private System.Windows.Forms.ToolStripMenuItem newProjectMenuItem;
        private System.Windows.Forms.SplitContainer listsSplitContainer;
        private System.Windows.Forms.Label toDoLabel;
        private BriroLin.ProjectList toDoList;
        private System.Windows.Forms.Label waitingLabel;
        private BriroLin.ProjectList waitingList;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.Timer refreshTimer;
    }
}
