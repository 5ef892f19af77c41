// Stand-in for the teach pendant SDK (TAF and its Tps libraries), the host that installs and shows the views.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace DRAVEVIO.Robotics.Taf.Base
{
	public interface ITacSetup
	{
		bool Install(object sender, object data);
		void Uninstall();
	}

	public interface ITacActivation
	{
		void Activate();
		void Deactivate();
	}

	public class TafAssembly
	{
		public static Assembly Load(string fileName)
		{
			return Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
		}
	}
}

namespace DRAVEVIO.Robotics.Tps.Taf
{
	public interface ITpsViewLaunchServices
	{
	}
}

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
	public class TpsForm : System.Windows.Forms.Form
	{
		public bool TitleBarVisible = true;
	}

	public class TabControl : System.Windows.Forms.TabControl
	{
	}

	public class TabPage : System.Windows.Forms.TabPage
	{
	}
}

namespace DRAVEVIO.Robotics.Tps.Resources
{
	public class TpsResourceManager
	{
		private string _namespace;
		private Assembly _assembly;

		public TpsResourceManager(string baseName, Assembly assembly)
		{
			_namespace = baseName.Substring(0, baseName.LastIndexOf('.') + 1);
			_assembly = assembly;
		}

		// The image embedded in the assembly in the base name's namespace
		public Image GetImage(string name)
		{
			return Image.FromStream(_assembly.GetManifestResourceStream(_namespace + name));
		}
	}
}
