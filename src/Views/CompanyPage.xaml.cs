/*
 * Lists the companies fetched for a given date and opens a report page for the one the user
 * selects, clearing the selection whenever the page reappears.
 */
using System;
using System.Linq;
using WelreRia.Helpers;
using WelreRia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelreRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompanyPage : ContentPage
    {
        public CompanyPage(DateTime date)
        {
            InitializeComponent();
            var client = MisClient.GetInstance();

            // Waits for the fetch to finish, so the list is filled before the page is shown.
            CompanyListView.ItemsSource = client.GetCompanies(date).Result.ToList();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            CompanyListView.SelectedItem = null;

        }
        private void ListView_OnItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            // A null selection, as set in OnAppearing, fails this check, so no page is pushed.
            if (e.SelectedItem is Company)
            {
                var selectedItem = e.SelectedItem as Company;
                Navigation.PushAsync(new ReportPage(selectedItem));
            }
        }

    }
}
