namespace MiddleManagerWrapper
{
    /// <summary>
    /// A custom field of a project type.
    /// </summary>
    public class CustomFieldWrapper
    {
        /// <summary>
        /// The editor the field gets. The numbers are stored with the project types, so each keeps
        /// its value.
        /// </summary>
        public enum FieldType
        {
            String = 0,
            CheckBox = 1,
            DateTime = 2,
            Html = 3,
            ComboBox = 4,
            UserMood = 5
        }
    }
}
