using System;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	public class RapidUtilities
	{
		private static RapidUtilities _instance = new RapidUtilities();

		public static RapidUtilities Instance
		{
			get {return _instance;}
		}

		/// <summary>
		/// The task's 1-based place in the cell, 0 where the cell has no such task
		/// </summary>
		public int GetTaskIndex(string taskName)
		{
			// Each call rereads the file, and IndexOf's -1 for an unknown task becomes 0.
			using (CellConfig cellConfig = new CellConfig())
			{
				return Array.IndexOf(cellConfig.GetSortedTaskNames, taskName) + 1;
			}
		}
	}
}
