using System;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// The main window: signs in with the saved settings and opens every other window.
    /// </summary>
    public class Interface : Form
    {
        internal static string ConfigFile = ManagerConfigWrapper.DefaultConfigFile;

        private static ManagerConfigWrapper config = null;
        /// <summary>
        /// The settings loaded from ConfigFile; null until a main window is made.
        /// </summary>
        public static ManagerConfigWrapper Config
        {
            get { return config; }
        }

        private ManagerWrapper manager = null;
        internal ManagerWrapper Manager
        {
            get { return manager; }
        }

        public Interface()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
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
            if (!SignIn())
            {
                Close();
                return;
            }
            Text = "BriroLin - " + manager.UserName;
        }

        /// <summary>
        /// Signs in as the config's user, asking for the password when it isn't saved. A refusal
        /// is shown and gives false.
        /// </summary>
        private bool SignIn()
        {
            if (!config.SavePassword)
            {
                using (PasswordWindow passwordWindow = new PasswordWindow(config.UserName))
                {
                    if (passwordWindow.ShowDialog() != DialogResult.OK)
                        return false;
                    config.PasswordHash = ManagerWrapper.HashPassword(passwordWindow.Password);
                }
            }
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu});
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
            // Interface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Interface";
            this.Text = "BriroLin";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
    }
}
