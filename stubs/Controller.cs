// Stand-in for the robot controller: one controller in memory, whose tasks, their execution
// state and their RAPID data the example and the tests set, as the controller would report them.
using System;
using System.Collections;
using DRAVEVIO.Robotics.Controllers.RapidDomain;

namespace DRAVEVIO.Robotics.Controllers
{
	public class Controller : IDisposable
	{
		private static Rapid _rapid = new Rapid();

		public Rapid Rapid
		{
			get {return _rapid;}
		}

		public void Dispose()
		{
		}
	}
}

namespace DRAVEVIO.Robotics.Controllers.RapidDomain
{
	public enum TaskType
	{
		Normal,
		Static,
		SemiStatic
	}

	public class Rapid
	{
		public readonly ArrayList Tasks = new ArrayList();

		public Task[] GetTasks()
		{
			return (Task[])Tasks.ToArray(typeof(Task));
		}

		public Task GetTask(string name)
		{
			foreach (Task task in Tasks)
			{
				if (task.Name == name)
				{
					return task;
				}
			}
			return null;
		}
	}

	// Each handle is the task itself: Dispose has nothing to release
	public class Task : IDisposable
	{
		private string _name;
		private TaskType _taskType;
		private bool _running;
		private Hashtable _rapidData = new Hashtable();

		public event EventHandler ExecutionStatusChanged;
		public event EventHandler RapidDataChanged;

		public Task(string name, TaskType taskType)
		{
			_name = name;
			_taskType = taskType;
		}

		public string Name
		{
			get {return _name;}
		}

		public TaskType TaskType
		{
			get {return _taskType;}
		}

		public bool Running
		{
			get {return _running;}
			set
			{
				_running = value;
				if (ExecutionStatusChanged != null)
				{
					ExecutionStatusChanged(this, EventArgs.Empty);
				}
			}
		}

		public object GetRapidData(string name)
		{
			return _rapidData[name];
		}

		public void SetRapidData(string name, object value)
		{
			_rapidData[name] = value;
			if (RapidDataChanged != null)
			{
				RapidDataChanged(this, EventArgs.Empty);
			}
		}

		public void Dispose()
		{
		}
	}
}
