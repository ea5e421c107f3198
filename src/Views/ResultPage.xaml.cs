/*
 * Shows one Report as a table. A header grid gets one equal-width column per header, and a list
 * draws each row's object array through ResultCell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelreRia.Helpers;
using WelreRia.Models;

namespace WelreRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResultPage : ContentPage
	{
		public ResultPage(Report report)
		{
			InitializeComponent();

            this.Title = report.Title;
            RenderHeaders(report.Headers);
            RenderListItems(report.Rows);
		}

        /// <summary>
        /// Clearing the selection here means a row tapped before leaving the page is no longer
        /// highlighted on return.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Clear selected item
            ReportListView.SelectedItem = null;
        }

        private void RenderListItems(object[][] rows)
        {
            ReportListView.ItemsSource = rows;
            ReportListView.ItemTemplate = new DataTemplate(typeof(ResultCell));
        }

        private void RenderHeaders(string[] headers)
        {
            int column = 0;
            foreach (var header in headers)
            {
                // A star width of 1 for every column gives each header an equal share of the page
                // width.
                ReportGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                ReportGrid.Children.Add(new Label {
                    Text = header,
                    BackgroundColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                }, column++, 0);
            }
        }
	}
}
