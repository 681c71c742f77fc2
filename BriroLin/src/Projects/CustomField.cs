/*
 * A user control that shows a caption above one editor whose kind follows FieldType: a text box,
 * multiline text box, checkbox, date picker, sorted autocompleting combo box or mood control.
 * Values go in and out as strings through the GetValue and SetValue pair, so switching kinds keeps
 * a value as far as the new editor can hold it. No editor exists until FieldType is first
 * assigned; before then, reading Value throws and writing it is ignored. One ToolTip is shared by
 * the caption and every editor, and text edits copy the current text into it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin.Projects
{
    public partial class CustomField : UserControl
    {
        #region Properties and Variables

        /// <summary>
        /// Owned by this control: UpdateFieldType replaces and disposes it, and Dispose disposes
        /// it. It stays null until FieldType is assigned, even though fieldType starts as String.
        /// </summary>
        private Control dataBox;

        public string Title
        {
            get
            {
                return titleLabel.Text;
            }
            set
            {
                titleLabel.Text = value;
            }
        }

        /// <summary>
        /// Setting clears the editor's tooltip first so that a stale hover text does not outlive
        /// the old value. Until FieldType is set there is no editor, and setting does nothing.
        /// </summary>
        public string Value
        {
            get
            {
                // Throws through GetValue if FieldType was never set or the editor is already
                // disposed.
                return GetValue();
            }
            set
            {
                if (dataBox != null)
                    tooltip.SetToolTip(dataBox, null);
                // For text and combo editors, the text change made here fires box_TextChanged,
                // which sets the tooltip again to the new text.
                SetValue(value);
            }
        }

        public bool FieldEnabled
        {
            get
            {
                return fieldEnabled;
            }
            // Read only when UpdateFieldType builds an editor, so setting this after FieldType
            // leaves the current editor unchanged; set it first.
            set
            {
                fieldEnabled = value;
            }
        }
        private bool fieldEnabled = true;

        public CustomFieldWrapper.FieldType FieldType
        {
            get
            {
                return fieldType;
            }
            set
            {
                // Every assignment rebuilds the editor, even when the kind is unchanged, and the
                // first assignment is what creates an editor at all.
                fieldType = value;
                UpdateFieldType();
            }
        }
        private CustomFieldWrapper.FieldType fieldType = CustomFieldWrapper.FieldType.String;

        public int FieldValueIndex
        {
            get
            {
                return fieldValueIndex;
            }
            set
            {
                fieldValueIndex = value;
            }
        }
        private int fieldValueIndex = -1;

        /// <summary>
        /// Shared by the caption and every editor, and disposed in Dispose.
        /// </summary>
        private ToolTip tooltip = new ToolTip();
        /// <summary>
        /// Starts empty, so a combo built before SetComboBoxOptions has no items.
        /// </summary>
        private string[] comboBoxOptions = new string[0];
        #endregion

        public CustomField()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the old value before the new editor replaces dataBox, then writes it back, so a
        /// field switched from text to checkbox keeps "x" as checked. The old editor is removed
        /// from Controls and disposed.
        /// </summary>
        private void UpdateFieldType()
        {
            // Stays null on the first build, so the SetValue call at the end applies each editor's
            // empty default.
            string value = null;
            if (dataBox != null)
                value = GetValue();
            
            Control newBox;
            switch (fieldType)
            {
                case CustomFieldWrapper.FieldType.CheckBox:
                    newBox = new CheckBox();
                    newBox.Size = new Size(100, newBox.Height);
                    newBox.Enabled = FieldEnabled;
                    tooltip.SetToolTip(newBox, null);
                    break;
                case CustomFieldWrapper.FieldType.DateTime:
                    // The picker's fixed range is what SetValue clamps incoming dates into. The
                    // custom format affects display only; GetValue returns the culture's short
                    // date.
                    newBox = new DateTimePicker()
                    {
                        Format = DateTimePickerFormat.Custom,
                        CustomFormat = "MM/dd/yyyy",
                        MinDate = new DateTime(1971, 1, 1),
                        MaxDate = new DateTime(2030, 12, 31)
                    };
                    newBox.Size = new Size(100, newBox.Height);
                    newBox.Enabled = FieldEnabled;
                    tooltip.SetToolTip(newBox, null);
                    break;
                case CustomFieldWrapper.FieldType.Html:
                    TextBox box = new TextBox();
                    newBox = box;
                    box.Multiline = true;
                    box.Size = new Size(120, 80);
                    // Text editors use ReadOnly rather than Enabled, while the checkbox, date,
                    // combo and mood editors use Enabled.
                    box.ReadOnly = !FieldEnabled;
                    tooltip.SetToolTip(newBox, null);
                    box.TextChanged += new EventHandler(box_TextChanged);
                    break;
                case CustomFieldWrapper.FieldType.ComboBox:
                    ComboBox combo = new ComboBox();

                    //This will make it so the text autocompletes if the first few characters of
                    //an entry match the text that the user entered
                    combo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    // Suggestions come only from the items, meaning the sorted comboBoxOptions;
                    // with the default DropDown style, other typed text is still accepted.
                    combo.AutoCompleteSource = AutoCompleteSource.ListItems;

                    for (int i = 0; i < comboBoxOptions.Length; i++)
                        combo.Items.Add(comboBoxOptions[i]);

                    combo.TextChanged += new EventHandler(box_TextChanged);

                    newBox = combo;
                    newBox.Enabled = fieldEnabled;
                    break;
                // The mood editor gets no TextChanged hook and no tooltip reset.
                case CustomFieldWrapper.FieldType.UserMood:
                    CustomerMoodControl mood = new CustomerMoodControl();
                    newBox = mood;
                    newBox.Enabled = fieldEnabled;
                    break;
                default:
                    TextBox textBox = new TextBox();
                    textBox.TextChanged += new EventHandler(box_TextChanged);

                    newBox = textBox;
                    newBox.Size = new Size(100, newBox.Height);
                    tooltip.SetToolTip(newBox, null);
                    textBox.ReadOnly = !FieldEnabled;
                    break;
            }
            // Places the editor right under the caption. With the designer's label at (3,0) and 13
            // high, the editor lands at (3,13).
            newBox.Location = new Point(titleLabel.Left, titleLabel.Bottom);
            if (dataBox != null)
            {
                // Removed from Controls before it is disposed, so the control never holds a
                // disposed child.
                Controls.Remove(dataBox);
                dataBox.Dispose();
            }
            dataBox = newBox;
            Controls.Add(newBox);
            // Fits the control around the caption and editor. A 100-wide text box under a 60-wide
            // caption at Left 3 gives a width of max(100,60)+3 = 103, and the height ends at the
            // editor's bottom edge.
            this.Size = new Size(Math.Max(newBox.Width, titleLabel.Width) + titleLabel.Left, newBox.Bottom);

            // Converts through strings, so text such as "x" moved into a new date picker fails to
            // parse, shows the warning and becomes MinDate.
            SetValue(value);
        }

        /// <summary>
        /// Hooked only for text box and combo editors. It copies the full current text to the
        /// tooltips of both the editor and the caption, so hovering either one shows it.
        /// </summary>
        private void box_TextChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            tooltip.SetToolTip(control, control.Text);
            tooltip.SetToolTip(titleLabel, control.Text);
        }

        /// <summary>
        /// The stored copy is sorted, and a live combo is refilled from it.
        /// </summary>
        public void SetComboBoxOptions(string[] options)
        {
            // Copies the caller's array, so later changes to it have no effect here; a null array
            // makes the List constructor throw ArgumentNullException.
            List<string> list = new List<string>(options);
            list.Sort();
            comboBoxOptions = list.ToArray();

            // When fieldType is ComboBox, dataBox is always a ComboBox, because only the FieldType
            // setter changes fieldType and it builds the matching editor.
            if (fieldType == CustomFieldWrapper.FieldType.ComboBox)
            {
                (dataBox as ComboBox).Items.Clear();
                for (int i = 0; i < comboBoxOptions.Length; i ++)
                    (dataBox as ComboBox).Items.Add(comboBoxOptions[i]);
            }
        }

        internal string[] GetComboBoxOptions()
        {
            // Returns the stored sorted array itself, not a copy; changing its elements changes
            // what the next combo built will list.
            return comboBoxOptions;
        }

        #region Retrieving Values

        private string GetValue()
        {
            // UpdateFieldType checks dataBox before calling this, so only outside callers reach
            // these throws.
            if (dataBox == null)
                throw new Exception("Attempted to get the value of a field that does not exist.");

            if (dataBox.IsDisposed)
                throw new Exception("Attempted to get the value of a field that has already been disposed.");

            Control control = dataBox;

            TextBox textbox = control as TextBox;
            DateTimePicker date = control as DateTimePicker;
            CheckBox check = control as CheckBox;
            ComboBox combo = control as ComboBox;
            CustomerMoodControl mood = control as CustomerMoodControl;
            // The editor's type picks the conversion. A checkbox gives "x" or a single space. A
            // date gives the current culture's short date, which SetValue's TryParse reads back in
            // the same culture.
            if (textbox != null)
                return textbox.Text;
            else if (date != null)
                return date.Value.ToShortDateString();
            else if (check != null)
                return check.Checked ? "x" : " ";
            else if (combo != null)
                return combo.Text;
            else if (mood != null)
                return mood.Mood;
            else
                return null;
        }

        private void SetValue(string value)
        {
            // With no editor yet, the value is dropped silently rather than stored for later.
            if (dataBox == null)
                return;

            Control control = dataBox;

            TextBox textbox = control as TextBox;
            DateTimePicker date = control as DateTimePicker;
            CheckBox check = control as CheckBox;
            ComboBox combo = control as ComboBox;
            CustomerMoodControl mood = control as CustomerMoodControl;
            if (textbox != null)
            {
                // A null value becomes empty text.
                if (value == null)
                    textbox.Text = "";
                else
                    textbox.Text = value;
            }
            else if (date != null)
            {
                // A null value skips all checks and goes to MinDate with no warning. Other text is
                // parsed in the current culture, and failure shows a warning and falls back to
                // MinDate.
                if (value != null)
                {
                    DateTime dateTime;
                    if (!DateTime.TryParse(value, out dateTime))
                    {
                        MessageBox.Show(ParentForm, "A date custom field had invalid data.  The date has been set to " +
                            date.MinDate.ToShortDateString(), "Invalid date stored", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        dateTime = date.MinDate;
                    }

                    // Clamping is required because assigning a DateTimePicker a Value outside
                    // MinDate..MaxDate throws ArgumentOutOfRangeException. A parsed year of 1965,
                    // for example, is raised to MinDate with a warning.
                    if (dateTime < date.MinDate)
                    {
                        MessageBox.Show(ParentForm, "A date custom field had a date before the earliest possible date field date.  The date has been set to " +
                            date.MinDate.ToShortDateString(), "Invalid date stored", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        dateTime = date.MinDate;
                    }

                    if (dateTime > date.MaxDate)
                    {
                        MessageBox.Show(ParentForm, "A date custom field had a date after the latest possible date field date.  The date has been set to " +
                            date.MaxDate.ToShortDateString(), "Invalid date stored", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        dateTime = date.MaxDate;
                    }

                    // By now dateTime is inside the picker's range, so this assignment cannot
                    // throw.
                    date.Value = dateTime;
                }
                else
                    date.Value = date.MinDate;
            }
            else if (check != null)
            {
                // Any value other than null, "" or a single space counts as checked, including
                // "no".
                if (string.IsNullOrEmpty(value) || value == " ")
                    check.Checked = false;
                else
                    check.Checked = true;
            }
            else if (combo != null)
            {
                // A null value becomes empty combo text. Text that is not in Items is still shown
                // as typed.
                if (value == null)
                    combo.Text = "";
                else
                    combo.Text = value;
            }
            else if (mood != null)
            {
                // A null value becomes "Unknown", the only default this editor is given.
                if (value == null)
                    mood.Mood = "Unknown";
                else
                    mood.Mood = value;
            }
        }

        #endregion
    }
}
