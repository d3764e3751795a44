/*
 * Holds the tool list, the current tool and the shared connection string builder, and acts as the
 * command that runs the current tool. The constructor creates one instance of each discovered tool
 * type with itself as owner, sorts them, and starts on Connect To Server.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using MS_SQL_Tools.Tools;


namespace MS_SQL_Tools
{
	public class ToolsManager : ICommand
	{
		public string ServerName { get; set; }
		public ToolsManager(string aConnectionString)
		{
			Tools = new List<CustomTool>();
			foreach (Type type in CustomTool.Tools)
				Tools.Add(Activator.CreateInstance(type, this) as CustomTool);
			Tools.Sort(Comparison);
			currentTool = Tools.FirstOrDefault(t => t is ConnectToServer);
			StringBuilder = new SqlConnectionStringBuilder(aConnectionString);
		}

		public int Comparison(CustomTool x, CustomTool y)
		{
			// Sorts by GroupName's index in CustomTool.Groups, then by display name. Server (0)
			// sorts before Database Tasks (1), and an unlisted group gets -1 and sorts first.
			int result = Array.IndexOf(CustomTool.Groups, x.GroupName).CompareTo(Array.IndexOf(CustomTool.Groups, y.GroupName));
			if(result == 0)
				result = x.ToString().CompareTo(y.ToString());
			return result;
		}
		public List<CustomTool> Tools { get; private set; }
		private CustomTool currentTool;
		public bool CanExecute(object parameter)
		{
			return CurrentTool != null;
		}

		public event EventHandler CanExecuteChanged;

		public void Execute(object parameter)
		{
			CurrentTool.Execute();
		}
		public CustomTool CurrentTool
		{
			get => currentTool;
			set
			{
				currentTool = value;
				// Raising CanExecuteChanged makes bound commands query CanExecute again.
				CanExecuteChanged?.Invoke(this, null);
			}
		}
		public SqlConnectionStringBuilder StringBuilder { get; private set; }
	}
}
