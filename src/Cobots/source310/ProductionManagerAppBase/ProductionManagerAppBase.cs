/*
 * Shows a tabbed form with one page per robot task, each holding a control built by a subclass
 * callback, and marks every tab with an icon for that task's running state. Task links, cell
 * configuration, resource manager and icon bitmaps are static, so all instances share them. A
 * static counter rises in the constructor and falls in Dispose, and the last instance frees the
 * shared objects. A subclass calls Init with its control factory; Init fills the task links once,
 * subscribes to their state changes and builds the tabs.
 */
using System;
using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Tps.Taf;
using DRAVEVIO.Robotics.Tps.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DRAVEVIO.Robotics.Tps.Resources;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.RapidDomain;
namespace DRAVEVIO.Robotics.Processes.Gap
{
	public abstract class ProductionManagerAppBase : TpsForm, ITacActivation, ITacSetup
	{
		#region ReferenceCount
		/// <summary>
		/// Live instance count; the shared static resources are released only when Dispose brings
		/// it back to zero.
		/// </summary>
		private static int _referenceCtr = 0;
		#endregion

		#region Fields

		/// <summary>
		/// The list of stations including all tasks, with synchronization objects ect.
		/// </summary>
		static Hashtable _htStations;
		
		private static TaskLinks _taskLinks;
		private static CellConfig _cellConfig;
		private DRAVEVIO.Robotics.Tps.Windows.Forms.TabControl _tabControl;
		private static TpsResourceManager _tpsRM;
		private ITpsViewLaunchServices _tpsSite;
		protected TaskMenus _taskMenus;
		private static	Bitmap _bmpBlocked = null;
		private static	Bitmap _bmpBusy = null;
		private static	Bitmap _bmpStopped = null;
		#endregion

		/// <summary>
		/// Supplied to Init by a subclass and called once per task to build the control placed in
		/// that task's tab page.
		/// </summary>
		public delegate Control CreateAppControl(TaskLink link);
		
		#region Abstract Methods

		public abstract void Uninstall();
		public abstract bool Install(object sender, object data);
		public abstract void Activate();
		public abstract void Deactivate();
		#endregion

		#region Properties
		protected TaskLinks TaskLinks
		{
			get
			{
				return _taskLinks;
			}
		}

		protected CellConfig CellConfig
		{
			get
			{
				return _cellConfig;
			}
		}
		
		protected ITpsViewLaunchServices TpsSite 
		{
			get {return _tpsSite;}
			set {_tpsSite = value;}
		}
		#endregion

		/// <summary>
		/// Last selected tab index, with -1 meaning none has been recorded yet; it only filters out
		/// repeated selection events.
		/// </summary>
		private int _oldSelectedTabIndex = -1;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public ProductionManagerAppBase()
		{
			#region Reference counting
			_referenceCtr++;
			#endregion
            
			// Only the first instance creates the resource manager and the cell configuration;
			// later instances reuse them.
			if (_tpsRM == null)
			{
                _tpsRM = new TpsResourceManager("DRAVEVIO.Robotics.Processes.Gap.Resources.strings", TafAssembly.Load("ProdMgrTexts.dll"));
			}
            
			if (_cellConfig == null)
			{
				_cellConfig = new CellConfig();
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (!IsDisposed)
				{
					if (disposing)
					{
						// Release managed resources
						if (_tabControl != null)
						{
							_tabControl.Dispose();
							_tabControl = null;
							// Removes only this instance's handler, because the shared task links
							// stay alive for the other instances.
							_taskLinks.StateChanged -= new StateChangeHandler(_taskLinks_StateChanged);
						}
						#region Reference count
						// When the count reaches zero, this is the last live instance, so the
						// static bitmaps, links, configuration and resource manager are released.
						_referenceCtr = _referenceCtr - 1;
						if (_referenceCtr == 0)
						{
							// Release ProdMgrApp Client specific resources
							if (_htStations != null) 
							{
								_htStations = null;
							}

							if (_bmpBlocked != null)
							{
								_bmpBlocked.Dispose();
								_bmpBlocked = null;
							}
							if (_bmpBusy != null)
							{
								_bmpBusy.Dispose();
								_bmpBusy = null;
							}
							if (_bmpStopped != null)
							{
								_bmpStopped.Dispose();
								_bmpStopped = null;
							}
						
							if (_taskLinks != null)
							{
								_taskLinks.Dispose();
								_taskLinks= null;
							}
							if(_cellConfig != null)
							{
								_cellConfig.Dispose();
								_cellConfig = null;
							}
							if(_tpsRM != null)
							{
								_tpsRM = null;
							}
							if(_taskMenus != null)
							{
								_taskMenus.Dispose();
								_taskMenus = null;
							}
						}
						#endregion
					}
				}
				// Runs whether or not disposing is true; an exception from any step, base
				// included, is caught and ignored.
				base.Dispose (disposing);
			}
			catch
			{
			}
		}
        
		protected void Init(CreateAppControl createControl)
		{					
			Width = 640;
			Height = 440;
			TitleBarVisible = false;
			// Only the first Init builds the links; every later instance just adds its own
			// handler.
			if(_taskLinks == null)
			{
				_taskLinks = new TaskLinks();
				InitLinks();
			}
			_taskLinks.StateChanged += new StateChangeHandler(_taskLinks_StateChanged);

			// using TabControl as container control
			_tabControl = new DRAVEVIO.Robotics.Tps.Windows.Forms.TabControl();
			_tabControl.Width = Width;
			_tabControl.Height = Height;
			_tabControl.SelectedIndexChanged += new EventHandler(_tabControl_SelectedIndexChanged);
            
			if (_bmpBlocked == null)
			{
				_bmpBlocked = new Bitmap(_tpsRM.GetImage("GapTaskBlocked.gif"));
			}
			if (_bmpStopped == null)
			{
				_bmpStopped = new Bitmap(_tpsRM.GetImage("GapTaskStopped.gif"));
			}
			if (_bmpBusy == null)
			{
				_bmpBusy = new Bitmap(_tpsRM.GetImage("GapTaskBusy.gif"));
			}
			// The order of adding sets the icon indices that UpdateTabPageIcon uses: 0 stopped, 1
			// busy, 2 blocked.
			ImageList imageList = new ImageList();
			imageList.ImageSize = new Size(32, 32);
			imageList.Images.Add(_bmpStopped);
			imageList.Images.Add(_bmpBusy);
			imageList.Images.Add(_bmpBlocked);
			_tabControl.ImageList = imageList;

			foreach(string taskName in _cellConfig.GetSortedTaskNames)
			{
				TaskLink taskLink = _taskLinks[taskName];

				DRAVEVIO.Robotics.Tps.Windows.Forms.TabPage myTabPageControl = new DRAVEVIO.Robotics.Tps.Windows.Forms.TabPage();
				Control appControl = createControl(taskLink);
				appControl.Location = new System.Drawing.Point(0, 0);
				appControl.Width = Width;
				// The task control is 90 pixels shorter than the form, so with the height of 440
				// it gets 350.
				appControl.Height = Height - 90;
				appControl.Show();
				appControl.BringToFront();
				myTabPageControl.Controls.Add(appControl);
				// add the tab page to the tab control				
				CellConfig.GapTaskNameMapping tnMapping = _cellConfig.GetGapTaskNameMapping(taskLink.TaskName);
				// The tab shows the configured common name when one is mapped, and otherwise the
				// raw task name.
				if (tnMapping.common_name == null)
				{
					myTabPageControl.Text = taskLink.TaskName;
				}
				else
				{
					myTabPageControl.Text = tnMapping.common_name;
				}

				// The raw task name stays in Tag so that UpdateTabPageIcon can find the page even
				// when a common name is shown.
				myTabPageControl.Tag = taskLink.TaskName;
				_tabControl.TabPages.Add(myTabPageControl);
				UpdateTabPageIcon(taskLink);
			}
			this.Controls.Add(_tabControl);
			_tabControl.BringToFront();			
			UpdateTabView();
		}

		private void InitLinks() {
			try {
				using(Controller controller = new Controller()) {
					foreach (Task robTask in controller.Rapid.GetTasks()) 
					{
						int index;
						try {
							// Only normal tasks with a positive task index are kept, and the link
							// gets a zero-based index, so task index 1 becomes 0.
							if ((robTask.TaskType == TaskType.Normal)
								&& (0 < (index = RapidUtilities.Instance.GetTaskIndex(robTask.Name)))) 
							{
								TaskLink taskLink = new TaskLink(robTask.Name, index - 1);
								if (taskLink != null) 
								{
									_taskLinks.Add(taskLink);
								}
							}
						} finally {
							// Each task object is disposed after it is checked, whether or not a
							// link was created for it.
							if (robTask != null) {
								robTask.Dispose();
							}
						}
					}
				}
			} catch(Exception) {
			}
		}

		private void _tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if(_oldSelectedTabIndex == _tabControl.SelectedIndex)
				{
					return;
				}
				_oldSelectedTabIndex = _tabControl.SelectedIndex;
			}
			catch(Exception)
			{
			}
		}
		
		private void UpdateTabView()
		{
			if (_tabControl.TabPages.Count > 0)
			{
				// A tab is selected automatically only when there is exactly one page; with more
				// pages the selection is left unchanged.
				if(_tabControl.TabPages.Count == 1)
				{
					_tabControl.SelectedIndex = 0;
					_oldSelectedTabIndex = _tabControl.SelectedIndex;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			BackColor = Color.Teal;
			base.OnResize(e);
			if (_tabControl != null)
			{
				_tabControl.Width = Width;
				_tabControl.Height = Height;
				foreach(DRAVEVIO.Robotics.Tps.Windows.Forms.TabPage myTabPage in _tabControl.TabPages)
				{
					myTabPage.Width = _tabControl.Width;
					myTabPage.Height = _tabControl.Height - 90;
					foreach (Control appControl in myTabPage.Controls)
					{
						// Each task control is sized to the page, which is 90 pixels shorter than
						// the tab control.
						appControl.ClientSize = new Size(myTabPage.Width, myTabPage.Height);
					}
				}
			}
		}
		private void UpdateTabPageIcon(TaskLink taskLink)
		{
			if(taskLink !=null)
			{
				foreach(DRAVEVIO.Robotics.Tps.Windows.Forms.TabPage myTabPage in _tabControl.TabPages)
				{
					// Only the first page whose Tag matches is updated, and then the loop stops.
					if ((string)myTabPage.Tag == taskLink.TaskName)
					{
						// update tab page icon
						if (taskLink.State.Running)
						{
							if(taskLink.State.BlockAllTasks)
							{
								myTabPage.ImageIndex = 2;
							}
							else if(taskLink.State.Ready)
							{
								myTabPage.ImageIndex= -1;
							}
							else
							{
								myTabPage.ImageIndex = 1;
							}
						}
						else
						{
							myTabPage.ImageIndex = 0;
						}
						myTabPage.Invalidate();
						break;
					}
				}
			}
		}

		private void _taskLinks_StateChanged(TaskLink sender)
		{		
			// Invoke runs the update synchronously on the thread that owns the form, so tab pages
			// are changed only on that thread.
			Invoke(new System.EventHandler(UpdateUIOnTaskLinkStateChanged), new Object[] {sender, new System.EventArgs()});			
		}

		private void UpdateUIOnTaskLinkStateChanged(Object sender, EventArgs e)
		{
			// A sender that is not a TaskLink becomes null, and UpdateTabPageIcon ignores it.
			UpdateTabPageIcon(sender as TaskLink);								
		}
	}
}
