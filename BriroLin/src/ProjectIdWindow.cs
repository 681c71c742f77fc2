/*
 * Small read-only window that shows a project's ID in a text box, so the ID can be selected and
 * copied. Because KeyPreview is on, the form sees keys before the text box does. Ctrl+O opens the
 * project's file under the user's Projects folder in Notepad, and Ctrl+D opens that folder itself.
 * If either launch fails, a message box names the path and the error. The Close button is both the
 * accept and cancel button, so Enter and Escape both close the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace BriroLin
{
    public class ProjectIdWindow : Form
    {
        private void ProjectIdWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.O) //ctrl O because that's the file open shortcut
            {
                e.SuppressKeyPress = true; //don't let the keystroke through to this control
                //start notepad, using the full path to notepad.exe (in case the path variable is changed)
                string exePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\notepad.exe";
                // The file opened is the one whose name is the shown ProjectID, under
                // UserFolder\Projects.
                string args = Interface.Config.UserFolder+"\\Projects\\" + ProjectID;
                try
                {
                    Process.Start(exePath, args);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not start '" + exePath + "' to open '" + args+"': "+ex.Message);
                }
            }
            else if (e.Control && e.KeyCode == Keys.D) //ctrl D because that's the file directory choose shortcut
            {
                e.SuppressKeyPress = true; //don't let the keystroke through to this control
                // Passing a directory path to Process.Start lets the shell open it in a folder
                // window instead of starting a program.
                string exePath = Interface.Config.UserFolder+"\\Projects\\";
                try
                {
                    Process.Start(exePath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not open directory '" + exePath + "': " + ex.Message);
                }
            }
        }
        private IContainer components;
        /// <summary>
        /// A read-only TextBox is used rather than a Label so the ID text can be selected and
        /// copied.
        /// </summary>
        private TextBox idLabel;
        private Label explanationLabel;
        private Button closeButton;
        public string ProjectID
        {
            get
            {
                return idLabel.Text;
            }
            set
            {
                idLabel.Text = value;
            }
        }

        public ProjectIdWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            KeyPreview = true; //catch CTRL+O
            // The same handler also catches Ctrl+D.
            this.KeyDown += new KeyEventHandler(ProjectIdWindow_KeyDown);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectIdWindow));
            this.idLabel = new System.Windows.Forms.TextBox();
            this.explanationLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // idLabel
            // 
            this.idLabel.BackColor = System.Drawing.SystemColors.Window;
            this.idLabel.Location = new System.Drawing.Point(12, 38);
            this.idLabel.Name = "idLabel";
            this.idLabel.ReadOnly = true;
            this.idLabel.Size = new System.Drawing.Size(291, 20);
            this.idLabel.TabIndex = 0;
            // 
            // explanationLabel
            // 
            this.explanationLabel.AutoSize = true;
            this.explanationLabel.Location = new System.Drawing.Point(12, 9);
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.Size = new System.Drawing.Size(291, 26);
            this.explanationLabel.TabIndex = 1;
            this.explanationLabel.Text = "This Project ID is used to uniquely identify this project.\r\nIt may be necessary if" +
    " diagnosing a problem with this project.";
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(232, 64);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // ProjectIdWindow
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(319, 98);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.explanationLabel);
            this.Controls.Add(this.idLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProjectIdWindow";
            this.Text = "Project ID";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
