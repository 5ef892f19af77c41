/*
 * Tests a view built on the example view against the in-memory controller. Each test's constructor
 * empties the shared task list, adds four tasks and opens a fresh view, which the test's Dispose
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
using Xunit;

namespace DRAVEVIO.Robotics.Processes.Gap.Tests
{
	/// <summary>
	/// Adds a menu to the task menus before the base install, so tests can see when the menu's Site
	/// is kept or cleared.
	/// </summary>
	public class View : ExampleView
	{
		public ContextMenu TaskMenu = new ContextMenu();

		public override bool Install(object sender, object data)
		{
			_taskMenus = new TaskMenus();
			_taskMenus.Add(TaskMenu);
			return base.Install(sender, data);
		}

		public TaskLinks Links
		{
			get {return TaskLinks;}
		}

		public TabControl Tabs
		{
			get {return (TabControl)Controls[0];}
		}
	}

	/// <summary>
	/// The base class keeps static state: these tests run one at a time, in one class.
	/// </summary>
	public class ViewTests : IDisposable
	{
		private View _view;

		public ViewTests()
		{
			Controller controller = new Controller();
			// The controller's Rapid is static, so tasks from earlier tests would remain without
			// this.
			controller.Rapid.Tasks.Clear();
			// T_ROB2 comes before T_ROB1 here, so the expected T_ROB1-first tab order cannot come
			// from the controller's list.
			controller.Rapid.Tasks.Add(new Task("T_ROB2", TaskType.Normal));
			controller.Rapid.Tasks.Add(new Task("T_STATIC", TaskType.Static));
			controller.Rapid.Tasks.Add(new Task("T_OTHER", TaskType.Normal));
			controller.Rapid.Tasks.Add(new Task("T_ROB1", TaskType.Normal));
			_view = Open();
		}

		public void Dispose()
		{
			_view.Dispose();
		}

		private static View Open()
		{
			View view = new View();
			view.Install(null, null);
			view.Activate();
			view.Show();
			return view;
		}

		[Fact]
		public void EachTaskOfTheCellGetsATabInTheCellsOrder()
		{
			Assert.Equal(2, _view.Tabs.TabPages.Count);
			// Each row holds a tab's text, then the task name expected as its tag and label text;
			// T_ROB1's tab text differs from its task name.
			string[,] expected = {{"Handling", "T_ROB1"}, {"T_ROB2", "T_ROB2"}};
			for (int i = 0; i < 2; i++)
			{
				TabPage page = _view.Tabs.TabPages[i];
				Assert.Equal(expected[i, 0], page.Text);
				Assert.Equal(expected[i, 1], page.Tag);
				Assert.Equal(expected[i, 1], page.Controls[0].Text);
				Assert.Equal(0, page.ImageIndex);
			}
			// T_STATIC and T_OTHER are on the controller but get neither tab nor link.
			Assert.Null(_view.Links["T_STATIC"]);
			Assert.Null(_view.Links["T_OTHER"]);
		}

		[Fact]
		public void TabsAndControlsFollowTheViewsSize()
		{
			_view.Size = new Size(500, 300);
			Assert.Equal(_view.Size, _view.Tabs.Size);
			foreach (TabPage page in _view.Tabs.TabPages)
			{
				Assert.Equal(page.Size, page.Controls[0].ClientSize);
			}
		}

		[Fact]
		public void TabIconsFollowTheTasksStates()
		{
			Task task = new Controller().Rapid.GetTask("T_ROB2");
			TabPage page = _view.Tabs.TabPages[1];
			// Running gives icon 1, blocking all tasks gives 2, ready while running gives no icon
			// (-1), and stopping gives 0 again.
			task.Running = true;
			Assert.Equal(1, page.ImageIndex);
			task.SetRapidData(TaskLink.BlockAllTasksData, true);
			Assert.Equal(2, page.ImageIndex);
			task.SetRapidData(TaskLink.BlockAllTasksData, false);
			task.SetRapidData(TaskLink.ReadyData, true);
			Assert.Equal(-1, page.ImageIndex);
			task.Running = false;
			Assert.Equal(0, page.ImageIndex);
			// The other tab keeps icon 0, so a state change reaches only its own tab.
			Assert.Equal(0, _view.Tabs.TabPages[0].ImageIndex);
		}

		[Fact]
		public void TheLastViewReleasesTheSharedLinksAndMenus()
		{
			View second = Open();
			TaskLinks links = _view.Links;
			TaskLink link = links["T_ROB1"];
			// Disposing one of two open views leaves the shared links and menus working for the
			// other.
			_view.Dispose();
			Assert.Same(links, second.Links);
			Assert.NotNull(second.TaskMenu.Site);
			Task task = new Controller().Rapid.GetTask("T_ROB1");
			task.Running = true;
			Assert.Equal(1, second.Tabs.TabPages[0].ImageIndex);
			second.Dispose();
			Assert.Null(second.Links);
			// After the last view goes, the link no longer follows the task: its State still shows
			// the task running.
			task.Running = false;
			Assert.True(link.State.Running);
			Assert.Null(second.TaskMenu.Site);
		}
	}
}
