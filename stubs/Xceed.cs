// Stand-in for the Xceed WPF toolkit, which no registry here serves: a number box and a colour
// picker with only what src/ uses. Written from its callers in src/.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit {
    /// <summary>A box for a number: a typed number sets Value, a set Value shows.</summary>
    public class DoubleUpDown : TextBox {
        /// <summary>
        /// Only a text box here, with no spin buttons, Minimum, Maximum or Increment, all of which
        /// Xceed's DoubleUpDown offers.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(DoubleUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public double? Value {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// A plain CLR event here, unlike Xceed, where ValueChanged is a bubbling routed event that
        /// handlers higher in the tree also receive.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        private static double? Parse(string text) {
            double value;
            return double.TryParse(text, out value) ? value : (double?)null;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            DoubleUpDown box = (DoubleUpDown)d;
            if (Parse(box.Text) != (double?)e.NewValue)
                box.Text = Convert.ToString(e.NewValue);
            if (box.ValueChanged != null)
                box.ValueChanged(box, new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue));
        }

        protected override void OnTextChanged(TextChangedEventArgs e) {
            base.OnTextChanged(e);
            double? value = Parse(Text);
            if (value != null)
                Value = value;
        }
    }

    /// <summary>An editable list of the named colours: a colour picked, or typed by name or #AARRGGBB, sets SelectedColor.</summary>
    public class ColorPicker : ComboBox {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public Color? SelectedColor {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// Likewise a plain event, not Xceed's routed SelectedColorChanged.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged;

        public ColorPicker() {
            IsEditable = true;
            ItemsSource = typeof(Colors).GetProperties().Select(p => p.Name).ToList();
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler((sender, e) => {
                Color? color = Parse(Text);
                if (color != null)
                    SelectedColor = color;
            }));
        }

        private static Color? Parse(string text) {
            try {
                return ColorConverter.ConvertFromString(text) as Color?;
            } catch (FormatException) {
                return null;
            }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            ColorPicker picker = (ColorPicker)d;
            if (Parse(picker.Text) != (Color?)e.NewValue)
                picker.Text = Convert.ToString(e.NewValue);
            if (picker.SelectedColorChanged != null)
                picker.SelectedColorChanged(picker, new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue));
        }
    }
}
