/*
 * Keeps a collection of Note items wired to their change events. Notes reported by ItemAdded or
 * stored through the indexer are subscribed, and notes reported by ItemRemoved or replaced through
 * the indexer are unsubscribed. Each note's Changed and IsThrobbingChanged notifications are
 * re-raised as ItemChanged and ItemThrobChanged, with the collection as sender and the note
 * wrapped in an ItemEvent.
 */
namespace BriroLin
{
    using System;

    internal class NotesCollection : EventableCollection<Note>
    {
        private EventHandler<ItemEvent<Note>> itemChanged;
        private EventHandler<ItemEvent<Note>> itemThrobChanged;

        /// <summary>
        /// Delegate.Combine and Delegate.Remove build a new invocation list each time. The field
        /// becomes null once the last handler is removed, which the raise methods check for.
        /// </summary>
        public event EventHandler<ItemEvent<Note>> ItemChanged
        {
            add
            {
                itemChanged = (EventHandler<ItemEvent<Note>>) Delegate.Combine(itemChanged, value);
            }
            remove
            {
                itemChanged = (EventHandler<ItemEvent<Note>>) Delegate.Remove(itemChanged, value);
            }
        }

        public event EventHandler<ItemEvent<Note>> ItemThrobChanged
        {
            add
            {
                itemThrobChanged = (EventHandler<ItemEvent<Note>>)
                                   Delegate.Combine(itemThrobChanged, value);
            }
            remove
            {
                itemThrobChanged = (EventHandler<ItemEvent<Note>>)
                                   Delegate.Remove(itemThrobChanged, value);
            }
        }

        public override Note this[int index]
        {
            get { return List[index]; }

            set
            {
                // Unhooks the note being replaced before hooking the new one, so the old note's
                // events no longer reach this collection.
                var note = List[index];
                note.Changed -= Item_Changed;
                note.IsThrobbingChanged -= Item_IsThrobbingChanged;

                note = value; 
                note.Changed += Item_Changed;
                note.IsThrobbingChanged += Item_IsThrobbingChanged;

                List[index] = note;
            }
        }

        public NotesCollection()
        {
            ItemAdded += NotesCollection_ItemAdded;
            ItemRemoved += NotesCollection_ItemRemoved;
        }

        private void NotesCollection_ItemAdded(object sender, ItemEvent<Note> e)
        {
            e.Item.Changed += Item_Changed;
            e.Item.IsThrobbingChanged += Item_IsThrobbingChanged;
        }

        private void NotesCollection_ItemRemoved(object sender, ItemEvent<Note> e)
        {
            e.Item.Changed -= Item_Changed;
            e.Item.IsThrobbingChanged -= Item_IsThrobbingChanged;
        }

        private void Item_IsThrobbingChanged(object sender, EventArgs e)
        {
            if(itemThrobChanged!=null)
                itemThrobChanged(this,new ItemEvent<Note>((Note)sender));
        }

        private void Item_Changed(object sender, EventArgs e)
        {
            if (itemChanged != null)
                itemChanged(this, new ItemEvent<Note>((Note)sender));
        }
    }
}
