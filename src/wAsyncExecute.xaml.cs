/*
 * Modal wait dialog that runs one SqlCommand asynchronously and reports the outcome. Execute hooks
 * the connection's info messages and shows the dialog. Becoming visible starts the command, and
 * the completion callback records any SqlException and closes the dialog through the dispatcher.
 * Only after that does Execute show the final text in a message box.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;

namespace MS_SQL_Tools
{
    /// <summary>
    /// Interaction logic for wAsyncExecute.xaml
    /// </summary>
    public partial class wAsyncExecute : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private SqlCommand command;
        MessageBoxImage MBImage = MessageBoxImage.Asterisk;
        private string MBText;

        public int Progress { get; set; }

        public wAsyncExecute()
        {
            InitializeComponent();
        }
        public static void Execute(string aActionName, SqlCommand aCommand)
        {
            wAsyncExecute wait = new wAsyncExecute();
            wait.command = aCommand;
            wait.label1.Content = aActionName;
            aCommand.Connection.InfoMessage += wait.SqlInfoMessage;
            // With this flag on, low-severity user errors arrive as InfoMessage events instead of
            // exceptions, so they feed SqlInfoMessage too.
            aCommand.Connection.FireInfoMessageEventOnUserErrors = true;
            wait.ShowDialog();
            MessageBox.Show(Application.Current.MainWindow, wait.MBText, Application.ResourceAssembly.GetName().Name, MessageBoxButton.OK, wait.MBImage);
        }
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue.Equals(true))
            {
                command.BeginExecuteNonQuery(AsyncCommandCompletionCallback, null);
            }
        }

        private void AsyncCommandCompletionCallback(IAsyncResult result)
        {
            try
            {
                // A server error or a cancel surfaces here as a SqlException. The callback runs
                // off the UI thread, so setting DialogResult is marshalled through the Dispatcher.
                command.EndExecuteNonQuery(result);
            }
            catch (SqlException exc)
            {
                MBText = exc.Message;
                MBImage = MessageBoxImage.Hand;
            }
            Dispatcher.BeginInvoke(new Action(() => 
            {
                DialogResult = true;
            }));
        }

        private void SqlInfoMessage(object sender, SqlInfoMessageEventArgs e)
        {
            // Each message adds 10 until the value reaches 100, so ten messages fill the bar.
            // MBText keeps only the latest message, which is what Execute finally shows.
            if (Progress < 100)
            {
                Progress += 10;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Progress"));
            }
            MBText = e.Message;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            command.Cancel();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Only the completion callback, which sets DialogResult, closes the window. The close
            // button cancels the command as Cancel does.
            if (DialogResult == null)
            {
                command.Cancel();
                e.Cancel = true;
            }
        }
    }
}
