/*
 * Wraps native MiddleManagerDll objects, held as raw pointers, in managed classes that pass
 * property reads and writes to Module1 functions and free the native object through IDisposable.
 * Each wrapper keeps a public pointer and an isDeleted flag. Dispose() calls Dispose(true), which
 * goes through ReleaseWrapped, while Dispose(false) calls DeleteWrapped directly. Where the delete
 * step is shown, it runs only while isDeleted is false and the pointer is non-null, and it hands
 * the pointer to a Module1 delete function. Dates cross the boundary through Module1.ToDateTime
 * and Module1.ToNativeTime.
 */
using MiddleManagerDll;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace MiddleManagerWrapper
{
	public partial class AssigneeGroupWrapper : IDisposable {

		private bool isDeleted;
		/// <summary>
		/// The pointer is public, so any caller can replace it, and disposal acts on whatever it
		/// holds at that moment.
		/// </summary>
		public unsafe AssigneeGroup* group;

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

		public void Dispose()
		{
			Dispose(true);
			// The native object has already been handled by Dispose(true), so finalization is
			// suppressed for this instance.
			GC.SuppressFinalize(this);
		}

	}

	public partial class AttachableResourceWrapper : IDisposable {
		private bool isDeleted;
		public unsafe AttachableResource* WrappedResource;

		/// <summary>
		/// Deletes at most once through this path, because isDeleted is set after the first call
		/// and every later call skips the delete.
		/// </summary>
		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
			isDeleted = true;
		}

		/// <summary>
		/// Frees the native resource only while it is not marked deleted and the pointer is set; a
		/// null pointer is skipped without error.
		/// </summary>
		private unsafe void DeleteWrapped()
		{
			if (!isDeleted) {
				if (WrappedResource != null)
					Module1.DeleteAttachableResource(WrappedResource, 1u);
			}
		}

		/// <summary>
		/// Called with true from Dispose(), which goes through ReleaseWrapped; a false argument
		/// goes straight to DeleteWrapped and leaves isDeleted unchanged.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

			public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}

	[Serializable]
	public partial class ProjectDefinitionWrapper : ISerializable, IDisposable {

		private bool isDeleted;
		public unsafe ProjectDefinition* WrappedDefinition;

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}

	public class LocalProjectInfoWrapper : IDisposable {
		bool isDeleted;
		public unsafe LocalProjectInfo* WrappedInfo;

		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
			isDeleted = true;
		}

		private unsafe void DeleteWrapped()
		{
			if (!isDeleted) {
				if (WrappedInfo != null)
					Module1.DeleteLocalProjectInfo(WrappedInfo, 1u);
			}
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public partial class GanttChartWrapper : IDisposable {
		private bool isDeleted;

		public unsafe GanttChart* WrappedChart;

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#region GanttChart Enums

		/// <summary>
		/// The numeric values differ from the declaration order, with Projected at 0 and Expected
		/// at 3, so any conversion by number must follow these values.
		/// </summary>
		public enum ConfirmedState
		{
			Expected = 3,
			Projected = 0,
			Unconfirmed = 2,
			Confirmed = 1
		}

		#endregion
	}

	public partial class ProjectWrapper : IDisposable {

		public unsafe Project* WrappedProject;
		public bool isDeleted;

		/// <summary>
		/// Dispose later passes this same pointer to Module1.DeleteProject, so the wrapper ends up
		/// owning it.
		/// </summary>
		public unsafe ProjectWrapper (Project* project)
		{
			isDeleted = false;
			// Each property below calls into the native project on every access. For example, a
			// requested extension of 0 makes ExtensionRequested false; 1 makes ExtensionRequested
			// true but ExtensionSpecificDateRequested false; any other value makes both true.
			WrappedProject = project;
		}

		/// <summary>
		/// Indicates whether an extension date was requested
		/// </summary>
		public unsafe bool ExtensionRequested => Module1.GetRequestedExtension(WrappedProject) != 0L;

		/// <summary>
		/// Indicates whether a specific extension date, not just one of the values 0 or 1, was requested
		/// </summary>
		public unsafe bool ExtensionSpecificDateRequested => Module1.GetRequestedExtension(WrappedProject) != 1L && Module1.GetRequestedExtension(WrappedProject) != 0L;

		/// <summary>
		/// Returns the requested extension date
		/// </summary>
		public unsafe DateTime RequestedExtension => Module1.ToDateTime(Module1.GetRequestedExtension(WrappedProject));

		/// <summary>
		/// Returns the project version number
		/// </summary>
		public unsafe int Version => Module1.GetProjectVersion(WrappedProject);

		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
			isDeleted = true;
		}

		private unsafe void DeleteWrapped()
		{
			if (!isDeleted) {
				if (WrappedProject != null)
					Module1.DeleteProject(WrappedProject, 1u);
			}
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Because None is -1, the default value of this enum, 0, is Normal, not None.
		/// </summary>
		public enum NeedsAcknowledgeFromFlag
		{
			None = -1,
			Emergency = 1,
			Normal = 0
		}
	}

	public partial class FilterCriteriaWrapper : IDisposable {
		private bool isDeleted;
		public unsafe FilterCriteria* crit;

		/// <summary>
		/// Stores the pointer without copying, and Dispose later passes it to
		/// Module1.DeleteFilterCriteria.
		/// </summary>
		public unsafe FilterCriteriaWrapper (FilterCriteria* criteria)
		{
			isDeleted = false;
			crit = criteria;
		}

		/// <summary>
		/// Getters and setters read and write the native criteria directly, and nothing is cached
		/// on the managed side.
		/// </summary>
		public unsafe bool IsComplete
		{
			get { return Module1.CriteriaGetIsComplete(crit); }
			set { Module1.CriteriaSetIsComplete(crit, value); }
		}

		public unsafe bool IsTurnedIn
		{
			get { return Module1.CriteriaGetIsTurnedIn(crit); }
			set { Module1.CriteriaSetIsTurnedIn(crit, value); }
		}

		/// <summary>
		/// The casts keep the numeric value, so ComparisonType must stay numerically in line with
		/// FilterCriteria.ComparisonType.
		/// </summary>
		public unsafe ComparisonType DueDateComparison {
			get { return (ComparisonType)Module1.CriteriaGetDueDateComparison(crit); }
			set { Module1.CriteriaSetDueDateComparison(crit, (FilterCriteria.ComparisonType)value); }
		}

		public unsafe ComparisonType CreatedDateComparison {
			get { return (ComparisonType)Module1.CriteriaGetCreatedDateComparison(crit); }
			set { Module1.CriteriaSetCreatedDateComparison(crit, (FilterCriteria.ComparisonType)value); }
		}

		/// <summary>
		/// Converts between DateTime and the native time format in both directions on each access.
		/// </summary>
		public unsafe DateTime CreatedDate {
			get { return Module1.ToDateTime(Module1.CriteriaGetCreatedDate(crit)); }
			set { Module1.CriteriaSetCreatedDate(crit, Module1.ToNativeTime(value)); }
		}

		public unsafe DateTime DueDate {
			get { return Module1.ToDateTime(Module1.CriteriaGetDueDate(crit)); }
			set { Module1.CriteriaSetDueDate(crit, Module1.ToNativeTime(value)); }
		}

		public unsafe bool FilterTitle {
			get { return Module1.CriteriaGetFilterTitle(crit); }
			set { Module1.CriteriaSetFilterTitle(crit, value); }
		}

		public unsafe bool FilterCreator {
			get { return Module1.CriteriaGetFilterCreator(crit); }
			set { Module1.CriteriaSetFilterCreator(crit, value); }
		}

		public unsafe bool FilterUser {
			get { return Module1.CriteriaGetFilterUser(crit); }
			set { Module1.CriteriaSetFilterUser(crit, value); }
		}

		public unsafe bool FilterDescription {
			get { return Module1.CriteriaGetFilterDescription(crit); }
			set { Module1.CriteriaSetFilterDescription(crit, value); }
		}

		public unsafe bool FilterNotes {
			get { return Module1.CriteriaGetFilterNotes(crit); }
			set { Module1.CriteriaSetFilterNotes(crit, value); }
		}

		public unsafe bool FilterMemo {
			get { return Module1.CriteriaGetFilterMemo(crit); }
			set { Module1.CriteriaSetFilterMemo(crit, value); }
		}

		public unsafe bool FilterTopNotes {
			get { return Module1.CriteriaGetFilterTopNotes(crit); }
			set { Module1.CriteriaSetFilterTopNotes(crit, value); }
		}

		public unsafe bool FilterIsTurnedIn {
			get { return Module1.CriteriaGetFilterIsTurnedIn(crit); }
			set { Module1.CriteriaSetFilterIsTurnedIn(crit, value); }
		}

		public unsafe bool FilterIsComplete {
			get { return Module1.CriteriaGetFilterIsComplete(crit); }
			set { Module1.CriteriaSetFilterIsComplete(crit, value); }
		}

		public unsafe bool FilterCreatedDate {
			get { return Module1.CriteriaGetFilterCreatedDate(crit); }
			set { Module1.CriteriaSetFilterCreatedDate(crit, value); }
		}

		public unsafe bool FilterDueDate {
			get { return Module1.CriteriaGetFilterDueDate(crit); }
			set { Module1.CriteriaSetFilterDueDate(crit, value); }
		}

		/// <summary>
		/// The native count is cast to int, so a count above int.MaxValue would come out negative.
		/// </summary>
		public unsafe int FilterCustomFieldEntryCount => (int)Module1.CriteriaGetFilterCustomFieldEntryCount(crit);

		/// <summary>
		/// The int index is cast to uint with no bounds check here, so -1 becomes 4294967295 before
		/// it reaches the native call.
		/// </summary>
		public unsafe bool GetFilterCustomField (int index)
		{
			return Module1.CriteriaGetFilterCustomField(crit, (uint)index);
		}

		public unsafe void SetFilterCustomField (uint index, bool value)
		{
			Module1.CriteriaSetFilterCustomField(crit, index, value);
		}

		public unsafe bool ResultsAnd
		{
			get { return Module1.CriteriaGetResultsAnd(crit); }
			set { Module1.CriteriaSetResultsAnd(crit, value); }
		}

		/// <summary>
		/// In this class the flag is not set here, and DeleteWrapped sets it instead.
		/// </summary>
		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
		}

		/// <summary>
		/// isDeleted is set inside the guard even when crit is null, so a second call does nothing.
		/// </summary>
		private unsafe void DeleteWrapped()
		{
			if (!isDeleted) {
				if (crit != null)
					Module1.DeleteFilterCriteria(crit, 1u);
				isDeleted = true;
			}
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposing) {
				ReleaseWrapped();
			}
			else {
				DeleteWrapped();
			}

		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// LessThanOrEqual is 1 and GreaterThanOrEqual is 2; these numbers are what the native
		/// comparison receives.
		/// </summary>
		public enum ComparisonType
		{
			Equal = 0,
			GreaterThanOrEqual = 2,
			LessThanOrEqual = 1
		}
	}
}
