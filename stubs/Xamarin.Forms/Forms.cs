// Stand-in for Xamarin.Forms: loads XAML, binds, lists and navigates; it draws nothing
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Forms
{
	public class BindableObject : INotifyPropertyChanged
	{
		object _bindingContext;
		Action<string> _bindings = name => { };
		public event PropertyChangedEventHandler PropertyChanged;

		public object BindingContext
		{
			get { return _bindingContext; }
			set
			{
				_bindingContext = value;
				if (value is INotifyPropertyChanged source)
				{
					source.PropertyChanged += (sender, e) => _bindings(e.PropertyName);
				}
				_bindings(null);
				OnBindingContextChanged();
			}
		}

		protected virtual void OnBindingContextChanged()
		{
		}

		protected virtual void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		internal void Bind(PropertyInfo property, string path, string format)
		{
			_bindings += name =>
			{
				if (name == null || name == path)
				{
					var value = BindingContext?.GetType().GetProperty(path).GetValue(BindingContext);
					property.SetValue(this, format == null ? value : string.Format(format, value));
				}
			};
			_bindings(path);
			PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == property.Name)
				{
					BindingContext?.GetType().GetProperty(path).SetValue(BindingContext, property.GetValue(this));
				}
			};
		}
	}

	public class View : BindableObject
	{
		public Color BackgroundColor { get; set; }
		public bool IsVisible { get; set; } = true;
	}

	public class ViewList : List<View>
	{
		/// <summary>
		/// The column and row are dropped, so children simply follow one another; in Xamarin.Forms
		/// this Grid overload places the view at that column and row.
		/// </summary>
		public void Add(View view, int left, int top) => Add(view);
	}

	public class Layout : View
	{
		public Thickness Padding { get; set; }
		public ViewList Children { get; } = new ViewList();
	}

	public class ContentView : Layout
	{
		public View Content { get; set; }
	}

	public class StackLayout : Layout
	{
	}

	public class Grid : Layout
	{
		public double ColumnSpacing { get; set; }
		public double RowSpacing { get; set; }
		public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
	}

	public class Label : View
	{
		public string Text { get; set; }
		public double FontSize { get; set; }
		public TextAlignment HorizontalTextAlignment { get; set; }
		public TextAlignment VerticalTextAlignment { get; set; }
	}

	public class Entry : View
	{
		string _text;
		public string Placeholder { get; set; }
		public bool IsPassword { get; set; }
		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				OnPropertyChanged(nameof(Text));
			}
		}
	}

	public class Switch : View
	{
		bool _isToggled;
		public bool IsToggled
		{
			get { return _isToggled; }
			set
			{
				_isToggled = value;
				OnPropertyChanged(nameof(IsToggled));
			}
		}
	}

	public class Button : View
	{
		public string Text { get; set; }
		public event EventHandler Clicked;
		public void SendClicked() => Clicked?.Invoke(this, EventArgs.Empty);
	}

	public class Image : View
	{
		public string Source { get; set; }
	}

	public class ActivityIndicator : View
	{
	}

	public class DatePicker : View
	{
		public DateTime Date { get; set; } = DateTime.Today;
	}

	public class ListView : View
	{
		object _selectedItem;
		public IEnumerable<object> ItemsSource { get; set; }
		public DataTemplate ItemTemplate { get; set; }
		public object Header { get; set; }
		public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

		public object SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value));
			}
		}

		/// <summary>
		/// New cells are built from the template on every enumeration, whereas Xamarin.Forms keeps
		/// its templated cells in a list.
		/// </summary>
		public IEnumerable<BindableObject> TemplatedItems => ItemsSource.Select(item =>
		{
			var cell = (BindableObject)ItemTemplate.CreateContent();
			cell.BindingContext = item;
			return cell;
		});
	}

	public class SelectedItemChangedEventArgs : EventArgs
	{
		public SelectedItemChangedEventArgs(object selectedItem) => SelectedItem = selectedItem;
		public object SelectedItem { get; }
	}

	public class DataTemplate
	{
		public DataTemplate(Type type) => CreateContent = () => Activator.CreateInstance(type);
		internal DataTemplate(Func<object> loadTemplate) => CreateContent = loadTemplate;
		public Func<object> CreateContent { get; }
	}

	public class TextCell : BindableObject
	{
		public string Text { get; set; }
		public string Detail { get; set; }
	}

	public class ViewCell : BindableObject
	{
		public View View { get; set; }
	}

	public class Page : BindableObject
	{
		public string Title { get; set; }
		public NavigationPage Navigation { get; internal set; }

		protected internal virtual void OnAppearing()
		{
		}
	}

	public class ContentPage : Page
	{
		public View Content { get; set; }
	}

	public class NavigationPage : Page
	{
		readonly Stack<Page> _stack = new Stack<Page>();
		public NavigationPage(Page root) => PushAsync(root);
		public Page CurrentPage => _stack.Peek();

		public Task PushAsync(Page page)
		{
			page.Navigation = this;
			_stack.Push(page);
			page.OnAppearing();
			return Task.CompletedTask;
		}

		public Task PopAsync()
		{
			if (_stack.Count > 1)
			{
				_stack.Pop();
				CurrentPage.OnAppearing();
			}
			return Task.CompletedTask;
		}
	}

	public class Application
	{
		public Page MainPage { get; set; }
	}

	public static class Device
	{
		/// <summary>
		/// Gives 17 for any size and type, where Xamarin.Forms asks the platform for the font size.
		/// </summary>
		public static double GetNamedSize(NamedSize size, Type targetElementType) => 17;
	}

	public enum Color
	{
		Black,
		White
	}

	/// <summary>
	/// Keeps no sides: the constructor and the conversion from a double give an empty value, while
	/// Xamarin.Forms stores Left, Top, Right and Bottom.
	/// </summary>
	public struct Thickness
	{
		public Thickness(double left, double top, double right, double bottom)
		{
		}
		public static implicit operator Thickness(double uniformSize) => new Thickness();
	}

	/// <summary>
	/// Stores neither value nor unit, unlike Xamarin.Forms, whose GridLength keeps Value and
	/// GridUnitType.
	/// </summary>
	public struct GridLength
	{
		public GridLength(double value, GridUnitType type)
		{
		}
	}

	public class ColumnDefinition
	{
		public GridLength Width { get; set; }
	}

	public enum GridUnitType
	{
		Star
	}

	public enum TextAlignment
	{
		Start,
		Center,
		End
	}

	public enum NamedSize
	{
		Medium
	}
}

namespace Xamarin.Forms.Xaml
{
	public enum XamlCompilationOptions
	{
		Compile
	}

	public class XamlCompilationAttribute : Attribute
	{
		public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
		{
		}
	}

	public static class Extensions
	{
		public static void LoadFromXaml(this Page view, Type callingType) => Fill(view, XElement.Load(callingType.Assembly.GetManifestResourceStream(callingType.FullName + ".xaml")), view);

		static object Build(XElement element, Page page, object context)
		{
			if (element.Name.LocalName == nameof(DataTemplate))
			{
				return new DataTemplate(() => Build(element.Elements().Single(), page, null));
			}
			var target = (BindableObject)Activator.CreateInstance(typeof(View).Assembly.GetType("Xamarin.Forms." + element.Name.LocalName));
			target.BindingContext = context;
			Fill(target, element, page);
			return target;
		}

		static void Fill(BindableObject target, XElement element, Page page)
		{
			var type = target.GetType();
			foreach (var attribute in element.Attributes())
			{
				var property = type.GetProperty(attribute.Name.LocalName);
				var binding = Regex.Match(attribute.Value, @"^{Binding (Path=)?(\w+)(, StringFormat='(.*)')?}$").Groups;
				if (attribute.Name.LocalName == "Name")
				{
					page.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, target);
				}
				else if (type.GetEvent(attribute.Name.LocalName) is EventInfo info)
				{
					info.AddEventHandler(target, Delegate.CreateDelegate(info.EventHandlerType, page, attribute.Value));
				}
				else if (binding[0].Success)
				{
					target.Bind(property, binding[2].Value, binding[4].Success ? binding[4].Value : null);
				}
				else if (property != null)
				{
					var kind = property.PropertyType;
					property.SetValue(target, kind.IsEnum ? Enum.Parse(kind, attribute.Value) : kind == typeof(Thickness) ? (Thickness)double.Parse(attribute.Value) : Convert.ChangeType(attribute.Value, kind));
				}
			}
			foreach (var child in element.Elements())
			{
				var name = child.Name.LocalName.Split('.');
				var value = Build(name.Length > 1 ? child.Elements().Single() : child, page, target.BindingContext);
				if (type.GetProperty(name.Length > 1 ? name[1] : "Content") is PropertyInfo content)
				{
					content.SetValue(target, value);
				}
				else
				{
					((Layout)target).Children.Add((View)value);
				}
			}
		}
	}
}
