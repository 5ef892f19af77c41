using System;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	public class TaskState
	{
		public bool Running;
		public bool Ready;
		public bool BlockAllTasks;
	}

	/// <summary>
	/// The link to one GAP task of the cell
	/// </summary>
	public class TaskLink : IDisposable
	{
		#region Fields
		private string _taskName;
		private int _index;
		private TaskState _state = new TaskState();
		#endregion

		public TaskLink(string taskName, int index)
		{
			_taskName = taskName;
			_index = index;
		}

		#region Properties
		public string TaskName
		{
			get {return _taskName;}
		}

		/// <summary>
		/// The task's 0-based place in the cell
		/// </summary>
		public int Index
		{
			get {return _index;}
		}

		public TaskState State
		{
			get {return _state;}
		}
		#endregion

		public void Dispose()
		{
		}
	}
}
