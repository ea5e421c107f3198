// Stands in for the phone: runs App on one UI thread and shows the page on top as text
using System.Collections.Concurrent;
using WelreRia;
using Xamarin.Forms;

var queue = new BlockingCollection<Action>();
// Installed before App is built, so awaits begun on this thread resume through the queue below
// rather than on a pool thread.
SynchronizationContext.SetSynchronizationContext(new Phone(queue));
var navigation = (NavigationPage)new App().MainPage;
// Actions for the numbers on the screen just drawn; index 0 always goes back.
var targets = new List<Action<string>>();
new Thread(() =>
{
	for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
	{
		var command = line.Split(' ', 2);
		// The number is looked up when the action runs, so it picks from the screen last drawn; "2
		// anna" hands anna to action 2, and a bad number gives -1 and does nothing.
		queue.Add(() => targets.ElementAtOrDefault(int.TryParse(command[0], out var number) ? number : -1)?.Invoke(command.ElementAtOrDefault(1)));
	}
	queue.Add(() => Environment.Exit(0));
}).Start();

while (true)
{
	targets.Clear();
	targets.Add(_ => navigation.PopAsync());
	Console.WriteLine($"\n== {navigation.CurrentPage.Title} ==");
	Show(((ContentPage)navigation.CurrentPage).Content);
	// Blocks for the next input or posted continuation, then the loop redraws.
	queue.Take()();
}

void Use(string text, Action<string> action)
{
	Console.WriteLine($"{targets.Count}. {text}");
	targets.Add(action);
}

string Row(View view) => view is Label label ? label.Text : view is ContentView content ? Row(content.Content) : string.Join(" | ", ((Layout)view).Children.Select(Row));

void Show(View view)
{
	switch (view)
	{
		// Grid comes before Layout, which it derives from, so a grid prints as one row, such as
		// "Brot | 120".
		case Grid grid:
			Console.WriteLine(Row(grid));
			break;
		case Layout layout:
			layout.Children.ForEach(Show);
			break;
		case Label label:
			Console.WriteLine(label.Text);
			break;
		case Entry entry:
			// Masks with one star per character; an unset text counts as empty.
			Use($"[{entry.Placeholder}: {(entry.IsPassword ? new string('*', $"{entry.Text}".Length) : entry.Text)}]", text => entry.Text = text);
			break;
		case Switch toggle:
			Use(toggle.IsToggled ? "(on)" : "(off)", _ => toggle.IsToggled = !toggle.IsToggled);
			break;
		case DatePicker picker:
			Use($"[{picker.Date:yyyy-MM-dd}]", text => picker.Date = DateTime.TryParse(text, out var date) ? date : picker.Date);
			break;
		case Button button:
			Use($"<{button.Text}>", _ => button.SendClicked());
			break;
		case ActivityIndicator spinner when spinner.IsVisible:
			Console.WriteLine("...");
			break;
		case Image image:
			Console.WriteLine($"[{image.Source}]");
			break;
		case ListView list:
			Show((View)list.Header);
			foreach (var cell in list.TemplatedItems)
			{
				Use(cell is TextCell text ? $"{text.Text}  {text.Detail}" : Row(((ViewCell)cell).View), _ => list.SelectedItem = cell.BindingContext);
			}
			break;
	}
}

/// <summary>
/// Only Post is routed to the queue; Send keeps the base, synchronous behaviour.
/// </summary>
class Phone(BlockingCollection<Action> queue) : SynchronizationContext
{
	public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));
}
