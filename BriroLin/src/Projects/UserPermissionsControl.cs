/*
 * Shows the permissions of one or more user roles as check boxes next to a list of saved named
 * roles, and keeps the two in step. SetSavedRoles fills the name-to-role map and the list, and
 * ShowRoles folds the given roles into the boxes, where a permission that only some roles have
 * becomes Indeterminate, and then selects the saved role that matches. Picking a name in the list
 * copies that role into the boxes. Toggling a box looks again for a matching saved role, or clears
 * the selection when none matches. The shared populating flag stops these lookups while the boxes
 * are being filled in bulk, and the Selection properties let callers read or write each box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Projects {
  public partial class UserPermissionsControl : UserControl {
    /// <summary>
    /// Yes maps to Checked, No to Unchecked and Some to Indeterminate, the state a box gets when
    /// the roles passed to ShowRoles disagree. Unspecified has no check state of its own: every
    /// setter ignores it and leaves the box as it was, and a getter returns it only for a
    /// CheckState outside those three.
    /// </summary>
    public enum Selection {
      Yes, No, Unspecified, Some
    }

    /// <summary>
    /// Raised with null event args from roleOption_CheckedChanged, once for each permission box
    /// whose Checked value flips, including flips made while populating, so one ShowRoles call or
    /// one role pick can raise it many times. canAccessProject has its own handler and does not
    /// raise it.
    /// </summary>
    public event EventHandler RoleChanged;

    /// <summary>
    /// Reads and writes the acknowledgesUpdates box. As with every Selection property here, a write
    /// that flips the box's Checked value runs roleOption_CheckedChanged with populating false, so
    /// the saved-role lookup re-runs and RoleChanged fires. Checked is true for both Checked and
    /// Indeterminate, so moving between those two states raises neither.
    /// </summary>
    public Selection ReceivesAlertsWhenUpdated {
      set {
        switch (value) {
        case Selection.Yes:
          acknowledgesUpdates.CheckState = CheckState.Checked;
          break;
        case Selection.No:
          acknowledgesUpdates.CheckState = CheckState.Unchecked;
          break;
        case Selection.Some:
          acknowledgesUpdates.CheckState = CheckState.Indeterminate;
          break;
        }
      }
      get {
        switch (acknowledgesUpdates.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            // Reached only if the box's CheckState is none of the three named members; the same
            // holds for every getter below.
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Same mapping, backed by the acknowledgesTurnIn box.
    /// </summary>
    public Selection ReceivesAlertsWhenTurnedIn {
      set {
        switch (value) {
          case Selection.Yes:
            acknowledgesTurnIn.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            acknowledgesTurnIn.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            acknowledgesTurnIn.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (acknowledgesTurnIn.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the acknowledgesCompletion box, which PopulatePermissions fills from the role's
    /// AcknowledgesCompletion.
    /// </summary>
    public Selection ReceivesAlertsWhenMarkedComplete {
      set {
        switch (value) {
          case Selection.Yes:
            acknowledgesCompletion.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            acknowledgesCompletion.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            acknowledgesCompletion.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (acknowledgesCompletion.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the receivesOverdueAlerts box.
    /// </summary>
    public Selection ReceivesAlertsWhenOverdue {
      set {
        switch (value) {
          case Selection.Yes:
            receivesOverdueAlerts.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            receivesOverdueAlerts.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            receivesOverdueAlerts.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (receivesOverdueAlerts.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the isWorker box, labelled as keeping the project on the Work List until it is
    /// turned in. PopulatePermissions and the saved-role match read it against the role's IsWorker.
    /// </summary>
    public Selection StaysOnToDoList {
      set {
        switch (value) {
          case Selection.Yes:
            isWorker.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            isWorker.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            isWorker.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (isWorker.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canAddNotes box.
    /// </summary>
    public Selection AddsNotes {
      set {
        switch (value) {
          case Selection.Yes:
            canAddNotes.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canAddNotes.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canAddNotes.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canAddNotes.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canUpdateFields box, which is compared with the role's CanUpdateFields.
    /// </summary>
    public Selection CanChangeCustomFields {
      set {
        switch (value) {
          case Selection.Yes:
            canUpdateFields.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canUpdateFields.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canUpdateFields.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canUpdateFields.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canUpdateGanttChart box.
    /// </summary>
    public Selection ModifiesGanttChart {
      set {
        switch (value) {
          case Selection.Yes:
            canUpdateGanttChart.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canUpdateGanttChart.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canUpdateGanttChart.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canUpdateGanttChart.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canAttachFiles box.
    /// </summary>
    public Selection AttachesFiles {
      set {
        switch (value) {
          case Selection.Yes:
            canAttachFiles.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canAttachFiles.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canAttachFiles.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canAttachFiles.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canOpenAttachments box.
    /// </summary>
    public Selection OpensAttachments {
      set {
        switch (value) {
          case Selection.Yes:
            canOpenAttachments.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canOpenAttachments.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canOpenAttachments.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canOpenAttachments.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canTurnIn box.
    /// </summary>
    public Selection CanTurnIn {
      set {
        switch (value) {
          case Selection.Yes:
            canTurnIn.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canTurnIn.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canTurnIn.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canTurnIn.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canChangeRoles box.
    /// </summary>
    public Selection ChangesRoles {
      set {
        switch (value) {
          case Selection.Yes:
            canChangeRoles.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canChangeRoles.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canChangeRoles.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canChangeRoles.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canEvaluate box, labelled as evaluating the project and marking it complete.
    /// </summary>
    public Selection CanEvaluate {
      set {
        switch (value) {
          case Selection.Yes:
            canEvaluate.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canEvaluate.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canEvaluate.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canEvaluate.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canChangeDueDate box.
    /// </summary>
    public Selection CanChangeDueDate {
      set {
        switch (value) {
          case Selection.Yes:
            canChangeDueDate.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canChangeDueDate.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canChangeDueDate.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canChangeDueDate.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canUpgradeProject box.
    /// </summary>
    public Selection CanUpgradeProject {
      set {
        switch (value) {
          case Selection.Yes:
            canUpgradeProject.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canUpgradeProject.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canUpgradeProject.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canUpgradeProject.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canChangeProjectType box.
    /// </summary>
    public Selection CanChangeProjectType {
      set {
        switch (value) {
          case Selection.Yes:
            canChangeProjectType.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canChangeProjectType.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canChangeProjectType.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canChangeProjectType.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }
    /// <summary>
    /// Backed by the canChangeProjectTitle box, which is paired with the role's CanChangeTitle and
    /// not with a member of the same name.
    /// </summary>
    public Selection CanChangeProjectTitle {
      set {
        switch (value) {
          case Selection.Yes:
            canChangeProjectTitle.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canChangeProjectTitle.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canChangeProjectTitle.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canChangeProjectTitle.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }

    /// <summary>
    /// Backed by the canUpdateChecklist box. canAccessProject has no Selection property, so callers
    /// cannot read or set it through this control.
    /// </summary>
    public Selection ModifiesChecklist {
      set {
        switch (value) {
          case Selection.Yes:
            canUpdateChecklist.CheckState = CheckState.Checked;
            break;
          case Selection.No:
            canUpdateChecklist.CheckState = CheckState.Unchecked;
            break;
          case Selection.Some:
            canUpdateChecklist.CheckState = CheckState.Indeterminate;
            break;
        }
      }
      get {
        switch (canUpdateChecklist.CheckState) {
          case CheckState.Checked:
            return Selection.Yes;
          case CheckState.Unchecked:
            return Selection.No;
          case CheckState.Indeterminate:
            return Selection.Some;
          default:
            return Selection.Unspecified;
        }
      }
    }

    /// <summary>
    /// Set while the boxes are filled from roles, so that the saved role is looked up once they
    /// are all set.
    /// </summary>
    private bool populating = false;

    /// <summary>
    /// Fills the saved-role list; the control owns the roles from now on.
    /// </summary>
    public void SetSavedRoles(Dictionary<string, UserRoleWrapper> roles) {
      // Each name goes into both the lookup map and the list box. The list box sorts its items, so
      // an item's index says nothing about the order of insertion, and the rest of the class finds
      // roles by name. A name that is already in the map makes Dictionary.Add throw, and the names
      // added before it stay in place.
      foreach (string roleName in roles.Keys) {
        roleOptionsByName.Add(roleName, roles[roleName]);
        roleOptionsBox.Items.Add(roleName);
      }
    }

    /// <summary>
    /// Sets the boxes from the roles (see PopulatePermissions) and selects the saved role they
    /// match.
    /// </summary>
    public void ShowRoles(UserRoleWrapper[] roles) {
      // While populating is set, the CheckedChanged events raised as the boxes are rewritten skip
      // the saved-role lookup. The lookup runs once at the end against the finished set of boxes
      // rather than after each box. RoleChanged still fires for each box that flips.
      populating = true;
      PopulatePermissions(roles);
      populating = false;
      // Runs after populating is cleared. If it selects a role,
      // roleOptionsBox_SelectedIndexChanged refills the boxes from that role, which already
      // matches them, so no box changes.
      SelectSavedRoleByPermissions();
    }

    /// <summary>
    /// Maps each saved role's display name, the same string shown in roleOptionsBox, to its role.
    /// Every lookup from a list item goes through this map.
    /// </summary>
    private Dictionary<string, UserRoleWrapper> roleOptionsByName = new Dictionary<string, UserRoleWrapper>();

    public UserPermissionsControl() {
      InitializeComponent();

      foreach (string roleName in roleOptionsByName.Keys) {
        roleOptionsBox.Items.Add(roleName);
      }

  		// Makes a bold copy of the control's current font and gives that one instance to all five
  		// header labels.
  		Font boldFont = new Font(Font, FontStyle.Bold);
      savedRolesHeader.Font = manualPermissionsHeader.Font = workerHeader.Font = administratorHeader.Font = projectBehaviorHeader.Font = boldFont;
      // The control starts with the role list and every permission box greyed out, so a caller
      // must call SetPermissionsEnabled(true) before anyone can edit.
      SetPermissionsEnabled(false);
    }

    private void roleOptionsBox_SelectedIndexChanged(object sender, EventArgs e) {
      // SelectedIndex is -1 when nothing is selected, including right after
      // SelectSavedRoleByPermissions clears the selection. In that case the boxes keep whatever
      // they show.
      if (roleOptionsBox.SelectedIndex == -1) {
        return;
      }

      // The items are the role-name strings added in SetSavedRoles, so the cast and the map lookup
      // use the same key.
      string roleName = (string)roleOptionsBox.Items[roleOptionsBox.SelectedIndex];
      // A single role can only produce Checked or Unchecked boxes. populating stops each box
      // change from re-running the lookup, which would otherwise reselect or clear the list while
      // it is being filled. RoleChanged still fires for each changed box.
      populating = true;
      PopulatePermissions(new UserRoleWrapper[]{roleOptionsByName[roleName]});
      populating = false;
    }

    /// <summary>
    /// Sets the boxes one permission at a time: yes records that some role has the permission and
    /// no that some role lacks it. Both flags give Indeterminate, and one flag alone gives Checked
    /// or Unchecked. For example, if only role A of roles A and B has CanAddNotes, A sets yes and B
    /// sets no, so canAddNotes becomes Indeterminate. With an empty array neither flag is set and
    /// no branch runs, so every box keeps its previous state. canAccessProject is never touched.
    /// </summary>
    private void PopulatePermissions(UserRoleWrapper[] roles) {
      bool yes = false, no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.AcknowledgesUpdates) {
          yes = true;
        } else {
          no = true;
        }
      }
      // The third branch is reached only when yes and no are both true, so its inner check always
      // holds.
      if (yes && !no) {
        acknowledgesUpdates.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        acknowledgesUpdates.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          acknowledgesUpdates.CheckState = CheckState.Indeterminate;
        }
      }
      // Both flags are reset before each permission so that one permission's result cannot carry
      // into the next.
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.ReceivesOverdueAlerts) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        receivesOverdueAlerts.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        receivesOverdueAlerts.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          receivesOverdueAlerts.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.IsWorker) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        isWorker.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        isWorker.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          isWorker.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanAddNotes) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canAddNotes.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canAddNotes.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canAddNotes.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanChangeDueDate) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canChangeDueDate.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canChangeDueDate.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canChangeDueDate.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanUpdateGanttChart) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canUpdateGanttChart.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canUpdateGanttChart.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canUpdateGanttChart.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanUpdateChecklist) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canUpdateChecklist.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canUpdateChecklist.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canUpdateChecklist.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanChangeRoles) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canChangeRoles.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canChangeRoles.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canChangeRoles.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanTurnIn) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canTurnIn.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canTurnIn.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canTurnIn.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanEvaluate) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canEvaluate.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canEvaluate.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canEvaluate.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanAttachFiles) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canAttachFiles.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canAttachFiles.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canAttachFiles.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanOpenAttachments) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canOpenAttachments.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canOpenAttachments.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canOpenAttachments.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanUpgradeProject) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canUpgradeProject.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canUpgradeProject.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canUpgradeProject.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanChangeProjectType) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canChangeProjectType.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canChangeProjectType.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canChangeProjectType.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.AcknowledgesCompletion) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        acknowledgesCompletion.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        acknowledgesCompletion.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          acknowledgesCompletion.CheckState = CheckState.Indeterminate;
        }
      }
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.AcknowledgesTurnIn) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        acknowledgesTurnIn.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        acknowledgesTurnIn.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          acknowledgesTurnIn.CheckState = CheckState.Indeterminate;
        }
      }
      // The role's CanChangeTitle sets the canChangeProjectTitle box.
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanChangeTitle) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canChangeProjectTitle.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canChangeProjectTitle.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canChangeProjectTitle.CheckState = CheckState.Indeterminate;
        }
      }
      // The blocks run in a different order from the panel layout. Each block is independent, so
      // the order only decides the sequence in which CheckedChanged and RoleChanged fire.
      yes = false;
      no = false;
      foreach (UserRoleWrapper role in roles) {
        if (role.CanUpdateFields) {
          yes = true;
        } else {
          no = true;
        }
      }
      if (yes && !no) {
        canUpdateFields.CheckState = CheckState.Checked;
      } else if (no && !yes) {
        canUpdateFields.CheckState = CheckState.Unchecked;
      } else if (yes) {
        if (no) {
          canUpdateFields.CheckState = CheckState.Indeterminate;
        }
      }
    }

    /// <summary>
    /// Read access cannot be removed. Unchecking the box shows the error, and then the box is
    /// forced back on. The handler also runs when the box changes to true, and then it only assigns
    /// true again.
    /// </summary>
    private void canAccessProject_CheckedChanged(object sender, EventArgs e) {
      if (!canAccessProject.Checked) {
        MessageBox.Show("Any user that has ever been assigned to a project must always at least have the ability to read that project.", "Can't remove read access", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      // When the box was unchecked, this assignment raises CheckedChanged again and re-enters the
      // handler with Checked already true. The message is skipped there, and the inner assignment
      // changes nothing, which ends the recursion.
      canAccessProject.Checked = true;
    }

    /// <summary>
    /// Selects the saved role whose permissions equal the current boxes, or clears the selection.
    /// The comparison reads each box through Checked, which is true for Indeterminate as well, so
    /// an Indeterminate box must rule out a match before any comparison is made.
    /// </summary>
    private void SelectSavedRoleByPermissions()  {
      // If any of our permissions are indeterminate, we can't have a saved role selected
      bool hasIndeterminate = false;
      // Only direct children of permissionsPanel are inspected. A box placed inside a nested container would
      // be missed.
      foreach (Control c in permissionsPanel.Controls) {
        CheckBox b = c as CheckBox;
        if (b != null) {
          if (b.CheckState == CheckState.Indeterminate) {
            hasIndeterminate = true;
          }
        }
      }
      if (hasIndeterminate == false) {
        hasIndeterminate = true; // if we don't match any saved permissions, don't select anything
        // Every saved role is compared, and the loop does not stop at a match. If two saved roles
        // have identical permissions, the one that comes last in the map's enumeration order ends
        // up selected.
        foreach (string roleName in roleOptionsByName.Keys) {
          UserRoleWrapper thisRole = roleOptionsByName[roleName];
          bool matching = true;
          // The else-if chain stops at the first permission that differs. canAccessProject is not
          // compared, so it has no effect on which role matches.
          if (acknowledgesUpdates.Checked != thisRole.AcknowledgesUpdates) {
            matching = false;
          } else if (receivesOverdueAlerts.Checked != thisRole.ReceivesOverdueAlerts) {
            matching = false;
          } else if (isWorker.Checked != thisRole.IsWorker) {
            matching = false;
          } else if (canAddNotes.Checked != thisRole.CanAddNotes) {
            matching = false;
          } else if (canChangeDueDate.Checked != thisRole.CanChangeDueDate) {
            matching = false;
          } else if (canUpdateGanttChart.Checked != thisRole.CanUpdateGanttChart) {
            matching = false;
          } else if (canUpdateChecklist.Checked != thisRole.CanUpdateChecklist) {
            matching = false;
          } else if (canChangeRoles.Checked != thisRole.CanChangeRoles) {
            matching = false;
          } else if (canTurnIn.Checked != thisRole.CanTurnIn) {
            matching = false;
          } else if (canEvaluate.Checked != thisRole.CanEvaluate) {
            matching = false;
          } else if (canAttachFiles.Checked != thisRole.CanAttachFiles) {
            matching = false;
          } else if (canOpenAttachments.Checked != thisRole.CanOpenAttachments) {
            matching = false;
          } else if (canUpgradeProject.Checked != thisRole.CanUpgradeProject) {
            matching = false;
          } else if (canChangeProjectType.Checked != thisRole.CanChangeProjectType) {
            matching = false;
          } else if (acknowledgesCompletion.Checked != thisRole.AcknowledgesCompletion) {
            matching = false;
          } else if (acknowledgesTurnIn.Checked != thisRole.AcknowledgesTurnIn) {
            matching = false;
          } else if (canChangeProjectTitle.Checked != thisRole.CanChangeTitle) {
            matching = false;
          } else if (canUpdateFields.Checked != thisRole.CanUpdateFields) {
            matching = false;
          }

          // Setting SelectedIndex to a new value raises SelectedIndexChanged, which refills the
          // boxes from this role. Because the role matches them, no box changes and the lookup is
          // not entered again.
          if (matching) {
            hasIndeterminate = false;
            // The list is sorted, so the index is found by scanning for the name.
            for (int i = 0; i < roleOptionsBox.Items.Count; i++) {
              if ((string)roleOptionsBox.Items[i] == roleName) {
                roleOptionsBox.SelectedIndex = i;
                break;
              }
            }
          }
        }
      }
      // True here either because some box was Indeterminate or because no saved role matched.
      // Setting -1 clears the list selection, and the selection handler then returns at once.
      if (hasIndeterminate) {
        roleOptionsBox.SelectedIndex = -1;
      }
    }

    /// <summary>
    /// Shared handler for every permission box except canAccessProject. Outside a bulk fill, a user
    /// click or a Selection property write checks the boxes against the saved roles again, so a
    /// single toggle can select a role or drop the selection.
    /// </summary>
    private void roleOption_CheckedChanged(object sender, EventArgs e) {
      if (!populating) {
        SelectSavedRoleByPermissions();
      }
      // Raised even while populating, so listeners hear about each box changed by ShowRoles or by
      // picking a saved role.
      if (RoleChanged != null) {
        RoleChanged.Invoke(this, null);
      }
    }

    /// <summary>
    /// Toggles the role list and only the CheckBoxes directly inside permissionsPanel. The header labels are
    /// not CheckBoxes and stay as they are. canAccessProject is included, so it is greyed out
    /// together with the rest.
    /// </summary>
    public void SetPermissionsEnabled(bool enabled) {
      // Disabling changes only whether the controls can be edited. The boxes keep their check
      // states, and the Selection getters still read them.
      roleOptionsBox.Enabled = enabled;
      foreach (Control c in permissionsPanel.Controls) {
        CheckBox b = c as CheckBox;
        if (b != null) {
          b.Enabled = enabled;
        }
      }
    }


    /// <summary>
    /// components and the saved roles are released only when disposing is true and components is
    /// not null.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();

        // In that case each role handed to SetSavedRoles is disposed here, because the map holds
        // the roles the control owns.
        foreach (string roleName in roleOptionsByName.Keys) {
          roleOptionsByName[roleName].Dispose();
        }
      }
      base.Dispose(disposing);
    }
  }
}
