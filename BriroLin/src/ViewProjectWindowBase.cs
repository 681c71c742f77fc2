/*
 * Shows one project in a form and writes the user's edits back through the manager wrapper.
 * SetProject takes ownership of the project, records when the user last saw it and calls
 * ShowProject. ShowProject fills the project control, custom fields, attachments, hierarchy, notes
 * and status line from the project and from the user's effective role. Edits stay in the controls
 * until SaveChanges compares them with the project and sends only what differs; it runs before a
 * reload, a type change or the Gantt chart, and on closing. Most actions that reach the server
 * catch communication errors, then refresh the part they touched and the status, which also tells
 * the owning interface that the project changed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BriroLin.Projects;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// A project's window: its details, notes and attachments, shown and changed as the user's
    /// role allows. It owns the project it shows.
    /// </summary>
    internal class ViewProjectWindowBase : Form
    {
        /// <summary>
        /// Set only by SetProject. SetProject must run before any refresh or handler, since most of
        /// them read this field and project without a null check.
        /// </summary>
        private ManagerWrapper manager = null;
        /// <summary>
        /// Owned by the window: it is disposed in Dispose and when HandleProjectUpdate replaces it.
        /// It is null before SetProject and after disposal, and SaveChanges and HandleProjectUpdate
        /// check for that.
        /// </summary>
        private ProjectWrapper project = null;
        /// <summary>
        /// Used to open other projects and told of every status refresh; UpdateStatus skips the
        /// notice while this is null.
        /// </summary>
        private Interface owningInterface = null;
        /// <summary>
        /// When the user had last seen the project before this window opened it: newer notes by
        /// others are the updates.
        /// </summary>
        private DateTime lastViewedBefore = DateTime.MinValue;
        /// <summary>
        /// Gates the drag-and-drop handlers directly and the menu item through the property; off by
        /// default, matching the menu item's initial disabled state.
        /// </summary>
        private bool allowAttachments = false;
        /// <summary>
        /// What each custom field showed when the project was shown, or was last sent: a field is
        /// sent only when the user changed this.
        /// </summary>
        private string[] shownFieldValues = new string[40];

        /// <summary>
        /// Raised at the end of every ShowProject, after all parts are refreshed, so listeners see
        /// the new title and state.
        /// </summary>
        public event EventHandler ProjectChanged;
        /// <summary>
        /// Also raised at the end of ShowProject, because each showing reads the effective role
        /// again.
        /// </summary>
        public event EventHandler RolesChanged;

        /// <summary>
        /// Builds the controls only; nothing is shown until SetProject supplies the project.
        /// </summary>
        public ViewProjectWindowBase()
        {
            InitializeComponent();
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
        }

        public ProjectWrapper Project
        {
            get { return project; }
        }

        /// <summary>
        /// Whether files may be added, by dropping them or from the menu.
        /// </summary>
        public bool AllowAttachments
        {
            get { return allowAttachments; }
            // Keeps the field and the menu item in step; the drag-and-drop overrides read the
            // field.
            set
            {
                allowAttachments = value;
                addAttachmentMenuItem.Enabled = value;
            }
        }

        /// <summary>
        /// Shows the project, which the window owns from now on, and records that the user has
        /// seen it.
        /// </summary>
        internal void SetProject(Interface owningInterface, ManagerWrapper manager, ProjectWrapper project)
        {
            // Stored before ShowProject because it and every refresh method read these fields.
            this.owningInterface = owningInterface;
            this.manager = manager;
            this.project = project;
            // Read before MarkViewed so the earlier time survives; read afterwards it would be
            // about now, and no note would throb as new.
            lastViewedBefore = manager.GetLastViewed(project);
            try
            {
                manager.MarkViewed(project);
            }
            catch (MCommunicationException) { }
            ShowProject();
        }

        /// <summary>
        /// Shows the project as another user changed it; the window keeps a copy.
        /// </summary>
        internal void HandleProjectUpdate(ProjectWrapper updated)
        {
            // Updates for other projects, or ones arriving before SetProject, are ignored.
            if (project == null || updated.ID != project.ID)
                return;
            // The user's unsent edits go out first, because ShowProject below overwrites the
            // controls with the reloaded values.
            SaveChanges();
            ProjectWrapper old = project;
            // The window fetches its own copy by ID rather than keeping the passed object. If the
            // lookup finds nothing, the current object stays, so only a replaced object is
            // disposed.
            project = manager.GetProjectByID(updated.ID) ?? old;
            if (project != old)
                old.Dispose();
            ShowProject();
        }

        /// <summary>
        /// Returns a role that callers dispose, which is why each caller wraps it in using; the
        /// role set it came from is disposed here.
        /// </summary>
        private UserRoleWrapper EffectiveRole()
        {
            using (UserRoleSetWrapper roles = manager.GetEffectiveRole(project, manager.UserName))
                return roles.GetEffectiveRole();
        }

        private void ShowProject()
        {
            // The title goes to both the caption and the label.
            Text = project.Title + " - BriroLin";
            titleLabel.Text = project.Title;
            // The role is read fresh on each showing, so rights changed elsewhere take effect
            // after a reload.
            using (UserRoleWrapper role = EffectiveRole())
            {
                projectControl.Memo = project.Memo;
                projectControl.TopNotes = project.TopNotes;
                projectControl.Description = project.Description;
                projectControl.DueDate = project.DueDate;
                projectControl.MemoAndTopNotesEnabled = role.CanUpdateFields;
                projectControl.IsDescriptionReadOnly = !role.CanChangeTitle;
                projectControl.IsDueDateReadonly = !role.CanChangeDueDate;
                // Flagging is offered whatever the role.
                projectControl.AllowFlagNotes = true;
                projectControl.AllowAttachmentSave = role.CanOpenAttachments;
                projectControl.AllowChangeAttachmentVisibility = role.CanAttachFiles;
                // One right enables both the typing box and its button.
                noteBox.Enabled = addNoteButton.Enabled = role.CanAddNotes;
            }
            // The remaining parts load from the project and the manager; UpdateStatus comes last
            // because it also notifies the owning interface.
            ShowCustomFields();
            ShowAttachments();
            ShowHierarchy();
            UpdateNotes();
            UpdateStatus();
            if (ProjectChanged != null)
                ProjectChanged(this, EventArgs.Empty);
            if (RolesChanged != null)
                RolesChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The project type's fields with the project's values, editable as the role allows; or
        /// the message that says why there are none.
        /// </summary>
        private void ShowCustomFields()
        {
            // The previous definition belongs to this window and is disposed before the rebuild;
            // clearing the property keeps Dispose from disposing it a second time.
            if (customFields.ActiveProjectDefinition != null)
                customFields.ActiveProjectDefinition.Dispose();
            customFields.ActiveProjectDefinition = null;
            // The type menu is rebuilt on every showing so it lists the current groups'
            // definitions and checks the project's type.
            projectTypeMenuItem.DropDownItems.Clear();
            // The (none) item has no Tag, which projectTypeItem_Click takes as clearing the type.
            ToolStripMenuItem noneItem = new ToolStripMenuItem("(none)", null, projectTypeItem_Click);
            noneItem.Checked = project.ProjectType == null;
            projectTypeMenuItem.DropDownItems.Add(noneItem);
            for (int i = 0; i < manager.GroupCount; i++)
            {
                string group = manager.GetGroupName(i);
                // Each definition is disposed as soon as its menu item holds its name and group.
                foreach (ProjectDefinitionWrapper definition in manager.LoadProjectDefinitions(group))
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(definition.Name + " (" + group + ")", null, projectTypeItem_Click);
                    // Tag holds the name then the group; projectTypeItem_Click reads them by these
                    // positions.
                    item.Tag = new string[] { definition.Name, group };
                    // A type matches on both name and group, because the same name can be listed
                    // under more than one group.
                    item.Checked = definition.Name == project.ProjectType && group == project.ProjectTypeGroup;
                    projectTypeMenuItem.DropDownItems.Add(item);
                    definition.Dispose();
                }
            }
            if (project.ProjectType == null)
            {
                // A count above 1 means at least one definition besides (none). For example, two
                // groups with one type each give a count of 3, so the user is asked to pick; with
                // no definitions only (none) exists, so the user is asked to create one.
                customFields.SetMessage(projectTypeMenuItem.DropDownItems.Count > 1 ? CustomFields.MessageType.SelectProjectType : CustomFields.MessageType.CreateAProjectType);
                return;
            }
            // The project can name a type that is no longer found; that case gets its own message.
            ProjectDefinitionWrapper projectType = Util.GetProjectDefinition(manager, project.ProjectType, project.ProjectTypeGroup);
            if (projectType == null)
            {
                customFields.SetMessage(CustomFields.MessageType.UnknownProject);
                return;
            }
            customFields.SetMessage(CustomFields.MessageType.None);
            // Fields are editable only with the update-fields right, and SaveChanges skips them
            // when they are not.
            using (UserRoleWrapper role = EffectiveRole())
                customFields.FieldsEnabled = role.CanUpdateFields;
            customFields.ActiveProjectDefinitionGroup = project.ProjectTypeGroup;
            // The definition stays in customFields until the next ShowCustomFields or Dispose, and
            // either one disposes it.
            customFields.ActiveProjectDefinition = projectType;
            // Values go in before the snapshot, so the snapshot holds what the control actually
            // displays. SaveChanges then compares against the displayed text rather than the raw
            // project values.
            customFields.SetFieldValues(FieldValues());
            for (int i = 0; i < shownFieldValues.Length; i++)
                shownFieldValues[i] = customFields.GetFieldValue(i);
        }

        /// <summary>
        /// The custom field values by number; null where a field has none.
        /// </summary>
        private string[] FieldValues()
        {
            // Fields are numbered 0 to 39 and stored on the project under names such as _0 and
            // _39.
            string[] values = new string[40];
            for (int i = 0; i < values.Length; i++)
            {
                // A field the project lacks throws ArgumentException and stays null, so one
                // missing field does not stop the rest.
                try
                {
                    values[i] = project.GetFieldValue("_" + i);
                }
                catch (ArgumentException) { }
            }
            return values;
        }

        private void projectTypeItem_Click(object sender, EventArgs e)
        {
            // Tag is null for the (none) item, which clears both the type and the group.
            string[] type = (string[])((ToolStripMenuItem)sender).Tag;
            try
            {
                // Pending edits go out before the type change, because ShowCustomFields below
                // refills the fields for the new type and would drop them.
                SaveChanges();
                manager.SetProjectType(project, type == null ? null : type[0], type == null ? null : type[1]);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, "Can't change the project type", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (MCommunicationException ex)
            {
                // The message tells the user the change is held until the server can be reached;
                // the window still refreshes below.
                Interface.NotifyCacheableActionFailure("The project type could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
            }
            // Runs whatever the outcome, so the menu checks and fields show the type the project
            // now has.
            ShowCustomFields();
            UpdateStatus();
        }

        private void ShowAttachments()
        {
            projectControl.ClearAttachments();
            // The remove right is asked for each attachment; hidden attachments are still listed,
            // with their hidden state passed along.
            for (int i = 0; i < project.AttachmentCount; i++)
            {
                AttachmentWrapper attachment = manager.GetAttachment(project, i);
                projectControl.AddAttachment(attachment, manager.CanRemoveAttachment(project, attachment), attachment.IsHidden);
            }
        }

        private void ShowHierarchy()
        {
            hierarchyControl.ClearProjects();
            // A parent that cannot be loaded is left out. The project itself is always added, in
            // red, with its children in gray under it.
            ProjectWrapper parent = project.ParentID == null ? null : manager.GetProjectByID(project.ParentID);
            if (parent != null)
            {
                // The parent goes in with no parent of its own, so it is the top row; it is
                // disposed once its details are copied.
                hierarchyControl.AddProject(parent.ID, parent.Title, null, Color.Gray, parent.IsComplete);
                parent.Dispose();
            }
            hierarchyControl.AddProject(project.ID, project.Title, project.ParentID, Color.Red, project.IsComplete);
            // Each child is disposed after its ID, title and state are copied into the control.
            foreach (ProjectWrapper child in manager.GetChildProjects(project))
            {
                hierarchyControl.AddProject(child.ID, child.Title, project.ID, Color.Gray, child.IsComplete);
                child.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the notes, oldest at the bottom: updates since the user last saw the project
        /// throb, and notifications seen before are hidden when the box asks for user notes only.
        /// </summary>
        public void UpdateNotes()
        {
            // Inverts the box's name-to-number table so that a note's flag number can be labelled.
            Dictionary<int, string> flagNames = new Dictionary<int, string>();
            foreach (KeyValuePair<string, int> flag in NotesBox.GetFlagNumbersByName())
                flagNames[flag.Value] = flag.Key;
            int count = project.NoteCount;
            string[] titles = new string[count];
            string[] texts = new string[count];
            bool[] throbbing = new bool[count];
            bool[] hidden = new bool[count];
            string[] ids = new string[count];
            for (int i = 0; i < count; i++)
            {
                using (NoteWrapper note = project.GetNote(i))
                {
                    // The timestamp uses the current culture's general short format; only
                    // notifications also carry their title.
                    titles[i] = note.Author + " - " + note.Timestamp.ToString("g") + (note.IsNotification ? " - " + note.Title : "");
                    // Flag 0 means unflagged, and a number with no name gets no label.
                    if (note.FlagNumber != 0 && flagNames.ContainsKey(note.FlagNumber))
                        titles[i] += " - Flag: " + flagNames[note.FlagNumber];
                    texts[i] = note.Text;
                    // A note is new when it is later than the time saved in SetProject and its
                    // author is someone else. For example, with a last view at 9:00, another
                    // user's note at 9:05 throbs, while the user's own note at 9:05 does not.
                    bool isNew = note.Timestamp > lastViewedBefore && note.Author != manager.UserName;
                    throbbing[i] = isNew;
                    // With user notes only switched on, just the notifications already seen are
                    // hidden; a new notification stays visible.
                    hidden[i] = projectControl.ShowUserNotesOnly && note.IsNotification && !isNew;
                    ids[i] = note.ID;
                }
            }
            // IDs in the titles and texts are replaced with contact and group names before the
            // notes are built.
            NotesBox.SubstituteContactAndGroupNamesForIds(manager, titles);
            NotesBox.SubstituteContactAndGroupNamesForIds(manager, texts);
            Note[] notes = new Note[count];
            for (int i = 0; i < count; i++)
                notes[i] = new Note(titles[i], texts[i], throbbing[i], hidden[i], ids[i]);
            // The scroll position is read before SetNotes and restored after it, so a refresh
            // keeps the view in place; a negative index means there is nothing to restore.
            int noteIndex, pixelsFromTopOfNote;
            projectControl.GetCurrentlyViewedNote(out noteIndex, out pixelsFromTopOfNote);
            projectControl.SetNotes(notes);
            if (noteIndex >= 0)
                projectControl.SetCurrentlyViewedNote(noteIndex, pixelsFromTopOfNote);
        }

        /// <summary>
        /// Shows the project's state in the status line and in the main window's lists.
        /// </summary>
        public void UpdateStatus()
        {
            // The order of the checks matters: complete wins over turned in, which wins over
            // overdue. A complete project past its due date therefore shows Complete, not Overdue.
            string status = "Due " + project.DueDate.ToShortDateString();
            if (project.IsComplete)
                status += " - Complete";
            else if (project.IsTurnedIn)
                status += " - Turned in, waiting for evaluation";
            else if (project.DueDate < DateTime.Now)
                status += " - Overdue";
            status += " - Created by " + project.Creator + " on " + project.CreatedTime.ToShortDateString() + " - Version " + project.Version;
            projectControl.Status = status;
            // Each status refresh also pushes the project to the main window's lists, so every
            // action that ends in UpdateStatus updates them too.
            if (owningInterface != null)
                owningInterface.NotifyThatProjectWasUpdated(new ProjectWrapper[] { project });
        }

        /// <summary>
        /// Sends the memo, top notes, description and due date where the user changed them.
        /// </summary>
        private void SaveChanges()
        {
            // Nothing is sent before SetProject or after Dispose.
            if (project == null)
                return;
            try
            {
                List<string> names = new List<string>();
                List<string> values = new List<string>();
                // Memo and top notes go together whenever either one changed, in the same
                // UpdateField call as any changed custom fields.
                if (projectControl.Memo != project.Memo || projectControl.TopNotes != project.TopNotes)
                {
                    names.AddRange(new string[] { "Memo", "TopNotes" });
                    values.AddRange(new string[] { projectControl.Memo, projectControl.TopNotes });
                }
                // Only a shown type with editable fields is checked, so read-only fields are never
                // sent.
                if (customFields.ActiveProjectDefinition != null && customFields.FieldsEnabled)
                {
                    // Checks fields up to the definition's highest used number; a null value is
                    // never sent.
                    for (int i = 0; i <= customFields.ActiveProjectDefinition.GetHighestUsedFieldNumber(); i++)
                    {
                        string value = customFields.GetFieldValue(i);
                        if (value != null && value != shownFieldValues[i])
                        {
                            names.Add("_" + i);
                            values.Add(value);
                            // The snapshot is updated as each field is queued, so a second save
                            // with no new edits sends nothing.
                            shownFieldValues[i] = value;
                        }
                    }
                }
                // All queued fields go in one request; an empty list makes no call.
                if (names.Count > 0)
                    manager.UpdateField(project, names.ToArray(), values.ToArray());
                // Description and due date each go in their own call after the fields; an
                // exception in one skips the later calls.
                if (projectControl.Description != project.Description)
                    manager.ChangeDescription(project, projectControl.Description);
                // The due date is compared by day only and skipped while read-only. A change in
                // time of day alone is not sent.
                if (!projectControl.IsDueDateReadonly && projectControl.DueDate.Date != project.DueDate.Date)
                    manager.ChangeDueDate(project, projectControl.DueDate);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, "Can't change the project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (MRequestTooBigException ex)
            {
                // A request that is too big gets an error box and no held-for-later notice.
                MessageBox.Show(this, "The changes could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (MCommunicationException ex)
            {
                Interface.NotifyCacheableActionFailure("The changes could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
            }
        }

        /// <summary>
        /// Bound to Ctrl+S; the status refresh afterwards shows the new version and updates the
        /// main lists.
        /// </summary>
        private void saveMenuItem_Click(object sender, EventArgs e)
        {
            SaveChanges();
            UpdateStatus();
        }

        private void addNoteButton_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only text is not sent.
            if (noteBox.Text.Trim().Length == 0)
                return;
            try
            {
                manager.AddNote(project, noteBox.Text);
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, "Can't add the note", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // These returns keep the typed text so the user can retry or shorten it. After a
                // communication failure the note is reported as held, and the box is cleared as if
                // it had been sent.
                return;
            }
            catch (MRequestTooBigException ex)
            {
                MessageBox.Show(this, "The note could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (MCommunicationException ex)
            {
                Interface.NotifyCacheableActionFailure("The note could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
            }
            noteBox.Text = "";
            UpdateNotes();
            UpdateStatus();
        }

        private void projectControl_FlagNoteRequested(object sender, NoteFlagRequestedEventArgs e)
        {
            try
            {
                // RequestId identifies the note to the manager.
                manager.FlagNote(project, e.Note.RequestId, e.FlagNumber);
            }
            catch (MCommunicationException ex)
            {
                Interface.NotifyCacheableActionFailure("The flag could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
            }
            // Notes are rebuilt so the flag label appears whatever the outcome.
            UpdateNotes();
        }

        private void projectControl_ShowUserNotesOnlyChanged(object sender, EventArgs e)
        {
            UpdateNotes();
        }

        /// <summary>
        /// Typing in the notes searches them.
        /// </summary>
        private void projectControl_KeyPressedInNotes(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace and Enter stay with the notes. Any other key
            // moves focus to the find box, is appended there, and leaves the caret at the end.
            if (char.IsControl(e.KeyChar))
                return;
            findBox.Focus();
            findBox.Text += e.KeyChar;
            findBox.SelectionStart = findBox.Text.Length;
        }

        private void findButton_Click(object sender, EventArgs e)
        {
            // An empty box does nothing; a failed search reports the text it looked for.
            if (findBox.Text.Length > 0 && !projectControl.SearchAndSelectInNotes(findBox.Text, false))
                MessageBox.Show(this, "\"" + findBox.Text + "\" was not found in the notes.", "Find", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void findBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key keeps the text box from also handling Enter.
                e.SuppressKeyPress = true;
                findButton_Click(sender, e);
            }
        }

        private void AttachFile(string path)
        {
            try
            {
                // The whole file is read into memory and sent under its name without the folder.
                manager.AddAttachment(project, Path.GetFileName(path), File.ReadAllBytes(path));
            }
            catch (UnauthorizedAccessException ex)
            {
                MessageBox.Show(this, ex.Message, "Can't attach the file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException ex)
            {
                MessageBox.Show(this, ex.Message, "Can't read the file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (MCommunicationException ex)
            {
                MessageBox.Show(this, "The file could not be sent to the server.  The error was:\n\n" + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Refreshed after every outcome, once per file when several are attached.
            ShowAttachments();
            UpdateStatus();
        }

        private void addAttachmentMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // Each chosen file is attached on its own, so one failure does not stop the
                // others.
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    foreach (string path in dialog.FileNames)
                        AttachFile(path);
            }
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            // Copy is shown only for file drops while attachments are allowed; anything else gets
            // no drop.
            e.Effect = allowAttachments && e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            // Checked again on drop, so nothing is attached unless attachments are allowed and
            // files are present.
            if (allowAttachments && e.Data.GetDataPresent(DataFormats.FileDrop))
                foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
                    AttachFile(path);
        }

        /// <summary>
        /// Opens the attachment from a copy in the temporary folder, or saves it where the user
        /// chooses.
        /// </summary>
        private void projectControl_AttachmentRequested(object sender, AttachmentRequestEventArgs e)
        {
            string path;
            if (e.SaveToFile)
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.FileName = e.Attachment.FileName;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                        return;
                    path = dialog.FileName;
                }
            }
            else
            {
                // Each attachment gets its own folder under the temporary path, named by its ID.
                // Two attachments with the same file name therefore do not overwrite each other,
                // and CreateDirectory leaves an existing folder as it is.
                string folder = Path.Combine(Path.GetTempPath(), "BriroLin", e.Attachment.ID);
                Directory.CreateDirectory(folder);
                path = Path.Combine(folder, e.Attachment.FileName);
            }
            try
            {
                // The data is loaded only for the write and uncached straight after it.
                e.Attachment.LoadData();
                File.WriteAllBytes(path, e.Attachment.GetDataBytesCopy());
                e.Attachment.UncacheData();
                if (!e.SaveToFile)
                    Process.Start(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "The attachment could not be " + (e.SaveToFile ? "saved" : "opened") + ": " + ex.Message, "Attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void projectControl_AttachmentRemoved(object sender, AttachmentEventArgs e)
        {
            try
            {
                // The attachment is looked up again by index and disposed after its removal.
                using (AttachmentWrapper attachment = manager.GetAttachment(project, e.AttachmentIndex))
                    manager.RemoveAttachment(project, attachment);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is MCommunicationException)
            {
                MessageBox.Show(this, ex.Message, "Can't remove the attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Rebuilt whatever the outcome, so the list matches the project.
            ShowAttachments();
            UpdateStatus();
        }

        private void projectControl_AttachmentVisibilityChanged(object sender, AttachmentVisibilityChangedEventArgs e)
        {
            try
            {
                // The control reports visibility, and the manager is given the opposite as hidden.
                manager.SetAttachmentHidden(project, e.Attachment, !e.IsVisible);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is MCommunicationException)
            {
                MessageBox.Show(this, ex.Message, "Can't change the attachment", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On failure the list is rebuilt so the control returns to the stored state; on
                // success the control already shows the change.
                ShowAttachments();
            }
            UpdateStatus();
        }

        private void hierarchyControl_ProjectOpenRequested(object sender, ProjectHierarchyControl.ProjectOpenEventArgs e)
        {
            // Opening the project already shown does nothing.
            if (e.ProjectID == project.ID)
                return;
            ProjectWrapper other = manager.GetProjectByID(e.ProjectID);
            if (other == null)
                MessageBox.Show(this, "This project could not be opened.", "Could not open project", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                owningInterface.OpenViewProjectWindow(other, true);
        }

        private void hierarchyControl_Expanded(object sender, EventArgs e)
        {
            // Brings the expanded hierarchy in front of the controls it overlaps.
            hierarchyControl.BringToFront();
        }

        private void newChildProjectMenuItem_Click(object sender, EventArgs e)
        {
            using (NewProjectWindow window = new NewProjectWindow())
            {
                window.Manager = manager;
                // The new project is made a child of this one.
                window.ParentProjectID = project.ID;
                if (window.ShowDialog(this) == DialogResult.OK)
                {
                    // The main lists get the new project before it is disposed; the hierarchy is
                    // then reloaded so the child appears.
                    owningInterface.NotifyThatProjectWasUpdated(new ProjectWrapper[] { window.CreatedProject });
                    window.CreatedProject.Dispose();
                    ShowHierarchy();
                }
            }
        }

        /// <summary>
        /// Makes a new project from this one with the parts chosen, and opens it.
        /// </summary>
        private void copyProjectMenuItem_Click(object sender, EventArgs e)
        {
            using (CopyProjectWindow window = new CopyProjectWindow())
            {
                if (window.ShowDialog(this) != DialogResult.OK)
                    return;
                CopyProjectOptions options = window.Options;
                ProjectWrapper copy;
                try
                {
                    // Each chosen option maps to one argument; only communication errors are
                    // caught.
                    copy = manager.CopyProject(project, options.CopyNotesAndProjectHistory, options.CopyChecklist, options.ClearChecklistItems,
                        options.CopyGanttChart, options.CopyFieldValues, options.CopyUsersAndRoles);
                }
                catch (MCommunicationException ex)
                {
                    MessageBox.Show(this, "The project could not be copied.  The error was:\n\n" + ex.Message, "Could not copy project", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The copy goes to the main lists, then opens in its own window.
                owningInterface.NotifyThatProjectWasUpdated(new ProjectWrapper[] { copy });
                owningInterface.OpenViewProjectWindow(copy, false);
            }
        }

        /// <summary>
        /// Ticks and adds checklist items, as the role allows, and sends the list back.
        /// </summary>
        private void checklistMenuItem_Click(object sender, EventArgs e)
        {
            using (Checklist window = new Checklist())
            {
                // The dialog starts with the current items and ticks; whether they can be changed
                // comes from the role's checklist right.
                for (int i = 0; i < project.ChecklistItemCount; i++)
                    window.AddItem(project.GetChecklistItem(i), project.GetChecklistItemChecked(i));
                using (UserRoleWrapper role = EffectiveRole())
                    window.UserAuthorizedToChange = role.CanUpdateChecklist;
                // Cancelling sends nothing.
                if (window.ShowDialog(this) != DialogResult.OK)
                    return;
                string[] items;
                bool[] isChecked;
                window.GetItems(out items, out isChecked);
                try
                {
                    // The full list of items and ticks is sent, not only the changes.
                    manager.SetChecklist(project, items, isChecked);
                }
                catch (MRequestTooBigException ex)
                {
                    MessageBox.Show(this, "The checklist could not be sent to the server.  " + ex.Message, "Can not send to server", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (MCommunicationException ex)
                {
                    Interface.NotifyCacheableActionFailure("The checklist could not be sent to the server at this time but will be saved until the server becomes available.  The error was:\n\n" + ex.Message);
                }
                // Notes and status are refreshed whatever the outcome.
                UpdateNotes();
                UpdateStatus();
            }
        }

        /// <summary>
        /// Marks the update dealt with for the members of the user's groups; with only one group
        /// and the option set to show the window only for several, it is done at once.
        /// </summary>
        private void acknowledgeMenuItem_Click(object sender, EventArgs e)
        {
            // The same array of group names goes in both arguments of SetAvailableGroups.
            string[] groups = new string[manager.GroupCount];
            for (int i = 0; i < groups.Length; i++)
                groups[i] = manager.GetGroupName(i);
            using (AcknowledgeForGroupWindow window = new AcknowledgeForGroupWindow())
            {
                window.Manager = manager;
                window.Project = project;
                window.SetAvailableGroups(groups, groups);
                // With the config flag at 1 and a single group, the window is never shown.
                // CreateControl builds its controls so AckForSelected can run on them at once.
                if (Interface.Config.ShowGroupAcknowledgeWindowFlag == 1 && groups.Length == 1)
                {
                    window.CreateControl();
                    window.AckForSelected();
                }
                else
                    window.ShowDialog(this);
            }
            // The main lists are told whether or not the window was cancelled.
            owningInterface.NotifyThatProjectWasUpdated(new ProjectWrapper[] { project });
        }

        private void ganttChartMenuItem_Click(object sender, EventArgs e)
        {
            // Edits go out before the chart opens; notes and status are refreshed after it closes.
            SaveChanges();
            using (BriroLin.Gantt.GanttWindow window = new BriroLin.Gantt.GanttWindow())
            {
                window.SetProject(manager, project, 0);
                window.ShowDialog(this);
            }
            UpdateNotes();
            UpdateStatus();
        }

        private void projectIdMenuItem_Click(object sender, EventArgs e)
        {
            using (ProjectIdWindow window = new ProjectIdWindow())
            {
                window.ProjectID = project.ID;
                window.ShowDialog(this);
            }
        }

        private void closeMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A failed send is reported inside SaveChanges and does not keep the form open.
            SaveChanges();
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The project is disposed once and set to null, so SaveChanges and HandleProjectUpdate
            // do nothing afterwards; the shown type definition is disposed with it.
            if (disposing && project != null)
            {
                project.Dispose();
                project = null;
                if (customFields.ActiveProjectDefinition != null)
                    customFields.ActiveProjectDefinition.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the menu, panels and controls and hooks up every event handler.
        /// Controls added later dock first: the menu, top panel, bottom panel and fields panel take
        /// their edges before projectControl fills the rest. The attach item starts disabled until
        /// AllowAttachments turns it on.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.projectMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAttachmentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newChildProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checklistMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.acknowledgeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectIdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ganttChartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customFields = new BriroLin.Projects.CustomFields();
            this.topPanel = new System.Windows.Forms.Panel();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.hierarchyControl = new BriroLin.ProjectHierarchyControl();
            this.titleLabel = new System.Windows.Forms.Label();
            this.findBox = new System.Windows.Forms.TextBox();
            this.findButton = new System.Windows.Forms.Button();
            this.projectControl = new BriroLin.ProjectControl();
            this.noteBox = new System.Windows.Forms.TextBox();
            this.addNoteButton = new System.Windows.Forms.Button();
            this.menuStrip.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(934, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // projectMenu
            // 
            this.projectMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveMenuItem,
            this.addAttachmentMenuItem,
            this.checklistMenuItem,
            this.ganttChartMenuItem,
            this.projectTypeMenuItem,
            this.acknowledgeMenuItem,
            this.newChildProjectMenuItem,
            this.copyProjectMenuItem,
            this.projectIdMenuItem,
            this.closeMenuItem});
            this.projectMenu.Name = "projectMenu";
            this.projectMenu.Text = "&Project";
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Name = "saveMenuItem";
            this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveMenuItem.Text = "&Save Changes";
            this.saveMenuItem.Click += new System.EventHandler(this.saveMenuItem_Click);
            // 
            // addAttachmentMenuItem
            // 
            this.addAttachmentMenuItem.Enabled = false;
            this.addAttachmentMenuItem.Name = "addAttachmentMenuItem";
            this.addAttachmentMenuItem.Text = "&Attach File...";
            this.addAttachmentMenuItem.Click += new System.EventHandler(this.addAttachmentMenuItem_Click);
            // 
            // checklistMenuItem
            // 
            this.checklistMenuItem.Name = "checklistMenuItem";
            this.checklistMenuItem.Text = "C&hecklist...";
            this.checklistMenuItem.Click += new System.EventHandler(this.checklistMenuItem_Click);
            // 
            // ganttChartMenuItem
            // 
            this.ganttChartMenuItem.Name = "ganttChartMenuItem";
            this.ganttChartMenuItem.Text = "&Gantt Chart...";
            this.ganttChartMenuItem.Click += new System.EventHandler(this.ganttChartMenuItem_Click);
            // 
            // projectTypeMenuItem
            // 
            this.projectTypeMenuItem.Name = "projectTypeMenuItem";
            this.projectTypeMenuItem.Text = "Project &Type";
            // 
            // customFields
            // 
            this.customFields.Dock = System.Windows.Forms.DockStyle.Right;
            this.customFields.Name = "customFields";
            this.customFields.Size = new System.Drawing.Size(361, 500);
            this.customFields.TabIndex = 8;
            // 
            // acknowledgeMenuItem
            // 
            this.acknowledgeMenuItem.Name = "acknowledgeMenuItem";
            this.acknowledgeMenuItem.Text = "&Mark Dealt With For Group...";
            this.acknowledgeMenuItem.Click += new System.EventHandler(this.acknowledgeMenuItem_Click);
            // 
            // newChildProjectMenuItem
            // 
            this.newChildProjectMenuItem.Name = "newChildProjectMenuItem";
            this.newChildProjectMenuItem.Text = "New &Child Project...";
            this.newChildProjectMenuItem.Click += new System.EventHandler(this.newChildProjectMenuItem_Click);
            // 
            // copyProjectMenuItem
            // 
            this.copyProjectMenuItem.Name = "copyProjectMenuItem";
            this.copyProjectMenuItem.Text = "C&opy Project...";
            this.copyProjectMenuItem.Click += new System.EventHandler(this.copyProjectMenuItem_Click);
            // 
            // projectIdMenuItem
            // 
            this.projectIdMenuItem.Name = "projectIdMenuItem";
            this.projectIdMenuItem.Text = "Project &ID...";
            this.projectIdMenuItem.Click += new System.EventHandler(this.projectIdMenuItem_Click);
            // 
            // closeMenuItem
            // 
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.Text = "&Close";
            this.closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.findButton);
            this.topPanel.Controls.Add(this.findBox);
            this.topPanel.Controls.Add(this.titleLabel);
            this.topPanel.Controls.Add(this.hierarchyControl);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(934, 88);
            this.topPanel.TabIndex = 1;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.noteBox);
            this.bottomPanel.Controls.Add(this.addNoteButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Padding = new System.Windows.Forms.Padding(6);
            this.bottomPanel.Size = new System.Drawing.Size(934, 66);
            this.bottomPanel.TabIndex = 6;
            // 
            // hierarchyControl
            // 
            this.hierarchyControl.Location = new System.Drawing.Point(12, 4);
            this.hierarchyControl.MaximumSize = new System.Drawing.Size(600, 400);
            this.hierarchyControl.Name = "hierarchyControl";
            this.hierarchyControl.ShrunkenSize = new System.Drawing.Size(80, 80);
            this.hierarchyControl.Size = new System.Drawing.Size(80, 80);
            this.hierarchyControl.TabIndex = 1;
            this.hierarchyControl.ProjectOpenRequested += new System.EventHandler<BriroLin.ProjectHierarchyControl.ProjectOpenEventArgs>(this.hierarchyControl_ProjectOpenRequested);
            this.hierarchyControl.Expanded += new System.EventHandler(this.hierarchyControl_Expanded);
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(100, 6);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(600, 24);
            this.titleLabel.TabIndex = 2;
            // 
            // findBox
            // 
            this.findBox.Location = new System.Drawing.Point(100, 40);
            this.findBox.Name = "findBox";
            this.findBox.Size = new System.Drawing.Size(200, 20);
            this.findBox.TabIndex = 3;
            this.findBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.findBox_KeyDown);
            // 
            // findButton
            // 
            this.findButton.Location = new System.Drawing.Point(306, 38);
            this.findButton.Name = "findButton";
            this.findButton.Size = new System.Drawing.Size(100, 23);
            this.findButton.TabIndex = 4;
            this.findButton.Text = "Find in Notes";
            this.findButton.Click += new System.EventHandler(this.findButton_Click);
            // 
            // projectControl
            // 
            this.projectControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectControl.Name = "projectControl";
            this.projectControl.TabIndex = 5;
            this.projectControl.KeyPressedInNotes += new System.Windows.Forms.KeyPressEventHandler(this.projectControl_KeyPressedInNotes);
            this.projectControl.AttachmentRequested += new System.EventHandler<BriroLin.AttachmentRequestEventArgs>(this.projectControl_AttachmentRequested);
            this.projectControl.AttachmentRemoved += new System.EventHandler<BriroLin.AttachmentEventArgs>(this.projectControl_AttachmentRemoved);
            this.projectControl.AttachmentVisibilityChanged += new System.EventHandler<BriroLin.AttachmentVisibilityChangedEventArgs>(this.projectControl_AttachmentVisibilityChanged);
            this.projectControl.ShowUserNotesOnlyChanged += new System.EventHandler(this.projectControl_ShowUserNotesOnlyChanged);
            this.projectControl.FlagNoteRequested += new System.EventHandler<BriroLin.Projects.NoteFlagRequestedEventArgs>(this.projectControl_FlagNoteRequested);
            // 
            // noteBox
            // 
            this.noteBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noteBox.Multiline = true;
            this.noteBox.Name = "noteBox";
            this.noteBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.noteBox.TabIndex = 6;
            // 
            // addNoteButton
            // 
            this.addNoteButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.addNoteButton.Name = "addNoteButton";
            this.addNoteButton.Size = new System.Drawing.Size(100, 54);
            this.addNoteButton.TabIndex = 7;
            this.addNoteButton.Text = "Add Note";
            this.addNoteButton.Click += new System.EventHandler(this.addNoteButton_Click);
            // 
            // ViewProjectWindowBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 684);
            this.Controls.Add(this.projectControl);
            this.Controls.Add(this.customFields);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "ViewProjectWindowBase";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent, so every handler above can rely on them from
        /// construction on.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem projectMenu;
        private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAttachmentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newChildProjectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyProjectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checklistMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectTypeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ganttChartMenuItem;
        private BriroLin.Projects.CustomFields customFields;
        private System.Windows.Forms.ToolStripMenuItem acknowledgeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectIdMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeMenuItem;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private BriroLin.ProjectHierarchyControl hierarchyControl;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.TextBox findBox;
        private System.Windows.Forms.Button findButton;
        private BriroLin.ProjectControl projectControl;
        private System.Windows.Forms.TextBox noteBox;
        private System.Windows.Forms.Button addNoteButton;
    }
}
