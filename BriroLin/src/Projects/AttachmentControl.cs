/*
 * Shows a list of attachments as a strip of links and turns clicks and menu choices into events
 * for the host. AddAttachment and ClearAttachments change the entries list and then call Rebuild,
 * which replaces every link. Each new link is tagged with its position in that list. That position
 * is the key that the click handler and each menu's delegates pass to Request, ToggleHidden and
 * Remove, which look the entry up again and raise the matching event. The control disposes the
 * attachments it holds when it is cleared or disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// Asks the host to open an attachment, or to save it to a file.
    /// </summary>
    public class AttachmentRequestEventArgs : AttachmentEventArgs
    {
        private AttachmentWrapper attachment;
        private bool saveToFile;

        public AttachmentRequestEventArgs(int attachmentIndex, AttachmentWrapper attachment, bool saveToFile)
            : base(attachmentIndex)
        {
            this.attachment = attachment;
            this.saveToFile = saveToFile;
        }

        public AttachmentWrapper Attachment
        {
            get { return attachment; }
        }

        public bool SaveToFile
        {
            get { return saveToFile; }
        }
    }
}

namespace BriroLin.Projects
{
    /// <summary>
    /// A strip of a project's attachments, each shown by name and size: a click opens one, its
    /// menu saves, hides, shows or removes it. Hidden ones are shown only on request.
    /// </summary>
    public class AttachmentControl : UserControl
    {
        /// <summary>
        /// Per-attachment state. ToggleHidden flips IsHidden in place, while AllowRemove only
        /// decides whether the menu offers Remove.
        /// </summary>
        private class Entry
        {
            public AttachmentWrapper Attachment;
            public bool AllowRemove;
            public bool IsHidden;
        }

        /// <summary>
        /// Entries stay in the order they were added. AddAttachment only appends, so an index
        /// already held by a link or menu still points at the same entry until ClearAttachments
        /// empties the list.
        /// </summary>
        private List<Entry> entries = new List<Entry>();
        private bool allowAttachmentSave = true;
        private bool showHiddenAttachments = false;
        private bool allowChangeAttachmentVisibility = false;

        public event EventHandler<AttachmentRequestEventArgs> AttachmentRequested;
        public event EventHandler<AttachmentEventArgs> AttachmentRemoved;
        public event EventHandler<AttachmentVisibilityChangedEventArgs> AttachmentVisibilityChanged;

        public AttachmentControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This flag and AllowChangeAttachmentVisibility are read only when a menu is built, so a
        /// change shows on the menus made at the next Rebuild, not on existing ones.
        /// </summary>
        public bool AllowAttachmentSave
        {
            get { return allowAttachmentSave; }
            set { allowAttachmentSave = value; }
        }

        public bool ShowHiddenAttachments
        {
            get { return showHiddenAttachments; }
            set
            {
                showHiddenAttachments = value;
                Rebuild();
            }
        }

        public bool AllowChangeAttachmentVisibility
        {
            get { return allowChangeAttachmentVisibility; }
            set { allowChangeAttachmentVisibility = value; }
        }

        /// <summary>
        /// The control owns the attachments it shows and disposes them.
        /// </summary>
        public void ClearAttachments()
        {
            foreach (Entry entry in entries)
                entry.Attachment.Dispose();
            entries.Clear();
            Rebuild();
        }

        public void AddAttachment(AttachmentWrapper attachment, bool allowRemove, bool isHidden)
        {
            entries.Add(new Entry { Attachment = attachment, AllowRemove = allowRemove, IsHidden = isHidden });
            Rebuild();
        }

        private static string SizeText(long size)
        {
            // Sizes under 1024 are shown in bytes and larger ones in kilobytes rounded up: 500
            // gives "500 bytes", 1024 gives 2047 / 1024 = 1 KB, and 1025 gives 2048 / 1024 = 2 KB.
            return size < 1024 ? size + " bytes" : (size + 1023) / 1024 + " KB";
        }

        private void Rebuild()
        {
            attachmentsPanel.SuspendLayout();
            attachmentsPanel.Controls.Clear();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry entry = entries[i];
                // A skipped hidden entry still uses up its i, so link tags and menu indexes are
                // positions in entries, not in the panel.
                if (entry.IsHidden && !showHiddenAttachments)
                    continue;
                LinkLabel link = new LinkLabel();
                link.AutoSize = true;
                link.Text = entry.Attachment.FileName + " (" + SizeText(entry.Attachment.Size) + ")" + (entry.IsHidden ? " [hidden]" : "");
                link.Tag = i;
                link.LinkClicked += link_LinkClicked;
                link.ContextMenuStrip = MakeMenu(i);
                attachmentsPanel.Controls.Add(link);
            }
            attachmentsPanel.ResumeLayout();
        }

        private ContextMenuStrip MakeMenu(int index)
        {
            Entry entry = entries[index];
            ContextMenuStrip menu = new ContextMenuStrip();
            // Each delegate captures the method's own index parameter, so every menu keeps its own
            // entry even though all the menus are made in one loop.
            menu.Items.Add("Open", null, delegate { Request(index, false); });
            if (allowAttachmentSave)
                menu.Items.Add("Save As...", null, delegate { Request(index, true); });
            if (allowChangeAttachmentVisibility)
                menu.Items.Add(entry.IsHidden ? "Show" : "Hide", null, delegate { ToggleHidden(index); });
            if (entry.AllowRemove)
                menu.Items.Add("Remove", null, delegate { Remove(index); });
            return menu;
        }

        /// <summary>
        /// A left click opens the attachment; the right button is for its menu.
        /// </summary>
        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                Request((int)((LinkLabel)sender).Tag, false);
        }

        private void Request(int index, bool saveToFile)
        {
            if (AttachmentRequested != null)
                AttachmentRequested(this, new AttachmentRequestEventArgs(index, entries[index].Attachment, saveToFile));
        }

        private void ToggleHidden(int index)
        {
            Entry entry = entries[index];
            // Rebuild runs first so that the label's [hidden] mark and the menu's Show or Hide
            // item match the new state. The event then passes true when the attachment is now
            // shown.
            entry.IsHidden = !entry.IsHidden;
            Rebuild();
            if (AttachmentVisibilityChanged != null)
                AttachmentVisibilityChanged(this, new AttachmentVisibilityChangedEventArgs(entry.Attachment, !entry.IsHidden));
        }

        private void Remove(int index)
        {
            // Only the index into entries is reported; the list and links are left as they are,
            // and the only shown ways to change them are ClearAttachments and AddAttachment.
            if (AttachmentRemoved != null)
                AttachmentRemoved(this, new AttachmentEventArgs(index));
        }

        protected override void Dispose(bool disposing)
        {
            // Attachments are disposed only on an explicit Dispose, not on the finalizer path, in
            // keeping with the ownership that ClearAttachments assumes.
            if (disposing)
            {
                foreach (Entry entry in entries)
                    entry.Attachment.Dispose();
                entries.Clear();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.attachmentsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // attachmentsPanel
            // 
            this.attachmentsPanel.AutoScroll = true;
            this.attachmentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.attachmentsPanel.Name = "attachmentsPanel";
            this.attachmentsPanel.TabIndex = 0;
            // 
            // AttachmentControl
            // 
            this.Controls.Add(this.attachmentsPanel);
            this.Name = "AttachmentControl";
            this.Size = new System.Drawing.Size(505, 50);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel attachmentsPanel;
    }
}
