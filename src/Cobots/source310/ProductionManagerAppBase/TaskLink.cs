using System;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	public class TaskState
	{
		public bool Running;
		public bool Ready;
		public bool BlockAllTasks;
	}

	/// <summary>
	/// The link to one GAP task of the cell: its state follows the task on the controller
	/// </summary>
	public class TaskLink : IDisposable
	{
		/// <summary>
		/// The bool RAPID data that the task's GAP program keeps
		/// </summary>
		public const string ReadyData = "gapReady";
		public const string BlockAllTasksData = "gapBlockAllTasks";

		#region Fields
		private string _taskName;
		private int _index;
		private TaskState _state = new TaskState();
		private Controller _controller = new Controller();
		private Task _task;
		#endregion

		public event StateChangeHandler StateChanged;

		public TaskLink(string taskName, int index)
		{
			_taskName = taskName;
			_index = index;
			_task = _controller.Rapid.GetTask(taskName);
			_task.ExecutionStatusChanged += new EventHandler(_task_Changed);
			_task.RapidDataChanged += new EventHandler(_task_Changed);
			// The state is read once here so that State is right before any change event.
			ReadState();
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

		private void ReadState()
		{
			_state.Running = _task.Running;
			// Only a boxed true counts, so missing or non-bool data reads as false.
			_state.Ready = true.Equals(_task.GetRapidData(ReadyData));
			_state.BlockAllTasks = true.Equals(_task.GetRapidData(BlockAllTasksData));
		}

		/// <summary>
		/// Both task events land here and reread the whole state.
		/// </summary>
		private void _task_Changed(object sender, EventArgs e)
		{
			ReadState();
			if (StateChanged != null)
			{
				StateChanged(this);
			}
		}

		public void Dispose()
		{
			// A new delegate to the same method and instance equals the subscribed one, so this
			// removes it.
			_task.ExecutionStatusChanged -= new EventHandler(_task_Changed);
			_task.RapidDataChanged -= new EventHandler(_task_Changed);
			_task.Dispose();
			_controller.Dispose();
		}
	}
}
