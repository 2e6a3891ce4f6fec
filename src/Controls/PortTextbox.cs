/*
 * Port entry box that, on each text change, strips the input down to its digits, caps the number
 * at 65535 and writes it back, and that fills an empty box with the default admin port when focus
 * leaves.
 */
namespace Dalnolio.AntiVirus.Business.AdminLauncher.Controls
{
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Dalnolio.AntiVirus.Business.AdminLauncher.Constants;

    public class PortTextbox : TextBox
    {
        private const int MaxPort = 65535;
        private const int MinPort = 0;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (string.IsNullOrWhiteSpace(Text))
            {
                return;
            }

            // Input with no digits, such as "abc", or with too many digits to fit an int, fails
            // the parse below and clears the box.
            var digits = new string(Text.Where(char.IsDigit).ToArray());
            int port;
            if (!int.TryParse(digits, out port))
            {
                Text = string.Empty;
                return;
            }

            var newCaret = -1;

            if (port < MinPort)
            {
                port = MinPort;
                newCaret = 1;
            }
            else if (port >= MaxPort)
            {
                // The caret goes after the fifth digit, at the end of "65535", so typing 700000
                // shows 65535 with the caret at 5.
                port = MaxPort;
                newCaret = 5;
            }

            if (!Text.All(char.IsDigit))
            {
                // A stripped character moves the caret back one, so typing "80x" with the caret at
                // 3 leaves "80" with the caret at 2.
                newCaret = CaretIndex - 1;
            }

            Text = port.ToString(CultureInfo.InvariantCulture);

            if (newCaret > -1)
            {
                CaretIndex = newCaret;
            }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            if (string.IsNullOrWhiteSpace(Text))
            {
                // An empty box is filled with the default port when focus leaves.
                Text = MmsConstants.DefaultAdminPort.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
