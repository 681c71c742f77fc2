/*
 * Lets the user choose which resources are attached to an event, and create or edit resources,
 * through two list views: available resources on the left and attached resources on the right.
 * Callers set Manager first, because its setter fills the available list and most other methods
 * read from it. They then call SetAttachedResourceList, show the dialog, and read the result back
 * with GetAttachedResourceList. Each list row keeps a ResourceOption in its Tag, which the add,
 * remove, duplicate-check and export steps read back. Setting IsEditingEvent to false hides the
 * attached side, so the same form serves as a plain resource editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BriroLin.Gantt
{
	public partial class AttachResourceWindow : Form
	{
		/// <summary>
		/// Stored in each ListViewItem.Tag so the resource ID and raw group survive even when the
		/// displayed group column is blanked.
		/// </summary>
		private class ResourceOption
		{
			public ResourceOption(string id, string group, string name)
			{
				this.ID = id;
				this.Group = group;
				this.Name = name;
			}

			public string Group;
			public string Name;
			public string ID;
		}
		
		/// <summary>
		/// Rows are rebuilt as soon as this is assigned, so a null manager fails right away in
		/// PopulateAvailableResources.
		/// </summary>
		private MiddleManagerWrapper.ManagerWrapper manager = null;
        public MiddleManagerWrapper.ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                PopulateAvailableResources();
            }
        }

        /// <summary>
        /// Stays true here and only decides whether a selection in the available list enables the
        /// edit button.
        /// </summary>
        private bool allowChangeResourceOptions = true;

        /// <summary>
        /// Starts true to match the layout built in InitializeComponent, so assigning true first is
        /// a no-op in SetIsEditingEvent.
        /// </summary>
        private bool isEditingEvent = true;
        public bool IsEditingEvent
        {
            get { return isEditingEvent; }
            set { SetIsEditingEvent(value); }
        }
		

		public AttachResourceWindow()
		{
			InitializeComponent();
			this.Icon = GlobalIcons.WindowIcon;

			this.attachedList.SelectedIndexChanged += new EventHandler(attachedList_SelectedIndexChanged);
			this.availableResourcesBox.SelectedIndexChanged += new EventHandler(availableResourcesBox_SelectedIndexChanged);

			// Each list gets its own sorter instance, so a header click on one list re-sorts only
			// that list.
			this.attachedList.ListViewItemSorter = new ListViewSorter(1);
			this.availableResourcesBox.ListViewItemSorter = new ListViewSorter(1);

			// Both buttons need a selection, which neither list has yet.
			removeResourceButton.Enabled = false;
			addResourceButton.Enabled = false;
		}

		/// <summary>
		/// Asks the manager again about the selected resource instead of trusting the row's colour,
		/// so attachability is current. Add needs a resource that exists and is attachable. Edit
		/// needs a selection plus allowChangeResourceOptions. Remove only needs a selected attached
		/// row.
		/// </summary>
		private void UpdateButtonEnabledness()
		{			
			if (availableResourcesBox.SelectedIndices.Count == 0)
			{
				addResourceButton.Enabled = false;
                editResourceButton.Enabled = false;
			}
            else
            {
                // The wrapper is disposed after the check, and a null result is treated like a
                // non-attachable resource.
                using (MiddleManagerWrapper.AttachableResourceWrapper resource = manager.GetAttachableResource(((ResourceOption)(availableResourcesBox.SelectedItems[0].Tag)).ID))
                {
                    if (resource != null && resource.IsAttachable)
                    {
                        addResourceButton.Enabled = true;
                    }
                    else
                    {
                        addResourceButton.Enabled = false;
                    }
                }

                if (allowChangeResourceOptions)
                {
                    editResourceButton.Enabled = true;
                }
            }

            if (attachedList.SelectedIndices.Count == 0)
            {
                removeResourceButton.Enabled = false;
            }
            else
            {
                removeResourceButton.Enabled = true;
            }
		}

		void availableResourcesBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtonEnabledness();
		}

		void attachedList_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateButtonEnabledness();
		}

		/// <summary>
		/// Rebuilds the available list from scratch, listing resources only from groups where the
		/// current user is an active member. For example, if group "ops" holds attachable A and
		/// inactive B, the list shows only A while the checkbox is clear, and shows A plus a greyed
		/// B when it is checked.
		/// </summary>
		private void PopulateAvailableResources()
		{
			availableResourcesBox.Items.Clear();

            for (int i = 0; i < manager.GroupCount; i++)
            {
                string group = manager.GetGroupName(i);
                using (MiddleManagerWrapper.UserGroupWrapper userGroup = manager.GetUserGroup(group))
                {
                    if (userGroup.MemberIsActive(manager.UserName))
                    {
                        MiddleManagerWrapper.AttachableResourceWrapper[] resources = manager.GetAttachableResourceList(group);
                        for (int j = 0; j < resources.Length; j++)
                        {
                            bool isAttachable = resources[j].IsAttachable;

                            if (isAttachable
                                || showInactiveResourcesOption.Checked)
                            {
                                ResourceOption option = new ResourceOption(resources[j].Id, resources[j].Group, resources[j].Name);

                                string groupName = group;
                                // A group named after the user is shown with a blank group column,
                                // although the option keeps the real group.
                                if (group == manager.UserName)
                                {
                                    groupName = "";
                                }

                                ListViewItem item = new ListViewItem(
                                    new string[] { resources[j].Name, groupName, resources[j].Comment });
                                item.Tag = option;
                                if (!isAttachable)
                                {
                                    item.ForeColor = SystemColors.GrayText;
                                }

                                availableResourcesBox.Items.Add(item);
                            }
                            // Every wrapper is disposed once read, whether or not a row was made
                            // for it.
                            resources[j].Dispose();
                        }
                    }
                }
			}

			// Clearing the items dropped any selection, so the button states must be recomputed.
			UpdateButtonEnabledness();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Duplicates are found by ID. A resource that is already attached is only reselected, not
		/// added a second time. The new row has no comment cell, unlike rows filled by
		/// SetAttachedResourceList.
		/// </summary>
		private void addResourceButton_Click(object sender, EventArgs e)
		{
			if (availableResourcesBox.SelectedIndices.Count == 0)
				return;
			ResourceOption option = (ResourceOption)(availableResourcesBox.SelectedItems[0].Tag);

			// already attached?
			bool isDuplicate = false;
			for (int i = 0; i < attachedList.Items.Count; i++)
			{
				ResourceOption opt = (ResourceOption)(attachedList.Items[i].Tag);
				if (opt.ID == option.ID)
				{
					isDuplicate = true;
					attachedList.Items[i].Selected = true;
					break;
				}
			}

			if (!isDuplicate)
			{
				string groupName = option.Group;
				if (groupName == manager.UserName)
					groupName = "";
				ListViewItem item = new ListViewItem(new string[]{option.Name, groupName});
				item.Tag = option;
				attachedList.Items.Add(item);

				// Selecting the row raises SelectedIndexChanged, which enables the remove button.
				item.Selected = true;
			}
		}

		private void removeResourceButton_Click(object sender, EventArgs e)
		{
			// MultiSelect is off, so the first selected index is the only one.
			if (attachedList.SelectedIndices.Count != 0)
				attachedList.Items.RemoveAt(attachedList.SelectedIndices[0]);
		}

		/// <summary>
		/// Returns two arrays in attached-list display order, where index i of both describes the
		/// same resource. An alternate name joins group and name, so group "ops" with name "Van 2"
		/// gives "ops/Van 2".
		/// </summary>
		internal void GetAttachedResourceList(out string[] attachedResourceIds, out string[] attachedResourceAlternateNames)
		{
			attachedResourceIds = new string[attachedList.Items.Count];
			attachedResourceAlternateNames = new string[attachedList.Items.Count];

			for (int i = 0; i < attachedList.Items.Count; i++)
			{
				ResourceOption option = (ResourceOption)(attachedList.Items[i].Tag);
				attachedResourceIds[i] = option.ID;
				attachedResourceAlternateNames[i] = option.Group + "/" + option.Name;
			}
		}

		/// <summary>
		/// Both arrays must be at least as long as attachedResources, since alternate names are
		/// read by the same index. Each ID is matched against the manager's full resource list. If
		/// no matching resource supplies a name, the row keeps the no-access comment and takes its
		/// name from the alternate name.
		/// </summary>
		internal void SetAttachedResourceList(string[] attachedResources, string[] attachedResourceAlternateNames)
		{
			attachedList.Items.Clear();

            MiddleManagerWrapper.AttachableResourceWrapper[] resources = manager.GetAttachableResourceList();
			for (int i = 0; i < attachedResources.Length; i++)
			{
                string group = "";
                string name = "";
                string comment = "<You do not have access to this resource's information>";
                foreach (MiddleManagerWrapper.AttachableResourceWrapper resource in resources)
                {
                    if (resource.Id == attachedResources[i])
                    {
                        group = resource.Group;
                        name = resource.Name;
                        comment = resource.Comment;
                        break;
                    }
                }

                if (name == "")
                {
                    // Splits at the first slash, so "ops/Van 2" gives group "ops" and name "Van
                    // 2". A string with no slash becomes the name with an empty group.
                    int slashIndex = attachedResourceAlternateNames[i].IndexOf('/');
                    if (slashIndex != -1)
                    {
						group = attachedResourceAlternateNames[i].Substring(0, slashIndex);
                        name = attachedResourceAlternateNames[i].Substring(slashIndex + 1);
                    }
                    else {
                        name = attachedResourceAlternateNames[i];
                    }
                }

                string groupName = group;
                if (group == manager.UserName)
                {
                    groupName = "";
                }

                ListViewItem item = new ListViewItem(
                    new string[] { name, groupName, comment });
                item.Tag = new ResourceOption(attachedResources[i], group, name);
                attachedList.Items.Add(item);
            }

            // Disposal waits until all IDs are matched, because every wrapper is compared again
            // for each ID.
            foreach (MiddleManagerWrapper.AttachableResourceWrapper resource in resources) {
                resource.Dispose();
            }
		}

		private void availableResourcesBox_DoubleClick(object sender, EventArgs e)
		{
			// addResourceButton_Click checks the selection itself and ignores its arguments, so
			// passing null is harmless.
			addResourceButton_Click(this, null);
		}

		private void resourcesBox_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips the direction. Clicking another column
			// switches to it and keeps the current direction.
			ListViewSorter sorter = (ListViewSorter)((ListView)sender).ListViewItemSorter;
			if (sorter.Column == e.Column)
				sorter.Ascending = !sorter.Ascending;
			else
				sorter.Column = e.Column;
			((ListView)sender).Sort();
		}

		private void createNewResourceButton_Click(object sender, EventArgs e)
		{
			using (EditResourceWindow w = new EditResourceWindow()) 
            {
                w.Manager = this.Manager;
                w.ShowDialog();

				// Reloads after the dialog closes whatever its result, so a newly created resource
				// appears. The attached list is left untouched.
				PopulateAvailableResources();
			}
        }

        private void showInactiveResourcesOption_CheckedChanged(object sender, EventArgs e)
        {
            PopulateAvailableResources();
        }

        private void editResourceButton_Click(object sender, EventArgs e)
        {
            using (EditResourceWindow w = new EditResourceWindow())
            {
                w.Manager = this.Manager;

                // Reads SelectedItems[0] without checking, relying on the edit button being
                // enabled only while a row is selected.
                using (MiddleManagerWrapper.AttachableResourceWrapper resource = manager.GetAttachableResource(((ResourceOption)(availableResourcesBox.SelectedItems[0].Tag)).ID))
                {
                    if (resource == null)
                        return;
                    string originalName = resource.Name;
                    w.SetResource(resource);
                    if (w.ShowDialog() == DialogResult.OK)
                    {
                        if (w.ResourceName != originalName)
                        {
                            MessageBox.Show(this, "The name change will take effect on open Gantt charts the next time they are opened.");
                        }

                        // After an OK, the available list is rebuilt. An attached row for the same
                        // ID is then removed and re-added with fresh name, group and comment from
                        // the manager. Only the first match is replaced, and the add handler keeps
                        // IDs unique anyway.
                        PopulateAvailableResources();
                        for (int i = 0; i < attachedList.Items.Count; i++)
                        {
                            if (((ResourceOption)attachedList.Items[i].Tag).ID == resource.Id)
                            {
                                attachedList.Items[i].Remove();
                                using (MiddleManagerWrapper.AttachableResourceWrapper newResource = manager.GetAttachableResource(resource.Id))
                                {
                                    string groupName = newResource.Group;
                                    if (newResource.Group == this.Manager.UserName)
                                    {
                                        groupName = "";
                                    }

                                    ListViewItem item = new ListViewItem(
                                        new string[] { newResource.Name, groupName, newResource.Comment});
                                    item.Tag = new ResourceOption(newResource.Id, newResource.Group, newResource.Name);
                                    attachedList.Items.Add(item);
                                }
                                UpdateButtonEnabledness();
                                break;
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Turning editing off hides the attached side, the attach, OK and Cancel buttons, and
		/// moves the splitter to the full width so the available list fills the window. Turning it
		/// on restores a half-width splitter and the attach title. The create and edit buttons stay
		/// visible in both modes.
		/// </summary>
		private void SetIsEditingEvent(bool isEditingEvent)
		{
			if (isEditingEvent == this.isEditingEvent)
				return;
			this.isEditingEvent = isEditingEvent;

			if (!isEditingEvent)
			{
				resourcesUsedByThisEventBox.Visible = false;
				addResourceButton.Visible = false;
				okButton.Visible = false;
				cancelButton.Visible = false;
				splitContainer.SplitterDistance = splitContainer.Width;
				this.Text = "Edit Resources";
			}
			else
			{
				resourcesUsedByThisEventBox.Visible = true;
				addResourceButton.Visible = true;
				okButton.Visible = true;
				cancelButton.Visible = true;
				splitContainer.SplitterDistance = splitContainer.Width / 2;
				this.Text = "Attach / Remove Resource";
			}
		}

    }
}
