/*
 * Shows one version of a project's chart in a GanttChart control and decides, from the user's
 * effective role and the version number, whether edits may be saved. SetProject must run before
 * the window is used, because the other members rely on the manager, project and chart it stores.
 * Earlier versions open in a second, modal GanttWindow. OnFormClosing sends changes before the
 * window closes, and Dispose detaches the loaded chart from the control before releasing it.
 */
using System;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Gantt
{
    /// <summary>
    /// A project's Gantt chart. Closing saves the chart as a new version when it was changed and
    /// the role allows; an earlier version is shown read-only.
    /// </summary>
    public class GanttWindow : Form
    {
        private ManagerWrapper manager;
        private ProjectWrapper project;
        private GanttChartWrapper chart;
        /// <summary>
        /// True only for the newest version when the role allows chart updates. It gates both row
        /// adding and the save on close.
        /// </summary>
        private bool canSave = false;
        private bool isClosing = false;

        public GanttWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        /// <summary>
        /// Set while the window closes.
        /// </summary>
        public bool IsClosing
        {
            get { return isClosing; }
        }

        /// <summary>
        /// Shows a version of the project's chart (0 for the newest). The project stays the
        /// caller's; an earlier version is only shown.
        /// </summary>
        internal void SetProject(ManagerWrapper manager, ProjectWrapper project, int version)
        {
            this.manager = manager;
            this.project = project;
            chart = manager.LoadGanttChart(project, version);
            // Both role wrappers are disposed as soon as the permission has been read.
            using (UserRoleSetWrapper roles = manager.GetEffectiveRole(project, manager.UserName))
            using (UserRoleWrapper role = roles.GetEffectiveRole())
                canSave = role.CanUpdateGanttChart && version == 0;
            ganttChart.Manager = manager;
            // When saving is not possible, the chart control is told to warn that edits will not
            // be kept.
            ganttChart.WarnThatChangesWillNotBeSaved = !canSave;
            ganttChart.ChartData = chart;
            rowNameBox.Enabled = addRowButton.Enabled = canSave;
            // Earlier versions can be browsed only from the newest chart, and only when the
            // manager counts at least one saved version.
            versionsButton.Enabled = version == 0 && manager.GetGanttChartVersionCount(project) > 0;
            Text = "Gantt Chart - " + project.Title + (version == 0 ? "" : " (version " + version + ", read-only)");
        }

        private void addRowButton_Click(object sender, EventArgs e)
        {
            string name = rowNameBox.Text.Trim();
            // An invalid name leaves the box unchanged and adds no row.
            if (!ganttChart.IsRowNameValid(name, true))
                return;
            // SpecifyKind marks today's date as UTC without shifting its value, so the new row
            // spans today to tomorrow by calendar day.
            DateTime today = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Utc);
            ganttChart.AddLine(name, today, today.AddDays(1), "", new string[0], new string[0], GanttChartWrapper.ConfirmedState.Projected);
            rowNameBox.Text = "";
        }

        private void versionsButton_Click(object sender, EventArgs e)
        {
            using (ChooseGanttVersionWindow window = new ChooseGanttVersionWindow())
            {
                int count = manager.GetGanttChartVersionCount(project);
                window.MaxVersion = count;
                window.RequestedVersionChanged += delegate
                {
                    // Worked example: with count 5, choosing 3 reads "saved before 2 later
                    // save(s)", and choosing 5 reads as the chart last saved.
                    window.VersionDescription = window.RequestedVersion == count ? "The chart as last saved." : "An earlier chart, saved before " + (count - window.RequestedVersion) + " later save(s).";
                };
                window.RequestedVersion = count;
                window.ShowDialog(this);
                // The dialog's result is not checked, so the version opened is whichever one was
                // last requested, however the dialog was closed.
                using (GanttWindow version = new GanttWindow())
                {
                    version.SetProject(manager, project, window.RequestedVersion);
                    version.ShowDialog(this);
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Set first, before any save or message box during the close.
            isClosing = true;
            // Only a savable chart with changes is sent. A caught failure is reported, but the
            // close still goes ahead.
            if (canSave && ganttChart.ChangesMade)
            {
                try
                {
                    manager.SaveGanttChart(project, chart);
                }
                catch (MRequestTooBigException ex)
                {
                    MessageBox.Show(this, "The chart could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (MCommunicationException ex)
                {
                    // A communication failure goes to Interface.NotifyCacheableActionFailure with
                    // a message saying the chart is kept for later. Other exception types pass on.
                    Interface.NotifyCacheableActionFailure("The chart could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
                }
            }
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The control drops the chart before it is disposed, and setting it to null keeps a
            // second Dispose from releasing it again.
            if (disposing && chart != null)
            {
                ganttChart.ChartData = null;
                chart.Dispose();
                chart = null;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ganttChart = new BriroLin.Gantt.GanttChart();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.rowNameBox = new System.Windows.Forms.TextBox();
            this.addRowButton = new System.Windows.Forms.Button();
            this.versionsButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // ganttChart
            // 
            this.ganttChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ganttChart.Name = "ganttChart";
            this.ganttChart.TabIndex = 0;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.closeButton);
            this.bottomPanel.Controls.Add(this.versionsButton);
            this.bottomPanel.Controls.Add(this.addRowButton);
            this.bottomPanel.Controls.Add(this.rowNameBox);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(784, 36);
            this.bottomPanel.TabIndex = 1;
            // 
            // rowNameBox
            // 
            this.rowNameBox.Location = new System.Drawing.Point(12, 8);
            this.rowNameBox.Name = "rowNameBox";
            this.rowNameBox.Size = new System.Drawing.Size(200, 20);
            this.rowNameBox.TabIndex = 0;
            // 
            // addRowButton
            // 
            this.addRowButton.Location = new System.Drawing.Point(218, 6);
            this.addRowButton.Name = "addRowButton";
            this.addRowButton.Size = new System.Drawing.Size(90, 23);
            this.addRowButton.TabIndex = 1;
            this.addRowButton.Text = "Add Row";
            this.addRowButton.Click += new System.EventHandler(this.addRowButton_Click);
            // 
            // versionsButton
            // 
            this.versionsButton.Location = new System.Drawing.Point(320, 6);
            this.versionsButton.Name = "versionsButton";
            this.versionsButton.Size = new System.Drawing.Size(120, 23);
            this.versionsButton.TabIndex = 2;
            this.versionsButton.Text = "Earlier Versions...";
            this.versionsButton.Click += new System.EventHandler(this.versionsButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(697, 6);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            // 
            // GanttWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 480);
            this.Controls.Add(this.ganttChart);
            this.Controls.Add(this.bottomPanel);
            this.Name = "GanttWindow";
            this.Text = "Gantt Chart";
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private BriroLin.Gantt.GanttChart ganttChart;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.TextBox rowNameBox;
        private System.Windows.Forms.Button addRowButton;
        private System.Windows.Forms.Button versionsButton;
        private System.Windows.Forms.Button closeButton;
    }
}
