/*
 * Two plain data holders for list entries. ListItemTag keeps an ID, a due date and four status
 * flags. ContactTag pairs an email with a group name. Every property only reads or writes its
 * field, so nothing is checked or derived. For example, IsOverdue is not worked out from DueDate
 * and keeps whatever the caller last set.
 */
using System;

namespace BriroLin
{
    /// <summary>
    /// Information about the items in the combo box.  The text in the combo box is the ID and the tag
    /// contains the complete info.
    /// </summary>
    class ListItemTag
    {
        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        private string id;

        public DateTime DueDate
        {
            get
            {
                return dueDate;
            }
            set
            {
                dueDate = value;
            }
        }
        private DateTime dueDate;

        /// <summary>
        /// Not calculated from dueDate or the current time; it stays false unless a constructor
        /// argument or a caller sets it.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                return isOverdue;
            }
            set
            {
                isOverdue = value;
            }
        }
        private bool isOverdue;

        public bool ExtensionIsRequested
        {
            get
            {
                return extensionIsRequested;
            }
            set
            {
                extensionIsRequested = value;
            }
        }
        private bool extensionIsRequested;

        public bool IsUpdated
        {
            get
            {
                return isUpdated;
            }
            set
            {
                isUpdated = value;
            }
        }
        private bool isUpdated;

        public bool IsComplete
        {
            get
            {
                return isComplete;
            }
            set
            {
                isComplete = value;
            }
        }
        private bool isComplete;

        /// <summary>
        /// Only completeness comes from the caller here; updated, overdue and extension-requested
        /// all start false.
        /// </summary>
        public ListItemTag(string id, DateTime dueDate, bool isComplete)
        {
            this.id = id;
            this.dueDate = dueDate;
            this.isUpdated = false;
            this.isOverdue = false;
            this.extensionIsRequested = false;
            this.isComplete = isComplete;
        }

        /// <summary>
        /// The flags come in a different order from the properties: isComplete, then isUpdated,
        /// isOverdue and extensionIsRequested. Positional bool arguments are easy to swap
        /// unnoticed.
        /// </summary>
        public ListItemTag(string id, DateTime dueDate, bool isComplete, bool isUpdated, bool isOverdue, bool extensionIsRequested)
        {
            this.id = id;
            this.dueDate = dueDate;
            this.isUpdated = isUpdated;
            this.isOverdue = isOverdue;
            this.extensionIsRequested = extensionIsRequested;
            this.isComplete = isComplete;
        }
    }

    /// <summary>
    /// Pairs an email with a group name; either may be null, since nothing checks them.
    /// </summary>
    class ContactTag
    {
        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }
        private string email;

        public string GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                groupName = value;
            }
        }
        private string groupName;

        public ContactTag(string email, string groupName)
        {
            // Goes through the properties, which behaves the same as setting the fields because
            // the setters add nothing.
            this.Email = email;
            this.GroupName = groupName;
        }
    }
}
