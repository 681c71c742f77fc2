/*
 * Wraps a native report definition. IncludeIf and IsActive read and write it through ReportDef
 * accessors, and GetFilterCriteriaCopy wraps a filter copy. Disposal or finalization deletes the
 * definition through ReportDef_delete, and isDeleted keeps that from happening twice.
 */
using MiddleManagerDll;
using System;

namespace MiddleManagerWrapper
{
    public partial class ReportDefWrapper : IDisposable {
        private bool isDeleted = false;
        /// <summary>
        /// Assigned by the creator; when null, finalizeResource deletes nothing.
        /// </summary>
        public unsafe ReportDef *wrappedDef;

        /// <summary>
        /// Numbered 0 to 60 without gaps, with None as 0.
        /// </summary>
        public enum Column{ None = 0, Name = 1, Description = 2, CreatedTime = 3, ModifiedTime = 4, DueTime = 5, Memo = 6, AssigneesList = 7, NeedAcknowledgeList = 8, Assigner = 9, ProjectType = 10, CustomField0 = 11, CustomField1 = 12, CustomField2 = 13, CustomField3 = 14, CustomField4 = 15, CustomField5 = 16, CustomField6 = 17, CustomField7 = 18, CustomField8 = 19, CustomField9 = 20, CustomField10 = 21, CustomField11 = 22, CustomField12 = 23, CustomField13 = 24, CustomField14 = 25, CustomField15 = 26, CustomField16 = 27, CustomField17 = 28, CustomField18 = 29, CustomField19 = 30, CustomField20 = 31, CustomField21 = 32, CustomField22 = 33, CustomField23 = 34, CustomField24 = 35, CustomField25 = 36, CustomField26 = 37, CustomField27 = 38, CustomField28 = 39, CustomField29 = 40, CustomField30 = 41, CustomField31 = 42, CustomField32 = 43, CustomField33 = 44, CustomField34 = 45, CustomField35 = 46, CustomField36 = 47, CustomField37 = 48, CustomField38 = 49, CustomField39 = 50, IsTurnedIn = 51, IsComplete = 52, Version = 53, RequestedExtensionDate = 54, UserGroup = 55, ParentProject = 56, ChildProjectCount = 57, WaitingOnOthersStatus = 58, ToDoListStatus = 59, ProjectID = 60}
        public enum InclusionCriterion{ MatchesFilter = 1, ToDoList = 2, WaitingOnOthers = 4, IncludeAll = 8}

        ~ReportDefWrapper() {
            finalizeResource();
        }

        private unsafe void finalizeResource() {
            if(!isDeleted) {
                if(wrappedDef != null) {
                    Module1.ReportDef_delete(wrappedDef, 1u);
                }
            }
        }

        private void deleteResources() {
            if(!isDeleted) {
                finalizeResource();
            }
            
            // Set only after the delete, so a second Dispose skips it.
            isDeleted = true;
        }

        /// <summary>
        /// Both directions cast by number, so each value here must equal the native
        /// ReportDef.InclusionCriterion value with the same meaning; a 6 set here reaches the
        /// native side as 6.
        /// </summary>
        public unsafe InclusionCriterion IncludeIf { get { return (InclusionCriterion)Module1.ReportDef_get_IncludeIf(wrappedDef); } set { Module1.ReportDef_set_IncludeIf(wrappedDef, (ReportDef.InclusionCriterion)value); } }
        public unsafe bool IsActive { get { return Module1.ReportDef_get_IsActive(wrappedDef); } set { Module1.ReportDef_set_IsActive(wrappedDef, value); } }
        /// <summary>
        /// Every call wraps a fresh result of ReportDef_GetFilterCriteriaCopy in a new
        /// FilterCriteriaWrapper.
        /// </summary>
        public unsafe FilterCriteriaWrapper GetFilterCriteriaCopy() { return new FilterCriteriaWrapper(Module1.ReportDef_GetFilterCriteriaCopy(wrappedDef)); }

        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                deleteResources();
            } else {
                finalizeResource();
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
