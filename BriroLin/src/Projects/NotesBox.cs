/*
 * A scrollable Windows Forms control that draws a list of Note objects stacked from the highest
 * index at the top to index 0 at the bottom, folding each run of consecutive hidden notes into one
 * "+ N previously viewed notification message(s)" line. Note and word rectangles are kept in
 * content coordinates: DoWordLayout assigns note locations, CalculateHeight sizes the vertical
 * scroll bar, and painting and mouse code convert by subtracting or adding scroll.Value, so both
 * are rerun whenever the notes, the width or the maximum count change. Mouse handlers drive word
 * selection by dragging (each note's letterIsSelected list), link opening, whole-note selection
 * into SelectedIndices and a context menu whose Copy and Flag items read that state. A Throbber
 * repaints the control while any note throbs, and SearchAndSelect steps through matches across
 * repeated calls using the remembered last result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using MiddleManagerWrapper;

namespace BriroLin.Projects
{
    /// <summary>
    /// Paints all of its own content, double buffered, with one child VScrollBar anchored to the
    /// right edge. Notes are sized to Width minus Padding.Horizontal, so with the designer padding
    /// of 5 left and 22 right, a 150-pixel control gives 123-pixel notes and leaves the 17-pixel
    /// bar uncovered.
    /// </summary>
    public class NotesBox : UserControl
    {


        #region Members
        /// <summary>
        /// Gap in pixels that DoWordLayout and CalculateHeight leave above the first item and after
        /// each visible note.
        /// </summary>
        private const int noteSpacing = 5;

        private bool allowSelectNoteBoxes = false;
        /// <summary>
        /// When true, a left press also replaces SelectedIndices with the first note, in index
        /// order, whose title or body rectangle contains the press. OnPaint then draws that note's
        /// title start in the highlight color.
        /// </summary>
        public bool AllowSelectNoteBoxes
        {
            get
            {
                return allowSelectNoteBoxes;
            }
            set
            {
                allowSelectNoteBoxes = value;
            }
        }

        private bool allowFlagNotes = false;
        /// <summary>
        /// The setter also enables or disables the context-menu item whose text is "Flag".
        /// ContextMenu_Popup separately hides that item unless this is true. The lookup matches on
        /// the item text, so renaming the item in the constructor breaks this link.
        /// </summary>
        public bool AllowFlagNotes
        {
            get
            {
                return allowFlagNotes;
            }
            set
            {
                allowFlagNotes = value;
                for (int i = 0; i < ContextMenu.MenuItems.Count; i++)
                {
                    if (ContextMenu.MenuItems[i].Text == "Flag")
                        ContextMenu.MenuItems[i].Enabled = allowFlagNotes;
                }
            }
        }

        #region Events
        /// <summary>
        /// Backing delegate for NoteDoubleClicked. OnDoubleClick raises it with null event args, so
        /// the arguments never say which note was hit.
        /// </summary>
        private EventHandler NoteDoubleClicked_;
        public event EventHandler NoteDoubleClicked
        {
            add { NoteDoubleClicked_ += value; }
            remove { NoteDoubleClicked_ -= value; }
        }

        /// <summary>
        /// Backing delegate for FlagNoteRequested. flag_Clicked raises it with the note captured
        /// when the menu opened and the chosen flag number.
        /// </summary>
        EventHandler<NoteFlagRequestedEventArgs> FlagNoteRequested_;
        public event EventHandler<NoteFlagRequestedEventArgs> FlagNoteRequested
        {
            add { FlagNoteRequested_ += value; }
            remove { FlagNoteRequested_ -= value; }
        }
        #endregion

        #region State members
        /// <summary>
        /// Returns the index of the first non-hidden note, in index order, whose bounds contain the
        /// pointer, or -1. The pointer is converted to client coordinates and then shifted down by
        /// scroll.Value, because note bounds are stored in content coordinates.
        /// </summary>
        public int HoveredOverNoteIndex
        {
            get
            {
                Point ptMouse;
                using (new MSync(notesLock, "NotesBox.HoveredOverNoteIndex"))
                {
                    ptMouse = this.PointToClient(Control.MousePosition);
                    ptMouse.Y += scroll.Value;
                    using (System.Drawing.Graphics g = CreateGraphics())
                    {
                        for (int i = 0; i < notes.Count; i++)
                        {
                            if (notes[i].IsHidden)
                                continue;
                            if (notes[i].GetBounds(g, this.Font).Contains(ptMouse))
                                return i;
                        }
                    }
                }
                return -1;
            }
        }
        /// <summary>
        /// Key for every MSync scope in this control. HoveredOverNoteIndex, ContextMenu_Popup,
        /// SetNotes and EnforceMaximumNotes use it around their access to notes.
        /// </summary>
        private string notesLock = "NotesBox.Notes";
        /// <summary>
        /// Indices into notes of whole-note selections, read by OnPaint to highlight titles.
        /// SearchAndSelect clears it, and so does a left press when AllowSelectNoteBoxes is true.
        /// </summary>
        public EventableCollection<int> SelectedIndices = new EventableCollection<int>();
        private int maximumNoteCount = Int32.MaxValue;
        /// <summary>
        /// The setter trims the list with EnforceMaximumNotes, then redoes layout, scroll range and
        /// painting. The default of Int32.MaxValue never trims.
        /// </summary>
        public int MaximumNoteCount
        {
            get
            {
                return maximumNoteCount;
            }
            set
            {
                maximumNoteCount = value;
                EnforceMaximumNotes();
                DoWordLayout();
                CalculateHeight();
                Invalidate();
            }
        }
        #endregion

        #region Notes Sets
        /// <summary>
        /// Index order is the reverse of display order, because DoWordLayout places the last note
        /// at the top.
        /// </summary>
        private NotesCollection notes = new NotesCollection();
        #endregion

        #region Throbber stuff
        /// <summary>
        /// Supplies the ThrobTick events and the CurrentColor and CurrentTransparentColor that
        /// OnPaint uses for throbbing notes. It is started in the constructor and stopped in
        /// Dispose.
        /// </summary>
        private Throbber throbController = new Throbber();
        internal Throbber ThrobController
        {
            get
            {
                return throbController;
            }
        }
        private bool doThrob = true;
        /// <summary>
        /// When false, throbbing notes paint in their normal colors, no edge bands are drawn and
        /// ThrobTick stops repainting. Setting it repaints at once.
        /// </summary>
        internal bool DoThrob
        {
            get
            {
                return doThrob;
            }
            set
            {
                doThrob = value;
                Invalidate();
            }
        }
        #endregion

        #region Hidden note messages
        /// <summary>
        /// Parallel lists that DoWordLayout rebuilds: one message text and one content-coordinate
        /// position for each run of hidden notes, drawn by OnPaint.
        /// </summary>
        private List<string> hiddenNoteMessages = new List<string>();
        private List<PointF> hiddenNoteLocations = new List<PointF>();
        /// <summary>
        /// A copy of Font at 0.8 times its size. OnFontChanged recreates it and Dispose releases
        /// it.
        /// </summary>
        private Font hiddenNoteFont;
        #endregion

        #region Searching members
        /// <summary>
        /// Index of the last note SearchAndSelect matched, or -1 to start from the top. It is kept
        /// only while the same search string is repeated.
        /// </summary>
        private int lastSearchResultIndex = -1;
        private string lastSearchString = null;
        #endregion

        #region UI members
        VScrollBar scroll;
        /// <summary>
        /// Drag origin in content coordinates. Point.Empty means no left-button drag is in
        /// progress, which is how OnMouseMove tells dragging from hovering.
        /// </summary>
        private Point dragStart = Point.Empty;

        /// <summary>
        /// Note and word under the last left press, or -1. OnMouseUp opens a link only if the
        /// release lands on this same word, then resets both.
        /// </summary>
        private int clickedNote = -1;
        private int clickedWord = -1;

        /// <summary>
        /// Note under the pointer at the last right press. ContextMenu_Popup compares it with the
        /// note hovered when the menu appears.
        /// </summary>
        private int openContextMenuForNote = -1;
        private MenuItem flagMenuItem;
        /// <summary>
        /// Holds the note object rather than its index, so flag_Clicked reports that object even if
        /// the list changes while the menu is open.
        /// </summary>
        private Note contextMenuDisplayedForNote;

        /// <summary>
        /// Throttles drag autoscroll. OnMouseMove sets it false whenever it scrolls, and OnPaint
        /// sets it true, so the view moves at most once per paint.
        /// </summary>
        private bool didDragDraw = true;
        #endregion
        #endregion

        #region Constructor/destructor

        public NotesBox()
        {
            this.InitializeComponent();
            // Same family, style, unit and character set as Font, only smaller.
            hiddenNoteFont = new Font(Font.FontFamily, Font.Size * .8f, Font.Style, Font.Unit, Font.GdiCharSet, Font.GdiVerticalFont);
            this.Cursor = Cursors.IBeam;
            scroll.Cursor = Cursors.Default;

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // A provisional range. For any height of 10 or more this is 0, which disables the bar
            // until CalculateHeight sets the real range.
            scroll.Maximum = Math.Max(0, 10 - this.Height);
            scroll.ValueChanged += new EventHandler(scroll_ValueChanged);
            if (scroll.Maximum == 0)
                scroll.Enabled = false;
            else
                scroll.Enabled = true;

            ContextMenu = new ContextMenu();
            ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
            // Copy acts on the words selected by dragging, not on SelectedIndices.
            ContextMenu.MenuItems.Add(new MenuItem("Copy", new EventHandler(copy_Clicked), Shortcut.CtrlC));
            Dictionary<string, int> flagNumbersByName = GetFlagNumbersByName();
            List<MenuItem> flagMenuItems = new List<MenuItem>();
            MenuItem flagMenuItem;
            // Each color item carries its flag number in Tag, which flag_Clicked reads back. The
            // parent "Flag" item is kept in a field so ContextMenu_Popup can show or hide it.
            foreach (string flagName in flagNumbersByName.Keys)
            {
                flagMenuItem = new MenuItem(flagName, new EventHandler(flag_Clicked));
                flagMenuItem.Tag = flagNumbersByName[flagName];
                flagMenuItems.Add(flagMenuItem);
            }
            this.flagMenuItem = new MenuItem("Flag", flagMenuItems.ToArray());
            ContextMenu.MenuItems.Add(this.flagMenuItem);



            // Sample content is loaded only when the hosting executable has this file name.
            if (Path.GetFileName(Application.ExecutablePath).ToLower() == "vcsexpress.exe")
                SetNotes(new Note[] { new Note("", "", false, true, null), new Note("Sample title", "Sample note", true, false, null), new Note("", "", false, true, null) });

            // The non-throb color is a light tint of ForeColor. SetNotes copies it into each
            // note's NormalTitleEndColor, and OnForeColorChanged refreshes it.
            throbController.ThrobTick += new EventHandler(throbController_ThrobTick);
            throbController.NonThrobColor = ControlPaint.LightLight(this.ForeColor);
            throbController.ThrobColor = ControlPaint.LightLight(Color.IndianRed);
            throbController.StartThrob();

            // Any note starting or stopping throbbing repaints the whole control.
            notes.ItemThrobChanged += new EventHandler<ItemEvent<Note>>(notes_ItemThrobChanged);
        }

        /// <summary>
        /// Builds a new dictionary on every call, so a caller may change its copy freely. "None"
        /// maps to 0 and the nine colors map to 1 through 9.
        /// </summary>
        internal static Dictionary<string, int> GetFlagNumbersByName()
        {
            return new Dictionary<string, int>()
                {
                    { "Red", 1 },
                    { "Yellow", 2 },
                    { "Green", 3 },
                    { "Cyan", 4 },
                    { "Blue", 5 },
                    { "Purple", 6 },
                    { "Orange", 7 },
                    { "Black", 8 },
                    { "White", 9 },
                    { "None", 0 }
                };
        }

        void notes_ItemThrobChanged(object sender, ItemEvent<Note> e)
        {
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            // The old smaller font is disposed before its replacement is built from the new Font.
            if (hiddenNoteFont != null)
                hiddenNoteFont.Dispose();
            hiddenNoteFont = new Font(Font.FontFamily, Font.Size * .8f, Font.Style, Font.Unit, Font.GdiCharSet, Font.GdiVerticalFont);
            base.OnFontChanged(e);
        }
        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            throbController.NonThrobColor = ControlPaint.LightLight(this.ForeColor);
        }
        private void throbController_ThrobTick(object sender, EventArgs e)
        {
            // Returns early for a disposed control or when throbbing is off. It repaints only if
            // at least one note is throbbing.
            if (IsDisposed)
                return;
            if (!DoThrob)
                return;
            bool throbbersExist = false;
            for (int i = 0; i < notes.Count; i++)
            {
                if (notes[i].IsThrobbing)
                {
                    throbbersExist = true;
                    break;
                }
            }
            // If the control is disposed after the check above, CreateGraphics throws
            // ObjectDisposedException. That exception is swallowed and the repaint is skipped.
            try
            {
                if (throbbersExist)
                {
                    using (CreateGraphics())
                    {
                        Invalidate();
                    }
                }
            }
            catch (ObjectDisposedException) { }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            using (CreateGraphics())
            {
                for (int i = 0; i < notes.Count; i++)
                {
                    // Every note, hidden or not, gets the padded client width.
                    notes[i].Width = this.Width - this.Padding.Horizontal;
                }
            }
            // Layout and scroll range are recomputed after the widths change, since both read note
            // bounds.
            DoWordLayout();
            CalculateHeight();
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // One wheel notch (delta 120) scrolls 40 pixels. The value is clamped to the bar's
            // Minimum and the last page's top, Maximum - LargeChange, as CalculateHeight clamps it;
            // the scroll bar throws on values outside its range.
            if (e.Delta < 0)
                scroll.Value = Math.Max(scroll.Minimum, Math.Min(scroll.Value - e.Delta / 3, scroll.Maximum - scroll.LargeChange));
            else
                scroll.Value = Math.Max(scroll.Value - e.Delta / 3, scroll.Minimum);
        }
        #endregion

        #region Public members
        /// <summary>
        /// Searches non-hidden notes from the highest index (top of the display) downward, title
        /// before body, ignoring case by lowercasing both sides when asked. On a match it selects
        /// only that note, scrolls to its title, repaints and returns true. For example, with five
        /// notes and a match at 4, repeating the call considers only indices 3 down to 0. When
        /// nothing further matches it resets to the top and returns false, so the next call wraps
        /// around.
        /// </summary>
        public bool SearchAndSelect(string searchString, bool caseSensitive)
        {
            // If this is a new search, start at the top and search downward.
            // If successive searches of the same string, start where we left off last time.
            if (lastSearchString != searchString)
                lastSearchResultIndex = -1;
            lastSearchString = searchString;

            // Clear the selection.
            SelectedIndices.Clear();

            // This gets the search string as we'll search for it.  If we're not case sensitive, make it all lowercase.
            string realSearchString = searchString;
            if (!caseSensitive)
                realSearchString = realSearchString.ToLower();

            // Search for the search string.
            for (int i = notes.Count - 1; i >= 0; i--)
            {
                // Only search visible notes
                if (notes[i].IsHidden)
                    continue;

                // Start at last_search_results_index-1 instead of 0 if last_search_results_index>=0.
                // This lets consecutive searches find different notes that match,
                // instead of finding the same one each time.
                if (!(i <= lastSearchResultIndex - 1 || lastSearchResultIndex == -1))
                    continue;

                // First: Try to match the title:
                string titleToSearch = notes[i].Title;
                if (!caseSensitive)
                    titleToSearch = titleToSearch.ToLower();
                int index = titleToSearch.IndexOf(realSearchString);
                if (index != -1)
                {
                    using (Graphics g = CreateGraphics())
                    {
                        // Title rectangles are in content coordinates, so using the title's Top as
                        // scroll.Value puts the title at the top edge. Min keeps the setter in
                        // range; for example, a title at 500 with Maximum 380 scrolls to 380.
                        scroll.Value = Math.Min(notes[i].GetTitleRect(g, this.Font).Top, scroll.Maximum);
                    }
                    SelectedIndices.Add(i);
                    lastSearchResultIndex = i;
                    Invalidate();
                    return true;
                }

                // Second: Try to match the content of the note:
                string noteTextToSearch = notes[i].Text;
                if (!caseSensitive)
                    noteTextToSearch = noteTextToSearch.ToLower();
                index = noteTextToSearch.IndexOf(realSearchString);
                if (index != -1)
                {
                    using (Graphics g = CreateGraphics())
                    {
                        // Body matches scroll to the note's title as well, not to the matched
                        // text.
                        scroll.Value = Math.Min(notes[i].GetTitleRect(g, this.Font).Top, scroll.Maximum);
                    }
                    SelectedIndices.Add(i);
                    lastSearchResultIndex = i;
                    Invalidate();
                    return true;
                }
            }
            // If we know it was found then we should have exited the loop earlier.  We want to get here now only
            // if we didn't find any matches, so, we reset the search start index.
            lastSearchResultIndex = -1;
            Invalidate();
            return false;
        }
        #endregion

        #region User interface stuffs

        private void copy_Clicked(object Sender, EventArgs e)
        {
            string text = string.Empty;
            // Walks notes from the highest index down and words in stored order, so the copied
            // text follows display order from top to bottom.
            for (int i = notes.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < notes[i].letters.Count; j++)
                {
                    if (notes[i].letterIsSelected[j])
                    {
                        text += notes[i].letters[j];
                    }
                }
            }
            // Bare "\n" becomes "\r\n", and the "\r\r" that an existing "\r\n" turns into
            // collapses back. For example, "a\r\nb" becomes "a\r\r\nb" and then "a\r\nb" again.
            text = text.Replace("\n", "\r\n");
            text = text.Replace("\r\r", "\r");
            if (text.Length != 0)
            {
                try
                {
                    // Any exception from the clipboard is swallowed, so a failed copy does
                    // nothing.
                    Clipboard.SetText(text);
                }
                catch (Exception) { }
            }
        }

        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // Set contextMenuDisplayedForNote.
            int noteIndex;
            using (new MSync(notesLock, "ContextMenu_Popup"))
            {
                noteIndex = openContextMenuForNote;
                // The Flag submenu is shown only if the pointer is still over the note it was on
                // at the right press, that index is in range, the note has a RequestId and
                // flagging is allowed. contextMenuDisplayedForNote changes only in the visible
                // case.
                if (noteIndex != HoveredOverNoteIndex)
                    flagMenuItem.Visible = false;
                else if (openContextMenuForNote == -1 || openContextMenuForNote >= notes.Count)
                    flagMenuItem.Visible = false;
                else if (notes[openContextMenuForNote].RequestId != null && allowFlagNotes)
                {
                    flagMenuItem.Visible = true;
                    contextMenuDisplayedForNote = notes[openContextMenuForNote];
                }
                else
                    flagMenuItem.Visible = false;
            }
        }
        private void flag_Clicked(object sender, EventArgs e)
        {
            MenuItem flagMenuItem = (MenuItem)sender;
            // Tag holds the int that the constructor stored from GetFlagNumbersByName.
            int flagNumber = (int)flagMenuItem.Tag;
            if (FlagNoteRequested_ != null)
                FlagNoteRequested_(this, new NoteFlagRequestedEventArgs( contextMenuDisplayedForNote, flagNumber));
        }

        private void scroll_ValueChanged(object sender, EventArgs e)
        {
            // Each scroll change repaints at the new offset.
            Invalidate();
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Checks the title and body rectangles of every note, hidden ones included, against
            // the pointer in content coordinates. The event is raised once, for the first hit.
            Point ptMouse = this.PointToClient(Control.MousePosition);
            ptMouse.Y += scroll.Value;
            using (System.Drawing.Graphics g = CreateGraphics())
            {
                for (int i = 0; i < notes.Count; i++)
                {
                    if (notes[i].GetTitleRect(g, this.Font).Contains(ptMouse) ||
                        notes[i].GetNoteRect(g, this.Font).Contains(ptMouse))
                    {
                        if (NoteDoubleClicked_ != null)
                            NoteDoubleClicked_(this, null);
                        break;
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A left press clears every note's word selection, records the drag origin and
            // remembers which word was pressed.
            if (e.Button == MouseButtons.Left)
            {
                // deselect all text
                for (int i = 0; i < notes.Count; i++)
                {
                    for (int j = 0; j < notes[i].letterIsSelected.Count; j++)
                    {
                        notes[i].letterIsSelected[j] = false;
                    }
                }
                dragStart = e.Location;
                // Adding scroll.Value puts dragStart in the same content coordinates as
                // GetWordLoc.
                dragStart.Y += scroll.Value;


                // Determine which word the user clicked on
                for (int i = 0; i < notes.Count; i++)
                {
                    if (notes[i].IsHidden)
                        continue;
                    for (int j = 0; j < notes[i].letters.Count; j++)
                    {
                        Rectangle wordLoc = notes[i].GetWordLoc(j);
                        if (wordLoc.Contains(dragStart))
                        {
                            clickedNote = i;
                            clickedWord = j;
                            // This break leaves only the word loop; the note loop goes on. Both
                            // fields stay -1 when no word is hit, because OnMouseUp resets them
                            // after every left release.
                            break;
                        }
                    }
                }



                if (AllowSelectNoteBoxes)
                {
                    SelectedIndices.Clear();
                    Point ptMouse = dragStart;
                    using (System.Drawing.Graphics g = CreateGraphics())
                    {
                        for (int i = 0; i < notes.Count; i++)
                        {
                            if (notes[i].GetTitleRect(g, this.Font).Contains(ptMouse) ||
                                notes[i].GetNoteRect(g, this.Font).Contains(ptMouse))
                            {
                                SelectedIndices.Add(i);
                                //  found the first one, so we can leave now.
                                break;
                            }
                        }
                    }
                }

                // Repaints so the cleared selection disappears before any drag begins.
                Invalidate();
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                // Recorded here for ContextMenu_Popup, which runs after this press.
                openContextMenuForNote = HoveredOverNoteIndex;
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.PageUp:
                    // Page keys move by 80% of the client height, for example 120 pixels in a
                    // 150-pixel control, clamped to 0 and Maximum. The key then still goes to the
                    // base handler.
                    scroll.Value = Math.Max(0, scroll.Value - (int)(this.ClientRectangle.Height * 0.8f));
                    break;
                case Keys.PageDown:
                    scroll.Value = Math.Min(scroll.Maximum, scroll.Value + (int)(this.ClientRectangle.Height * 0.8f));
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (dragStart != Point.Empty)
            {
                // Autoscroll while dragging: a pointer below the control scrolls 25 pixels down,
                // and one above it scrolls 25 pixels up, snapping to Maximum or Minimum when less
                // than 25 remain. Each scroll clears didDragDraw, so no further step happens until
                // the next paint.
                if (didDragDraw)
                {
                    Point loc = e.Location;
                    if (loc.Y > this.Height)
                    {
                        if (scroll.Value + 25 > scroll.Maximum)
                        {
                            if (scroll.Value != scroll.Maximum)
                            {
                                didDragDraw = false;
                                scroll.Value = scroll.Maximum;
                            }
                        }
                        else
                        {
                            didDragDraw = false;
                            scroll.Value += 25;
                        }
                    }
                    if (e.Location.Y < 0)
                    {
                        if (scroll.Value - 25 < scroll.Minimum)
                        {
                            if (scroll.Value != scroll.Minimum)
                            {
                                didDragDraw = false;
                                scroll.Value = scroll.Minimum;
                            }
                        }
                        else
                        {
                            didDragDraw = false;
                            scroll.Value -= 25;
                        }
                    }
                }
                Point mousePos = e.Location;
                // The pointer is moved into content coordinates after any autoscroll, so the
                // selection reflects the new offset.
                mousePos.Y += scroll.Value;

                // dragEnd is not defined, so we'll generate a point from
                // the X and Y coordinates of mousePos and dragStart

                Point dragEnd = new Point(Math.Min(dragStart.X, mousePos.X), Math.Min(dragStart.Y, mousePos.Y));
                // dragEnd is the top-left corner and unUsedSelectionPoint the bottom-right corner
                // of the box spanned by dragStart and the pointer. For example, a start of
                // (40,100) and a pointer at (10,160) give (10,100) and (40,160).
                Point unUsedSelectionPoint = new Point(Math.Max(dragStart.X, mousePos.X), Math.Max(dragStart.Y, mousePos.Y));

                // Okay, now the end result of this is going to be some text
                // will be highlighted, assuming the person did a highlight box operation

                // If the drag box was dragged downwards way, dragDownway will be true.
                bool dragDownway;

                // The drag counts as downward when the pointer is lower, or on the same row and to
                // the right, or on the very start point. This decides which end supplies the x
                // limit on the first and last lines.
                if (dragStart.Y < mousePos.Y)
                    dragDownway = true;
                else if (dragStart.Y > mousePos.Y)
                    dragDownway = false;
                else if (dragStart.X < mousePos.X)
                    dragDownway = true;
                else if (dragStart.X > mousePos.X)
                    dragDownway = false;
                else
                    dragDownway = true;

                for (int i = 0; i < notes.Count; i++)
                {
                    for (int j = 0; j < notes[i].letters.Count; j++)
                    {
                        // Every word is reselected from scratch on each move, so shrinking the box
                        // unselects words.
                        notes[i].letterIsSelected[j] = false;
                        Rectangle wordLoc = notes[i].GetWordLoc(j);
                        // Words entirely above or below the box's vertical band are skipped.
                        if (wordLoc.Bottom < dragEnd.Y || wordLoc.Top > unUsedSelectionPoint.Y)
                            continue;

                        // This is the word was chopped up on the top.
                        bool chopUp = false;
                        // This is the word was chopped up on the bottom.
                        bool chopDown = false;

                        if (wordLoc.Top < dragEnd.Y && wordLoc.Bottom > dragEnd.Y)
                            chopUp = true;
                        if (wordLoc.Top < unUsedSelectionPoint.Y && wordLoc.Bottom > unUsedSelectionPoint.Y)
                            chopDown = true;

                        // A word that straddles neither horizontal edge lies on a middle line and
                        // is selected whole.
                        if (!chopUp && !chopDown)
                            notes[i].letterIsSelected[j] = true;

                        // Straddling only the top edge means the first line: words right of the
                        // upper end's x are selected, which is dragStart's x when dragging down
                        // and the pointer's x when dragging up.
                        if (chopUp && !chopDown)
                        {
                            if (dragDownway && wordLoc.Right > dragStart.X)
                                notes[i].letterIsSelected[j] = true;
                            if (!dragDownway && wordLoc.Right > mousePos.X)
                                notes[i].letterIsSelected[j] = true;
                        }
                        else if (chopDown && !chopUp)
                        {
                            // Straddling only the bottom edge means the last line: words left of
                            // the lower end's x are selected.
                            if (dragDownway && wordLoc.Left < mousePos.X)
                                notes[i].letterIsSelected[j] = true;
                            if (!dragDownway && wordLoc.Left < dragStart.X)
                                notes[i].letterIsSelected[j] = true;
                        }
                        else
                        {
                            if (chopUp)
                            {
                                if (chopDown)
                                {
                                    // Straddling both edges means a single-line drag: only words
                                    // overlapping the x range between both ends are selected.
                                    if (dragDownway && wordLoc.Right > dragStart.X && wordLoc.Left < mousePos.X)
                                        notes[i].letterIsSelected[j] = true;
                                    if (!dragDownway && wordLoc.Right > mousePos.X && wordLoc.Left < dragStart.X)
                                        notes[i].letterIsSelected[j] = true;
                                }
                            }
                        }
                    }
                }

                using (System.Drawing.Graphics g = CreateGraphics())
                {
                    // Paints immediately through CreateGraphics rather than waiting for
                    // Invalidate. The paint also resets didDragDraw. Application.DoEvents then
                    // processes pending window messages before returning.
                    PaintEventArgs e2 = new PaintEventArgs(g, new Rectangle(0, 0, Width, Height));
                    OnPaintBackground(e2);
                    OnPaint(e2);
                }



                Application.DoEvents();
                return;
            }

            // If the mouse is over a link, make it into a hand cursor.

            Point ptMouse = new Point(e.X, e.Y + scroll.Value);
            // ^ Scroll to the current position

            bool hover = false;
            for (int i = 0; i < notes.Count; i++)
            {
                for (int j = 0; j < notes[i].letters.Count; j++)
                {
                    if (notes[i].GetWordLoc(j).Contains(ptMouse))
                    {
                        if (notes[i].letters[j].StartsWith("http://"))
                            hover = true;
                        if (notes[i].IsWordLink(j))
                            hover = true;
                        break;
                    }
                }
            }
            // This replaces the IBeam cursor set in the constructor as soon as the pointer moves
            // without dragging.
            if (hover)
                Cursor = Cursors.Hand;
            else
                Cursor = Cursors.Default;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
            {
                // Ends the drag, so later moves only update the cursor.
                dragStart = Point.Empty;

                // The range checks guard against SetNotes, ClearNotes or MaximumNoteCount having
                // shortened the list between press and release.
                if (clickedWord != -1 && clickedNote != -1 && clickedNote < notes.Count && clickedWord < notes[clickedNote].letters.Count)
                    if (notes[clickedNote].GetWordLoc(clickedWord).Contains(new Point(e.X, e.Y + scroll.Value)))
                    {
                        if (notes[clickedNote].IsWordLink(clickedWord))
                        {
                            string url = notes[clickedNote].GetWordLink(clickedWord).Trim();
                            // A link wrapped in double quotes loses exactly one pair of quotes
                            // before parsing.
                            if (url.StartsWith("\"") && url.EndsWith("\""))
                                url = url.Substring(1, url.Length - 2);
                            Uri linkUri;
                            // Only absolute http or https addresses are opened. Anything else,
                            // such as a relative path or another scheme, shows an error dialog and
                            // starts no process.
                            if (!Uri.TryCreate(url, UriKind.Absolute, out linkUri) ||
                                (linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps))
                            {
                                MessageBox.Show(this, "The link could not be opened because it is not a web address.", "Error opening link", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                clickedNote = clickedWord = -1;
                                return;
                            }
                            try
                            {
                                // The parsed AbsoluteUri, not the raw text, is passed to
                                // Process.Start. Any failure is shown to the user rather than
                                // thrown.
                                System.Diagnostics.Process.Start(linkUri.AbsoluteUri);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(this, "The link could not be opened.  The error was:\n\n" + ex.Message, "Error opening link", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }

                clickedNote = clickedWord = -1;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        public void ClearNotes()
        {
            // Empties the list; the scroll range and hidden-message lines are then rebuilt from
            // nothing.
            notes.Clear();
            CalculateHeight();
            DoWordLayout();
            Invalidate();
        }

        /// <summary>
        /// Sums the same items as DoWordLayout. For example, with Height 150 and a total of 400,
        /// LargeChange is min(130, 400) = 130 and Maximum is 400 - 150 + 130 = 380. Value can then
        /// reach 250, where the content's bottom meets the control's bottom.
        /// </summary>
        private void CalculateHeight()
        {
            using (Graphics g = CreateGraphics())
            {
                int totalHeight = noteSpacing;
                for (int i = 0; i < notes.Count; i++)
                {
                    if (notes[i].IsHidden)
                    {
                        int numHiddenNoteMessages = 1;

                        // Counts the rest of the hidden run. The i-- leaves i on the run's last
                        // note, so the outer i++ resumes at the first visible note after it.
                        i++;
                        for (; i < notes.Count; i++)
                        {
                            if (!notes[i].IsHidden)
                                break;
                            numHiddenNoteMessages++;
                        }
                        i--;

                        string message = "+ " + numHiddenNoteMessages + " previously viewed notification message";
                        if (numHiddenNoteMessages != 1)
                            message += "s";

                        SizeF strSize = g.MeasureString(message, Font);
                        totalHeight += (int)(strSize.Height);
                    }
                    else
                        totalHeight += (int)(Math.Ceiling((double)(noteSpacing + notes[i].GetBounds(g, Font).Height))) + 1;
                }
                // The current offset is saved because changing Maximum and LargeChange below can
                // move Value.
                int scrollVal = scroll.Value;
                int buildHeight = Math.Max(0, Math.Min(this.Height - 20, totalHeight));
                // Maximum is first raised to buildHeight so that LargeChange, which the scroll bar
                // caps at its range, reads back as buildHeight when computing the final Maximum.
                scroll.Maximum = buildHeight;
                scroll.SmallChange = 10;
                scroll.LargeChange = buildHeight;
                scroll.Maximum = Math.Max(0, totalHeight - this.Height + scroll.LargeChange);

                if (scroll.Maximum == 0)
                    scroll.Enabled = false;
                else
                    scroll.Enabled = true;

                // Restores the saved offset, clamped to the last page's top so the setter cannot
                // throw.
                scroll.Value = Math.Max(0, Math.Min(scrollVal, scroll.Maximum - scroll.LargeChange));
            }
        }

        /// <summary>
        /// Inside the delegate, notes means this parameter and this.notes means the field. All of
        /// the work, including reading scroll.Value and creating Graphics, runs inside the delegate
        /// handed to Interface.TryInvoke.
        /// </summary>
        public void SetNotes(Note[] notes)
        {
            MethodInvoker mi = delegate
            {
                int scrollVal;
                using (new MSync(notesLock, "NotesBox.SetNotes"))
                {
                    scrollVal = scroll.Value;
                    this.notes.Clear();
                    using (Graphics g = CreateGraphics())
                    {
                        for (int i = 0; i < notes.Length; i++)
                        {
                            // Writes colors and width onto the caller's Note objects before taking
                            // them into the list.
                            notes[i].NormalColor = ForeColor;
                            notes[i].NormalTitleEndColor = ThrobController.NonThrobColor;
                            notes[i].NormalTitleStartColor = ForeColor;
                            notes[i].Width = this.Width - this.Padding.Horizontal;
                            this.notes.Add(notes[i]);
                        }
                    }
                    EnforceMaximumNotes();
                    DoWordLayout();
                    CalculateHeight();
                    // Restores the previous pixel offset clamped to the new range, so replacing
                    // the list keeps the view roughly in place.
                    scroll.Value = Math.Max(scroll.Minimum, Math.Min(scroll.Maximum - scroll.LargeChange, scrollVal));
                }
                Invalidate();
            };
            Interface.TryInvoke(this, mi);
        }

        /// <summary>
        /// Removes from index 0, the bottom of the display, until the count fits. For example, a
        /// maximum of 3 with 5 notes drops old indices 0 and 1. A maximum of zero or less empties
        /// the list.
        /// </summary>
        private void EnforceMaximumNotes()
        {
            using (new MSync(notesLock, "NotesBox.EnforceMaximumNotes"))
            {
                while (notes.Count > maximumNoteCount)
                {
                    notes.RemoveAt(0);
                }
            }
        }

        private void DoImmediatePaint(Graphics g)
        {
            // Calls OnPaint directly on the given Graphics, with the whole control as the clip
            // rectangle.
            OnPaint(new PaintEventArgs(g, new Rectangle(0, 0, Width, Height)));
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // Throb colors are read once, so every note in this paint uses the same phase.
            Color throbColor = throbController.CurrentColor;
            Color throbTransparentColor = throbController.CurrentTransparentColor;
            Color selectedColor = SystemColors.Highlight;

            // Done to keep from drawing whole bounding boxes of notes that aren't
            // within our display area.  This doesn't really tell us if a note is
            // off screen (GetBounds is what does that) but it just stops and now
            // we know the top or bottom isn't displayed accurately.  This helps clean
            // up some edge cases where a note will flicker.
            bool doTopTrick = false;
            bool doBottomTrick = false;

            for (int i = 0; i < notes.Count; i++)
            {
                if (notes[i].IsHidden)
                    continue;
                // Draw the bounding box.
                Rectangle bounds = notes[i].GetBounds(e.Graphics, this.Font);
                // Bounds are shifted from content to view coordinates before being tested against
                // the clip rectangle.
                bounds.Offset(0, -scroll.Value);
                if (bounds.IntersectsWith(e.ClipRectangle))
                {
                    Color titlestartcolor;
                    if (SelectedIndices.Contains(i))
                        titlestartcolor = selectedColor;
                    else
                        titlestartcolor = notes[i].NormalTitleStartColor;

                    Color titleEndColor;
                    if (notes[i].IsThrobbing && doThrob)
                        titleEndColor = throbColor;
                    else
                        titleEndColor = notes[i].NormalTitleEndColor;

                    Color boxColor;
                    if (notes[i].IsThrobbing && doThrob)
                        boxColor = throbColor;
                    else
                        boxColor = notes[i].NormalColor;

                    // The chosen colors are stored on the note before DrawBox, so selection and
                    // throbbing show in the box and title.
                    notes[i].CurrentTitleStartColor = titlestartcolor;
                    notes[i].CurrentTitleEndColor = titleEndColor;
                    notes[i].CurrentColor = boxColor;

                    notes[i].DrawBox(e.Graphics, this.Font, 0, -scroll.Value);
                }
                else
                {
                    // A throbbing note entirely below the view sets the bottom band, and one
                    // entirely above it sets the top band.
                    if (notes[i].IsThrobbing && bounds.Top > this.Height && doThrob)
                    {
                        doBottomTrick = true;
                    }
                    if (notes[i].IsThrobbing && bounds.Bottom < 0 && doThrob)
                    {
                        doTopTrick = true;
                    }
                }
            }
            if (doTopTrick)
            {
                // The top band is Padding.Top + 3 pixels tall (8 with the designer padding),
                // filled in the throb's transparent color; the bottom band mirrors it.
                Rectangle topRect = new Rectangle(0, 0, Width, Padding.Top + 3);
                using (SolidBrush brush = new SolidBrush(throbTransparentColor))
                    e.Graphics.FillRectangle(brush, topRect);
            }
            if (doBottomTrick)
            {
                Rectangle bottomRect = new Rectangle(0, ClientRectangle.Height - Padding.Bottom - 3, Width, Padding.Bottom + 3);
                using (SolidBrush brush = new SolidBrush(throbTransparentColor))
                    e.Graphics.FillRectangle(brush, bottomRect);
            }

            // Text is drawn in a second pass, after all boxes and bands, using the same visibility
            // test.
            for (int i = 0; i < notes.Count; i++)
            {
                if (notes[i].IsHidden)
                    continue;
                // Only paint notes that actually intersect with our view of this display box.
                Rectangle bounds = notes[i].GetBounds(e.Graphics, this.Font);
                bounds.Offset(0, -scroll.Value);
                if (bounds.IntersectsWith(e.ClipRectangle))
                    notes[i].DrawText(e.Graphics, this.Font, 0, -scroll.Value, e.ClipRectangle);
            }

            for (int i = 0; i < hiddenNoteMessages.Count; i++)
            {
                // Hidden-run messages are drawn in black with this.Font at their stored positions
                // shifted by the scroll offset.
                e.Graphics.DrawString(hiddenNoteMessages[i], this.Font, Brushes.Black, hiddenNoteLocations[i].X, hiddenNoteLocations[i].Y - scroll.Value);
            }
            // Marks the paint as done so a drag may autoscroll again.
            didDragDraw = true;
        }

        /// <summary>
        /// Places items top-down from the highest index, starting at noteSpacing. For example, with
        /// notes 0 to 3, notes 1 and 2 hidden and note 3 40 pixels tall: note 3 goes at y 5, the
        /// line "+ 2 previously viewed notification messages" at y 50, and note 0 below that
        /// message.
        /// </summary>
        protected void DoWordLayout()
        {
            hiddenNoteLocations.Clear();
            hiddenNoteMessages.Clear();
            int totalHeight = noteSpacing;

            using (Graphics g = CreateGraphics())
            {
                for (int i = notes.Count - 1; i >= 0; i--)
                {
                    if (notes[i].IsHidden)
                    {
                        int numHiddenNoteMessages = 1;

                        // Walks down the hidden run. The i++ puts i back on the run's lowest note,
                        // so the outer i-- moves to the next visible one.
                        i--;
                        for (; i >= 0; i--)
                        {
                            if (!notes[i].IsHidden)
                                break;
                            numHiddenNoteMessages++;
                        }
                        i++;

                        string message = "+ " + numHiddenNoteMessages + " previously viewed notification message";
                        if (numHiddenNoteMessages != 1)
                            message += "s";
                        hiddenNoteMessages.Add(message);
                        // The message position is in content coordinates, like note locations.
                        hiddenNoteLocations.Add(new Point(this.Padding.Left, totalHeight));

                        SizeF strSize = g.MeasureString(message, Font);
                        totalHeight += (int)(strSize.Height);
                    }
                    else
                    {
                        notes[i].Location = new Point(this.Padding.Left, totalHeight);
                        // Only visible notes add noteSpacing after themselves; a message line adds
                        // only its measured height.
                        totalHeight += notes[i].GetBounds(g, Font).Height;
                        totalHeight += noteSpacing;
                    }
                }
            }
        }



        /// <summary>
        /// Replaces, in place in the given array, every occurrence of each contact id and each
        /// assignee-group id with its display name. Group ids take the form "Group" followed by the
        /// group's Guid.
        /// </summary>
        internal static void SubstituteContactAndGroupNamesForIds(ManagerWrapper manager, string[] notes)
        {
            #region Get lists of assignee groups
            AssigneeGroupWrapper[] assigneeGroups = Util.GetAllAssigneeGroups(manager);
            string[] assigneeGroupIds = new string[assigneeGroups.Length];
            string[] assigneeGroupNames = new string[assigneeGroups.Length];
            for (int i = 0; i < assigneeGroups.Length; i++)
            {
                assigneeGroupIds[i] = "Group" + assigneeGroups[i].Guid;
                assigneeGroupNames[i] = assigneeGroups[i].Name;
            }
            #endregion
            #region Get lists of contacts
            List<string> contactIds = new List<string>();
            List<string> contactNames = new List<string>();
            List<string> userIds;
            Util.BuildContactsList(manager, out contactNames, out contactIds, out userIds);
            #endregion
            // Group ids and names are appended after the contacts, so the two lists stay
            // index-aligned and contacts are replaced first.
            contactIds.AddRange(assigneeGroupIds);
            contactNames.AddRange(assigneeGroupNames);
            for (int i = 0; i < notes.Length; i++)
            {
                for (int j = 0; j < contactIds.Count; j++)
                {
                    notes[i] = notes[i].Replace(contactIds[j], contactNames[j]);
                }
            }
            foreach (var assigneeGroup in assigneeGroups)
            {
                // The group wrappers are disposed only after their ids and names have been copied
                // into the arrays.
                assigneeGroup.Dispose();
            }
        }



        /// <summary>
        /// Returns the first shown note, in index order, that overlaps the visible area, and how far
        /// the view top is below that note's top. Both outputs are -1 when none overlaps.
        /// </summary>
        internal void GetCurrentlyViewedNote(out int noteIndex, out int pixelsFromTopOfNote)
        {
            using (System.Drawing.Graphics g = CreateGraphics())
            {
                for (int i = 0; i < notes.Count; i++)
                {
                    if (notes[i].IsHidden)
                        continue;
                    Rectangle bounds = notes[i].GetBounds(g, Font);
                    // Bounds and scroll.Value are both in content coordinates. For example, a note
                    // spanning 300 to 420 with the view at 320 gives that note and 20.
                    if (bounds.Bottom > scroll.Value && bounds.Top < scroll.Value + this.Height)
                    {
                        noteIndex = i;
                        pixelsFromTopOfNote = scroll.Value - bounds.Top;
                        return;
                    }
                }
            }
            noteIndex = pixelsFromTopOfNote = -1;
        }

        /// <summary>
        /// The inverse of GetCurrentlyViewedNote: scrolls so the note's top sits
        /// pixelsFromTopOfNote above the view's top, clamped to the last page. An out-of-range
        /// index is ignored. For example, a top of 300 and an offset of 20 scroll to 320.
        /// </summary>
        internal void SetCurrentlyViewedNote(int noteIndex, int pixelsFromTopOfNote)
        {
            if (noteIndex < 0 || noteIndex >= notes.Count)
                return;
            using (System.Drawing.Graphics g = CreateGraphics())
            {
                Rectangle bounds = notes[noteIndex].GetBounds(g, Font);
                scroll.Value = Math.Max(0, Math.Min(bounds.Top + pixelsFromTopOfNote, scroll.Maximum - scroll.LargeChange));
            }
        }
        #endregion

        #region Disposal
        
        /// <summary>
        /// The smaller font is released and the throbber stopped whether or not disposing is true.
        /// ThrobTick also checks IsDisposed for ticks that arrive afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            if (hiddenNoteFont != null)
                hiddenNoteFont.Dispose();
            throbController.StopThrob();
            base.Dispose(disposing);
        }
        
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            scroll = new VScrollBar();
            SuspendLayout();
            // 
            // scroll
            // 
            scroll.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Right)));
            scroll.Location = new Point(133, 0);
            scroll.Name = "scroll";
            scroll.Size = new Size(17, 150);
            scroll.TabIndex = 0;
            Controls.Add(scroll);
            Name = "NotesBox";
            Padding = new Padding(5, 5, 22, 5);
            ResumeLayout(false);
        }
        #endregion
    }
}
