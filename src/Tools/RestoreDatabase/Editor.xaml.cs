/*
 * Code-behind for the restore-database editor, whose DataContext is expected to be a
 * RestoreDataBase. It lets the user pick a .bak file, select a single backup set through an
 * unbound Restore check column, load database names when the combo box opens, and refit grid
 * columns whenever the backup-set or file-set lists are reset.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using MS_SQL_Tools.Tools.DataBaseTasks.RestoreDatabase;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TableView = DevExpress.Xpf.Grid.TableView;

namespace MS_SQL_Tools.Tools.RestoreDatabase
{
	public partial class Editor : UserControl
	{
		public Editor()
		{
			InitializeComponent();
		}

		private void buttonEdit1_DefaultButtonClick(object sender, RoutedEventArgs e)
		{
			var openFileDlg = new Microsoft.Win32.OpenFileDialog();
			openFileDlg.DefaultExt = ".bak";
			openFileDlg.Filter = "Backup files (.bak)|*.bak";
			if (openFileDlg.ShowDialog() == true)
			{
				buttonEdit1.EditValue = openFileDlg.FileName;
				// Setting EditValue in code does not push it to the BackupFile binding, so the
				// source is updated explicitly.
				buttonEdit1.GetBindingExpression(BaseEdit.EditValueProperty).UpdateSource();
			}
		}

		private void gridControl1_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
		{
			// A row reads as checked only when its backup set is RestoreSet. Checking a row makes
			// it RestoreSet and unchecking clears it, and ResetBindings then redraws the other
			// rows unchecked.
			if (e.Column.FieldName.Equals("Restore"))
			{
				if (e.IsGetData)
					e.Value = (DataContext as RestoreDataBase).RestoreSet == (DataContext as RestoreDataBase).BackUpSets[e.ListSourceRowIndex];
				else if (e.IsSetData)
				{
					if (e.Value.Equals(false))
						(DataContext as RestoreDataBase).RestoreSet = null;
					else if (e.Value.Equals(true))
						(DataContext as RestoreDataBase).RestoreSet = (DataContext as RestoreDataBase).BackUpSets[e.ListSourceRowIndex];
					(DataContext as RestoreDataBase).BackUpSets.ResetBindings();
				}
			}
		}

		/// <summary>
		/// Posting the editor on each change commits the checkbox value at once, so the Restore set
		/// handler runs without waiting for the cell to lose focus.
		/// </summary>
		private void tableView1_CellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			(sender as DataViewBase).PostEditor();
		}

		private void comboBoxEdit1_PopupOpening(object sender, OpenPopupEventArgs e)
		{
			comboBoxEdit1.ItemsSource = (DataContext as RestoreDataBase).GetDataBases();
		}
		public void BackUpSetsChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.Reset)
                (gridControl1.View as TableView).BestFitColumns();
        }
		public void FileSetsChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.Reset)
                (gridControl2.View as TableView).BestFitColumns();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The list handlers are attached only when the new context is a RestoreDataBase; any
			// other context type is ignored.
			if(DataContext is RestoreDataBase)
			{
				(DataContext as RestoreDataBase).BackUpSets.ListChanged += BackUpSetsChanged;
				(DataContext as RestoreDataBase).FileSets.ListChanged += FileSetsChanged;
			}
		}
	}
}
