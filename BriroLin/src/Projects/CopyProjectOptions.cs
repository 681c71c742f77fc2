/*
 * A set of six independent switches that say which parts of a project to carry over when copying
 * it. Every switch defaults to true, so the parameterless constructor means copy everything and
 * clear the checklist items. The class holds no logic of its own: nothing ties one option to
 * another, and callers read the properties to decide each step.
 */
namespace BriroLin.Projects
{
    public class CopyProjectOptions
    {
        #region Variables

        private bool copyNotesAndProjectHistory = true;
        private bool copyChecklist = true;
        /// <summary>
        /// Kept separate from copyChecklist, and no rule links the two, so any combination of the
        /// two values can be stored.
        /// </summary>
        private bool clearChecklistItems = true;
        private bool copyGanttChart = true;
        private bool copyFieldValues = true;
        private bool copyUsersAndRoles = true;

        #endregion

        #region Constructors

        /// <summary>
        /// The empty body leaves the field initializers in force, so every option here is true.
        /// </summary>
        public CopyProjectOptions()
        {
        }

        /// <summary>
        /// The parameters follow the field order, and all six are positional bools, so a swapped
        /// argument compiles silently.
        /// </summary>
        public CopyProjectOptions(bool copyNotesAndProjectHistory, bool copyChecklist,
            bool clearChecklistItems, bool copyGanttChart, bool copyFieldValues, bool copyUsersAndRoles)
        {
            this.copyNotesAndProjectHistory = copyNotesAndProjectHistory;
            this.copyChecklist = copyChecklist;
            this.clearChecklistItems = clearChecklistItems;
            this.copyGanttChart = copyGanttChart;
            this.copyFieldValues = copyFieldValues;
            this.copyUsersAndRoles = copyUsersAndRoles;
        }

        #endregion

        #region Properties

        public bool CopyNotesAndProjectHistory
        {
            get
            {
                return copyNotesAndProjectHistory;
            }
            set
            {
                copyNotesAndProjectHistory = value;
            }
        }

        public bool CopyChecklist
        {
            get
            {
                return copyChecklist;
            }
            set
            {
                copyChecklist = value;
            }
        }

        public bool ClearChecklistItems
        {
            get
            {
                return clearChecklistItems;
            }
            set
            {
                clearChecklistItems = value;
            }
        }

        public bool CopyGanttChart
        {
            get
            {
                return copyGanttChart;
            }
            set
            {
                copyGanttChart = value;
            }
        }

        public bool CopyFieldValues
        {
            get
            {
                return copyFieldValues;
            }
            set
            {
                copyFieldValues = value;
            }
        }

        public bool CopyUsersAndRoles
        {
            get
            {
                return copyUsersAndRoles;
            }
            set
            {
                copyUsersAndRoles = value;
            }
        }

        #endregion
    }
}
