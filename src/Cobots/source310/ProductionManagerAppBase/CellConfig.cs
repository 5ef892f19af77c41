using System;
using System.Collections;
using System.IO;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	/// <summary>
	/// The cell configuration: the file beside the library holds one GAP task a line,
	/// in the cell's order, as "T_ROB1" or "T_ROB1=Common name".
	/// </summary>
	public class CellConfig : IDisposable
	{
		public struct GapTaskNameMapping
		{
			public string common_name;
		}

		#region Fields
		private ArrayList _taskNames = new ArrayList();
		private Hashtable _commonNames = new Hashtable();
		#endregion

		public CellConfig()
		{
			// The file is read from the application's base directory, and a missing file makes the
			// constructor throw.
			using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GapCell.cfg")))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// The line splits into at most two parts, so "T_ROB1=A=B" gives the common
					// name "A=B".
					string[] parts = line.Split(new char[] {'='}, 2);
					string taskName = parts[0].Trim();
					// Blank lines and lines opening with '=' are skipped, and a repeated name is
					// listed twice.
					if (taskName.Length > 0)
					{
						_taskNames.Add(taskName);
						if (parts.Length > 1)
						{
							_commonNames[taskName] = parts[1].Trim();
						}
					}
				}
			}
		}

		/// <summary>
		/// The cell's task names in the cell's order
		/// </summary>
		public string[] GetSortedTaskNames
		{
			get
			{
				return (string[])_taskNames.ToArray(typeof(string));
			}
		}

		public GapTaskNameMapping GetGapTaskNameMapping(string taskName)
		{
			GapTaskNameMapping mapping = new GapTaskNameMapping();
			// This is null where the task's line had no '='.
			mapping.common_name = (string)_commonNames[taskName];
			return mapping;
		}

		public void Dispose()
		{
			_taskNames.Clear();
			_commonNames.Clear();
		}
	}
}
