// Stand-in for Syncfusion.SfComboBox.XForms (not served here): the combo box its styles target.
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    /// <summary>
    /// Holds the properties its styles set.
    /// </summary>
    public class SfComboBox : View
    {
        static BindableProperty Create<T>(string name, T defaultValue = default) => BindableProperty.Create(name, typeof(T), typeof(SfComboBox), defaultValue);

        public static readonly BindableProperty TextColorProperty = Create("TextColor", Color.Default);
        public static readonly BindableProperty TextSizeProperty = Create("TextSize", 14d);
        public static readonly BindableProperty FontFamilyProperty = Create<string>("FontFamily");
        public static readonly BindableProperty ShowBorderProperty = Create("ShowBorder", true);
        public static readonly BindableProperty WatermarkColorProperty = Create("WatermarkColor", Color.Default);
        public static readonly BindableProperty DropDownTextColorProperty = Create("DropDownTextColor", Color.Default);
        public static readonly BindableProperty DropDownTextSizeProperty = Create("DropDownTextSize", 14d);
        public static readonly BindableProperty DropDownItemFontFamilyProperty = Create<string>("DropDownItemFontFamily");
        public static readonly BindableProperty DropDownBorderColorProperty = Create("DropDownBorderColor", Color.Default);
        public static readonly BindableProperty DropDownBackgroundColorProperty = Create("DropDownBackgroundColor", Color.Default);
        public static readonly BindableProperty SelectedDropDownItemColorProperty = Create("SelectedDropDownItemColor", Color.Default);

        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public bool ShowBorder { get => (bool)GetValue(ShowBorderProperty); set => SetValue(ShowBorderProperty, value); }
        public Color WatermarkColor { get => (Color)GetValue(WatermarkColorProperty); set => SetValue(WatermarkColorProperty, value); }
        public Color DropDownTextColor { get => (Color)GetValue(DropDownTextColorProperty); set => SetValue(DropDownTextColorProperty, value); }
        public double DropDownTextSize { get => (double)GetValue(DropDownTextSizeProperty); set => SetValue(DropDownTextSizeProperty, value); }
        public string DropDownItemFontFamily { get => (string)GetValue(DropDownItemFontFamilyProperty); set => SetValue(DropDownItemFontFamilyProperty, value); }
        public Color DropDownBorderColor { get => (Color)GetValue(DropDownBorderColorProperty); set => SetValue(DropDownBorderColorProperty, value); }
        public Color DropDownBackgroundColor { get => (Color)GetValue(DropDownBackgroundColorProperty); set => SetValue(DropDownBackgroundColorProperty, value); }
        public Color SelectedDropDownItemColor { get => (Color)GetValue(SelectedDropDownItemColorProperty); set => SetValue(SelectedDropDownItemColorProperty, value); }
    }
}
