/*
 * Extends Frame with five double properties that XAML styles and bindings can set. Each is backed
 * by a BindableProperty, so every change is raised to anything watching it.
 */
using Xamarin.Forms;

namespace IPTV_PLAYER.Controls
{
    /// <summary>
    /// A Frame whose border and shadow a platform renderer draws from these properties.
    /// </summary>
    public class CustomShadowFrame : Frame
    {
        /// <summary>
        /// Every property defaults to 0 until a style, a binding or a setter gives it a value.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(CustomShadowFrame), 0d);
        public static readonly BindableProperty RadiusProperty = BindableProperty.Create(nameof(Radius), typeof(double), typeof(CustomShadowFrame), 0d);
        public static readonly BindableProperty ShadowOffSetHeightProperty = BindableProperty.Create(nameof(ShadowOffSetHeight), typeof(double), typeof(CustomShadowFrame), 0d);
        public static readonly BindableProperty ShadowOffsetWidthProperty = BindableProperty.Create(nameof(ShadowOffsetWidth), typeof(double), typeof(CustomShadowFrame), 0d);
        public static readonly BindableProperty ShadowOpacityProperty = BindableProperty.Create(nameof(ShadowOpacity), typeof(double), typeof(CustomShadowFrame), 0d);

        /// <summary>
        /// The CLR properties only wrap GetValue and SetValue, so a value set in code and one set
        /// by a binding share the same store.
        /// </summary>
        public double BorderWidth { get => (double)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }
        public double Radius { get => (double)GetValue(RadiusProperty); set => SetValue(RadiusProperty, value); }
        public double ShadowOffSetHeight { get => (double)GetValue(ShadowOffSetHeightProperty); set => SetValue(ShadowOffSetHeightProperty, value); }
        public double ShadowOffsetWidth { get => (double)GetValue(ShadowOffsetWidthProperty); set => SetValue(ShadowOffsetWidthProperty, value); }
        public double ShadowOpacity { get => (double)GetValue(ShadowOpacityProperty); set => SetValue(ShadowOpacityProperty, value); }
    }
}
