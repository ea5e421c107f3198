/*
 * Starts the app at the login page inside a navigation stack.
 */
using WelreRia.Views;
using Xamarin.Forms;

namespace WelreRia
{
	public class App : Application
	{
		public App()
		{
			MainPage = new NavigationPage(new LoginPage());
		}
	}
}
