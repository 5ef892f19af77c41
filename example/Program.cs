using System;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using DRAVEVIO.Robotics.Processes.Gap;

/// <summary>
/// Plays the teach pendant's part: gives the controller its tasks, then installs, activates and shows a view.
/// </summary>
public class ExampleView : ProductionManagerAppBase
{
	public override bool Install(object sender, object data)
	{
		Init(new CreateAppControl(CreateLabel));
		return true;
	}

	private Control CreateLabel(TaskLink link)
	{
		// The label's text is the task name, which the tests read back from each tab.
		Label label = new Label();
		label.Text = link.TaskName;
		return label;
	}

	public override void Uninstall()
	{
	}

	public override void Activate()
	{
	}

	public override void Deactivate()
	{
	}

	[STAThread]
	public static void Main()
	{
		Controller controller = new Controller();
		// Tasks go in before Install: a link to a task the controller lacks throws on subscribing.
		controller.Rapid.Tasks.Add(new Task("T_ROB1", TaskType.Normal));
		controller.Rapid.Tasks.Add(new Task("T_ROB2", TaskType.Normal));
		controller.Rapid.Tasks.Add(new Task("T_STATIC", TaskType.Static));
		controller.Rapid.Tasks.Add(new Task("T_OTHER", TaskType.Normal));
		ExampleView view = new ExampleView();
		view.Install(null, null);
		view.Activate();
		// A Forms timer ticks only inside Application.Run's message loop, so the start comes after
		// the view shows.
		Timer timer = new Timer();
		timer.Interval = 2000;
		timer.Tick += new EventHandler(StartTask);
		timer.Start();
		Application.Run(view);
	}

	/// <summary>
	/// Starts T_ROB1 on the controller once the view shows, so that its tab's icon changes
	/// </summary>
	private static void StartTask(object sender, EventArgs e)
	{
		((Timer)sender).Stop();
		new Controller().Rapid.GetTask("T_ROB1").Running = true;
	}
}
