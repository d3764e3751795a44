/*
 * Manages backup schedule entries held in a Task's Tasks list. Each entry is registered as a
 * Windows Task Scheduler job. On load, the control wraps the Task in a ViewModel, and the
 * ViewModel points the task's execute delegate at editing a new entry. EditTask shows
 * ScheduleTaskEditor and resolves name clashes. It then registers a daily-trigger job that runs
 * sqlBackUp.exe with the connection string and backup folder, and puts the edited object into
 * Tasks. DeleteTask removes both the job and the list entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Mvvm;
using Microsoft.Win32.TaskScheduler;

namespace MS_SQL_Tools.Tools.DataBaseTasks.BackupSchedule
{
    /// <summary>
    /// Interaction logic for Editor.xaml
    /// </summary>
    public partial class Editor : UserControl
    {
        public Editor()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // After the first load the DataContext is a ViewModel, so a later Loaded event does
            // not wrap it a second time.
            if (DataContext is Task)
                DataContext = new ViewModel(DataContext as Task);
        }

        /// <summary>
        /// The clicked hyperlink's DataContext is the row's SchedulerTask.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as ViewModel).EditTask((sender as Hyperlink).DataContext as SchedulerTask);
        }

        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // The entry is deleted only on Yes; No leaves both the job and the list untouched.
            if (MessageBox.Show("Do you want to delete this is task?", "Backup scheduler", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                (DataContext as ViewModel).DeleteTask((sender as Hyperlink).DataContext as SchedulerTask);
        }
    }

    public class ViewModel
    {
        public ViewModel(Task dataSource)
        {
            Edit = new DelegateCommand<SchedulerTask>(EditTask);
            this.dataSource = dataSource;
            // Running the tool now opens the editor with a null task, which creates a new entry.
            this.dataSource.execute = () => EditTask(null);
        }

        public Task dataSource { get; private set; }

        public ICommand Edit { get; protected set; }

        public void EditTask(SchedulerTask task)
        {
            // A new entry takes the owner's connection string, so editing is refused before any
            // dialog opens when none is configured.
            if (String.IsNullOrEmpty(dataSource.Owner.StringBuilder.ConnectionString))
            {
                MessageBox.Show("Сonfigure a connection to the database, before add a task!", "Backup scheduler", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // original stays null for a new entry. For an edit, the dialog works on a new
            // SchedulerTask built from the entry, while original keeps the listed object so it can
            // be swapped out at the end.
            bool isNew = false;
            SchedulerTask original = task;
            if (task == null)
            {
                isNew = true;
                task = new SchedulerTask();
                task.StartFrom = DateTime.Now;
                task.Name = "Automatic backup";
                // With the daily trigger's day interval, 7 gives one run a week starting at the
                // current time.
                task.RecureEvery = 7;
                task.ConnectionString = dataSource.Owner.StringBuilder.ConnectionString;
            }
            else
                task = new SchedulerTask(task);

            // The loop exists only for the No answer below: continue reopens the dialog with the
            // values already entered. Every other path leaves by break or return.
            while (true)
            {
                if (ScheduleTaskEditor.Execute(task, dataSource.GetDataBases()) == true)
                {
                    // New and renamed tasks are checked here, since registering under an
                    // existing name replaces that task.
                    if ((isNew || !original.Name.Equals(task.Name, StringComparison.OrdinalIgnoreCase)) && dataSource.Tasks.Any(t => t.Name.Equals(task.Name)))
                    {
                        // Yes drops the listed entry with that name before registering, because
                        // registration replaces the job of the same name. Cancel leaves without
                        // registering anything.
                        MessageBoxResult res = MessageBox.Show("Task with same name already exist. Do you want to replace it?", "Backup scheduler", MessageBoxButton.YesNoCancel);
                        if (res == MessageBoxResult.No) continue;
                        if (res == MessageBoxResult.Yes) dataSource.Tasks.Remove(dataSource.Tasks.FirstOrDefault(t => t.Name.Equals(task.Name)));
                        else return;
                    }
                    using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
                    {
                        // Create a new task definition and assign properties
                        TaskDefinition td = ts.NewTask();
                        td.RegistrationInfo.Description = "Done with ms sql tools";
                        // A run missed while the machine was off or busy starts as soon as it can.
                        td.Settings.StartWhenAvailable = true;
                        // Create a trigger that fires the task every RecureEvery days, starting at StartFrom
                        td.Triggers.Add(new DailyTrigger(){ StartBoundary = task.StartFrom, DaysInterval = (short)task.RecureEvery});
                        // Create an action that launches the backup utility whenever the trigger fires
                        string strConn = task.ConnectionString.Replace("\"", "");
                        // Quotes were stripped above so the connection string cannot end its
                        // quoted argument early. Example: Data Source=srv;Initial Catalog=db with
                        // folder D:\Bak gives dataBase="Data Source=srv;Initial Catalog=db"
                        // backupLocation="D:\Bak".
                        string param = String.Format("dataBase=\"{0}\" backupLocation=\"{1}\"", strConn, task.BackupLocation);
                        // BaseDirectory ends with a path separator, so the utility is looked for
                        // next to this application.
                        td.Actions.Add(new ExecAction(AppDomain.CurrentDomain.BaseDirectory + "sqlBackUp.exe", param, null));

                        // Register the task in the root folder
                        ts.RootFolder.RegisterTaskDefinition(task.Name, td);
                        // A renamed task is deleted under its old name, which the scheduler
                        // compares without case.
                        if (original != null && !original.Name.Equals(task.Name, StringComparison.OrdinalIgnoreCase))
                            ts.RootFolder.DeleteTask(original.Name, false);
                    }
                    // The edited object takes the place of original in Tasks, so the list matches
                    // what was just registered.
                    dataSource.Tasks.Remove(original);
                    dataSource.Tasks.Add(task);
                }
                // Reached after a successful save or when the dialog is cancelled; either way the
                // loop ends.
                break;
            }
        }

        public void DeleteTask(SchedulerTask task)
        {
            using (Microsoft.Win32.TaskScheduler.TaskService ts = new Microsoft.Win32.TaskScheduler.TaskService())
            {
                // The false argument stops a missing job from raising an error, so an entry
                // without a job can still be removed from the list.
                ts.RootFolder.DeleteTask(task.Name, false);
                dataSource.Tasks.Remove(task);
            }
        }
    }
}
