namespace BriroLin.Accounts
{
    partial class ChangePrimaryGroupWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePrimaryGroupWindow));
            this.availableGroupsBox = new System.Windows.Forms.ListBox();
            this.availableGroupsLabel = new System.Windows.Forms.Label();
            this.setPrimaryGroupForLabel = new System.Windows.Forms.Label();
            this.setPrimaryGroupButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // availableGroupsBox
            // 
            this.availableGroupsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availableGroupsBox.FormattingEnabled = true;
            this.availableGroupsBox.Location = new System.Drawing.Point(15, 59);
            this.availableGroupsBox.Name = "availableGroupsBox";
            this.availableGroupsBox.Size = new System.Drawing.Size(210, 121);
            this.availableGroupsBox.TabIndex = 0;
            this.availableGroupsBox.SelectedIndexChanged += new System.EventHandler(this.availableGroupsBox_SelectedIndexChanged);
            // 
            // availableGroupsLabel
            // 
            this.availableGroupsLabel.AutoSize = true;
            this.availableGroupsLabel.Location = new System.Drawing.Point(12, 43);
            this.availableGroupsLabel.Name = "availableGroupsLabel";
            this.availableGroupsLabel.Size = new System.Drawing.Size(140, 13);
            this.availableGroupsLabel.TabIndex = 1;
            this.availableGroupsLabel.Text = "Groups available to this user";
            // 
            // setPrimaryGroupForLabel
            // 
            this.setPrimaryGroupForLabel.AutoSize = true;
            this.setPrimaryGroupForLabel.UseMnemonic = false;
            this.setPrimaryGroupForLabel.Location = new System.Drawing.Point(12, 9);
            this.setPrimaryGroupForLabel.Name = "setPrimaryGroupForLabel";
            this.setPrimaryGroupForLabel.Size = new System.Drawing.Size(119, 13);
            this.setPrimaryGroupForLabel.TabIndex = 2;
            this.setPrimaryGroupForLabel.Text = "Set Primary Group for ...";
            // 
            // setPrimaryGroupButton
            // 
            this.setPrimaryGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.setPrimaryGroupButton.Location = new System.Drawing.Point(15, 186);
            this.setPrimaryGroupButton.Name = "setPrimaryGroupButton";
            this.setPrimaryGroupButton.Size = new System.Drawing.Size(116, 23);
            this.setPrimaryGroupButton.TabIndex = 3;
            this.setPrimaryGroupButton.Text = "Set Primary Group";
            this.setPrimaryGroupButton.UseVisualStyleBackColor = true;
            this.setPrimaryGroupButton.Click += new System.EventHandler(this.setPrimaryGroupButton_Click);
            // 
            // ChangePrimaryGroupWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(241, 225);
            this.Controls.Add(this.setPrimaryGroupButton);
            this.Controls.Add(this.setPrimaryGroupForLabel);
            this.Controls.Add(this.availableGroupsLabel);
            this.Controls.Add(this.availableGroupsBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChangePrimaryGroupWindow";
            this.Text = "Change Primary Group";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox availableGroupsBox;
        private System.Windows.Forms.Label availableGroupsLabel;
        private System.Windows.Forms.Label setPrimaryGroupForLabel;
        private System.Windows.Forms.Button setPrimaryGroupButton;
    }
}
