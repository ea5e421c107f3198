/*
 * Lists one company's reports and opens a ResultPage for the report the user taps.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelreRia.Helpers;
using WelreRia.Models;

namespace WelreRia.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ReportPage : ContentPage
  {
    public ReportPage(Company company)
    {
      InitializeComponent();
      // ToList takes the reports once at construction, so the list does not refresh afterwards.
      ReportListView.ItemsSource = company.GetReports().ToList();
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      // Clearing the selection on return lets the same report be tapped again.
      ReportListView.SelectedItem = null;
    }

    void ListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      // Setting SelectedItem to null also raises this event; the type check ignores that case.
      if (e.SelectedItem is Report)
      {
        Report item = e.SelectedItem as Report;
        Navigation.PushAsync(new ResultPage(item));
      }
    }
  }
}
