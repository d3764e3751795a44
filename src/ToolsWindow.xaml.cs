/*
 * Main window: it builds a ToolsManager from the saved connection string and binds to it, appends
 * a version to the title, and on button2 saves the builder's current connection string to user
 * settings before closing.
 */
using System.Deployment.Application;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace MS_SQL_Tools
{
	public partial class ToolsWindow : Window
	{
		public ToolsWindow()
		{
			Manager = new ToolsManager(MS_SQL_Tools.Properties.Settings.Default.ConnectionString);
			InitializeComponent();
			DataContext = Manager;
			if (Assembly.GetExecutingAssembly().GetCustomAttributes(true).OfType<AssemblyTitleAttribute>().FirstOrDefault() != null)
			{
				// A network-deployed copy shows its deployment version; otherwise the assembly
				// version is shown.
				if (ApplicationDeployment.IsNetworkDeployed)
					Title += string.Format(" (ver. {0})", ApplicationDeployment.CurrentDeployment.CurrentVersion);
				else
					Title += string.Format(" (ver. {0})", Assembly.GetExecutingAssembly().GetName().Version);
			}
		}
		public ToolsManager Manager { get; private set; }

		private void button2_Click(object sender, RoutedEventArgs e)
		{
			MS_SQL_Tools.Properties.Settings.Default.ConnectionString = Manager.StringBuilder.ConnectionString;
			MS_SQL_Tools.Properties.Settings.Default.Save();
			Close();
		}
	}
}
