using System;
using MiddleManager;
using MiddleManagerWrapper;

// The updates of a project that the Manager sends; each is applied to the newest version of the
// project, so that what other users changed meanwhile stays.

[Serializable]
internal class AddNoteChange : ProjectChange
{
    readonly NoteRecord note;

    internal AddNoteChange(NoteRecord note)
    {
        this.note = note;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        NoteRecord added = Module1.Copy(note);
        added.IsStale = false;
        project.Notes.Add(added);
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}

[Serializable]
internal class FlagNoteChange : ProjectChange
{
    readonly string noteId;
    readonly int flagNumber;

    internal FlagNoteChange(string noteId, int flagNumber)
    {
        this.noteId = noteId;
        this.flagNumber = flagNumber;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        NoteRecord note = project.Notes.Find(n => n.ID == noteId);
        if (note != null)
            note.FlagNumber = flagNumber;
        return project;
    }
}

/// <summary>
/// The user has seen the project as it is now: its updates are dealt with.
/// </summary>
[Serializable]
internal class MarkViewedChange : ProjectChange
{
    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        project.LastViewed[manager.UserName] = DateTime.UtcNow;
        project.NeedsAcknowledge.Remove(manager.UserName);
        return project;
    }
}

/// <summary>
/// Sets fields by storage name: "Memo", "TopNotes", "Description", "DueTime" (native time) or a
/// custom field "_0".."_39". A null value clears the field.
/// </summary>
[Serializable]
internal class UpdateFieldChange : ProjectChange
{
    readonly string[] storageNames;
    readonly string[] values;

    internal UpdateFieldChange(string[] storageNames, string[] values)
    {
        this.storageNames = storageNames;
        this.values = values;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        for (int i = 0; i < storageNames.Length; i++)
        {
            string value = values[i];
            switch (storageNames[i])
            {
                case "Memo": project.Memo = value ?? ""; break;
                case "TopNotes": project.TopNotes = value ?? ""; break;
                case "Description": project.Description = value ?? ""; break;
                case "DueTime": project.DueTime = Module1.ToDateTime(long.Parse(value)).ToUniversalTime(); break;
                default:
                    if (value == null)
                        project.Fields.Remove(storageNames[i]);
                    else
                        project.Fields[storageNames[i]] = value;
                    break;
            }
        }
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}

[Serializable]
internal class AttachmentChange : ProjectChange
{
    readonly AttachmentRecord attachment;
    readonly bool remove;

    /// <summary>
    /// Adds the attachment (without its data), or replaces the one with its ID; or removes it.
    /// </summary>
    internal AttachmentChange(AttachmentRecord attachment, bool remove)
    {
        this.attachment = attachment;
        this.remove = remove;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        int index = project.Attachments.FindIndex(a => a.ID == attachment.ID);
        AttachmentRecord kept = Module1.Copy(attachment);
        kept.Data = null;
        if (remove)
        {
            if (index >= 0)
                project.Attachments.RemoveAt(index);
        }
        else if (index >= 0)
            project.Attachments[index] = kept;
        else
            project.Attachments.Add(kept);
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}

[Serializable]
internal class ChecklistChange : ProjectChange
{
    readonly string[] items;
    readonly bool[] isChecked;

    internal ChecklistChange(string[] items, bool[] isChecked)
    {
        this.items = items;
        this.isChecked = isChecked;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        project.Checklist.Clear();
        for (int i = 0; i < items.Length; i++)
            project.Checklist.Add(new ChecklistItemRecord { Text = items[i], Checked = isChecked[i] });
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}

/// <summary>
/// A step of the turn-in / evaluate / complete workflow, with the notification note it writes
/// and the alert it raises.
/// </summary>
[Serializable]
internal class WorkflowChange : ProjectChange
{
    internal enum Step { TurnIn, Complete, Accept, Reject }

    readonly Step step;
    readonly NoteRecord note;

    internal WorkflowChange(Step step, NoteRecord note)
    {
        this.step = step;
        this.note = note;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        UserRoleRight alert;
        switch (step)
        {
            case Step.TurnIn:
                project.IsTurnedIn = true;
                alert = UserRoleRight.AcknowledgesTurnIn;
                break;
            case Step.Reject:
                project.IsTurnedIn = false;
                alert = UserRoleRight.AcknowledgesUpdates;
                break;
            default:
                project.IsTurnedIn = false;
                project.IsComplete = true;
                alert = UserRoleRight.AcknowledgesCompletion;
                break;
        }
        project.Notes.Add(Module1.Copy(note));
        manager.MarkUpdated(project, alert);
        return project;
    }
}

/// <summary>
/// The update is dealt with for every member of a group.
/// </summary>
[Serializable]
internal class AcknowledgeChange : ProjectChange
{
    readonly string[] members;

    internal AcknowledgeChange(string[] members)
    {
        this.members = members;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        project.NeedsAcknowledge.RemoveAll(user => System.Array.IndexOf(members, user) >= 0);
        return project;
    }
}

[Serializable]
internal class ProjectTypeChange : ProjectChange
{
    readonly string projectType, projectTypeGroup;

    internal ProjectTypeChange(string projectType, string projectTypeGroup)
    {
        this.projectType = projectType;
        this.projectTypeGroup = projectTypeGroup;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        project.ProjectType = projectType;
        project.ProjectTypeGroup = projectTypeGroup;
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}

/// <summary>
/// Saves the Gantt chart as the project's newest version.
/// </summary>
[Serializable]
internal class GanttChartChange : ProjectChange
{
    readonly GanttChartRecord chart;

    internal GanttChartChange(GanttChartRecord chart)
    {
        this.chart = chart;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        project.GanttVersions.Add(Module1.Copy(chart));
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}

/// <summary>
/// New assignees and roles. A user given an empty role is taken off.
/// </summary>
[Serializable]
internal class ReassignChange : ProjectChange
{
    readonly System.Collections.Generic.List<AssigneeRecord> assignees;

    internal ReassignChange(System.Collections.Generic.List<AssigneeRecord> assignees)
    {
        this.assignees = assignees;
    }

    internal override ProjectRecord Apply(ProjectRecord project, NativeManager manager)
    {
        // An empty role stands for removal.
        project.Assignees = Module1.Copy(assignees).FindAll(a => System.Array.IndexOf(a.Role.Rights, true) >= 0);
        manager.MarkUpdated(project, UserRoleRight.AcknowledgesUpdates);
        return project;
    }
}
