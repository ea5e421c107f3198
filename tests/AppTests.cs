using System.Reflection;
using WelreRia.Views;
using Xamarin.Forms;
using Xunit;

namespace WelreRia.Tests
{
	public class AppTests
	{
		static AppTests()
		{
			// On Linux, .NET reads ApplicationData from XDG_CONFIG_HOME, so saved settings go to a
			// fresh temp folder each run.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.GetTempPath() + Guid.NewGuid());
			Task.Run(() => Assembly.Load("MisServer").EntryPoint.Invoke(null, new[] { new string[0] }));
			// Any HTTP answer, even a 404 for the root, completes the task successfully and ends
			// the wait; the limit is 20 seconds.
			Assert.True(SpinWait.SpinUntil(() => new HttpClient().GetAsync("http://localhost:5000").ContinueWith(task => task.IsCompletedSuccessfully).Result, 20000));
		}

		/// <summary>
		/// ContentView is also a Layout, so it is matched before the Layout case and its Content is
		/// searched; of a list only the header is searched, not its rows.
		/// </summary>
		static IEnumerable<T> Find<T>(object view) => view is T found ? new[] { found }
			: view is ContentPage or ContentView ? Find<T>(((dynamic)view).Content)
			: view is Layout layout ? layout.Children.SelectMany(Find<T>)
			: view is ListView list ? Find<T>(list.Header) : new T[0];

		static NavigationPage LogIn(string username, string password, bool rememberMe = false)
		{
			var navigation = (NavigationPage)new App().MainPage;
			var page = navigation.CurrentPage;
			// The first entry takes the username, the last the password.
			Find<Switch>(page).Single().IsToggled = rememberMe;
			Find<Entry>(page).First().Text = username;
			Find<Entry>(page).Last().Text = password;
			Find<Button>(page).Single().SendClicked();
			Assert.True(SpinWait.SpinUntil(() => !Find<ActivityIndicator>(page).Single().IsVisible, 20000));
			return navigation;
		}

		[Fact]
		public void RefusesAWrongOrEmptyLogin()
		{
			foreach (var navigation in new[] { LogIn("anna", "wrong"), LogIn("", "") })
			{
				Assert.Contains(Find<Label>(navigation.CurrentPage), label => label.Text == "Login failed! Username or Password wrong");
			}
		}

		[Fact]
		public void RemembersTheLoginOnlyWhenAsked()
		{
			foreach (var rememberMe in new[] { true, false })
			{
				Assert.IsType<DatePage>(LogIn("bernd", "mis-bernd", rememberMe).CurrentPage);
				// A fresh App shows the saved credentials only when remembered; otherwise both
				// entries stay null.
				var entries = Find<Entry>(((NavigationPage)new App().MainPage).CurrentPage).Select(entry => entry.Text);
				Assert.Equal(rememberMe ? new[] { "bernd", "mis-bernd" } : new string[2], entries);
			}
			Assert.Empty(Helpers.Settings.Password);
		}

		[Fact]
		public void LeadsFromADateToAResultTable()
		{
			var navigation = LogIn("anna", "anna2026");
			Find<DatePicker>(navigation.CurrentPage).Single().Date = new DateTime(2026, 11, 20);
			Find<Button>(navigation.CurrentPage).Single().SendClicked();
			var companies = Find<ListView>(navigation.CurrentPage).Single();
			Assert.Equal(new[] { "Bäckerei Huber Betrieb 101", "Metzgerei Wagner Betrieb 102" }, companies.TemplatedItems.Cast<TextCell>().Select(cell => cell.Text + " " + cell.Detail));
			companies.SelectedItem = companies.ItemsSource.First();
			var reports = Find<ListView>(navigation.CurrentPage).Single();
			Assert.Equal(new[] { "Umsatz", "Personal" }, reports.TemplatedItems.Cast<TextCell>().Select(cell => cell.Text));
			reports.SelectedItem = reports.ItemsSource.First();
			Assert.Equal("Umsatz", navigation.CurrentPage.Title);
			Assert.Equal(new[] { "Artikel", "Menge", "Datum" }, Find<Label>(navigation.CurrentPage).Select(label => label.Text));
			var cells = Find<Label>(((ViewCell)Find<ListView>(navigation.CurrentPage).Single().TemplatedItems.First()).View);
			Assert.Equal(new[] { "Brot Start", "120 End", "02.11.2026 Center" }, cells.Select(label => label.Text + " " + label.HorizontalTextAlignment));
			navigation.PopAsync();
			Assert.Null(reports.SelectedItem);
		}
	}
}
