/*
 * Runs the first-start setup, beginning with the licence dialog once the window appears; refusing
 * it closes the window. Finish gathers the fields into a ManagerConfigWrapper and checks them,
 * creates the account if asked, and signs in with a short-lived ManagerWrapper. Only after that
 * sign-in succeeds does it create the user folder and save the config to Interface.ConfigFile. It
 * then hides itself and shows the main Interface, which loads that same file in its constructor,
 * so the save has to come first. Closing the main window closes this one too.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.InitialSetup
{
    /// <summary>
    /// First start: the licence agreement, then the account and server. Finishing writes the
    /// config file and opens the main window; this window closes with it.
    /// </summary>
    public class WelcomeWindow : Form
    {
        public WelcomeWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            // The suggested user folder sits under the Personal folder and stays editable.
            userFolderBox.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "BriroLin");
        }

        /// <summary>
        /// Without agreement there is no setup: the window closes and nothing is written.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            using (EULA eula = new EULA())
            {
                // The dialog is owned by this window and runs after it is visible. Any result
                // other than OK ends setup before any field is read.
                if (eula.ShowDialog(this) != DialogResult.OK)
                    Close();
            }
        }

        private void defaultServerBox_CheckedChanged(object sender, EventArgs e)
        {
            // The server and port boxes only matter for a custom server. Their text is still
            // copied into the config either way.
            serverBox.Enabled = !defaultServerBox.Checked;
            portBox.Enabled = !defaultServerBox.Checked;
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            ManagerConfigWrapper config = new ManagerConfigWrapper();
            config.UserName = userNameBox.Text.Trim();
            // Only the hash of the typed password goes into the config.
            config.PasswordHash = ManagerWrapper.HashPassword(passwordBox.Text);
            config.SavePassword = savePasswordBox.Checked;
            config.UseDefaultServer = defaultServerBox.Checked;
            config.Server = serverBox.Text.Trim();
            config.UserFolder = userFolderBox.Text.Trim();
            int port = 0;
            // Name and folder are checked before the port, so one missing field is reported at a
            // time.
            if (config.UserName.Length == 0 || config.UserFolder.Length == 0)
            {
                MessageBox.Show(this, "Please enter a user name and a user folder.", "Setup", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The config file takes no port 0, so one is needed even with the default server.
            if (!int.TryParse(portBox.Text, out port) || port <= 0 || port > 65535)
            {
                if (!config.UseDefaultServer)
                {
                    MessageBox.Show(this, "Please enter the server's port, a number from 1 to 65535.", "Setup", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // With the default server, a port box holding "abc" or "0" gives port 1. With a
                // custom server the same input stops setup at the message above.
                port = 1;
            }
            config.Port = port;

            // This manager only proves the account works and is disposed on leaving the block. The
            // main window signs in again with its own manager.
            using (ManagerWrapper manager = new ManagerWrapper(config))
            {
                try
                {
                    // The account is created before Login, so a new account is signed into at
                    // once. If creation throws, Login is skipped.
                    if (newAccountOption.Checked)
                        manager.CreateAccount();
                    manager.Login();
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is MCommunicationException)
                {
                    // Only these three exception types are shown here and keep the window open for
                    // another try; others pass up.
                    MessageBox.Show(this, ex.Message, "Could not sign in", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The folder is created only after sign-in succeeded, so a failed attempt writes
            // nothing to disk. An existing folder is left as it is.
            Directory.CreateDirectory(config.UserFolder);
            // This must run before new Interface(), whose constructor loads this file.
            config.Save(Interface.ConfigFile);

            Interface mainWindow = new Interface();
            // This window stays hidden while the main window is open and closes with it.
            mainWindow.FormClosed += delegate { Close(); };
            Hide();
            mainWindow.Show();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.newAccountOption = new System.Windows.Forms.RadioButton();
            this.existingAccountOption = new System.Windows.Forms.RadioButton();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.userNameBox = new System.Windows.Forms.TextBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordBox = new System.Windows.Forms.TextBox();
            this.savePasswordBox = new System.Windows.Forms.CheckBox();
            this.defaultServerBox = new System.Windows.Forms.CheckBox();
            this.serverLabel = new System.Windows.Forms.Label();
            this.serverBox = new System.Windows.Forms.TextBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.portBox = new System.Windows.Forms.TextBox();
            this.userFolderLabel = new System.Windows.Forms.Label();
            this.userFolderBox = new System.Windows.Forms.TextBox();
            this.finishButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.ballGiver = new BriroLin.Projects.BallGiver();
            this.SuspendLayout();
            // 
            // welcomeLabel
            // 
            this.welcomeLabel.Location = new System.Drawing.Point(12, 9);
            this.welcomeLabel.Name = "welcomeLabel";
            this.welcomeLabel.Size = new System.Drawing.Size(400, 20);
            this.welcomeLabel.TabIndex = 0;
            this.welcomeLabel.Text = "Welcome to BriroLin.  Please set up your account.";
            // 
            // newAccountOption
            // 
            this.newAccountOption.AutoSize = true;
            this.newAccountOption.Checked = true;
            this.newAccountOption.Location = new System.Drawing.Point(15, 35);
            this.newAccountOption.Name = "newAccountOption";
            this.newAccountOption.TabIndex = 1;
            this.newAccountOption.TabStop = true;
            this.newAccountOption.Text = "Create a new account";
            // 
            // existingAccountOption
            // 
            this.existingAccountOption.AutoSize = true;
            this.existingAccountOption.Location = new System.Drawing.Point(200, 35);
            this.existingAccountOption.Name = "existingAccountOption";
            this.existingAccountOption.TabIndex = 2;
            this.existingAccountOption.Text = "I already have an account";
            // 
            // userNameLabel
            // 
            this.userNameLabel.Location = new System.Drawing.Point(12, 68);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(100, 18);
            this.userNameLabel.Text = "User name:";
            // 
            // userNameBox
            // 
            this.userNameBox.Location = new System.Drawing.Point(120, 65);
            this.userNameBox.Name = "userNameBox";
            this.userNameBox.Size = new System.Drawing.Size(290, 20);
            this.userNameBox.TabIndex = 3;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(12, 94);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(100, 18);
            this.passwordLabel.Text = "Password:";
            // 
            // passwordBox
            // 
            this.passwordBox.Location = new System.Drawing.Point(120, 91);
            this.passwordBox.Name = "passwordBox";
            this.passwordBox.Size = new System.Drawing.Size(290, 20);
            this.passwordBox.TabIndex = 4;
            this.passwordBox.UseSystemPasswordChar = true;
            // 
            // savePasswordBox
            // 
            this.savePasswordBox.AutoSize = true;
            this.savePasswordBox.Checked = true;
            this.savePasswordBox.Location = new System.Drawing.Point(120, 117);
            this.savePasswordBox.Name = "savePasswordBox";
            this.savePasswordBox.TabIndex = 5;
            this.savePasswordBox.Text = "Save password";
            // 
            // defaultServerBox
            // 
            this.defaultServerBox.AutoSize = true;
            this.defaultServerBox.Location = new System.Drawing.Point(15, 147);
            this.defaultServerBox.Name = "defaultServerBox";
            this.defaultServerBox.TabIndex = 6;
            this.defaultServerBox.Text = "Use the default server";
            this.defaultServerBox.CheckedChanged += new System.EventHandler(this.defaultServerBox_CheckedChanged);
            // 
            // serverLabel
            // 
            this.serverLabel.Location = new System.Drawing.Point(12, 176);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(100, 18);
            this.serverLabel.Text = "Server:";
            // 
            // serverBox
            // 
            this.serverBox.Location = new System.Drawing.Point(120, 173);
            this.serverBox.Name = "serverBox";
            this.serverBox.Size = new System.Drawing.Size(180, 20);
            this.serverBox.TabIndex = 7;
            this.serverBox.Text = "localhost";
            // 
            // portLabel
            // 
            this.portLabel.Location = new System.Drawing.Point(306, 176);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(34, 18);
            this.portLabel.Text = "Port:";
            // 
            // portBox
            // 
            this.portBox.Location = new System.Drawing.Point(340, 173);
            this.portBox.Name = "portBox";
            this.portBox.Size = new System.Drawing.Size(70, 20);
            this.portBox.TabIndex = 8;
            // 
            // userFolderLabel
            // 
            this.userFolderLabel.Location = new System.Drawing.Point(12, 205);
            this.userFolderLabel.Name = "userFolderLabel";
            this.userFolderLabel.Size = new System.Drawing.Size(100, 18);
            this.userFolderLabel.Text = "User folder:";
            // 
            // userFolderBox
            // 
            this.userFolderBox.Location = new System.Drawing.Point(120, 202);
            this.userFolderBox.Name = "userFolderBox";
            this.userFolderBox.Size = new System.Drawing.Size(290, 20);
            this.userFolderBox.TabIndex = 9;
            // 
            // finishButton
            // 
            this.finishButton.Location = new System.Drawing.Point(254, 240);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(75, 23);
            this.finishButton.TabIndex = 10;
            this.finishButton.Text = "Finish";
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(335, 240);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ballGiver
            // 
            this.ballGiver.Location = new System.Drawing.Point(12, 232);
            this.ballGiver.Name = "ballGiver";
            this.ballGiver.Size = new System.Drawing.Size(230, 36);
            this.ballGiver.TabStop = false;
            // 
            // WelcomeWindow
            // 
            this.AcceptButton = this.finishButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 275);
            this.Controls.Add(this.ballGiver);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.finishButton);
            this.Controls.Add(this.userFolderBox);
            this.Controls.Add(this.userFolderLabel);
            this.Controls.Add(this.portBox);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.serverBox);
            this.Controls.Add(this.serverLabel);
            this.Controls.Add(this.defaultServerBox);
            this.Controls.Add(this.savePasswordBox);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameBox);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.existingAccountOption);
            this.Controls.Add(this.newAccountOption);
            this.Controls.Add(this.welcomeLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WelcomeWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome to BriroLin";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label welcomeLabel;
        private BriroLin.Projects.BallGiver ballGiver;
        private System.Windows.Forms.RadioButton newAccountOption;
        private System.Windows.Forms.RadioButton existingAccountOption;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.TextBox userNameBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordBox;
        private System.Windows.Forms.CheckBox savePasswordBox;
        private System.Windows.Forms.CheckBox defaultServerBox;
        private System.Windows.Forms.Label serverLabel;
        private System.Windows.Forms.TextBox serverBox;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.TextBox portBox;
        private System.Windows.Forms.Label userFolderLabel;
        private System.Windows.Forms.TextBox userFolderBox;
        private System.Windows.Forms.Button finishButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
