using System;

namespace BriroLin.Calendar
{
    /// <summary>
    /// Asks to open the project of a calendar event.
    /// </summary>
    public class EventOpenRequestEventArgs : EventArgs
    {
        private string projectID;

        public EventOpenRequestEventArgs(string projectId)
        {
            projectID = projectId;
        }

        public string ProjectID
        {
            get { return projectID; }
        }
    }
}
