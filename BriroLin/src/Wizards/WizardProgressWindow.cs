/*
 * A progress dialog that a worker thread drives: the worker calls SetProgress and reads Paused,
 * while the UI thread toggles pause and raises CancelClicked. The paused flag is the state the two
 * threads share. The form has no control box, so code must close it.
 */
using System;
using System.Windows.Forms;

namespace BriroLin.Wizards
{
    /// <summary>
    /// A wizard's progress while a worker thread makes its changes, with pause and cancel. It has
    /// no close box: the wizard closes it when the work ends.
    /// </summary>
    public class WizardProgressWindow : Form
    {
        /// <summary>
        /// Volatile so the worker thread sees each toggle made on the UI thread.
        /// </summary>
        private volatile bool paused = false;

        public event EventHandler CancelClicked;

        public WizardProgressWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
        }

        /// <summary>
        /// Read by the worker thread, which waits while it is set.
        /// </summary>
        public bool Paused
        {
            get { return paused; }
        }

        /// <summary>
        /// Called from the worker thread.
        /// </summary>
        public void SetProgress(int percent, string status)
        {
            // Percent is clamped to 0..100 because ProgressBar.Value throws outside its default
            // range; 130 shows as 100 and -5 as 0. From the worker, BeginInvoke queues the update
            // on the UI thread without waiting.
            MethodInvoker show = delegate
            {
                progressBar.Value = Math.Max(0, Math.Min(100, percent));
                statusLabel.Text = status;
            };
            if (InvokeRequired)
                BeginInvoke(show);
            else
                show();
        }

        private void pauseButton_Click(object sender, EventArgs e)
        {
            paused = !paused;
            pauseButton.Text = paused ? "Resume" : "Pause";
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Disabling the button stops repeat clicks. Clearing paused lets a worker that is
            // waiting on pause run on and notice the cancel.
            cancelButton.Enabled = false;
            paused = false;
            if (CancelClicked != null)
                CancelClicked(this, EventArgs.Empty);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.statusLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pauseButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 9);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(360, 18);
            this.statusLabel.Text = "Working...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 30);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(360, 20);
            this.progressBar.TabIndex = 0;
            // 
            // pauseButton
            // 
            this.pauseButton.Location = new System.Drawing.Point(216, 60);
            this.pauseButton.Name = "pauseButton";
            this.pauseButton.Size = new System.Drawing.Size(75, 23);
            this.pauseButton.TabIndex = 1;
            this.pauseButton.Text = "Pause";
            this.pauseButton.Click += new System.EventHandler(this.pauseButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(297, 60);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // WizardProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 95);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.pauseButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WizardProgressWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Working";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button pauseButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
