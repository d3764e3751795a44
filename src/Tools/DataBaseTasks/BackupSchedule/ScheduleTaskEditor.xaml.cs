/*
 * Modal window that edits one SchedulerTask set as its DataContext. Execute fills the database
 * list, sets the main window as owner and returns the ShowDialog result. OK closes with true only
 * after several checks pass: the name, database and backup folder must be filled in, the folder
 * must exist, and the recurrence must be above zero. Otherwise it shows the first failure and
 * keeps the window open. Cancel closes with false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using System.Collections;
using System.IO;

namespace MS_SQL_Tools.Tools.DataBaseTasks.BackupSchedule
{
    /// <summary>
    /// Interaction logic for ScheduleTaskEditor.xaml
    /// </summary>
    public partial class ScheduleTaskEditor : Window
    {
        public ScheduleTaskEditor()
        {
            InitializeComponent();   
        }

        public static bool? Execute(SchedulerTask task, IEnumerable<String> dataBases)
        {
            // The DataContext is set before the window is shown, so bindings and the Task property
            // already see the entry.
            ScheduleTaskEditor editor = new ScheduleTaskEditor(){ DataContext = task };
            editor.cbdDataBases.ItemsSource = dataBases;
            // With the main window as owner, the dialog stays above it.
            editor.Owner = Application.Current.MainWindow;
            return editor.ShowDialog();
        }

        private void Browse_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // SetCurrentValue changes the text without replacing a binding set on it. The
                    // chosen path then reaches the task the same way typed text would.
                    if (!String.IsNullOrEmpty(dialog.SelectedPath))
                        tbBackupLocation.SetCurrentValue(TextBox.TextProperty, dialog.SelectedPath);
                }
            }
        }
        /// <summary>
        /// Task в контексте окна редактирования
        /// </summary>
        public SchedulerTask Task { get { return this.DataContext as SchedulerTask; } }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.Task.Name))
            {
                MessageBox.Show("Set the name of the task!", "Backup scheduler", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (string.IsNullOrEmpty(this.Task.DataBase))
            {
                MessageBox.Show("Set the database of the task!", "Backup scheduler", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (string.IsNullOrEmpty(this.Task.BackupLocation))
            {
                MessageBox.Show("Set the Backup Location of the task!", "Backup scheduler", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // The folder is checked on this machine when the dialog closes. Directory.Exists also
            // returns false when the path cannot be accessed.
            if (!Directory.Exists(this.Task.BackupLocation))
            {
                MessageBox.Show("The specified path was not found!", "Backup scheduler", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Example: 0 or -3 is rejected; 14 becomes a run every fourteen days.
            if (this.Task.RecureEvery <= 0)
            {
                MessageBox.Show("Recur every should be > 0!", "Backup scheduler", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            // Setting DialogResult closes the window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
