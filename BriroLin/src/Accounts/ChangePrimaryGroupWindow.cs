/*
 * Shows the groups a user belongs to and lets the operator pick one of them as that user's primary
 * group. The caller sets UserToAssign and Manager before showing the form, and OnShown then loads
 * the list through the manager. The groupNames array holds the raw names in the same order as the
 * list box items, so a selected index maps back to a name. After a successful change, the list is
 * reloaded so the primary marker moves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MiddleManagerWrapper;

namespace BriroLin.Accounts
{
    public partial class ChangePrimaryGroupWindow : Form
    {
        private String userToAssign;
        public String UserToAssign
        {
            set
            {
                userToAssign = value;
                // The label shows the user name as typed; the designer turns off mnemonics, so an
                // ampersand in the name is shown as is.
                setPrimaryGroupForLabel.Text = "Set Primary Group for " + userToAssign;
            }
            get
            {
                return userToAssign;
            }
        }

        private ManagerWrapper manager = null;
        public ManagerWrapper Manager
        {
            get
            {
                return manager;
            }
            set
            {
                manager = value;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            PopulateGroupOptions();
        }

        /// <summary>
        /// The list box items carry a display suffix, so the plain names are kept here with
        /// matching indexes.
        /// </summary>
        private String[] groupNames = null;
        private void PopulateGroupOptions()
        {
            // If either value is unset, nothing is fetched and the list stays empty.
            if (manager != null && userToAssign != null)
            {
                String primaryGroupName;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // Returns every group name and reports the current primary group's name
                    // through the out parameter.
                    groupNames = manager.FetchGroups(userToAssign, out primaryGroupName);
                }
                catch (MCommunicationException ex)
                {
                    MessageBox.Show(this, "An error occured while retrieving the list of groups this user belongs to:" + "\n\n" + ex.Message, "Error retrieving group list", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A failed fetch leaves nothing to choose from, so the window closes.
                    Close();
                    return;
                }
                finally
                {
                    Cursor = Cursors.Default;
                }


                availableGroupsBox.SelectedItems.Clear();
                availableGroupsBox.Items.Clear();

                foreach (String group in groupNames)
                {
                    String display = group;
                    // For example, with groups "staff" and "wheel" and primary "staff", the items
                    // read "staff (Primary Group)" and "wheel".
                    if (group == primaryGroupName)
                    {
                        display += " (Primary Group)";
                    }
                    availableGroupsBox.Items.Add(display);
                }
            }
        }




        public ChangePrimaryGroupWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            
            // The button stays off until a list item is selected.
            setPrimaryGroupButton.Enabled = false;
        }

        private void setPrimaryGroupButton_Click(object sender, EventArgs e)
        {
            if (availableGroupsBox.SelectedIndex != -1)
            {

                try
                {
                    Cursor = Cursors.WaitCursor;
                    // The selected index picks the raw name from groupNames, without the display
                    // suffix.
                    manager.ChangePrimaryGroup(userToAssign, groupNames[availableGroupsBox.SelectedIndex]);

                    // Reloading refreshes the primary marker to show the new group.
                    PopulateGroupOptions();
                }
                catch (MCommunicationException ex)
                {
                    MessageBox.Show(this, "An error occured:" + "\n\n" + ex.Message, "Could not set primary group", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }

            }
        }

        private void availableGroupsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (availableGroupsBox.SelectedIndex == -1)
            {
                setPrimaryGroupButton.Enabled = false;
            }
            else
            {
                setPrimaryGroupButton.Enabled = true;
            }
        }
    }
}
