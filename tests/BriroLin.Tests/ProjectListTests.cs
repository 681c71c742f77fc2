/*
 * Tests project lists, role arithmetic, effective roles and the server's version check on project
 * saves. The constructor creates two users for each test, and Dispose releases both managers
 * before the server. Evaluator, Worker and CreateProject are internal static helpers that the
 * other test classes share. CreateProject assigns roles by position, evaluator to the first user
 * and worker to the second. Filled builds a ProjectList for one user and inclusion criterion.
 */
using System;
using System.Collections.Generic;
using MiddleManager;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class ProjectListTests : IDisposable
    {
        readonly TestServer server = new TestServer();
        /// <summary>
        /// Both managers are created in the constructor, so every test starts with both users
        /// signed up.
        /// </summary>
        readonly ManagerWrapper alice, bob;

        public ProjectListTests()
        {
            alice = server.NewUser("alice");
            bob = server.NewUser("bob");
        }

        public void Dispose()
        {
            // The managers are released before the server they talk to.
            alice.Dispose();
            bob.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// The evaluator role carries no Gantt or field rights. Callers that need them set them on
        /// the returned role.
        /// </summary>
        internal static UserRoleWrapper Evaluator()
        {
            UserRoleWrapper role = new UserRoleWrapper();
            role.CanEvaluate = role.CanChangeRoles = role.CanAddNotes = role.AcknowledgesTurnIn = role.AcknowledgesUpdates = true;
            role.CanChangeDueDate = role.CanUpdateChecklist = true;
            return role;
        }

        internal static UserRoleWrapper Worker()
        {
            UserRoleWrapper role = new UserRoleWrapper();
            role.IsWorker = role.CanTurnIn = role.CanAddNotes = role.AcknowledgesUpdates = role.CanAttachFiles = role.CanOpenAttachments = true;
            return role;
        }

        /// <summary>
        /// alice's project with alice as evaluator and bob as worker.
        /// </summary>
        internal static ProjectWrapper CreateProject(ManagerWrapper alice, DateTime due)
        {
            using (UserRoleWrapper evaluator = Evaluator())
            using (UserRoleWrapper worker = Worker())
                return alice.CreateProject("Paint the fence", "White, two coats", due, null, null, null,
                    new[] { "alice", "bob" }, new[] { evaluator, worker });
        }

        static ProjectList Filled(ManagerWrapper manager, ReportDefWrapper.InclusionCriterion includeIf)
        {
            ProjectList list = new ProjectList();
            // Manager and IncludeIf are set before FillProjectList, so the list is filled for this
            // user and this criterion.
            list.Manager = manager;
            list.IncludeIf = includeIf;
            ProjectList.FillProjectList(manager, list);
            return list;
        }

        [Fact]
        public void ANewProjectIsOnTheWorkersToDoListAndTheCreatorsWaitingList()
        {
            // The due date is yesterday, which makes the project overdue.
            CreateProject(alice, DateTime.Today.AddDays(-1)).Dispose();

            using (ProjectList bobsToDo = Filled(bob, ReportDefWrapper.InclusionCriterion.ToDoList))
            using (ProjectList bobsWaiting = Filled(bob, ReportDefWrapper.InclusionCriterion.WaitingOnOthers))
            using (ProjectList alicesToDo = Filled(alice, ReportDefWrapper.InclusionCriterion.ToDoList))
            using (ProjectList alicesWaiting = Filled(alice, ReportDefWrapper.InclusionCriterion.WaitingOnOthers))
            {
                Assert.Equal(1, bobsToDo.DisplayedItemCount);
                // With the due date yesterday, the worker's single to-do item also counts as
                // overdue.
                Assert.Equal(1, bobsToDo.OverdueDisplayedItemCount);
                Assert.Equal(0, bobsWaiting.DisplayedItemCount);
                // The creator, as evaluator, sees the project on the waiting list, not the to-do
                // list.
                Assert.Equal(0, alicesToDo.DisplayedItemCount);
                Assert.Equal(1, alicesWaiting.DisplayedItemCount);
            }
            using (ProjectWrapper project = bob.LoadProjects()[0])
            {
                // The project shows as updated for the worker and not for the creator who made it.
                Assert.True(bob.IsUpdated(project));
                Assert.False(alice.IsUpdated(project));
            }
        }

        [Fact]
        public void RolesMergeIntersectAndCompareByTheirRights()
        {
            using (UserRoleWrapper evaluator = Evaluator())
            using (UserRoleWrapper worker = Worker())
            using (UserRoleWrapper both = evaluator.MergeWith(worker))
            using (UserRoleWrapper common = evaluator.Intersect(worker))
            using (UserRoleWrapper copy = new UserRoleWrapper(evaluator))
            {
                // MergeWith takes the union of rights. Intersect keeps only the rights both roles
                // hold, here adding notes and acknowledging updates.
                Assert.True(both.CanEvaluate && both.IsWorker && both.CanTurnIn);
                Assert.True(common.CanAddNotes && common.AcknowledgesUpdates);
                Assert.False(common.CanEvaluate || common.IsWorker);
                // Roles compare equal by their rights. Changing one right on the copy breaks
                // equality and leaves the original unchanged.
                Assert.Equal(evaluator, copy);
                copy.CanAttachFiles = true;
                Assert.NotEqual(evaluator, copy);
                Assert.False(evaluator.CanAttachFiles);
                // A role with no rights counts as read-only. The intersection still holds some
                // rights, so it does not.
                Assert.True(new UserRoleWrapper().IsReadOnly);
                Assert.False(common.IsReadOnly);
            }
        }

        [Fact]
        public void TheEffectiveRoleJoinsTheRolesAUserHas()
        {
            Dictionary<string, UserRoleWrapper> rolesByUser = new Dictionary<string, UserRoleWrapper>
            {
                { "alice", Evaluator() }, { "bob", Worker() }
            };
            // With no assignee groups, the effective role comes from the per-user dictionary, so
            // the worker gets only worker rights.
            using (UserRoleSetWrapper set = Util.GetEffectiveRole(new AssigneeGroupWrapper[0], rolesByUser, "bob"))
            using (UserRoleWrapper role = set.GetEffectiveRole())
            {
                Assert.True(role.IsWorker);
                Assert.False(role.CanEvaluate);
            }
            using (ProjectWrapper project = CreateProject(alice, DateTime.Today))
            using (UserRoleSetWrapper set = alice.GetEffectiveRole(project, "alice"))
            using (UserRoleWrapper role = set.GetEffectiveRole())
            using (UserRoleSetWrapper stranger = alice.GetEffectiveRole(project, "carol"))
            using (UserRoleWrapper none = stranger.GetEffectiveRole())
            {
                Assert.True(role.CanEvaluate);
                Assert.True(none.IsReadOnly);
            }
        }

        [Fact]
        public void AStaleProjectVersionIsRefused()
        {
            // This uses the server class directly, without the wrapper, in its own folder.
            IManagerServer service = new ManagerServer.Server(System.IO.Path.Combine(server.Folder, "direct"));
            string hash = ManagerWrapper.HashPassword("pw");
            service.CreateAccount("carol", hash);
            ProjectRecord project = new ProjectRecord { ID = "P1" };
            project.Readers.Add("carol");
            // SaveProject returns the stored version. The first save gives 1, and saving with
            // Version set to 1 gives 2.
            Assert.Equal(1, service.SaveProject("carol", hash, project));
            project.Version = 1;
            Assert.Equal(2, service.SaveProject("carol", hash, project));
            // Saving again with the now stale Version 1 is refused with InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => service.SaveProject("carol", hash, project));
        }
    }
}
