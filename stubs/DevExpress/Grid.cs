// Stand-in for the DevExpress grid, which no registry here serves: a stock WPF DataGrid showing the
// declared columns, with unbound check box columns whose cells are read and written through
// CustomUnboundColumnData. Only the members that the program uses are here.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
	public enum UnboundColumnType
	{
		Bound,
		Boolean
	}

	public enum AutoGenerateColumnsMode
	{
		None,
		AddNew
	}

	public class GridColumn
	{
		public string FieldName { get; set; }
		public bool ReadOnly { get; set; }
		public UnboundColumnType UnboundType { get; set; }
	}

	public class GridColumnDataEventArgs : EventArgs
	{
		public GridColumn Column { get; internal set; }
		public int ListSourceRowIndex { get; internal set; }
		public bool IsGetData { get; internal set; }
		public bool IsSetData { get { return !IsGetData; } }
		public object Value { get; set; }
	}

	public class CellValueChangedEventArgs : EventArgs
	{
	}

	public abstract class DataViewBase
	{
		internal DataGrid dataGrid;
		// Writes the cell being edited back to its row.
		internal Action postEdit;

		public bool AllowEditing { get; set; } = true;

		public void PostEditor()
		{
			Action post = postEdit;
			postEdit = null;
			post?.Invoke();
		}
	}

	public class TableView : DataViewBase
	{
		// The stand-in grid has no group panel to show.
		public bool ShowGroupPanel { get; set; }

		public event EventHandler<CellValueChangedEventArgs> CellValueChanging;

		internal void OnCellValueChanging(Action aPostEdit)
		{
			postEdit = aPostEdit;
			CellValueChanging?.Invoke(this, new CellValueChangedEventArgs());
		}

		public void BestFitColumns()
		{
			foreach (DataGridColumn column in dataGrid.Columns)
			{
				// Auto only grows a column, so it is reset first.
				column.Width = new DataGridLength(0);
				column.Width = DataGridLength.Auto;
			}
		}
	}

	public class GridControl : ContentControl
	{
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(GridControl),
			new PropertyMetadata((d, e) => ((GridControl)d).dataGrid.ItemsSource = (IEnumerable)e.NewValue));

		private readonly DataGrid dataGrid = new DataGrid() { AutoGenerateColumns = false, CanUserAddRows = false, CanUserDeleteRows = false };

		public event EventHandler<GridColumnDataEventArgs> CustomUnboundColumnData;

		public GridControl()
		{
			Content = dataGrid;
		}

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

		public DataViewBase View { get; set; } = new TableView();

		/// <summary>
		/// AddNew adds a column for each public property of the rows after the declared ones.
		/// </summary>
		public AutoGenerateColumnsMode AutoGenerateColumns
		{
			get { return dataGrid.AutoGenerateColumns ? AutoGenerateColumnsMode.AddNew : AutoGenerateColumnsMode.None; }
			set { dataGrid.AutoGenerateColumns = value == AutoGenerateColumnsMode.AddNew; }
		}

		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			View.dataGrid = dataGrid;
			dataGrid.IsReadOnly = !View.AllowEditing;
			foreach (GridColumn column in Columns)
			{
				if (column.UnboundType == UnboundColumnType.Boolean)
					dataGrid.Columns.Add(CheckColumn(column));
				else
					dataGrid.Columns.Add(new DataGridTextColumn() { Header = column.FieldName, Binding = new Binding(column.FieldName), IsReadOnly = column.ReadOnly });
			}
		}

		/// <summary>
		/// A check box column whose cells come from CustomUnboundColumnData. A click is posted
		/// when the view's PostEditor is called or the check box loses focus.
		/// </summary>
		private DataGridColumn CheckColumn(GridColumn aColumn)
		{
			FrameworkElementFactory checkBox = new FrameworkElementFactory(typeof(CheckBox));
			checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding() { Mode = BindingMode.OneWay, Converter = new UnboundValue(item => UnboundData(aColumn, item, true, null)) });
			checkBox.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
			{
				CheckBox box = (CheckBox)sender;
				object item = box.DataContext;
				bool value = box.IsChecked == true;
				(View as TableView).OnCellValueChanging(() => UnboundData(aColumn, item, false, value));
			}));
			checkBox.AddHandler(UIElement.LostFocusEvent, new RoutedEventHandler((sender, e) => View.PostEditor()));
			return new DataGridTemplateColumn() { Header = aColumn.FieldName, CellTemplate = new DataTemplate() { VisualTree = checkBox } };
		}

		private object UnboundData(GridColumn aColumn, object aItem, bool aIsGetData, object aValue)
		{
			GridColumnDataEventArgs args = new GridColumnDataEventArgs() { Column = aColumn, ListSourceRowIndex = ((IList)ItemsSource).IndexOf(aItem), IsGetData = aIsGetData, Value = aValue };
			CustomUnboundColumnData?.Invoke(this, args);
			return args.Value;
		}

		private class UnboundValue : IValueConverter
		{
			private readonly Func<object, object> read;

			public UnboundValue(Func<object, object> aRead)
			{
				read = aRead;
			}

			public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return read(value);
			}

			public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
			{
				return Binding.DoNothing;
			}
		}
	}
}
