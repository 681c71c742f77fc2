/*
 * Dialog that lists groups and marks a project's update as acknowledged for the ones the user
 * selects. The caller sets Manager and Project and fills the list with SetAvailableGroups before
 * showing it. Every listed group starts selected. On OK, each selected group's id goes to
 * manager.AcknowledgeUpdate. If no request was too large, the checkbox choice is saved to the
 * config file when it changed, and the dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MiddleManagerWrapper;

namespace BriroLin.Projects
{
	/// <summary>
	/// Summary description for AcknowledgeForGroupWindow.
	/// </summary>
	public class AcknowledgeForGroupWindow : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label explanationLabel;
		private System.Windows.Forms.ListView groupListBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox showForSingleGroupOption;
		private System.Windows.Forms.ColumnHeader groupNameHeader;
		private System.Windows.Forms.ColumnHeader columnHeader2;

		private MiddleManagerWrapper.ManagerWrapper manager;
		private MiddleManagerWrapper.ProjectWrapper project;
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcknowledgeForGroupWindow));
			this.explanationLabel = new System.Windows.Forms.Label();
			this.groupListBox = new System.Windows.Forms.ListView();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.showForSingleGroupOption = new System.Windows.Forms.CheckBox();
			this.groupNameHeader = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// explanationLabel
			// 
			this.explanationLabel.Location = new System.Drawing.Point(12, 9);
			this.explanationLabel.Name = "explanationLabel";
			this.explanationLabel.Size = new System.Drawing.Size(375, 57);
			this.explanationLabel.TabIndex = 0;
			this.explanationLabel.Text = "This will remove the \"updated\" (pink or yellow) status from this project for the " +
				"selected group(s).  Other members of the selected group(s) will no longer see thi" +
				"s project as updated.";
			// 
			// groupListBox
			// 
			this.groupListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupListBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.groupNameHeader,
																							this.columnHeader2});
			this.groupListBox.FullRowSelect = true;
			this.groupListBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.groupListBox.HideSelection = false;
			this.groupListBox.Location = new System.Drawing.Point(15, 69);
			this.groupListBox.Name = "groupListBox";
			this.groupListBox.Size = new System.Drawing.Size(360, 206);
			this.groupListBox.TabIndex = 1;
			this.groupListBox.UseCompatibleStateImageBehavior = false;
			this.groupListBox.View = System.Windows.Forms.View.Details;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(219, 304);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(300, 304);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// showForSingleGroupOption
			// 
			this.showForSingleGroupOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.showForSingleGroupOption.AutoSize = true;
			this.showForSingleGroupOption.Location = new System.Drawing.Point(15, 281);
			this.showForSingleGroupOption.Name = "showForSingleGroupOption";
			this.showForSingleGroupOption.Size = new System.Drawing.Size(329, 17);
			this.showForSingleGroupOption.TabIndex = 4;
			this.showForSingleGroupOption.Text = "Only show this window if I am a member of more than one group.";
			this.showForSingleGroupOption.UseVisualStyleBackColor = true;
			// 
			// AcknowledgeForGroupWindow
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(387, 339);
			this.Controls.Add(this.showForSingleGroupOption);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.groupListBox);
			this.Controls.Add(this.explanationLabel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AcknowledgeForGroupWindow";
			this.Text = "Mark project dealt with for group";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public MiddleManagerWrapper.ManagerWrapper Manager
		{
			set
			{
				manager = value;
			}
			get
			{
				return manager;
			}
		}
		public MiddleManagerWrapper.ProjectWrapper Project
		{
			set
			{
				project = value;
			}
			get
			{
				return project;
			}
		}
		public AcknowledgeForGroupWindow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Replaces the icon loaded from resources by InitializeComponent.
			Icon = GlobalIcons.WindowIcon;

			// This is a little easier than radio buttons, but it's
			// just checking to see whether the option should be ticked.
			if (Interface.Config.ShowGroupAcknowledgeWindowFlag == 1)
			{
				showForSingleGroupOption.Checked = true;
			}
		}

		/// <summary>
		/// names and ids are parallel arrays; ids needs at least as many entries as names. Each
		/// item's Tag holds its id, and items start selected.
		/// </summary>
		public void SetAvailableGroups(string[] names, string[] ids)
		{
			for (int i = 0; i < names.Length; i++)
			{
				System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(names[i]);
				lvi.Tag = ids[i];
				lvi.Selected = true;
				groupListBox.Items.Add(lvi);
			}

			groupListBox.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
		}

		public string[] GetSelectedGroupIds()
		{
			System.Collections.Generic.List<string> ss = new System.Collections.Generic.List<string>();
			for (int i = 0; i < this.groupListBox.SelectedItems.Count; i++)
			{
				ss.Add((string)groupListBox.SelectedItems[i].Tag);
			}

			return ss.ToArray();
		}

		/// <summary>
		/// Continues past failures so every selected group is tried. A too-large request shows a
		/// message and makes the result false. A communication error is reported as cached and does
		/// not count as a failure. Other exceptions propagate, and the finally block still restores
		/// the cursor.
		/// </summary>
		public bool AckForSelected()
		{
			bool successful = true;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				for (int i =0; i < this.groupListBox.SelectedItems.Count; i++)
				{
					try
					{
						manager.AcknowledgeUpdate(project, (string)groupListBox.SelectedItems[i].Tag);
					}
					catch (MRequestTooBigException mrtbe)
					{
						MessageBox.Show("A message acknowledging receipt of this project could not be sent to the server.  " + mrtbe.Message,
							"Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						successful = false;
					}
					catch (MCommunicationException mce)
					{
						Interface.NotifyCacheableActionFailure(
							"A message acknowledging receipt of this project could not be sent to the server " +
							"at this time but will be saved until the server becomes available.  The error " +
							"was:\n\n" + mce.Message);
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			return successful;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// An empty list with nothing selected passes, acknowledges nothing, and closes with
			// OK.
			if (this.groupListBox.SelectedItems.Count == 0 && groupListBox.Items.Count != 0)
			{
				MessageBox.Show(this, "Select a group for which to mark this update dealt with.",
					"Select a group.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			// After a failed acknowledgement the dialog stays open and the config is not saved.
			if (this.AckForSelected())
			{
				// Config stores the checkbox as 1 for checked and 0 for unchecked, matching the
				// constructor's check.
				int newShowValue = 0;
				if (this.showForSingleGroupOption.Checked)
					newShowValue = 1;

				if (newShowValue != Interface.Config.ShowGroupAcknowledgeWindowFlag)
				{
					Interface.Config.ShowGroupAcknowledgeWindowFlag = newShowValue;
					Interface.Config.Save(Interface.ConfigFile);
				}

				this.DialogResult = DialogResult.OK;
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
