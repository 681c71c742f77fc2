using System;
using System.Collections.Generic;
using MiddleManager;
using MiddleManagerDll;

namespace MiddleManagerWrapper
{
	public partial class ProjectWrapper
	{
		internal unsafe ProjectWrapper (ProjectRecord project) : this(Module1.NewHandle<Project>(project))
		{
		}

		/// <summary>
		/// The project's data; replaced when the Manager updates the project.
		/// </summary>
		internal unsafe ProjectRecord Record
		{
			get { return Module1.Get<ProjectRecord>(WrappedProject); }
			set { Module1.Set(WrappedProject, value); }
		}

		public string ID => Record.ID;
		public string Title => Record.Title;
		public string Description => Record.Description;
		public string Memo => Record.Memo;
		public string TopNotes => Record.TopNotes;
		public string Creator => Record.Creator;
		public string UserGroup => Record.Group;
		public string ParentID => Record.ParentID;
		public string ProjectType => Record.ProjectType;
		public string ProjectTypeGroup => Record.ProjectTypeGroup;
		public DateTime CreatedTime => Record.CreatedTime.ToLocalTime();
		public DateTime ModifiedTime => Record.ModifiedTime.ToLocalTime();
		public DateTime DueDate => Record.DueTime.ToLocalTime();
		public bool IsComplete => Record.IsComplete;
		public bool IsTurnedIn => Record.IsTurnedIn;

		/// <summary>
		/// A field's value by storage name: "Memo", or a custom field "_0".."_39". A field with no
		/// value does not exist and throws.
		/// </summary>
		public string GetFieldValue (string storageName)
		{
			string value;
			if (storageName == "Memo")
				return Record.Memo;
			if (!Record.Fields.TryGetValue(storageName, out value))
				throw new ArgumentException("The field " + storageName + " does not exist in project " + ID + ".");
			return value;
		}

		public int NoteCount => Record.Notes.Count;

		/// <summary>
		/// Notes are kept oldest first; the caller disposes the copy.
		/// </summary>
		public NoteWrapper GetNote (int index)
		{
			return new NoteWrapper(Module1.Copy(Record.Notes[index]));
		}

		public int AttachmentCount => Record.Attachments.Count;

		public int ChecklistItemCount => Record.Checklist.Count;

		public string GetChecklistItem (int index)
		{
			return Record.Checklist[index].Text;
		}

		public bool GetChecklistItemChecked (int index)
		{
			return Record.Checklist[index].Checked;
		}

		public int AssigneeCount => Record.Assignees.Count;

		/// <summary>
		/// A user name, or "Group" and an assignee group's Guid.
		/// </summary>
		public string GetAssignee (int index)
		{
			return Record.Assignees[index].Key;
		}

		/// <summary>
		/// -1 when the project has no such assignee.
		/// </summary>
		public int GetAssigneeIndex (string assignee)
		{
			return Record.Assignees.FindIndex(a => a.Key == assignee);
		}

		/// <summary>
		/// A copy the caller owns.
		/// </summary>
		public UserRoleWrapper GetAssigneeRoleCopy (int index)
		{
			return new UserRoleWrapper(Module1.Copy(Record.Assignees[index].Role));
		}

		public UserRoleWrapper GetAssigneeRoleCopy (string assignee)
		{
			return GetAssigneeRoleCopy(GetAssigneeIndex(assignee));
		}
	}
}
