/*
 * Maps a bool to a Visibility for WPF bindings: true gives TrueValue, anything else gives
 * FalseValue, and converting back yields true only when the value equals TrueValue.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BoolToVisibleOrCollapsedConverter : IValueConverter
    {
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }

        public BoolToVisibleOrCollapsedConverter()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Collapsed;
        }

        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // Starting from FalseValue means null, non-bool values and false all collapse by
            // default.
            var visibility = FalseValue;
            if (value is bool && (bool)value)
            {
                visibility = TrueValue;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Returns a boxed bool; for example, Collapsed with the default settings gives false.
            return Equals(value, TrueValue);
        }
    }

}
