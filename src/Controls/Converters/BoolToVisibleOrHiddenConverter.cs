/*
 * Maps a bool to a Visibility for WPF bindings, with false defaulting to Hidden, which keeps the
 * element's layout space, unlike Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BoolToVisibleOrHiddenConverter : IValueConverter
    {
        /// <summary>
        /// Both values are settable, so XAML can swap or change the mapping.
        /// </summary>
        public Visibility TrueValue { get; set; }
        public Visibility FalseValue { get; set; }

        public BoolToVisibleOrHiddenConverter()
        {
            TrueValue = Visibility.Visible;
            FalseValue = Visibility.Hidden;
        }

        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // Null, non-bool values and false all fall through to FalseValue.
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
            // Any value other than TrueValue, including null, converts back to false.
            return Equals(value, TrueValue);
        }
    }
}
