/*
 * Adds a placeholder text, the watermark, to text inputs. Watermark and WatermarkStyle are
 * attached properties, so they work on this TextBox subclass and on a plain PasswordBox. When
 * Watermark is set, the change callback shows the template part "WatermarkTextBlock" if the box is
 * empty. It also hooks static focus and change handlers. Getting focus or changing the content
 * hides the placeholder. Losing focus shows it again only when the text or password is empty.
 */
namespace TELDANEX.AlnoRix.Capture.AdminTool
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Tells XAML tooling that a WatermarkStyle value must target TextBlock.
    /// </summary>
    [StyleTypedProperty(Property = "WatermarkStyle", StyleTargetType = typeof(TextBlock))]
    public class WatermarkTextBox : TextBox
    {
        public static readonly DependencyProperty WatermarkStyleProperty;
        public static readonly DependencyProperty WatermarkProperty;

        static WatermarkTextBox()
        {
            // Registered as attached, not as a normal dependency property, so the same properties
            // can be set on a PasswordBox.
            WatermarkStyleProperty = DependencyProperty.RegisterAttached("WatermarkStyle", typeof(Style), typeof(WatermarkTextBox));
            // Only Watermark has a change callback, so handlers get hooked only on controls where
            // Watermark is set.
            WatermarkProperty = DependencyProperty.RegisterAttached("Watermark", typeof(string), typeof(WatermarkTextBox),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnWatermarkChanged)));
            // Makes the control look up a default style keyed by its own type instead of
            // TextBox's, which provides the template with the watermark part.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WatermarkTextBox), new FrameworkPropertyMetadata(typeof(WatermarkTextBox)));
        }

        public string Watermark
        {
            get
            {
                return (string)GetValue(WatermarkProperty);
            }
            set
            {
                SetValue(WatermarkProperty, value);
            }
        }

        public Style WatermarkStyle
        {
            get
            {
                return (Style)GetValue(WatermarkStyleProperty);
            }

            set
            {
                SetValue(WatermarkStyleProperty, value);
            }
        }

        /// <summary>
        /// Static accessors for the attached properties. XAML uses them when the properties are set
        /// on controls other than WatermarkTextBox.
        /// </summary>
        public static Style GetWatermarkStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(WatermarkStyleProperty);
        }

        public static void SetWatermarkStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(WatermarkStyleProperty, value);
        }

        public static string GetWatermark(DependencyObject obj)
        {
            return (string)obj.GetValue(WatermarkProperty);
        }

        public static void SetWatermark(DependencyObject obj, string value)
        {
            obj.SetValue(WatermarkProperty, value);
        }

        private static void OnWatermarkChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // Returns null when the template has no element with this name, and the visibility
                // is then left unchanged.
                TextBlock watermarkTextBlock = textBox.Template.FindName("WatermarkTextBlock", textBox) as TextBlock;
                if (watermarkTextBlock != null)
                {
                    watermarkTextBlock.Visibility = textBox.Text.Length == 0 ? Visibility.Visible : Visibility.Hidden;
                }

                // Handlers are static methods, so the removed delegate matches the added one.
                // Removing before adding keeps exactly one subscription even when Watermark
                // changes many times.
                textBox.TextChanged -= new TextChangedEventHandler(OnTextBoxChanged);
                textBox.TextChanged += new TextChangedEventHandler(OnTextBoxChanged);
                textBox.LostFocus -= new RoutedEventHandler(OnTextBoxLostFocus);
                textBox.LostFocus += new RoutedEventHandler(OnTextBoxLostFocus);
                textBox.GotFocus -= new RoutedEventHandler(OnTextBoxGotFocus);
                textBox.GotFocus += new RoutedEventHandler(OnTextBoxGotFocus);
            }

            PasswordBox passwordBox = sender as PasswordBox;
            if (passwordBox != null)
            {
                passwordBox.PasswordChanged -= new RoutedEventHandler(OnPasswordChanged);
                passwordBox.PasswordChanged += new RoutedEventHandler(OnPasswordChanged);
                passwordBox.LostFocus -= new RoutedEventHandler(OnPasswordLostFocus);
                passwordBox.LostFocus += new RoutedEventHandler(OnPasswordLostFocus);
                passwordBox.GotFocus -= new RoutedEventHandler(OnPasswordGotFocus);
                passwordBox.GotFocus += new RoutedEventHandler(OnPasswordGotFocus);
            }
        }

        /// <summary>
        /// Any text change hides the placeholder, even one that empties the box. It reappears only
        /// when focus is lost.
        /// </summary>
        private static void OnTextBoxChanged(object sender, RoutedEventArgs e)
        {
            SetCheckTextBoxBlockVisible(sender);
        }

        private static void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            CheckTextBoxBlockVisible(sender);
        }

        private static void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
        {
            SetCheckTextBoxBlockVisible(sender);
        }

        private static void SetCheckTextBoxBlockVisible(Object sender)
        {
            TextBox txtSender = sender as TextBox;
            TextBlock watermarkTextBlock = txtSender.Template.FindName("WatermarkTextBlock", txtSender) as TextBlock;
            if (watermarkTextBlock != null)
            {
                watermarkTextBlock.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Shows the placeholder only when the box is empty, for example after the user clears the
        /// text and tabs away.
        /// </summary>
        private static void CheckTextBoxBlockVisible(Object sender)
        {
            TextBox txtSender = sender as TextBox;
            TextBlock watermarkTextBlock = txtSender.Template.FindName("WatermarkTextBlock", txtSender) as TextBlock;
            if (watermarkTextBlock != null)
            {
                watermarkTextBlock.Visibility = txtSender.Text.Length == 0 ? Visibility.Visible : Visibility.Hidden;
            }
        }

        private static void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            SetCheckPasswordBlockVisible(sender);
        }

        private static void OnPasswordLostFocus(object sender, RoutedEventArgs e)
        {
            CheckPasswordBlockVisible(sender);
        }

        private static void OnPasswordGotFocus(object sender, RoutedEventArgs e)
        {
            SetCheckPasswordBlockVisible(sender);
        }

        private static void SetCheckPasswordBlockVisible(Object sender)
        {
            PasswordBox txtSender = sender as PasswordBox;
            TextBlock watermarkTextBlock = txtSender.Template.FindName("WatermarkTextBlock", txtSender) as TextBlock;
            if (watermarkTextBlock != null)
            {
                watermarkTextBlock.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private static void CheckPasswordBlockVisible(Object sender)
        {
            PasswordBox txtSender = sender as PasswordBox;
            TextBlock watermarkTextBlock = txtSender.Template.FindName("WatermarkTextBlock", txtSender) as TextBlock;
            if (watermarkTextBlock != null)
            {
                // The password is checked through SecurePassword's length, so the plain text is
                // never read.
                watermarkTextBlock.Visibility = txtSender.SecurePassword.Length == 0 ? Visibility.Visible : Visibility.Hidden;
            }
        }
    }
}
