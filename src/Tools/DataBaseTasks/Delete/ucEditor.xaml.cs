/*
 * Code-behind for the delete editor. Its combo box reloads the user databases from the bound task
 * each time it opens.
 */
using MS_SQL_Tools.Tools.DataBaseTasks;
using System.Windows;
using System.Windows.Controls;

namespace MS_SQL_Tools.Tools.DataBaseTasks.Delete
{
    public partial class ucEditor : UserControl
    {
        public ucEditor()
        {
            InitializeComponent();
        }

        private void comboBoxEdit1_PopupOpening(object sender, DevExpress.Xpf.Editors.OpenPopupEventArgs e)
        {
            comboBoxEdit1.ItemsSource = (DataContext as CustomTask).GetDataBases();
        }
    }
}
