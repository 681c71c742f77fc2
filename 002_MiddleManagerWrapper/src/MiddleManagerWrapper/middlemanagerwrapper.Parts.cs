using System;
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

		public string Name => Record.Name;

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
