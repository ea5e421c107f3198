/*
 * One report table has a title, column headers, and rows, where each row is an array of cell
 * values.
 */
namespace WelreRia.Models
{
    public class Report
    {
        public string Title { get; set; }

        public string[] Headers { get; set; }

        public object[][] Rows { get; set; }

    }
}
