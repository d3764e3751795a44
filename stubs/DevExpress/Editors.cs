// Stand-in for the DevExpress editors, which no registry here serves: each editor is built on the
// nearest stock WPF control, and only the members that the program uses are here.
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]

namespace DevExpress.Xpf.Editors
{
	public class OpenPopupEventArgs : EventArgs
	{
	}

	public enum MaskType
	{
		None,
		DateTime
	}

	/// <summary>
	/// Holds the edited value. A binding to EditValue is two-way and updates its source when the
	/// editor loses focus, unless it asks for another trigger.
	/// </summary>
	public class BaseEdit : ContentControl
	{
		public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, null, false, UpdateSourceTrigger.LostFocus));

		public object EditValue
		{
			get { return GetValue(EditValueProperty); }
			set { SetValue(EditValueProperty, value); }
		}

		/// <summary>
		/// Ties a property of the inner control to EditValue, both ways.
		/// </summary>
		protected T Bind<T>(T aControl, DependencyProperty aProperty, IValueConverter aConverter = null) where T : FrameworkElement
		{
			aControl.SetBinding(aProperty, new Binding("EditValue") { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, Converter = aConverter });
			return aControl;
		}
	}

	public class TextEdit : BaseEdit
	{
		public TextEdit()
		{
			Content = Bind(new TextBox(), TextBox.TextProperty);
		}
	}

	public class PasswordBoxEdit : BaseEdit
	{
		private readonly PasswordBox passwordBox = new PasswordBox();

		public PasswordBoxEdit()
		{
			// PasswordBox.Password is no dependency property, so it is copied by hand both ways.
			passwordBox.PasswordChanged += (sender, e) => SetCurrentValue(EditValueProperty, passwordBox.Password);
			Content = passwordBox;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.Property == EditValueProperty && passwordBox.Password != (e.NewValue as string ?? String.Empty))
				passwordBox.Password = e.NewValue as string ?? String.Empty;
		}
	}

	public class ButtonEdit : BaseEdit
	{
		public event RoutedEventHandler DefaultButtonClick;

		public ButtonEdit()
		{
			Button button = new Button() { Content = "...", Width = 24 };
			button.Click += (sender, e) => DefaultButtonClick?.Invoke(this, e);
			DockPanel.SetDock(button, Dock.Right);
			DockPanel panel = new DockPanel();
			panel.Children.Add(button);
			panel.Children.Add(Bind(new TextBox(), TextBox.TextProperty));
			Content = panel;
		}
	}

	/// <summary>
	/// An editable combo whose text is EditValue; PopupOpening is raised as the list opens.
	/// </summary>
	public class ComboBoxEdit : BaseEdit
	{
		private readonly ComboBox comboBox = new ComboBox() { IsEditable = true };

		public event EventHandler<OpenPopupEventArgs> PopupOpening;

		public ComboBoxEdit()
		{
			comboBox.DropDownOpened += (sender, e) => PopupOpening?.Invoke(this, new OpenPopupEventArgs());
			Content = Bind(comboBox, ComboBox.TextProperty);
		}

		public IEnumerable ItemsSource
		{
			get { return comboBox.ItemsSource; }
			set
			{
				// A new list must not wipe the text already typed.
				string text = comboBox.Text;
				comboBox.ItemsSource = value;
				comboBox.Text = text;
			}
		}
	}

	/// <summary>
	/// A list whose EditValue is the value member of the selected item.
	/// </summary>
	public class ListBoxEdit : BaseEdit
	{
		private readonly ListBox listBox = new ListBox();

		public ListBoxEdit()
		{
			Content = Bind(listBox, Selector.SelectedValueProperty);
		}

		public IEnumerable ItemsSource
		{
			get { return listBox.ItemsSource; }
			set { listBox.ItemsSource = value; }
		}

		public string DisplayMember
		{
			get { return listBox.DisplayMemberPath; }
			set { listBox.DisplayMemberPath = value; }
		}

		public string ValueMember
		{
			get { return listBox.SelectedValuePath; }
			set { listBox.SelectedValuePath = value; }
		}
	}

	/// <summary>
	/// A date typed and shown as text in the format Mask when MaskType is DateTime and the mask
	/// is the display format; text that does not fit the format is not taken.
	/// </summary>
	public class DateEdit : BaseEdit, IValueConverter
	{
		public DateEdit()
		{
			Content = Bind(new TextBox(), TextBox.TextProperty, this);
		}

		public string Mask { get; set; }
		public MaskType MaskType { get; set; }
		public bool MaskUseAsDisplayFormat { get; set; }

		private string Format
		{
			get { return MaskType == MaskType.DateTime && MaskUseAsDisplayFormat ? Mask : null; }
		}

		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is DateTime ? ((DateTime)value).ToString(Format, culture) : String.Empty;
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			DateTime result;
			if (Format == null ? DateTime.TryParse((string)value, culture, DateTimeStyles.None, out result)
				: DateTime.TryParseExact((string)value, Format, culture, DateTimeStyles.None, out result))
				return result;
			return DependencyProperty.UnsetValue;
		}
	}

	public class CheckEdit : CheckBox
	{
	}

	public class ProgressBarEdit : ProgressBar
	{
	}
}
