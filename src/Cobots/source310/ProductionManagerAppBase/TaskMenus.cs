using System.ComponentModel;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	/// <summary>
	/// Holds the menus that a view adds for its tasks, and disposes them with itself
	/// </summary>
	public class TaskMenus : Container
	{
	}
}
