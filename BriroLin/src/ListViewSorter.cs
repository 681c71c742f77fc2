using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BriroLin
{
    /// <summary>
    /// Orders ListView rows by a list of columns, the first being the primary key and the rest
    /// tie-breakers in order.
    /// </summary>
    class ListViewSorter : IComparer
    {
        public int Column
        {
            get { return sortOrder[0]; }
            set {
                // A column appears at most once, so re-selecting one moves it to the front and
                // resets it to ascending rather than duplicating it.
                int i = sortOrder.IndexOf(value);

                if (i != -1) // clicked on an column already in the list
                {
                    // remove the column
                    sortOrder.RemoveAt(i);
                    ascending.RemoveAt(i);
                }

                // add clicked column to front
                sortOrder.Insert(0, value);
                // Keeps ascending index-aligned with sortOrder; both lists must always change
                // together.
                ascending.Insert(0, true);
            }
        }

        // Ascending flag for primary sort column
        public bool Ascending
        {
            get { return ascending[0]; }
            // Any assignment flips the primary column's direction, whatever value is given.
            set { ascending[0] = !ascending[0]; }
        }

        // Keep track of the sort order in a list
        // The first element is the primary sort, following elements are
        // secondary sorts if the first element compares equivalent
        private List<int> sortOrder = new List<int>();
        /// <summary>
        /// ascending[i] is the direction for sortOrder[i]. The constructor adds one entry, so index
        /// 0 is always valid.
        /// </summary>
        private List<bool> ascending = new List<bool>();
        // Create a sorter with an inital primary sort column
        public ListViewSorter(int column)
        {
            sortOrder.Add(column);
            ascending.Add(true);
        }

        // Compare two items across a single column
        // First, check to see if either item has that many
        // columns - and if so deem that one as "greater"
        // Compare items as Dates, then decimals, then default to
        // String comparisons
        private int ColumnCompare(object a, object b, int column, bool ascending)
        {
            // A row lacking this column sorts before one that has it when ascending, after when
            // descending. When both lack it they tie and the next column decides.
            if (((ListViewItem)a).SubItems.Count <= column)
            {
                if (((ListViewItem)b).SubItems.Count <= column)
                {
                    return 0;
                }
                else
                {
                    if (ascending)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            else
            {
                if (((ListViewItem)b).SubItems.Count <= column)
                {
                    if (ascending)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }

            DateTime answer1, answer2;
            // Both texts must parse as dates, or the comparison falls through to numbers.
            if (DateTime.TryParse(((ListViewItem)a).SubItems[column].Text,
                                    out answer1) &&
                 DateTime.TryParse(((ListViewItem)b).SubItems[column].Text,
                                    out answer2))
            {
                int result = answer1.CompareTo(answer2);

                if (!ascending)
                {
                    return -result;
                }

                return result;
            }

            // check if decimals - this allows the ListView to sort cost columns
            decimal answerA, answerB;
            // Numeric comparison puts "2" before "10", where text comparison would put "10" first.
            if (decimal.TryParse(((ListViewItem)a).SubItems[column].Text,
                                    out answerA) &&
                 decimal.TryParse(((ListViewItem)b).SubItems[column].Text,
                                    out answerB))
            {
                int result = answerA.CompareTo(answerB);

                if (!ascending)
                {
                    return -result;
                }

                return result;
            }

            // otheriwse do a simple string comparison
            CaseInsensitiveComparer c = new CaseInsensitiveComparer();
            // Last resort: case-insensitive text comparison, so "abc" and "ABC" tie.
            int text = c.Compare(((ListViewItem)a).SubItems[column].Text,
                              ((ListViewItem)b).SubItems[column].Text);

            if (!ascending)
            {
                return -text;
            }

            return text;
        }

        // IComparer method
        public int Compare(object a, object b)
        {
            // The first column that differs decides. Rows equal in every column return 0.
            for (int i = 0; i < sortOrder.Count; i++ )
            {
                int result = ColumnCompare(a, b, sortOrder[i], ascending[i]);

                if (result != 0)
                {
                    return result;
                }
            }

            return 0;
        }
    }
}
