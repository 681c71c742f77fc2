/*
 * Tests group membership from invitation to removal, member privileges, and changing a user's
 * primary group, all through the manager wrappers against a fresh server for each test. An
 * invitation stays pending until the invitee signs in, and that sign-in turns it into active
 * membership. The Member helper reads a member by email. Changes made on that member travel with
 * its group when the group is sent back through UpdateGroupMembers.
 */
using System;
using MiddleManagerWrapper;
using Xunit;

namespace BriroLin.Tests
{
    public class GroupTests : IDisposable
    {
        readonly TestServer server = new TestServer();

        public void Dispose()
        {
            server.Dispose();
        }

        /// <summary>
        /// The email is first turned into an index, and the member is then read at that index.
        /// </summary>
        static GroupMemberWrapper Member(UserGroupWrapper group, string email)
        {
            return group.GetMember(group.GetMemberIndex(email));
        }

        [Fact]
        public void AnInvitationIsTakenAtSignInAndAMemberCanBeRemoved()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            {
                // Only the second invitee has an account, yet inviting the one without an account
                // is accepted too.
                server.NewUser("bob").Dispose();
                alice.InviteToGroup("alice", "bob");
                alice.InviteToGroup("alice", "carol");
                using (UserGroupWrapper group = alice.GetUserGroup("alice"))
                {
                    // Before the invitee signs in, the member is marked Invited and Inactive.
                    Assert.Equal(GroupMemberWrapper.MemberInvitationStatus.Invited, Member(group, "bob").InvitationStatus);
                    Assert.Equal(GroupMemberWrapper.MemberStatus.Inactive, Member(group, "bob").Status);
                }
                using (ManagerWrapper bob = new ManagerWrapper(server.Config("bob", "bob-password")))
                {
                    bob.Login();
                    // The user's own group plus the group it was invited to.
                    Assert.Equal(2, bob.GroupCount);
                    using (UserGroupWrapper group = bob.GetUserGroup("alice"))
                        Assert.True(group.MemberIsActive("bob"));
                }
                // Both members are removed, including the one who never signed up, so only the
                // owner remains.
                alice.RemoveUserFromGroup("carol", "alice");
                alice.RemoveUserFromGroup("bob", "alice");
                using (UserGroupWrapper group = alice.GetUserGroup("alice"))
                    Assert.Equal(1, group.MemberCount);
                // A fresh sign-in after the removal is back to one group, and looking up the left
                // group returns null.
                using (ManagerWrapper bob = new ManagerWrapper(server.Config("bob", "bob-password")))
                {
                    bob.Login();
                    Assert.Equal(1, bob.GroupCount);
                    Assert.Null(bob.GetUserGroup("alice"));
                }
            }
        }

        [Fact]
        public void PrivilegesRoundTripAndTheLastUserChangerStays()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            using (ManagerWrapper bob = server.NewUser("bob"))
            {
                alice.InviteToGroup("alice", "bob");
                bob.Login();
                using (UserGroupWrapper group = alice.GetUserGroup("alice"))
                {
                    GroupMemberWrapper member = Member(group, "bob");
                    member.CanChangeResources = true;
                    member.CanChangeReports = true;
                    // The changed privileges take effect only when the group is sent back.
                    alice.UpdateGroupMembers("alice", group);
                }
                using (UserGroupWrapper group = alice.GetUserGroup("alice"))
                {
                    GroupMemberWrapper member = Member(group, "bob");
                    Assert.True(member.CanChangeResources && member.CanChangeReports);
                    // Privileges that were not set stay off after the round trip.
                    Assert.False(member.CanChangeUsers || member.CanUpdateProjectTemplate);
                    // This clears change-users on the owner, who is the only member holding it, so
                    // the update is refused with MCommunicationException.
                    Member(group, "alice").CanChangeUsers = false;
                    Assert.Throws<MCommunicationException>(() => alice.UpdateGroupMembers("alice", group));
                }
                // The member lacks the change-users privilege, so inviting on the group's behalf
                // is refused.
                Assert.Throws<MCommunicationException>(() => bob.InviteToGroup("alice", "carol"));
            }
        }

        [Fact]
        public void ThePrimaryGroupChanges()
        {
            using (ManagerWrapper alice = server.NewUser("alice"))
            using (ManagerWrapper bob = server.NewUser("bob"))
            {
                alice.InviteToGroup("alice", "bob");
                string primary;
                // The user's own group comes first and is the primary group at the start.
                Assert.Equal(new[] { "bob", "alice" }, bob.FetchGroups("bob", out primary));
                Assert.Equal("bob", primary);
                bob.ChangePrimaryGroup("bob", "alice");
                bob.FetchGroups("bob", out primary);
                Assert.Equal("alice", primary);
                // The signed-in manager's PrimaryGroup property reflects the change as well.
                Assert.Equal("alice", bob.PrimaryGroup);
            }
        }
    }
}
