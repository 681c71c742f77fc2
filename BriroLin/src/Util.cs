/*
 * Static helpers that look up project definitions, assignee groups, roles and contacts through a
 * ManagerWrapper, plus a generic binary search over sorted lists. The lookups walk the manager's
 * groups by index, from zero up to GroupCount or AssigneeGroupCount. Wrappers that a lookup loads
 * but does not return are disposed here, and returned wrappers are left undisposed for the caller.
 * BuildContactsList fills three parallel lists whose entries line up by index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiddleManagerWrapper;
using System.Security.Principal;
using System.Security.Cryptography;

namespace BriroLin
{
    internal class Util
    {
        internal static ProjectDefinitionWrapper GetProjectDefinition(ManagerWrapper manager, string defName, string defGroup)
        {
            ProjectDefinitionWrapper result = null;

            // With no group given, groups are searched in index order. The first group holding a
            // definition with that name wins, and within that group the last match is kept while
            // any earlier match is disposed.
            if (string.IsNullOrEmpty(defGroup))
            {
                for (int i = 0; i < manager.GroupCount; i++)
                {
                    ProjectDefinitionWrapper[] defs = manager.LoadProjectDefinitions(manager.GetGroupName(i));
                    for (int j = 0; j < defs.Length; j++)
                    {
                        if (defs[j].Name == defName)
                        {
                            if (result != null)
                                result.Dispose();
                            result = defs[j];
                        }
                        else
                        {
                            // Non-matching definitions are disposed right away, so only the kept
                            // definition is left undisposed.
                            defs[j].Dispose();
                        }
                    }
                    // Stopping here leaves later groups unloaded, so a same-named definition in a
                    // later group is never considered.
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Any exception from the direct load yields null instead of propagating to the
                // caller.
                try
                {
                    result = manager.LoadProjectDefinition(defGroup, defName);
                }
                catch (Exception)
                {
                    result = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Collects every group's definitions without disposing any, so each element of the
        /// returned array is the caller's to dispose.
        /// </summary>
        internal static ProjectDefinitionWrapper[] GetAllProjectDefinitions(ManagerWrapper manager)
        {
            List<ProjectDefinitionWrapper> all = new List<ProjectDefinitionWrapper>();
            for (int i = 0; i < manager.GroupCount; i++)
            {
                ProjectDefinitionWrapper[] defs = manager.LoadProjectDefinitions(manager.GetGroupName(i));
                all.AddRange(defs);
            }
            return all.ToArray();
        }

        internal static AssigneeGroupWrapper[] GetAllAssigneeGroups(ManagerWrapper manager)
        {
            // The array is sized once from AssigneeGroupCount, and each slot receives the group
            // with the same index.
            AssigneeGroupWrapper[] all = new AssigneeGroupWrapper[manager.AssigneeGroupCount];
            for (int i = 0; i < all.Length; i++)
            {
                all[i] = manager.GetAssigneeGroup(i);
            }
            return all;
        }

        internal static AssigneeGroupWrapper[] GetAllAssigneeGroupsUserIsIn(ManagerWrapper manager, string user)
        {
            List<AssigneeGroupWrapper> some = new List<AssigneeGroupWrapper>();
            for (int i = 0; i < manager.AssigneeGroupCount; i++)
            {
                AssigneeGroupWrapper agw = manager.GetAssigneeGroup(i);
                // Groups that do not contain the user are disposed, and matching groups are
                // returned undisposed in index order.
                if (agw.Contains(user))
                {
                    some.Add(agw);
                }
                else
                {
                    agw.Dispose();
                }
            }
            return some.ToArray();
        }

        internal static UserRoleSetWrapper GetEffectiveRole(AssigneeGroupWrapper[] allAssigneeGroups, Dictionary<string, UserRoleWrapper> rolesByUser, string userName)
        {
            // The set starts empty, so a user whose name matches no key gets an empty role set.
            UserRoleSetWrapper ret = new UserRoleSetWrapper();
            // A key is either a user name, which must match exactly, or "Group" followed by a
            // group Guid. Keys in neither form are ignored.
            foreach (var role in rolesByUser.Keys)
            {
                if (role == userName)
                {
                    ret.AddRole(role, rolesByUser[role]);
                }
                else if (role.StartsWith("Group{"))
                {
                    foreach (var group in allAssigneeGroups)
                    {
                        // Cutting the "Group" prefix turns the key Group{x} into {x}, which is
                        // then compared with each assignee group's Guid. The role is added only if
                        // that group also contains userName.
                        if (group.Guid == role.Substring("Group".Length) && group.Contains(userName))
                        {
                            ret.AddRole(role, rolesByUser[role]);
                        }
                    }
                }
            }
            return ret;
        }

        internal static void BuildContactsList(ManagerWrapper manager, out List<string> contactNames, out List<string> contactIds, out List<string> contactGroups)
        {
            contactNames = new List<string>();
            contactIds = new List<string>();
            contactGroups = new List<string>();
            for (int groupIndex = 0; groupIndex < manager.GroupCount; groupIndex++)
            {
                string groupName = manager.GetGroupName(groupIndex);
                using (UserGroupWrapper ugw = manager.GetUserGroup(groupName))
                {
                    // Groups in which the current user is not an active member contribute no
                    // contacts.
                    if (!ugw.MemberIsActive(manager.UserName))
                    {
                        continue;
                    }
                    int contactCount = manager.GetContactCount(groupName);
                    for (int index = 0; index < contactCount; index++)
                    {
                        string name, id;
                        manager.GetContact(groupName, index, out name, out id);
                        bool add;
                        // For a duplicate id, the first occurrence is kept unless the duplicate
                        // comes from PrimaryGroup. In that case the old entry is removed and the
                        // contact is appended again at the end with the primary group's name and
                        // group.
                        if (contactIds.Contains(id))
                        {
                            if (groupName == manager.PrimaryGroup)
                            {
                                int insIdx = contactIds.IndexOf(id);
                                // All three removals use the same index so the parallel lists stay
                                // aligned.
                                contactIds.RemoveAt(insIdx);
                                contactNames.RemoveAt(insIdx);
                                contactGroups.RemoveAt(insIdx);
                                add = true;
                            }
                            else
                            {
                                add = false;
                            }
                        }
                        else
                        {
                            add = true;
                        }
                        if (add)
                        {
                            contactNames.Add(name);
                            contactIds.Add(id);
                            contactGroups.Add(groupName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects the list sorted ascending by comparer. Returns true with the index of an equal
        /// element, or false with the index at which value would be inserted to keep the order.
        /// </summary>
        public static bool BinarySearchForInsertionIndex<T>(IList<T> array, T value, System.Collections.Generic.IComparer<T> comparer, out int index)
        {
            if (array.Count == 0)
            {
                index = 0;
                return false;
            }

            // A value below the first element returns 0 at once. For example, searching 5 in
            // [10,20,30] would otherwise end with lo=0, hi=-1 and mid=0, and would report index 1.
            if (comparer.Compare(value, array[0]) < 0)
            {
                index = 0;
                return false;
            }

            int lo = 0;
            int hi = array.Count - 1;
            int mid = -1;

            while (lo <= hi)
            {
                mid = (lo + hi) / 2;
                if (comparer.Compare(value, array[mid]) > 0)
                {
                    lo = mid + 1;
                }
                else if (comparer.Compare(value, array[mid]) < 0)
                {
                    hi = mid - 1;
                }
                else
                {
                    index = mid;
                    return true;
                }
            }

            // When the loop exits, hi equals lo-1, so mid lands on the last element below value.
            // For example, 25 in [10,20,30] ends with lo=2, hi=1 and mid=1, giving index 2; 35
            // ends with lo=3, hi=2 and mid=2, giving index 3.
            mid = (lo + hi) / 2;

            if (comparer.Compare(value, array[mid]) == 0)
            {
                index = mid;
                return true;
            }
            else
            {
                index = mid + 1;
                return false;
            }
        }
    }
}
