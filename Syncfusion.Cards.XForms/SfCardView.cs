using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// A card showing any content. In a <see cref="SfCardLayout"/> it is stacked and swiped by the layout; standing alone it is dismissed by a swipe.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>Namespace : </b> Syncfusion.XForms.Cards
    /// </para>
    /// <para>
    /// <b>Assembly : </b> Syncfusion.Cards.XForms
    /// </para>
    /// <para>
    /// <b>Platform : </b> Xamarin.Forms
    /// </para>
    /// </remarks>
    public class SfCardView : ContentView
    {
        #region Fields
        /// <summary>
        /// A pan whose last step is longer than this counts as flung.
        /// </summary>
        private readonly double flingStep = 40;

        private readonly int dismissAnimationDuration = 250;

        /// <summary>
        /// Total and last step of the running pan.
        /// </summary>
        private double panTotalX, panStepX;
        #endregion

        #region Constructor
        /// <summary>
        /// Registers the Xamarin.Forms <see cref="IAnimate"/> before any card or layout can use it.
        /// </summary>
        static SfCardView() => DependencyService.Register<IAnimate, FormsAnimate>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SfCardView"/> class.
        /// </summary>
        public SfCardView()
        {
            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            // The layout takes taps on its front card only; the centre of this card is the point.
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => CardLayout?.OnTapped(X + TranslationX + Width / 2, Y + Height / 2);
            GestureRecognizers.Add(pan);
            GestureRecognizers.Add(tap);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a card standing alone is being dismissed; it can be cancelled.
        /// </summary>
        public event EventHandler<DismissingEventArgs> Dismissing;

        /// <summary>
        /// Occurs when a card standing alone is dismissed.
        /// </summary>
        public event EventHandler<DismissedEventArgs> Dismissed;
        #endregion

        #region BindableProperties
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="HasShadow"/> property.
        /// </summary>
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(SfCardView), true);

        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="BorderWidth"/> property.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(SfCardView), defaultValueCreator: bindable => Device.RuntimePlatform == Device.UWP ? 0.5 : 0d);

        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="BorderColor"/> property.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfCardView), defaultValueCreator: bindable => Device.RuntimePlatform == Device.UWP ? Color.DarkGray : Color.Black);

        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="FadeOutOnSwiping"/> property.
        /// </summary>
        public static readonly BindableProperty FadeOutOnSwipingProperty = BindableProperty.Create(nameof(FadeOutOnSwiping), typeof(bool), typeof(SfCardView), true);

        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="DismissDirection"/> property.
        /// </summary>
        public static readonly BindableProperty DismissDirectionProperty = BindableProperty.Create(nameof(DismissDirection), typeof(DismissDirection), typeof(SfCardView), DismissDirection.Both);
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets a value that indicates whether the card casts a shadow; default <c>True</c>, off in a <see cref="SfCardLayout"/>.
        /// </summary>
        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border width; default <c>0</c>, <c>0.5</c> on UWP.
        /// </summary>
        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border color; default <c>Black</c>, <c>DarkGray</c> on UWP.
        /// </summary>
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether a card standing alone fades while it is swiped; default <c>True</c>.
        /// </summary>
        public bool FadeOutOnSwiping
        {
            get { return (bool)GetValue(FadeOutOnSwipingProperty); }
            set { SetValue(FadeOutOnSwipingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the directions in which a card standing alone can be dismissed; default <c>Both</c>.
        /// </summary>
        public DismissDirection DismissDirection
        {
            get { return (DismissDirection)GetValue(DismissDirectionProperty); }
            set { SetValue(DismissDirectionProperty, value); }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// The layout holding the card; null for a card standing alone.
        /// </summary>
        internal SfCardLayout CardLayout { get; set; }

        internal bool IsSwiped { get; set; }

        internal bool IsAddedInLayout { get; set; }

        /// <summary>
        /// Values the layout sets for IAnimate to move the card to, and the ones it had before.
        /// </summary>
        internal double CurrentTranslationX { get; set; }

        internal double PrevTranslationX { get; set; }

        internal double CurrentScale { get; set; } = 1;

        internal double PrevScale { get; set; } = 1;

        internal double CurrentOpacity { get; set; } = 1;

        internal double PrevOpacity { get; set; } = 1;
        #endregion

        #region Private Methods
        /// <summary>
        /// Passes the pan to the layout, or moves and dismisses a card standing alone.
        /// </summary>
        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (e.StatusType == GestureStatus.Running)
            {
                panStepX = e.TotalX - panTotalX;
                panTotalX = e.TotalX;
                if (CardLayout != null)
                    CardLayout.OnTouchMove(panTotalX, panTotalX > 0);
                else
                    MoveTo(CanDismiss(panTotalX) ? panTotalX : 0, false);
            }
            else if (e.StatusType == GestureStatus.Completed || e.StatusType == GestureStatus.Canceled)
            {
                // A cancelled pan ends where it started and is never flung.
                var translateTo = e.StatusType == GestureStatus.Completed ? panTotalX : 0;
                var isFlinged = translateTo != 0 && Math.Abs(panStepX) > flingStep;
                var isSwipedRight = panTotalX > 0;
                panTotalX = panStepX = 0;
                if (CardLayout != null)
                    CardLayout.OnTouchEnded(translateTo, isSwipedRight, isFlinged);
                else
                    OnSwipeEnded(translateTo, isFlinged);
            }
        }

        /// <summary>
        /// Dismisses a card standing alone when flung or swiped past half its width in an allowed direction; otherwise it returns.
        /// </summary>
        private void OnSwipeEnded(double translateTo, bool isFlinged)
        {
            var direction = translateTo > 0 ? DismissDirection.Right : DismissDirection.Left;
            var isDismissed = CanDismiss(translateTo) && (isFlinged || Math.Abs(translateTo) > Width / 2);
            if (isDismissed)
            {
                var dismissingEventArgs = new DismissingEventArgs { DismissDirection = direction };
                Dismissing?.Invoke(this, dismissingEventArgs);
                isDismissed = !dismissingEventArgs.Cancel;
            }
            MoveTo(isDismissed ? Math.Sign(translateTo) * Width : 0, isDismissed, dismissAnimationDuration);
            if (isDismissed)
                Dismissed?.Invoke(this, new DismissedEventArgs { DismissDirection = direction });
        }

        /// <summary>
        /// Moves a card standing alone, fading it by the distance when FadeOutOnSwiping is on.
        /// </summary>
        private void MoveTo(double translationX, bool hide, int duration = 0)
        {
            CurrentTranslationX = translationX;
            CurrentOpacity = hide ? 0 : 1 - Math.Abs(translationX) / Width;
            DependencyService.Get<IAnimate>().AnimateTo(duration, new AnimationArgs(this, true, false, FadeOutOnSwiping, hide));
        }

        private bool CanDismiss(double translateTo)
        {
            return translateTo != 0 && (DismissDirection == DismissDirection.Both || DismissDirection == (translateTo > 0 ? DismissDirection.Right : DismissDirection.Left));
        }
        #endregion
    }
}
