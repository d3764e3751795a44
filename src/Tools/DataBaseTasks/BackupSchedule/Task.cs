using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32.TaskScheduler;

namespace MS_SQL_Tools.Tools.DataBaseTasks.BackupSchedule
{
	/// <summary>
	/// Lists the backups scheduled by this program in the Windows Task Scheduler; Execute adds one.
	/// </summary>
	public class Task : CustomTask
	{
		/// <summary>
		/// Set by the editor's ViewModel; opens the editor with a new task.
		/// </summary>
		public System.Action execute;

		public Task(ToolsManager aOwner)
			: base(aOwner)
		{
			Tasks = new ObservableCollection<SchedulerTask>();
			using (TaskService ts = new TaskService())
			{
				// Only tasks with the description that EditTask writes belong to this program.
				foreach (Microsoft.Win32.TaskScheduler.Task task in ts.RootFolder.Tasks.Where(t => t.Definition.RegistrationInfo.Description == "Done with ms sql tools"))
				{
					DailyTrigger trigger = task.Definition.Triggers.OfType<DailyTrigger>().First();
					// The action's arguments read dataBase="<connection string>" backupLocation="<folder>".
					Match arguments = Regex.Match(task.Definition.Actions.OfType<ExecAction>().First().Arguments, "dataBase=\"([^\"]*)\" backupLocation=\"([^\"]*)\"");
					Tasks.Add(new SchedulerTask()
					{
						Name = task.Name,
						StartFrom = trigger.StartBoundary,
						RecureEvery = trigger.DaysInterval,
						ConnectionString = arguments.Groups[1].Value,
						BackupLocation = arguments.Groups[2].Value
					});
				}
			}
		}

		public override string ToString()
		{
			return "Backup Schedule";
		}

		public override string ImageSource
		{
			get
			{
				return "/MS-SQL-Tools;component/Images/DataBaseExport.png";
			}
		}

		public override Type EditorType
		{
			get { return typeof(Editor); }
		}

		public ObservableCollection<SchedulerTask> Tasks { get; private set; }

		public override void Execute()
		{
			execute?.Invoke();
		}
	}
}
