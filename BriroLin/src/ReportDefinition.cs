/*
 * Holds one report's saved settings: a title, the chosen columns with their widths, an inclusion
 * criterion, a category, a filter and a header. Every member only stores or returns a field, with
 * no validation and no link between fields.
 */
using System;
using MiddleManagerWrapper;

namespace BriroLin
{
    /// <summary>
    /// Marked serializable so saved reports round-trip through a formatter; every field type,
    /// including ReportDefWrapper.Column, InclusionCriterion and FilterCriteria, must also be
    /// serializable or saving fails.
    /// </summary>
    [Serializable]
    class ReportDefinition
    {
        private string title = "New Report";
        /// <summary>
        /// Starts as an empty array rather than null, so a new definition reports zero columns; the
        /// setter below stores whatever it is given, null included.
        /// </summary>
        private ReportDefWrapper.Column[] selectedColumns = new ReportDefWrapper.Column[0];
        /// <summary>
        /// Kept apart from selectedColumns, and no code here keeps the two lengths equal.
        /// </summary>
        private int[] columnWidths = new int[0];
        private ReportDefWrapper.InclusionCriterion includeIf;
        private string reportCategory;
        private FilterCriteriaWrapper filterCriteria;
        private string reportHeader;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public ReportDefWrapper.InclusionCriterion IncludeIf
        {
            get { return includeIf; }
            set { includeIf = value; }
        }

        public string ReportCategory
        {
            get { return reportCategory; }
            set { reportCategory = value; }
        }

        public FilterCriteriaWrapper FilterCriteria
        {
            get { return filterCriteria; }
            set { filterCriteria = value; }
        }

        public string ReportHeader
        {
            get { return reportHeader; }
            set { reportHeader = value; }
        }

        public void SetSelectedColumns(ReportDefWrapper.Column[] columns)
        {
            // Stores the caller's array itself, so later edits to that array show up in this
            // definition.
            selectedColumns = columns;
        }

        public ReportDefWrapper.Column[] GetSelectedColumns()
        {
            // Returns the stored array rather than a copy.
            return selectedColumns;
        }

        public int[] GetColumnWidths()
        {
            return columnWidths;
        }

        public void SetColumnWidths(int[] widths)
        {
            columnWidths = widths;
        }
    }
}
