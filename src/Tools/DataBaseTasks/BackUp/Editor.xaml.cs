/*
 * Code-behind for the backup editor. A save dialog picks a .bak target path, and the database list
 * is reloaded from the server each time the combo box opens.
 */
using System.Windows;
using System.Windows.Controls;
using MS_SQL_Tools.Tools.DataBaseTasks;
using Microsoft.Win32;
using System.Data.SqlClient;
using DevExpress.Xpf.Core;

namespace MS_SQL_Tools.Tools.DataBaseTasks.BackUp
{
    /// <summary>
    /// Логика взаимодействия для Editor.xaml
    /// </summary>
    public partial class Editor : UserControl
    {
        public Editor()
        {
            InitializeComponent();
        }

        private void buttonEdit1_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = ".bak";
            dialog.Filter = "Backup files (.bak)|*.bak";
            if (dialog.ShowDialog() == true)
            {
                buttonEdit1.EditValue = dialog.FileName;
                // Pushes the chosen path to the bound source straight away, rather than waiting
                // for the binding's own update trigger.
                buttonEdit1.GetBindingExpression(DevExpress.Xpf.Editors.BaseEdit.EditValueProperty).UpdateSource();
            }
        }

        private void comboBoxEdit1_PopupOpening(object sender, DevExpress.Xpf.Editors.OpenPopupEventArgs e)
        {
            // The DataContext is taken to be a CustomTask. The list is queried on every opening,
            // so databases created since the last opening also appear.
            comboBoxEdit1.ItemsSource = (DataContext as CustomTask).GetDataBases();
        }
    }
}
