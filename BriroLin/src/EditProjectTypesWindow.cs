/*
 * Edits the project types of one group. Choosing a group loads its definitions, with their names
 * in typesList at the same indices; choosing a type shows its custom fields as grid rows, each
 * tagged with the field's value index. shownDefinition marks which definition the grid shows, and
 * CommitFields writes the grid back into it before the grid changes or the group is saved. The
 * window owns the definitions and disposes them when the group changes, a type is removed or the
 * window is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// Edits a group's project types: each type's name and its fields (name, type, combo options
    /// separated by ";", position).
    /// </summary>
    public class EditProjectTypesWindow : Form
    {
        private ManagerWrapper manager;
        private List<ProjectDefinitionWrapper> definitions = new List<ProjectDefinitionWrapper>();
        /// <summary>
        /// Index into definitions of the type the grid shows, or -1 when it shows none;
        /// CommitFields does nothing at -1.
        /// </summary>
        private int shownDefinition = -1;

        public EditProjectTypesWindow()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            // The Type column offers the enumeration's names, which CommitFields turns back into
            // values with Enum.Parse.
            typeColumn.Items.AddRange(Enum.GetNames(typeof(CustomFieldWrapper.FieldType)));
        }

        public ManagerWrapper Manager
        {
            get { return manager; }
            set
            {
                manager = value;
                groupBox.Items.Clear();
                for (int i = 0; i < manager.GroupCount; i++)
                    groupBox.Items.Add(manager.GetGroupName(i));
                // Selecting the primary group by name raises groupBox_SelectedIndexChanged, which
                // loads that group's definitions.
                groupBox.SelectedItem = manager.PrimaryGroup;
            }
        }

        private void ClearDefinitions()
        {
            // Each definition is disposed before the list is emptied, because this window owns
            // them.
            foreach (ProjectDefinitionWrapper definition in definitions)
                definition.Dispose();
            definitions.Clear();
            typesList.Items.Clear();
            shownDefinition = -1;
            fieldsGrid.Rows.Clear();
        }

        private void groupBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearDefinitions();
            definitions.AddRange(manager.LoadProjectDefinitions((string)groupBox.SelectedItem));
            foreach (ProjectDefinitionWrapper definition in definitions)
                typesList.Items.Add(definition.Name);
        }

        /// <summary>
        /// Puts the grid's rows into the type shown: a row keeps its field's value number, a new
        /// row gets a free one, and fields without a row go.
        /// </summary>
        private void CommitFields()
        {
            if (shownDefinition < 0)
                return;
            ProjectDefinitionWrapper definition = definitions[shownDefinition];
            // kept collects the value indices that still have a row; rows added since the type was
            // shown have no Tag yet.
            List<int> kept = new List<int>();
            foreach (DataGridViewRow row in fieldsGrid.Rows)
                if (!row.IsNewRow && row.Tag != null)
                    kept.Add((int)row.Tag);
            string name = null;
            CustomFieldWrapper.FieldType type = default(CustomFieldWrapper.FieldType);
            string[] options = null;
            int x = 0, y = 0, valueIndex = 0;
            // Fields are walked from last to first so that removing field i does not shift the
            // ones still to visit; with fields 0, 1, 2, removing 1 moves 2 to 1, which was already
            // checked.
            for (int i = definition.CustomFieldCount - 1; i >= 0; i--)
            {
                definition.GetCustomField(i, ref name, ref type, ref options, ref x, ref y, ref valueIndex);
                if (!kept.Contains(valueIndex))
                    definition.RemoveCustomField(i);
            }
            foreach (DataGridViewRow row in fieldsGrid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                string fieldName = Convert.ToString(row.Cells[0].Value);
                // An empty Type cell falls back to String.
                CustomFieldWrapper.FieldType fieldType = row.Cells[1].Value == null ? CustomFieldWrapper.FieldType.String :
                    (CustomFieldWrapper.FieldType)Enum.Parse(typeof(CustomFieldWrapper.FieldType), (string)row.Cells[1].Value);
                // Empty pieces are dropped, so "a;;b;" gives a and b, and an empty cell gives no
                // choices.
                string[] fieldOptions = Convert.ToString(row.Cells[2].Value).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                int fieldX, fieldY;
                // A cell that is not a whole number leaves the position at 0.
                int.TryParse(Convert.ToString(row.Cells[3].Value), out fieldX);
                int.TryParse(Convert.ToString(row.Cells[4].Value), out fieldY);
                if (row.Tag == null)
                {
                    // The value AddCustomField returns becomes the row's Tag, so later commits
                    // treat the row as an existing field.
                    row.Tag = definition.AddCustomField(fieldName, fieldType, fieldOptions, fieldX, fieldY);
                    continue;
                }
                // Existing rows are matched to fields by value index, not by position, because the
                // removals above shift positions.
                for (int i = 0; i < definition.CustomFieldCount; i++)
                {
                    definition.GetCustomField(i, ref name, ref type, ref options, ref x, ref y, ref valueIndex);
                    if (valueIndex == (int)row.Tag)
                        definition.SetCustomField(i, fieldName, fieldType, fieldOptions, fieldX, fieldY);
                }
            }
        }

        private void typesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The grid still holds the previous type's rows here, so they are committed to the old
            // shownDefinition before it moves to the new selection.
            CommitFields();
            fieldsGrid.Rows.Clear();
            shownDefinition = typesList.SelectedIndex;
            if (shownDefinition < 0)
                return;
            ProjectDefinitionWrapper definition = definitions[shownDefinition];
            string name = null;
            CustomFieldWrapper.FieldType type = default(CustomFieldWrapper.FieldType);
            string[] options = null;
            int x = 0, y = 0, valueIndex = 0;
            for (int i = 0; i < definition.CustomFieldCount; i++)
            {
                definition.GetCustomField(i, ref name, ref type, ref options, ref x, ref y, ref valueIndex);
                // The choices are joined with ";" to match how CommitFields splits them, and the
                // Tag keeps the field's value index.
                int row = fieldsGrid.Rows.Add(name, type.ToString(), string.Join(";", options), x.ToString(), y.ToString());
                fieldsGrid.Rows[row].Tag = valueIndex;
            }
        }

        private void addTypeButton_Click(object sender, EventArgs e)
        {
            string name = newTypeBox.Text.Trim();
            // Blank names and names already in the list are ignored.
            if (name.Length == 0 || typesList.Items.Contains(name))
                return;
            definitions.Add(new ProjectDefinitionWrapper(name));
            // The new definition sits at the same index as its list item; selecting it commits the
            // previous type's fields and shows an empty grid.
            typesList.SelectedIndex = typesList.Items.Add(name);
            newTypeBox.Text = "";
        }

        private void removeTypeButton_Click(object sender, EventArgs e)
        {
            int index = typesList.SelectedIndex;
            if (index < 0)
                return;
            // Set to -1 before the removal so that a commit raised by the list change does
            // nothing, and the grid's rows go with the type.
            shownDefinition = -1;
            definitions[index].Dispose();
            definitions.RemoveAt(index);
            typesList.Items.RemoveAt(index);
            fieldsGrid.Rows.Clear();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // The grid's edits go into the shown type before all the group's definitions are
            // saved.
            CommitFields();
            // Only access, invalid-operation and communication errors are shown in a message; any
            // other exception passes on to the caller.
            try
            {
                manager.SaveProjectDefinitions((string)groupBox.SelectedItem, definitions.ToArray());
                MessageBox.Show(this, "The project types are saved.", "Project Types", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is MCommunicationException)
            {
                MessageBox.Show(this, ex.Message, "Could not save the project types", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The definitions are disposed through ClearDefinitions only when managed resources
            // are being disposed.
            if (disposing)
                ClearDefinitions();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupLabel = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.ComboBox();
            this.typesList = new System.Windows.Forms.ListBox();
            this.newTypeBox = new System.Windows.Forms.TextBox();
            this.addTypeButton = new System.Windows.Forms.Button();
            this.removeTypeButton = new System.Windows.Forms.Button();
            this.fieldsGrid = new System.Windows.Forms.DataGridView();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.optionsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saveButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // groupLabel
            // 
            this.groupLabel.Location = new System.Drawing.Point(12, 15);
            this.groupLabel.Name = "groupLabel";
            this.groupLabel.Size = new System.Drawing.Size(50, 18);
            this.groupLabel.Text = "Group:";
            // 
            // groupBox
            // 
            this.groupBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupBox.Location = new System.Drawing.Point(68, 12);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(200, 21);
            this.groupBox.TabIndex = 0;
            this.groupBox.SelectedIndexChanged += new System.EventHandler(this.groupBox_SelectedIndexChanged);
            // 
            // typesList
            // 
            this.typesList.Location = new System.Drawing.Point(12, 42);
            this.typesList.Name = "typesList";
            this.typesList.Size = new System.Drawing.Size(180, 290);
            this.typesList.TabIndex = 1;
            this.typesList.SelectedIndexChanged += new System.EventHandler(this.typesList_SelectedIndexChanged);
            // 
            // newTypeBox
            // 
            this.newTypeBox.Location = new System.Drawing.Point(12, 340);
            this.newTypeBox.Name = "newTypeBox";
            this.newTypeBox.Size = new System.Drawing.Size(180, 20);
            this.newTypeBox.TabIndex = 2;
            // 
            // addTypeButton
            // 
            this.addTypeButton.Location = new System.Drawing.Point(12, 366);
            this.addTypeButton.Name = "addTypeButton";
            this.addTypeButton.Size = new System.Drawing.Size(87, 23);
            this.addTypeButton.TabIndex = 3;
            this.addTypeButton.Text = "Add Type";
            this.addTypeButton.Click += new System.EventHandler(this.addTypeButton_Click);
            // 
            // removeTypeButton
            // 
            this.removeTypeButton.Location = new System.Drawing.Point(105, 366);
            this.removeTypeButton.Name = "removeTypeButton";
            this.removeTypeButton.Size = new System.Drawing.Size(87, 23);
            this.removeTypeButton.TabIndex = 4;
            this.removeTypeButton.Text = "Remove Type";
            this.removeTypeButton.Click += new System.EventHandler(this.removeTypeButton_Click);
            // 
            // fieldsGrid
            // 
            this.fieldsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.typeColumn,
            this.optionsColumn,
            this.xColumn,
            this.yColumn});
            this.fieldsGrid.Location = new System.Drawing.Point(204, 42);
            this.fieldsGrid.Name = "fieldsGrid";
            this.fieldsGrid.Size = new System.Drawing.Size(560, 347);
            this.fieldsGrid.TabIndex = 5;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Field";
            this.nameColumn.Name = "nameColumn";
            // 
            // typeColumn
            // 
            this.typeColumn.HeaderText = "Type";
            this.typeColumn.Name = "typeColumn";
            // 
            // optionsColumn
            // 
            this.optionsColumn.HeaderText = "Choices (a;b;c)";
            this.optionsColumn.Name = "optionsColumn";
            this.optionsColumn.Width = 150;
            // 
            // xColumn
            // 
            this.xColumn.HeaderText = "X";
            this.xColumn.Name = "xColumn";
            this.xColumn.Width = 50;
            // 
            // yColumn
            // 
            this.yColumn.HeaderText = "Y";
            this.yColumn.Name = "yColumn";
            this.yColumn.Width = 50;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(608, 400);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 6;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(689, 400);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "Close";
            // 
            // EditProjectTypesWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(776, 435);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.fieldsGrid);
            this.Controls.Add(this.removeTypeButton);
            this.Controls.Add(this.addTypeButton);
            this.Controls.Add(this.newTypeBox);
            this.Controls.Add(this.typesList);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.groupLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditProjectTypesWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Project Types";
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label groupLabel;
        private System.Windows.Forms.ComboBox groupBox;
        private System.Windows.Forms.ListBox typesList;
        private System.Windows.Forms.TextBox newTypeBox;
        private System.Windows.Forms.Button addTypeButton;
        private System.Windows.Forms.Button removeTypeButton;
        private System.Windows.Forms.DataGridView fieldsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn typeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn optionsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn xColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yColumn;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button closeButton;
    }
}
