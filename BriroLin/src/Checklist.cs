/*
 * Dialog form that shows a scrolling column of check boxes and returns each item's text and
 * checked state. Callers add items with AddItem, show the form, then read the results with
 * GetItems; the Add Item button asks NewChecklistItemWindow for a name and appends that item
 * unchecked. Items added already checked are locked, and any attempt to uncheck one is undone with
 * a message. UserAuthorizedToChange switches editing on or off for the OK and Add Item buttons and
 * every box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MiddleManagerWrapper;

namespace BriroLin
{
    public class Checklist : Form
    {
        /// <summary>
        /// Defaults to editable; AddItem copies the current value onto each new box.
        /// </summary>
        private bool userAuthorizedToChange = true;
        public bool UserAuthorizedToChange
        {
            get
            {
                return userAuthorizedToChange;
            }
            set
            {
                // Cancel is left enabled so the dialog can always be dismissed, even when editing
                // is off.
                userAuthorizedToChange = value;
                okButton.Enabled = value;
                addItemButton.Enabled = value;
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Enabled = value;
                }
            }
        }
        private List<CheckBox> items = new List<CheckBox>();
        public Checklist()
        {
            InitializeComponent();
            Icon = GlobalIcons.WindowIcon;
            StartPosition = FormStartPosition.CenterParent;
        }

        private IContainer components;
        private Button addItemButton;
        private Label itemHeader;
        private Button okButton;
        private Button cancelButton;
        private Panel listPanel;

        /// <summary>
        /// Both arrays follow the order in which items were added, so items[i] and checks[i]
        /// describe the same box.
        /// </summary>
        public void GetItems(out string[]items, out bool[]checks)
        {
            items = new string[this.items.Count];
            checks = new bool[this.items.Count];
            for (int i = 0; i < this.items.Count; i++)
            {
                items[i] = this.items[i].Text;
                checks[i] = this.items[i].Checked;
            }
        }

        public void AddItem(string item, bool check)
        {
            int y;
            // Boxes are stacked 15 px apart: the first sits at y=10, and each later one goes below
            // the previous box's Y plus its height, e.g. a box at y=10 that is 17 high puts the
            // next at 10+17+15=42.
            if (items.Count == 0)
            {
                y = 10;
            }
            else
            {
                int itemHeight1 = items[items.Count - 1].Height + 15;
                y = items[items.Count - 1].Location.Y + itemHeight1;
            }
            CheckBox box = new CheckBox();
            if (check)
            {
                box.Checked = true;
                // This tag marks the box as locked, and box_CheckedChanged tests it.
                box.Tag = "Ununcheckable";
            }
            box.UseMnemonic = false;
            box.Location = new Point(10,y);
            box.AutoSize = true;
            listPanel.Controls.Add(box);
            box.Text = item;
            // The handler is attached after Checked is set, so a locked item does not raise the
            // warning while it is being built.
            box.CheckedChanged += new EventHandler(box_CheckedChanged);
            box.Enabled = userAuthorizedToChange;
            items.Add(box);
        }

        void box_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            //once an item is completed, it can't be unmarked
            if ((string)box.Tag == "Ununcheckable" && !box.Checked)
            {
                // Setting Checked back to true raises CheckedChanged again, but the box is now
                // checked, so the handler does nothing and does not loop.
                box.Checked = true;
                MessageBox.Show("Once an item is marked complete, it can not be undone.  If necessary, create a new incomplete item.", "Already completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void addItemButton_Click(object sender, EventArgs e)
        {
            using (NewChecklistItemWindow window = new NewChecklistItemWindow())
            {
                if (window.ShowDialog() == DialogResult.OK)
                {
                    AddItem(window.ItemName, false);
                }
            }    
        }

        #region Visual Studio Form Designer Generated Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Checklist));
            this.addItemButton = new System.Windows.Forms.Button();
            this.itemHeader = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.listPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // addItemButton
            // 
            this.addItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.addItemButton.Location = new System.Drawing.Point(266, 424);
            this.addItemButton.Name = "addItemButton";
            this.addItemButton.Size = new System.Drawing.Size(75, 23);
            this.addItemButton.TabIndex = 0;
            this.addItemButton.Text = "Add Item";
            this.addItemButton.UseVisualStyleBackColor = true;
            this.addItemButton.Click += new System.EventHandler(this.addItemButton_Click);
            // 
            // itemHeader
            // 
            this.itemHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.itemHeader.AutoSize = true;
            this.itemHeader.Location = new System.Drawing.Point(250, 9);
            this.itemHeader.Name = "itemHeader";
            this.itemHeader.Size = new System.Drawing.Size(95, 13);
            this.itemHeader.TabIndex = 1;
            this.itemHeader.Text = "Items To Complete";
            this.itemHeader.UseMnemonic = false;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(442, 457);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(523, 457);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // listPanel
            // 
            this.listPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listPanel.AutoScroll = true;
            this.listPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listPanel.Location = new System.Drawing.Point(12, 25);
            this.listPanel.Name = "listPanel";
            this.listPanel.Size = new System.Drawing.Size(586, 393);
            this.listPanel.TabIndex = 4;
            // 
            // Checklist
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(610, 492);
            this.Controls.Add(this.listPanel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.itemHeader);
            this.Controls.Add(this.addItemButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Checklist";
            this.Text = "Checklist";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
