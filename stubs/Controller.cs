// Stand-in for the robot controller: one controller in memory, whose tasks the example and the tests set.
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
		private ArrayList _tasks = new ArrayList();

		public ArrayList Tasks
		{
			get {return _tasks;}
		}

		public Task[] GetTasks()
		{
			return (Task[])_tasks.ToArray(typeof(Task));
		}
	}

	/// <summary>
	/// A task of the controller; each handle is the task itself, so Dispose has nothing to release
	/// </summary>
	public class Task : IDisposable
	{
		private string _name;
		private TaskType _taskType;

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

		public void Dispose()
		{
		}
	}
}
