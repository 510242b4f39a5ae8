// Stand-in for Syncfusion.Core.XForms (not served here): the bordered content view and the gradient view.
using Xamarin.Forms;

namespace Syncfusion.XForms.Border
{
    /// <summary>
    /// This stub only stores BorderColor, BorderWidth and CornerRadius and draws nothing, unlike
    /// Syncfusion's SfBorder, which renders a border with rounded corners.
    /// </summary>
    public class SfBorder : ContentView
    {
        public static new readonly BindableProperty BackgroundColorProperty = VisualElement.BackgroundColorProperty;
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfBorder), Color.Default);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(SfBorder), 1d);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(Thickness), typeof(SfBorder), default(Thickness));

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
}

namespace Syncfusion.XForms.Graphics
{
    /// <summary>
    /// A view filled by its Background brush or BackgroundColor.
    /// </summary>
    public class SfGradientView : View
    {
    }
}
