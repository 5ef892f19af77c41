/*
 * Keeps one TaskLink per task name and raises each link's StateChanged again as its own, so a
 * listener subscribes once for every task. Add throws on a name already held, before subscribing,
 * and the indexer returns null for any name never added.
 */
using System;
using System.Collections;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	public delegate void StateChangeHandler(TaskLink sender);

	/// <summary>
	/// The links to the cell's tasks, by task name
	/// </summary>
	public class TaskLinks : IDisposable
	{
		private Hashtable _links = new Hashtable();

		public event StateChangeHandler StateChanged;

		public void Add(TaskLink taskLink)
		{
			_links.Add(taskLink.TaskName, taskLink);
			taskLink.StateChanged += new StateChangeHandler(taskLink_StateChanged);
		}

		public TaskLink this[string taskName]
		{
			get
			{
				return (TaskLink)_links[taskName];
			}
		}

		public void Dispose()
		{
			// Each link drops its task handlers here, so no event reaches this collection after
			// Dispose.
			foreach (TaskLink taskLink in _links.Values)
			{
				taskLink.Dispose();
			}
			_links.Clear();
		}

		private void taskLink_StateChanged(TaskLink sender)
		{
			if (StateChanged != null)
			{
				StateChanged(sender);
			}
		}
	}
}
