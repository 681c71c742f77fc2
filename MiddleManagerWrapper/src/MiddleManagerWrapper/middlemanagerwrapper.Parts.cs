using System;
using System.Linq;
using System.Runtime.Serialization;
using MiddleManager;
using MiddleManagerDll;

namespace MiddleManagerWrapper
{
	public partial class AssigneeGroupWrapper
	{
		public unsafe AssigneeGroupWrapper (AssigneeGroup* group)
		{
			this.group = group;
		}

		internal unsafe AssigneeGroupRecord Record => Module1.Get<AssigneeGroupRecord>(group);

		/// <summary>
		/// "{" and the group's identifier and "}"; "Group" and this is the group's assignee key.
		/// </summary>
		public string Guid => Record.Guid;
		public string Name => Record.Name;

		public bool Contains (string user)
		{
			return Record.Members.Contains(user);
		}

		~AssigneeGroupWrapper ()
		{
			Dispose(false);
		}

		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
			isDeleted = true;
		}

		private unsafe void DeleteWrapped ()
		{
			if (!isDeleted && group != null)
				Module1.DeleteAssigneeGroup(group, 1u);
		}
	}

	public partial class ProjectDefinitionWrapper
	{
		public unsafe ProjectDefinitionWrapper (ProjectDefinition* definition)
		{
			WrappedDefinition = definition;
		}

		/// <summary>
		/// Serialization carries a copy of the definition's record.
		/// </summary>
		protected unsafe ProjectDefinitionWrapper (SerializationInfo info, StreamingContext context)
		{
			WrappedDefinition = Module1.NewHandle<ProjectDefinition>(info.GetValue("Definition", typeof(ProjectDefinitionRecord)));
		}

		public unsafe void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Definition", Module1.Get<ProjectDefinitionRecord>(WrappedDefinition));
		}

		internal unsafe ProjectDefinitionRecord Record => Module1.Get<ProjectDefinitionRecord>(WrappedDefinition);

		/// <summary>
		/// A new project type with no fields.
		/// </summary>
		public unsafe ProjectDefinitionWrapper (string name) : this(Module1.NewHandle<ProjectDefinition>(new ProjectDefinitionRecord { Name = name }))
		{
		}

		public string Name
		{
			get { return Record.Name; }
			set { Record.Name = value; }
		}

		public int CustomFieldCount => Record.Fields.Count;

		/// <summary>
		/// The field's name, type, combo options, position and value number.
		/// </summary>
		public void GetCustomField (int index, ref string name, ref CustomFieldWrapper.FieldType type, ref string[] values, ref int x, ref int y, ref int valueIndex)
		{
			CustomFieldRecord field = Record.Fields[index];
			name = field.Name;
			type = field.Type;
			values = (string[])field.Options.Clone();
			x = field.X;
			y = field.Y;
			valueIndex = field.ValueIndex;
		}

		/// <summary>
		/// Adds a field; its value goes under the lowest value number no field of the type uses,
		/// which is returned.
		/// </summary>
		public int AddCustomField (string name, CustomFieldWrapper.FieldType type, string[] values, int x, int y)
		{
			int valueIndex = 0;
			while (Record.Fields.Exists(f => f.ValueIndex == valueIndex))
				valueIndex++;
			if (valueIndex > 39)
				throw new InvalidOperationException("A project type has at most 40 fields.");
			Record.Fields.Add(new CustomFieldRecord { Name = name, Type = type, Options = values ?? new string[0], X = x, Y = y, ValueIndex = valueIndex });
			return valueIndex;
		}

		/// <summary>
		/// Changes a field; its value number stays.
		/// </summary>
		public void SetCustomField (int index, string name, CustomFieldWrapper.FieldType type, string[] values, int x, int y)
		{
			CustomFieldRecord field = Record.Fields[index];
			field.Name = name;
			field.Type = type;
			field.Options = values ?? new string[0];
			field.X = x;
			field.Y = y;
		}

		public void RemoveCustomField (int index)
		{
			Record.Fields.RemoveAt(index);
		}

		/// <summary>
		/// The highest value number a field uses; -1 with no fields.
		/// </summary>
		public int GetHighestUsedFieldNumber ()
		{
			int highest = -1;
			foreach (CustomFieldRecord field in Record.Fields)
				highest = Math.Max(highest, field.ValueIndex);
			return highest;
		}

		~ProjectDefinitionWrapper ()
		{
			Dispose(false);
		}

		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
			isDeleted = true;
		}

		private unsafe void DeleteWrapped ()
		{
			if (!isDeleted && WrappedDefinition != null)
				Module1.DeleteProjectDefinition(WrappedDefinition, 1u);
		}
	}

	public partial class GanttChartWrapper
	{
		public unsafe GanttChartWrapper (GanttChart* chart)
		{
			WrappedChart = chart;
		}

		/// <summary>
		/// An empty chart.
		/// </summary>
		public unsafe GanttChartWrapper () : this(Module1.NewHandle<GanttChart>(new GanttChartRecord()))
		{
		}

		internal unsafe GanttChartRecord Record => Module1.Get<GanttChartRecord>(WrappedChart);

		public int ItemCount => Record.Items.Count;

		/// <summary>
		/// The dates are UTC.
		/// </summary>
		public void GetItem (int index, out string name, out DateTime start, out DateTime end, out string label, out ConfirmedState state)
		{
			GanttItemRecord item = Record.Items[index];
			name = item.Name;
			start = DateTime.SpecifyKind(item.Start, DateTimeKind.Utc);
			end = DateTime.SpecifyKind(item.End, DateTimeKind.Utc);
			label = item.Label;
			state = item.State;
		}

		public void GetAttachedResources (int index, out string[] ids, out string[] alternateNames)
		{
			ids = (string[])Record.Items[index].ResourceIds.Clone();
			alternateNames = (string[])Record.Items[index].ResourceAlternateNames.Clone();
		}

		public void AddItem (string name, DateTime start, DateTime end)
		{
			Record.Items.Add(new GanttItemRecord { Name = name, Start = start, End = end, State = ConfirmedState.Projected });
		}

		public void SetLabel (int index, string label)
		{
			Record.Items[index].Label = label ?? "";
		}

		public void SetItem (int index, DateTime start, DateTime end, string label)
		{
			GanttItemRecord item = Record.Items[index];
			item.Start = start;
			item.End = end;
			item.Label = label ?? "";
		}

		public void SetAttachedResources (int index, string[] ids, string[] alternateNames)
		{
			Record.Items[index].ResourceIds = ids == null ? new string[0] : (string[])ids.Clone();
			Record.Items[index].ResourceAlternateNames = alternateNames == null ? new string[0] : (string[])alternateNames.Clone();
		}

		public void SetConfirmedState (int index, ConfirmedState state)
		{
			Record.Items[index].State = state;
		}

		public void RemoveItem (int index)
		{
			Record.Items.RemoveAt(index);
		}

		public void RenameItem (int index, string name)
		{
			Record.Items[index].Name = name;
		}

		public void SwapRows (int row1, int row2)
		{
			GanttItemRecord item = Record.Items[row1];
			Record.Items[row1] = Record.Items[row2];
			Record.Items[row2] = item;
		}

		~GanttChartWrapper ()
		{
			Dispose(false);
		}

		private void ReleaseWrapped ()
		{
			if (!isDeleted)
				DeleteWrapped();
			isDeleted = true;
		}

		private unsafe void DeleteWrapped ()
		{
			if (!isDeleted && WrappedChart != null)
				Module1.DeleteGanttChart(WrappedChart, 1u);
		}
	}
}

namespace MiddleManagerWrapper
{
	public partial class AttachableResourceWrapper
	{
		internal unsafe AttachableResourceWrapper (AttachableResourceRecord resource)
		{
			WrappedResource = Module1.NewHandle<AttachableResource>(resource);
		}

		~AttachableResourceWrapper ()
		{
			Dispose(false);
		}

		internal unsafe AttachableResourceRecord Record => Module1.Get<AttachableResourceRecord>(WrappedResource);

		public string Id => Record.Id;
		public string Name => Record.Name;
		/// <summary>
		/// The group that owns the resource; a user's own resources are in the group of the
		/// user's name.
		/// </summary>
		public string Group => Record.Group;
		public string Comment => Record.Comment;
		/// <summary>
		/// Whether the resource may be attached now; an inactive one may not.
		/// </summary>
		public bool IsAttachable => Record.IsAttachable;
	}
}

namespace MiddleManagerWrapper
{
	public partial class FilterCriteriaWrapper
	{
		/// <summary>
		/// Criteria that let every project through.
		/// </summary>
		public unsafe FilterCriteriaWrapper () : this(Module1.NewHandle<FilterCriteria>(new FilterCriteriaRecord()))
		{
		}

		internal unsafe FilterCriteriaRecord Record => Module1.Get<FilterCriteriaRecord>(crit);

		/// <summary>
		/// An independent copy that the caller owns.
		/// </summary>
		public unsafe FilterCriteriaWrapper Copy ()
		{
			return new FilterCriteriaWrapper(Module1.NewHandle<FilterCriteria>(Module1.Copy(Record)));
		}

		/// <summary>
		/// The text that the fields chosen by the Filter flags are searched for.
		/// </summary>
		public string SearchText
		{
			get { return Record.SearchText; }
			set { Record.SearchText = value ?? ""; }
		}

		/// <summary>
		/// The project type the projects must have; null for any.
		/// </summary>
		public string ProjectDefinitionName
		{
			get { return Record.ProjectDefinitionName; }
			set { Record.ProjectDefinitionName = value; }
		}

		public string ProjectDefinitionGroup
		{
			get { return Record.ProjectDefinitionGroup; }
			set { Record.ProjectDefinitionGroup = value; }
		}
	}

	public partial class ReportDefWrapper
	{
		internal unsafe ReportDefWrapper (ReportDefRecord definition)
		{
			wrappedDef = Module1.NewHandle<ReportDef>(definition);
		}

		internal unsafe ReportDefRecord Record => Module1.Get<ReportDefRecord>(wrappedDef);

		public string Title => Record.Title;
		public string ReportHeader => Record.ReportHeader;
		public string ReportCategory => Record.ReportCategory;
		/// <summary>
		/// The group the definition is saved in.
		/// </summary>
		public string UserGroup => Record.UserGroup;

		public Column[] GetSelectedColumns ()
		{
			return Record.Columns.Select(c => (Column)c).ToArray();
		}

		public int[] GetColumnWidths ()
		{
			return (int[])Record.ColumnWidths.Clone();
		}
	}
}
