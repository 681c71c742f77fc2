using System;
using System.Collections.Generic;
using MiddleManagerWrapper;

namespace BriroLin.Calendar
{
    /// <summary>
    /// Plain mutable holder: each property only reads or writes its backing field with no checks,
    /// so values can be set in any order.
    /// </summary>
    class CalendarEventTag
    {
        private string projectId;
        public string ProjectID
        {
            get { return projectId; }
            set { projectId = value; }
        }

        private bool isGanttEvent;
        public bool IsGanttEvent
        {
            get { return isGanttEvent; }
            set { isGanttEvent = value; }
        }

        private GanttChartWrapper.ConfirmedState isConfirmed;
        public GanttChartWrapper.ConfirmedState IsConfirmed
        {
            get { return isConfirmed; }
            set { isConfirmed = value; }
        }

        /// <summary>
        /// No range is enforced here, so any float value is stored as given.
        /// </summary>
        private float percentComplete;
        public float PercentComplete
        {
            get { return percentComplete; }
            set { percentComplete = value; }
        }

        /// <summary>
        /// Starts as an empty list, so it is non-null unless a caller assigns null to this public
        /// field.
        /// </summary>
        public List<string> Resources = new List<string>();

        /// <summary>
        /// Nothing here keeps this list the same length or order as Resources.
        /// </summary>
        public List<string> ResourceAlternateNames = new List<string>();

        /// <summary>
        /// Both dates default to DateTime.MinValue until set, and nothing checks that EndDate is
        /// not before StartDate.
        /// </summary>
        DateTime startDate;
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        DateTime endDate;
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
    }
}
