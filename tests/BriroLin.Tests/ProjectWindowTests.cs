/*
 * Exercises one shared project from both users' sides through ManagerWrapper calls and the project
 * window's controls. The constructor creates alice and bob on a fresh TestServer, plus one project
 * due in three days. Open hands out a new ProjectWrapper for that project on each call, and the
 * caller disposes it. State passes between the users only through the server, so each test writes
 * as one user and reads back through a freshly opened wrapper as the other. Window tests drive
 * their forms with StartTests, which runs a form through a sequence of steps.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriroLin.Projects;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    /// <summary>
    /// Notes, fields, the workflow, the checklist, attachments and the offline queue, between
    /// alice (evaluator) and bob (worker) on one project.
    /// </summary>
    public class ProjectWindowTests : IDisposable
    {
        readonly TestServer server = new TestServer();
        /// <summary>
        /// Both managers live for a single test and are disposed before the server.
        /// </summary>
        readonly ManagerWrapper alice, bob;
        readonly string projectId;

        public ProjectWindowTests()
        {
            alice = server.NewUser("alice");
            bob = server.NewUser("bob");
            using (ProjectWrapper project = ProjectListTests.CreateProject(alice, DateTime.Today.AddDays(3)))
                projectId = project.ID;
        }

        public void Dispose()
        {
            alice.Dispose();
            bob.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// Each call fetches the project again, so a read after another user's write sees the
        /// server's state rather than an older wrapper.
        /// </summary>
        ProjectWrapper Open(ManagerWrapper manager)
        {
            return manager.GetProjectByID(projectId);
        }

        [Fact]
        public void ANoteIsAnUpdateForTheOtherUserUntilViewed()
        {
            using (ProjectWrapper mine = Open(alice))
                alice.MarkViewed(mine);
            using (ProjectWrapper project = Open(bob))
                bob.AddNote(project, "Started scraping");
            // Bob's note marks the project as changed for alice since her last view, and it is the
            // only changed project.
            ProjectWrapper[] changed = alice.FetchChangedProjects();
            Assert.Equal(projectId, Assert.Single(changed).ID);
            // Wrappers returned by FetchChangedProjects are released by the caller.
            changed[0].Dispose();
            using (ProjectWrapper project = Open(alice))
            {
                Assert.True(alice.IsUpdated(project));
                Assert.True(alice.IsInToDoList(project));
                using (NoteWrapper note = project.GetNote(project.NoteCount - 1))
                {
                    Assert.Equal("Started scraping", note.Text);
                    Assert.Equal("bob", note.Author);
                    // The note counts as an update because it is newer than alice's last view.
                    // Marking it viewed clears that and leaves the project waiting on others.
                    Assert.True(note.Timestamp > alice.GetLastViewed(project));
                }
                alice.MarkViewed(project);
                Assert.False(alice.IsUpdated(project));
                Assert.True(alice.IsWaitingOnOthers(project));
            }
        }

        [Fact]
        public void AFlagIsSaved()
        {
            string noteId;
            using (ProjectWrapper project = Open(alice))
            {
                alice.AddNote(project, "Looks good");
                // Flags are set by note ID, so the ID is read back from alice's note.
                using (NoteWrapper note = project.GetNote(0))
                    noteId = note.ID;
            }
            using (ProjectWrapper project = Open(bob))
                bob.FlagNote(project, noteId, 1);
            using (ProjectWrapper project = Open(alice))
            using (NoteWrapper note = project.GetNote(0))
                Assert.Equal(1, note.FlagNumber);
        }

        [Fact]
        public void FieldsChangeOnlyWithTheRight()
        {
            using (ViewProjectWindow window = new ViewProjectWindow())
            {
                window.SetProject(null, alice, Open(alice));
                // Without the right to update fields, the window turns off the memo and top notes
                // for alice.
                Assert.False(((ProjectControl)StartTests.Find(window, "projectControl")).MemoAndTopNotesEnabled);
            }
            using (ProjectWrapper project = Open(alice))
            {
                // The manager enforces rights as well: alice may not change the memo, and bob may
                // not change the due date while alice may.
                Assert.Throws<UnauthorizedAccessException>(() => alice.UpdateField(project, new[] { "Memo" }, new[] { "Blue" }));
                Assert.Throws<UnauthorizedAccessException>(() => bob.ChangeDueDate(project, DateTime.Today));
                alice.ChangeDueDate(project, DateTime.Today.AddDays(10));
            }
            using (ProjectWrapper project = Open(bob))
                Assert.Equal(DateTime.Today.AddDays(10), project.DueDate);
        }

        [Fact]
        public void ATurnInIsCompletedWhenAcceptedAndReturnedWhenRejected()
        {
            using (ProjectWrapper project = Open(bob))
            {
                Assert.True(bob.IsInToDoList(project));
                bob.MarkViewed(project);
                // Turning in takes the project off the worker's to-do list and puts it on the
                // evaluator's.
                bob.TurnIn(project, "Done");
                Assert.True(project.IsTurnedIn);
                Assert.False(bob.IsInToDoList(project));
            }
            using (ProjectWrapper project = Open(alice))
            {
                Assert.True(alice.IsInToDoList(project));
                // Rejecting sends the work back. Alice then waits on others, and bob sees the
                // project in his to-do list, no longer turned in.
                alice.RespondToTurnIn(project, false, "Missed a spot", false, 0);
                Assert.True(alice.IsWaitingOnOthers(project));
            }
            using (ProjectWrapper project = Open(bob))
            {
                Assert.False(project.IsTurnedIn);
                Assert.True(bob.IsInToDoList(project));
                bob.TurnIn(project, "Fixed");
            }
            using (ViewProjectWindow window = new ViewProjectWindow())
            {
                window.SetProject(null, bob, Open(bob));
                // The turn-in button sits above the panes.
                Assert.Equal(0, window.Controls.GetChildIndex(StartTests.Find(window, "endProjectButton")));
            }
            using (ProjectWrapper project = Open(alice))
            {
                // Accepting completes the project, drops it from both users' lists and adds a
                // notification as the last note.
                alice.RespondToTurnIn(project, true, "Great", false, 0);
                Assert.True(project.IsComplete);
                Assert.False(alice.IsInToDoList(project) || alice.IsWaitingOnOthers(project));
                using (NoteWrapper note = project.GetNote(project.NoteCount - 1))
                    Assert.True(note.IsNotification);
            }
            using (ProjectWrapper project = Open(bob))
                Assert.False(bob.IsInToDoList(project) || bob.IsWaitingOnOthers(project));
        }

        [Fact]
        public void AnEvaluatorWithNoWorkerCompletesDirectly()
        {
            using (UserRoleWrapper evaluator = ProjectListTests.Evaluator())
            using (ProjectWrapper project = alice.CreateProject("Alone", "", DateTime.Today, null, null, null, new[] { "alice" }, new[] { evaluator }))
            {
                // With only an evaluator on the project, turning in completes it at once without a
                // response.
                alice.TurnIn(project, "");
                Assert.True(project.IsComplete);
            }
            using (ProjectWrapper project = Open(bob))
                Assert.Throws<UnauthorizedAccessException>(() => bob.RespondToTurnIn(project, true, "", false, 0));
        }

        /// <summary>
        /// Builds count notes numbered from 1, and the number appears in each of a note's strings;
        /// for example, Notes(2) holds "Note 1" and "Note 2".
        /// </summary>
        static Note[] Notes(int count)
        {
            return Enumerable.Range(1, count).Select(i => new Note("alice - " + i, "Note " + i, "n" + i)).ToArray();
        }

        [Fact]
        public void TheNotesScrollNoFurtherThanTheLastNote()
        {
            using (NotesBox box = new NotesBox { Size = new Size(300, 200) })
            {
                // The box's own vertical scroll bar shows how far the notes were scrolled.
                VScrollBar scroll = box.Controls.OfType<VScrollBar>().Single();
                box.SetNotes(Notes(30));
                for (int i = 0; i < 50; i++)
                    typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
                // Maximum minus LargeChange is the highest value a WinForms scroll bar reaches by
                // scrolling, so the last note ends at the bottom with no blank space after it.
                Assert.Equal(scroll.Maximum - scroll.LargeChange, scroll.Value);
                // A shorter list that still fills the box shows its last page.
                box.SetNotes(Notes(8));
                Assert.True(scroll.Value > 0);
                Assert.Equal(scroll.Maximum - scroll.LargeChange, scroll.Value);
            }
        }

        [Fact]
        public void TheChecklistRoundTrips()
        {
            using (ProjectWrapper project = Open(alice))
                alice.SetChecklist(project, new[] { "Scrape", "Paint" }, new[] { true, false });
            using (ProjectWrapper project = Open(bob))
            {
                Assert.Equal(2, project.ChecklistItemCount);
                Assert.Equal("Paint", project.GetChecklistItem(1));
                Assert.True(project.GetChecklistItemChecked(0));
                Assert.False(project.GetChecklistItemChecked(1));
            }
        }

        [Fact]
        public void AnAttachmentRoundTripsAndItsHidingIsKept()
        {
            byte[] data = new byte[3000];
            // A fixed seed makes the 3000 bytes the same on every run.
            new Random(7).NextBytes(data);
            using (ProjectWrapper project = Open(bob))
                bob.AddAttachment(project, "photo.bin", data);
            using (ProjectWrapper project = Open(alice))
            using (AttachmentWrapper attachment = alice.GetAttachment(project, 0))
            {
                Assert.Equal("photo.bin", attachment.FileName);
                // LoadData comes before the copy is taken, and UncacheData follows once the bytes
                // are compared.
                attachment.LoadData();
                Assert.Equal(data, attachment.GetDataBytesCopy());
                attachment.UncacheData();
                Assert.False(attachment.IsHidden);
                // Alice may remove an attachment that bob added.
                Assert.True(alice.CanRemoveAttachment(project, attachment));
            }
            using (ProjectWrapper project = Open(bob))
            using (AttachmentWrapper attachment = bob.GetAttachment(project, 0))
                bob.SetAttachmentHidden(project, attachment, true);
            using (ProjectWrapper project = Open(alice))
            using (AttachmentWrapper attachment = alice.GetAttachment(project, 0))
                Assert.True(attachment.IsHidden);
        }

        [Fact]
        public void TheProjectIdWindowOpensFromTheProjectMenu()
        {
            ViewProjectWindow window = new ViewProjectWindow();
            window.SetProject(null, alice, Open(alice));
            ToolStripMenuItem menu = (ToolStripMenuItem)((MenuStrip)StartTests.Find(window, "menuStrip")).Items[0];
            // Three steps run in order: open the id window from the menu, check it, then close the
            // main window. The click is posted with BeginInvoke so it runs on the window's message
            // loop after the step returns.
            StartTests.Run(window,
                () => { window.BeginInvoke((MethodInvoker)delegate { menu.DropDownItems.Find("projectIdMenuItem", false)[0].PerformClick(); }); return true; },
                () =>
                {
                    // This step returns false until the id window is open.
                    ProjectIdWindow idWindow = StartTests.Open<ProjectIdWindow>();
                    if (idWindow == null)
                        return false;
                    // The label must show the shared project's ID.
                    Assert.Equal(projectId, StartTests.Find(idWindow, "idLabel").Text);
                    idWindow.Close();
                    return true;
                },
                () => { window.Close(); return true; });
        }

        [Fact]
        public void AQueuedUpdateIsSentAfterReconnecting()
        {
            using (ProjectWrapper project = Open(bob))
            {
                // With the server down, AddNote throws, yet the note is kept in the project and
                // marked stale.
                server.Stop();
                Assert.Throws<MCommunicationException>(() => bob.AddNote(project, "Sent while offline"));
                using (NoteWrapper note = project.GetNote(project.NoteCount - 1))
                    Assert.True(note.IsStale);
                server.Restart();
                // The first request after the restart sends the queued note, and the fetched
                // wrapper itself is discarded.
                bob.GetProjectByID(projectId).Dispose();
            }
            using (ProjectWrapper project = Open(alice))
            using (NoteWrapper note = project.GetNote(project.NoteCount - 1))
            {
                Assert.Equal("Sent while offline", note.Text);
                // Alice sees the note delivered and no longer stale.
                Assert.False(note.IsStale);
            }
        }
    }
}
