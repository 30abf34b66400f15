// Stand-in for the ColourSlider control of ColourSliderLibrary, an outside control that no package
// registry serves. Only the members that PhotoBook's SetDate dialog uses are here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ColourSliderLibrary
{
    /// <summary>
    /// A slider over the hue spectrum (red, yellow, green, cyan, blue, magenta, red). Moving it sets
    /// SelectedColour to the colour under the thumb; setting SelectedColour moves the thumb to that
    /// colour's hue and keeps the colour as it was set.
    /// </summary>
    public class ColourSlider : Slider
    {
        private bool settingColour = false;

        public static readonly DependencyProperty SelectedColourProperty =
            DependencyProperty.Register("SelectedColour", typeof(Color), typeof(ColourSlider),
                new FrameworkPropertyMetadata(Colors.Red, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColourChanged));

        public ColourSlider()
        {
            Minimum = 0;
            Maximum = 360;
        }

        public Color SelectedColour
        {
            get { return (Color)GetValue(SelectedColourProperty); }
            set { SetValue(SelectedColourProperty, value); }
        }

        private static void OnSelectedColourChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            ColourSlider slider = (ColourSlider)source;
            if (slider.settingColour) return;
            // The thumb follows the colour, but the colour itself is not replaced by the spectrum's.
            slider.settingColour = true;
            slider.Value = Hue((Color)args.NewValue);
            slider.settingColour = false;
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            if (!settingColour)
            {
                settingColour = true;
                SelectedColour = ColourAt(newValue);
                settingColour = false;
            }
            base.OnValueChanged(oldValue, newValue);
        }

        // The fully saturated, full brightness colour at hue degrees (0 to 360).
        private static Color ColourAt(double hue)
        {
            double h = (hue % 360) / 60;
            byte rise = (byte)Math.Round(255 * (h - Math.Floor(h)));
            byte fall = (byte)(255 - rise);
            switch ((int)Math.Floor(h))
            {
                case 0: return Color.FromRgb(255, rise, 0);
                case 1: return Color.FromRgb(fall, 255, 0);
                case 2: return Color.FromRgb(0, 255, rise);
                case 3: return Color.FromRgb(0, fall, 255);
                case 4: return Color.FromRgb(rise, 0, 255);
                default: return Color.FromRgb(255, 0, fall);
            }
        }

        // The hue of a colour in degrees; a grey has none and gives 0.
        private static double Hue(Color colour)
        {
            double max = Math.Max(colour.R, Math.Max(colour.G, colour.B));
            double delta = max - Math.Min(colour.R, Math.Min(colour.G, colour.B));
            if (delta == 0) return 0;
            double hue;
            if (max == colour.R) hue = (colour.G - colour.B) / delta;
            else if (max == colour.G) hue = (colour.B - colour.R) / delta + 2;
            else hue = (colour.R - colour.G) / delta + 4;
            return (hue * 60 + 360) % 360;
        }
    }
}
