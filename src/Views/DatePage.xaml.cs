/*
 * Lets the user pick a date and, on the button, pushes CompanyPage for that date onto the
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelreRia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DatePage : ContentPage
	{
		public DatePage()
		{
			InitializeComponent();
		}

		void Button_OnClicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new CompanyPage(DatePicker.Date));
		}
	}
}
