/*
 * Shows the text of an unhandled error in a read-only box and records which of two buttons closed
 * the window. Restart sets DoRestart before closing, and Quit only closes. The caller reads
 * DoRestart after the window has closed. It stays false if the window is closed in any other way.
 */
using System;
using System.Windows.Forms;

namespace BriroLin
{
    /// <summary>
    /// Shows an error that BriroLin could not handle and asks whether to restart or quit.
    /// </summary>
    public class ErrorReporter : Form
    {
        private bool doRestart = false;
        public bool DoRestart
        {
            get { return doRestart; }
        }

        public ErrorReporter(string errorText)
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            // Line endings are made uniform as CRLF, which a multiline TextBox needs in order to
            // break lines. For example, "a\nb\r\nc" first becomes "a\nb\nc" and then
            // "a\r\nb\r\nc". Turning CRLF into LF first stops existing pairs from becoming CR CR
            // LF. A null errorText throws here.
            errorBox.Text = errorText.Replace("\r\n", "\n").Replace("\n", "\r\n");
            messageLabel.Text = "BriroLin ran into an error it could not handle.  Please send the text below to " + Program.TechnicalSupportEmail + ".";
        }

        private void restartButton_Click(object sender, EventArgs e)
        {
            doRestart = true;
            Close();
        }

        private void quitButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.errorBox = new System.Windows.Forms.TextBox();
            this.restartButton = new System.Windows.Forms.Button();
            this.quitButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 9);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(460, 30);
            this.messageLabel.TabIndex = 0;
            // 
            // errorBox
            // 
            this.errorBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorBox.Location = new System.Drawing.Point(12, 42);
            this.errorBox.Multiline = true;
            this.errorBox.Name = "errorBox";
            this.errorBox.ReadOnly = true;
            this.errorBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.errorBox.Size = new System.Drawing.Size(460, 250);
            this.errorBox.TabIndex = 1;
            // 
            // restartButton
            // 
            this.restartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.restartButton.Location = new System.Drawing.Point(316, 302);
            this.restartButton.Name = "restartButton";
            this.restartButton.Size = new System.Drawing.Size(75, 23);
            this.restartButton.TabIndex = 2;
            this.restartButton.Text = "Restart";
            this.restartButton.Click += new System.EventHandler(this.restartButton_Click);
            // 
            // quitButton
            // 
            this.quitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.quitButton.Location = new System.Drawing.Point(397, 302);
            this.quitButton.Name = "quitButton";
            this.quitButton.Size = new System.Drawing.Size(75, 23);
            this.quitButton.TabIndex = 3;
            this.quitButton.Text = "Quit";
            this.quitButton.Click += new System.EventHandler(this.quitButton_Click);
            // 
            // ErrorReporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 337);
            this.Controls.Add(this.quitButton);
            this.Controls.Add(this.restartButton);
            this.Controls.Add(this.errorBox);
            this.Controls.Add(this.messageLabel);
            this.Name = "ErrorReporter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BriroLin Error";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.TextBox errorBox;
        private System.Windows.Forms.Button restartButton;
        private System.Windows.Forms.Button quitButton;
    }
}
