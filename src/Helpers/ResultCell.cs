/*
 * Draws one list row as a grid of labels, one label per element of an object array used as the
 * binding context. The grid is built empty in the constructor and filled once the binding context
 * arrives. Strings are left-aligned, DateTime values are centred and shown as dd.MM.yyyy, and all
 * other values are right-aligned. The grid's black background shows through the 1-unit column gaps
 * between white label holders, which draws the divider lines.
 */
using System;
using Xamarin.Forms;

namespace WelreRia.Helpers
{
    public class ResultCell : ViewCell
    {
        public ResultCell()
        {
            // A column spacing of 1 with no padding leaves exactly one unit of black between
            // neighbouring white cells.
            var grid = new Grid
            {
                BackgroundColor = Color.Black,
                ColumnSpacing = 1,
                RowSpacing = 0,
                Padding = 0
            };

            View = grid;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any binding context that is not an object array leaves the grid empty.
            if (BindingContext is object[])
            {
                var values = BindingContext as object[];
                var grid = View as Grid; // Grid is the VisualElement of the Cell

                int column = 0;
                foreach (var value in values)
                {
                    var label = new Label
                    {
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label))
                    };

                    // A null value keeps empty text and, since it matches no type test, falls to
                    // the right-aligned branch.
                    string text = string.Empty;
                    if (value != null)
                    {
                        text = string.Format("{0}", value);
                    }

                    if (value is string)
                    {
                        label.HorizontalTextAlignment = TextAlignment.Start;
                    }
                    else if (value is DateTime)
                    {
                        label.HorizontalTextAlignment = TextAlignment.Center;
                        // This replaces the default text, so a date shows day, month and
                        // four-digit year separated by dots, with no time part.
                        text = string.Format("{0:dd.MM.yyyy}", value);
                    }
                    else
                    {
                        label.HorizontalTextAlignment = TextAlignment.End;
                    }

                    label.Text = text;

                    // The right padding of 5 keeps end-aligned values off the divider, and the
                    // white holder covers the black grid behind the label.
                    var labelHolder = new ContentView
                    {
                        Padding = new Thickness(0, 0, 5, 0),
                        BackgroundColor = Color.White,
                        Content = label
                    };

                    // Each value goes into the next column of row 0, so on-screen order matches
                    // array order.
                    grid.Children.Add(labelHolder, column++, 0);
                }
            }
        }
    }
}
