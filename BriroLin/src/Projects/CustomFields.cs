using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MiddleManagerWrapper;


namespace BriroLin.Projects
{
   /// <summary>
   /// Displays custom fields for the Project definition linked to the project.  If there is not
   /// a project definition linked to the project, a message is displayed indicating to the user
   /// they can select a project definition from the menu.  If there are no project definitions
   /// defined, the message tells the user to create a project definition.  If there is a defined
   /// project definition and the current project is using that project definition, the fields
   /// Title, Z#, etc. will be positioned and displayed where they are defined in the project definition.
   /// </summary>
   public partial class CustomFields : UserControl
   {
      /// <summary>
      /// MessageType.None hides the message label; every other value shows the label with its own
      /// text, and BuildCustomFields adds no fields while the label is visible.
      /// </summary>
      public enum MessageType { None, UnknownProject, SelectProjectType, CreateAProjectType };

      private string unknownProjectDefinitionText = "This project uses a project type to which you do not have access.";
      private string selectAProjectDefinitionText = "To use custom fields, select a project type from the Project menu.";
      private string createAProjectDefinitionText = "To use custom fields, create a project type from the main window's Edit -> Edit Project Types... menu item.  The new project type options will appear in the Project -> Project Type menu the next time you open this project.";

      private bool fieldsEnabled = true;
      private List<CustomField> fields = new List<CustomField>();
      private MessageType messageType;

      private MiddleManagerWrapper.ProjectDefinitionWrapper activeProjectDefinition = null;
      private string activeProjectDefinitionGroup;

      /// <summary>
      /// Its ThrobTick handler recolours the flagged fields, and Dispose always stops it, so ticks
      /// never reach disposed fields.
      /// </summary>
      private Throbber throbController = new Throbber();
      // throb varaibles
      private bool doThrob = true;
      private List<int> throbFields = new List<int>();
      
      public CustomFields()
      {
         InitializeComponent();
         throbController.ThrobTick += new EventHandler(throbController_ThrobTick);
         // Taken from the control's BackColor at construction, so later BackColor changes do not
         // reach the non-throb colour.
         throbController.NonThrobColor = BackColor;
         throbController.ThrobColor = ControlPaint.LightLight(Color.IndianRed);
         // Hides the designer's default label text, so a new control starts with no message and
         // BuildCustomFields can add fields.
         SetMessage(CustomFields.MessageType.None);
      }

      #region Throb

      /// <summary>
      /// Sets which fields should throb.
      /// </summary>
      /// <param name="throb">The Boolean array representing fields, with True indicating the field should throb, and False indicating otherwise.</param>
      private void SetThrobFields(bool[] throb)
      {
         // Stores the positions of the true entries, e.g. {false, true, true} gives [1, 2];
         // positions past fields.Count are kept but never matched.
         throbFields.Clear();
         for(int i = 0; i < throb.Length; ++i) {
            if(throb[i])
               throbFields.Add(i);
         }
      }

      /// <summary>
      /// This method does the work of throbbing the fields.  If DoThrob is true, it will throb
      /// the relevant fields according to project preference.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void throbController_ThrobTick(object sender, EventArgs e)
      {
         // Colours are only pushed while doThrob is set; the DoThrob setter resets field colours
         // when it is turned off.
         if(doThrob) {
            for(int i = 0; i < fields.Count; ++i) {
               for(int j = 0; j < throbFields.Count; ++j) {
                  // Matches by position in the fields list, which follows the definition's custom
                  // field order, not FieldValueIndex.
                  if(throbFields[j] == i) {
                     fields[i].BackColor = throbController.CurrentColor;
                     break;
                  }
               }
            }
         }
      }

      #endregion

      #region External Get/Set

      /// <summary>
      /// Retrieves the value of the CustomField stored in the CustomField 
      /// linked to the passed index.
      /// </summary>
      /// <param name="index">The index linked to the custom field.</param>
      /// <returns>The value stored in the CustomField with the linked index.</returns>
      public string GetFieldValue(int index)
      {
         // Fields are matched by FieldValueIndex, not by list position; the first match wins and
         // null means no field has that index.
         for(int i = 0; i < fields.Count; ++i) {
            if(fields[i].FieldValueIndex == index)
               return fields[i].Value; 
         }
         return null;
      }

      /// <summary>
      /// Sets the CustomField's values tiedt o the passed indices to the 
      /// passed values the matching index in the array passed.
      /// </summary>
      /// <param name="values">A list of values to assign to the CustomFields.</param>
      public void SetFieldValues(string[] values)
      {
         // values[i] goes to every field whose FieldValueIndex is i; entries with no such field
         // are ignored, and fields whose index is past the end keep their value.
         for(int i = 0; i < values.Length; ++i)
         {
            for(int j = 0; j < fields.Count; j++)
            {
               if(fields[j].FieldValueIndex == i)
                  fields[j].Value = values[i];
            }
         }
      }

      #endregion

      private void BuildCustomFields()
      {
         // Stepping i back after each removal keeps the loop from skipping the control that shifts
         // into the freed slot; the message label is left in place.
         for(int i = 0; i < panel.Controls.Count; ++i)
         {
            Control c = panel.Controls[i];
            if(c is CustomField)
            {
               panel.Controls.Remove(c);
               c.Dispose();
               --i;
            }
         }
         // The list is emptied before the early return so it never holds disposed fields.
         fields.Clear();

         // If the message text is visible (somthing bad happed in initial construction)
         // we just drop out.
         if(messageLabel.Visible)
            return;

         if(activeProjectDefinition != null)
         {
            #region Drawing--Add Fields

            string name = null;
            CustomFieldWrapper.FieldType fieldType = default(CustomFieldWrapper.FieldType);
            string[] fieldValues = null;
            int x = 0;
            int y = 0;
            int index = 0;

            for(int i = 0; i < activeProjectDefinition.CustomFieldCount; ++i)
            {
               // The out variables are refilled on every call, so each field is built only from
               // the values of the current position.
               activeProjectDefinition.GetCustomField(i, ref name, ref fieldType, ref fieldValues, ref x, ref y, ref index);
               
               CustomField cf = new CustomField();
               // Uses the stored flag so fields built after FieldsEnabled was set follow it.
               cf.FieldEnabled = fieldsEnabled;
               cf.FieldType = fieldType;
               cf.FieldValueIndex = index;
               cf.SetComboBoxOptions(fieldValues);
               cf.Tag = name;
               cf.Title = name;
               cf.Location = new Point(x, y);

               panel.Controls.Add(cf);
               fields.Add(cf);
            }
            #endregion

            #region Tab Order Re-Do
            // This region re-does the tab order.  Since the user is given too much rope
            // with Designer pre-2010, the tab order won't really match up all the time.
            // This causes potential issues in the app, so we just redo the tab order
            // based on the locations defined in the project definition.  It is slightly
            // slow when a project is first opened, but I don't think it will cause a user
            // issue and I wanted to get back to working on something else.

            CustomField[] fieldsByX = SortFieldsByX(fields.ToArray());
            // Only the first and last entries of each sorted copy are used, to get the bounding
            // box of all fields.
            CustomField[] fieldsByY = SortFieldsByY(fields.ToArray());

            List<Row> gridRows = new List<Row>();
            List<Column> gridColumns = new List<Column>();

            int fieldsLeft = 0;
            int fieldsRight = 0;
            int fieldsTop = 0;
            int fieldsBottom = 0;
            // With no fields all bounds stay 0, no rows or columns are made and the loops below do
            // nothing.
            if(fieldsByX.Length > 0)
            {
               fieldsLeft = fieldsByX[0].Left;
               fieldsRight = fieldsByX[fieldsByX.Length - 1].Right;
               fieldsTop = fieldsByY[0].Top;
            	fieldsBottom = fieldsByY[fieldsByY.Length - 1].Bottom;
            }

            int rowHeight = 20;
            int columnWidth = 50;
            Column col;
            Row row;

            // Get Column Positions
            for(int i = fieldsLeft; i < fieldsRight; i += columnWidth)
            {
               col = new Column();
               col.Left = i;
               col.Right = i + columnWidth;
               gridColumns.Add(col);
            }

            // Get Row Positions
            for(int i = fieldsTop; i < fieldsBottom; i += rowHeight)
            {
               row = new Row();
               row.Bottom = i + rowHeight;
               row.Top = i;
               gridRows.Add(row);
            }

            // Get Column/Row Location
            Dictionary<string, Point> locations = new Dictionary<string, Point>();
            // gridIndex counts rows in the first loop and columns in the second.
            int centerX, centerY, gridIndex;
            Point location;
            for(int i = 0; i < fields.Count; ++i)
            {
               // The centre point decides the cell, e.g. a field at (60, 40) of size 100x20 has
               // centre (110, 50).
               centerX = fields[i].Location.X + (fields[i].Width / 2);
               centerY = fields[i].Location.Y + (fields[i].Height / 2);
               // A centre outside every row or column keeps 0 on that axis, so such fields sort
               // with the first row or column.
               location = new Point(0, 0);
               
               // Row positions
               for(gridIndex = 0; gridIndex < gridRows.Count; ++gridIndex)
               {
                  if(centerY >= gridRows[gridIndex].Top && centerY <= gridRows[gridIndex].Bottom)
                  {
                     location = new Point(location.X, gridIndex);
                     break;
                  }
               }

               // Column positions
               for(gridIndex = 0; gridIndex < gridColumns.Count; ++gridIndex)
               {
                  if(centerX >= gridColumns[gridIndex].Left && centerX <= gridColumns[gridIndex].Right)
                  {
                     location = new Point(gridIndex, location.Y);
                     break;
                  }
               }
               // Keyed by Title, so two fields with the same name make Add throw.
               locations.Add(fields[i].Title, location);
            }

            // Sort fields by column, then row, using a bubble sort.
            CustomField[] wFields = fields.ToArray();
            // Orders fields column by column, top to bottom within each column, so tabbing moves
            // down a column before the next one.
            for(int i = 0; i < wFields.Length - 1; ++i)
            {
               for(int j = i + 1; j < wFields.Length; ++j)
               {
                  Point pos = locations[wFields[i].Title];
                  Point pos2 = locations[wFields[j].Title];
                  CustomField temp;
                  if(pos.X > pos2.X)
                  {
                     temp = wFields[i];
                     wFields[i] = wFields[j];
                     wFields[j] = temp;
                  }
                  else if(pos.X == pos2.X && pos.Y > pos2.Y)
                  {
                     CustomField temp2 = wFields[i];
                     wFields[i] = wFields[j];
                     wFields[j] = temp2;
                  }
               }
            }

            // Assign tab order
            for(int i = 0; i < wFields.Length; ++i)
               wFields[i].TabIndex = i;
            #endregion
         }
      }

      /// <summary>
      /// Returns a sorted copy and leaves the passed array untouched; only the X coordinate is
      /// compared.
      /// </summary>
      private CustomField[] SortFieldsByX(CustomField[] fields) 
      {
         CustomField[] sorted = new CustomField[fields.Length];
         fields.CopyTo(sorted, 0);

         for(int i = 0; i < sorted.Length - 1; ++i)
         {
            for(int j = i + 1; j < sorted.Length; ++j)
            {
               Point pt = sorted[i].Location; // for not wasting recolate
               if(pt.X > sorted[j].Location.X)
               {
                  CustomField temp = sorted[i];
                  sorted[i] = sorted[j];
                  sorted[j] = temp;
               }
            }
         }
         return sorted;
      }

      /// <summary>
      /// Returns a sorted copy and leaves the passed array untouched; only the Y coordinate is
      /// compared.
      /// </summary>
      private CustomField[] SortFieldsByY(CustomField[] fields) 
      {
         CustomField[] sorted = new CustomField[fields.Length];
         fields.CopyTo(sorted, 0);

         for(int i = 0; i < sorted.Length - 1; ++i)
         {
            for(int j = i + 1; j < sorted.Length; ++j)
            {
               Point pt = sorted[i].Location; // for not wasting recolate
               if(pt.Y > sorted[j].Location.Y)
               {
                  CustomField temp = sorted[i];
                  sorted[i] = sorted[j];
                  sorted[j] = temp;
               }
            }
         }
         return sorted;
      }


      #region Internal tab order utility classes

      private class Column
      {
         public int Left;
         public int Right;

         public bool Intersects(Control c)
         {
            // True when either the left or the right edge lies inside the column, edges included.
            if((Left <= c.Left && Right >= c.Left) || (Left <= c.Right && Right >= c.Right))
               return true;
            return false;
         }
      }

      private class Row
      {
         public int Top;
         public int Bottom;

         public bool Intersects(Control c)
         {
            if((Top <= c.Top && Bottom >= c.Top) || (Top <= c.Bottom && Bottom >= c.Bottom))
               return true;
            return false;
         }
      }

      #endregion

      #region Public properties

      /// <summary>
      /// Sets whether the CustomField's text is enabled (the user can edit).
      /// </summary>
      public bool FieldsEnabled
      {
         get { return this.fieldsEnabled; }
         // Applies to the existing fields and is stored so fields built later get the same state.
         set { 
            for(int i = 0; i < fields.Count; ++i)
               fields[i].FieldEnabled = value;
            this.fieldsEnabled = value;
         }
      }

      /// <summary>
      /// The ProjectDefinitionWrapper that is linked to this project.
      /// </summary>
      public MiddleManagerWrapper.ProjectDefinitionWrapper ActiveProjectDefinition
      {
         get { return this.activeProjectDefinition; }
         // Setting the definition always rebuilds the fields, even when the same value is set
         // again, and null just clears them.
         set { this.activeProjectDefinition = value; 
             BuildCustomFields();}
      }

      /// <summary>
      /// The name of the Project Definition Group that the specified Project Definition
      /// is stored in.
      /// </summary>
      public string ActiveProjectDefinitionGroup
      {
         get { return this.activeProjectDefinitionGroup; }
         set { this.activeProjectDefinitionGroup = value; }
      }

      /// <summary>
      /// Determines whether the fields will throb or not.
      /// </summary>
      public bool DoThrob 
      { 
         get { return doThrob; } 
         set 
         { 
            doThrob = value;
            // Turning throb off resets fields to SystemColors.Control rather than the colour saved
            // when the control was created.
            if(!doThrob)
            {
               for(int i = 0; i < fields.Count; ++i)
                  fields[i].BackColor = SystemColors.Control;
            }
         } 
      }

      #endregion

      #region Message methods

      /// <summary>
      /// Sets the message type to be displayed.  This will determine the text that
      /// is to be displayed along with whether or not the label is visible.
      /// </summary>
      /// <param name="messageType">The type of message to display.</param>
      public void SetMessage(MessageType messageType)
      {
         this.messageType = messageType;
         switch(messageType)
         {
            case MessageType.None:
               messageLabel.Visible = false;
               break;
            case MessageType.CreateAProjectType:
               messageLabel.Text = createAProjectDefinitionText;
               break;
            case MessageType.SelectProjectType:
               messageLabel.Text = selectAProjectDefinitionText;
               break;
            case MessageType.UnknownProject:
               messageLabel.Text = unknownProjectDefinitionText;
               break;
         }
         // Every value except None shows the label, including values with no case above, which
         // keep the previous text.
         if(messageType != MessageType.None)
            messageLabel.Visible = true;  
      }

      /// <summary>
      /// Returns the message type currently being displayed to the user.
      /// </summary>
      /// <returns>The message type being sent.</returns>
      public MessageType GetMessage()
      {
         return this.messageType;
      }

      #endregion
   }
}
