using System;
using System.Windows.Input;
using Xamarin.Forms;
using Syncfusion.XForms.Cards;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using System.ComponentModel;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SfCardLayout"/> class.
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
    /// <example>
    /// # [XAML to Create SfCardLayout](#tab/tabid-1)
    /// <code>
    /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
    ///     &lt;StackLayout&gt;
    /// 
    ///         &lt;cards:SfCardLayout VisibleCardIndex="{Binding VisibleCardIndex, Mode=TwoWay}"&gt;
    ///             &lt;cards:SfCardView DismissDirection="Left"&gt;
    ///                 &lt;StackLayout&gt;
    ///                     &lt;Image Source="1.jpg" Aspect="AspectFill" HeightRequest="200" VerticalOptions="Fill" Margin="1"/&gt;
    ///                     &lt;Label Text="TEXT" Margin="10,0,0,10" HorizontalOptions="Center" TextColor="White" VerticalOptions="Center"/&gt;
    ///                 &lt;/StackLayout&gt;
    ///             &lt;/cards:SfCardView&gt;
    ///             &lt;cards:SfCardView DismissDirection="Left"&gt;
    ///                 &lt;StackLayout&gt;
    ///                     &lt;Image Source="2.jpg" Aspect="AspectFill" HeightRequest="200" VerticalOptions="Fill" Margin="1"/&gt;
    ///                     &lt;Label Text="TEXT" Margin="10,0,0,10" HorizontalOptions="Center" TextColor="White" VerticalOptions="Center"/&gt;
    ///                 &lt;/StackLayout&gt;
    ///             &lt;/cards:SfCardView&gt;
    ///             &lt;cards:SfCardView DismissDirection="Left"&gt;
    ///                 &lt;StackLayout&gt;
    ///                     &lt;Image Source="3.jpg" Aspect="AspectFill" HeightRequest="200" VerticalOptions="Fill" Margin="1"/&gt;
    ///                     &lt;Label Text="TEXT" Margin="10,0,0,10" HorizontalOptions="Center" TextColor="White" VerticalOptions="Center"/&gt;
    ///                 &lt;/StackLayout&gt;
    ///             &lt;/cards:SfCardView&gt;
    ///             &lt;cards:SfCardView DismissDirection="Left"&gt;
    ///                 &lt;StackLayout&gt;
    ///                     &lt;Image Source="4.jpg" Aspect="AspectFill" HeightRequest="200" VerticalOptions="Fill" Margin="1"/&gt;
    ///                     &lt;Label Text="TEXT" Margin="10,0,0,10" HorizontalOptions="Center" TextColor="White" VerticalOptions="Center"/&gt;
    ///                 &lt;/StackLayout&gt;
    ///             &lt;/cards:SfCardView&gt;
    ///         &lt;/cards:SfCardLayout&gt;
    ///     &lt;/StackLayout&gt;
    /// &lt;/ContentPage&gt;
    /// </code>
    /// # [C# to Create SfCardLayout](#tab/tabid-2)
    /// <code>
    /// SfCardLayout cardLayout = new SfCardLayout();
    /// 
    /// SfCardView cardView1 = new SfCardView();
    /// cardView1.DismissDirection = DismissDirection.Left;
    /// cardView1.Content = new StackLayout
    /// (){ 
    ///        new Image() { Source = "1.jpg", Aspect = Aspect.AspectFill, HeightRequest = 200, VerticalOptions = LayoutOptions.Fill, Margin = 1 },
    ///        new Label { Text = "TEXT", Margin = new Thickness(10,0, 0, 10),  HorizontalOptions = LayoutOptions.Center, TextColor = Color.White, VerticalOptions = LayoutOptions.Center }
    /// };
    /// 
    /// SfCardView cardView2 = new SfCardView();
    /// cardView2.DismissDirection = DismissDirection.Left;
    /// cardView2.Content = new StackLayout
    /// (){ 
    ///        new Image() { Source = "2.jpg", Aspect = Aspect.AspectFill, HeightRequest = 200, VerticalOptions = LayoutOptions.Fill, Margin = 1 },
    ///        new Label { Text = "TEXT", Margin = new Thickness(10,0, 0, 10),  HorizontalOptions = LayoutOptions.Center, TextColor = Color.White, VerticalOptions = LayoutOptions.Center }
    /// };
    /// 
    /// SfCardView cardView3 = new SfCardView();
    /// cardView3.DismissDirection = DismissDirection.Left;
    /// cardView3.Content = new StackLayout
    /// (){ 
    ///        new Image() { Source = "3.jpg", Aspect = Aspect.AspectFill, HeightRequest = 200, VerticalOptions = LayoutOptions.Fill, Margin = 1 },
    ///        new Label { Text = "TEXT", Margin = new Thickness(10,0, 0, 10),  HorizontalOptions = LayoutOptions.Center, TextColor = Color.White, VerticalOptions = LayoutOptions.Center }
    /// };
    /// 
    /// SfCardView cardView4 = new SfCardView();
    /// cardView4.DismissDirection = DismissDirection.Left;
    /// cardView4.Content = new StackLayout
    /// (){ 
    ///        new Image() { Source = "4.jpg", Aspect = Aspect.AspectFill, HeightRequest = 200, VerticalOptions = LayoutOptions.Fill, Margin = 1 },
    ///        new Label { Text = "TEXT", Margin = new Thickness(10,0, 0, 10),  HorizontalOptions = LayoutOptions.Center, TextColor = Color.White, VerticalOptions = LayoutOptions.Center }
    /// };
    /// 
    /// cardLayout.Children.Add(cardView1);
    /// cardLayout.Children.Add(cardView2);
    /// cardLayout.Children.Add(cardView3);
    /// cardLayout.Children.Add(cardView4);
    /// </code>
    /// ***
    /// </example>
    [DesignTimeVisible(true)]
    public class SfCardLayout : Layout<View>
    {
        #region Fields
        /// <summary>
        /// Width of a swiped card left showing at the edge when ShowSwipedCard is on.
        /// </summary>
        private readonly double swipedCardWidth = 7.5;

        /// <summary>
        /// Scale lost per step back in the stack, and the horizontal step as a fraction of card
        /// width; half as large on UWP.
        /// </summary>
        private readonly double scaleRatio = Device.RuntimePlatform == Device.UWP ? 0.025 : 0.05;

        /// <summary>
        /// Set from Width by UpdateSwipedCardTranslationX; zero until the first layout.
        /// </summary>
        private double swipedCardTranslationX;

        /// <summary>
        /// Used while dragging; index changes animate with the longer touch-end duration.
        /// </summary>
        private readonly int animationDurationOnTouchMove = 100;

        private readonly int animationDurationOnTouchEnd = 250;

        private bool isLayoutCompleted;

        /// <summary>
        /// Kept from the last OnTouchMove; OnTouchEnded reads its Cancel to decide whether to
        /// commit.
        /// </summary>
        private VisibleCardIndexChangingEventArgs visibleCardIndexChangingEventArgs;

        private VisibleCardIndexChangedEventArgs visibleCardIndexChangedEventArgs;

        /// <summary>
        /// One-shot switch. Set it to false right before an internal assignment to
        /// VisibleCardIndex; the property-changed handler then skips its incremental card update
        /// once and sets it back to true. Clear it only before an assignment that changes the
        /// value: BindableProperty raises no change for an equal value, so the flag would stay
        /// false and swallow the next real change.
        /// </summary>
        private bool allowVisibleCardIndexPropertyChanged = true;

        private TappedEventArgs tappedEventArgs;

        private Rectangle newBounds;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the card is tapped.
        /// </summary>
        public event EventHandler<TappedEventArgs> CardTapped;

        /// <summary>
        /// Occurs when the visible card is being swiped by the user interactively and it can be cancelled.
        /// </summary>
        /// <seealso cref="SfCardView.DismissingEvent"/>
        /// <seealso cref="SfCardView.DismissedEvent"/>
        public event EventHandler<VisibleCardIndexChangingEventArgs> VisibleCardIndexChanging;

        /// <summary>
        /// Occurs when the visible card is swiped by the user interactively.
        /// </summary>
        /// <seealso cref="SfCardView.DismissingEvent"/>
        /// <seealso cref="SfCardView.DismissedEvent"/>
        public event EventHandler<VisibleCardIndexChangedEventArgs> VisibleCardIndexChanged;
        #endregion

        #region BindableProperties
        #region PaddingProperty
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="Padding"/> property.
        /// </summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness),typeof(SfCardLayout), new Thickness(15, 5, 15, 5), propertyChanged: OnPaddingPropertyChanged);
        #endregion

        #region SwipeDirectionProperty
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="SwipeDirection"/> property.
        /// </summary>
        public static readonly BindableProperty SwipeDirectionProperty = BindableProperty.Create(nameof(SwipeDirection), typeof(CardSwipeDirection), typeof(SfCardLayout), CardSwipeDirection.Right, propertyChanged: OnSwipeDirectionPropertyChanged);
        #endregion

        #region ShowSwipedCardProperty
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="ShowSwipedCard"/> property.
        /// </summary>
        public static readonly BindableProperty ShowSwipedCardProperty = BindableProperty.Create(nameof(ShowSwipedCard), typeof(bool), typeof(SfCardLayout), true, propertyChanged: OnShowSwipedCardPropertyChanged);
        #endregion

        #region VisibleCardIndexProperty
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="VisibleCardIndex"/> property.
        /// </summary>
        public static readonly BindableProperty VisibleCardIndexProperty = BindableProperty.Create(nameof(VisibleCardIndex), typeof(int), typeof(SfCardLayout), -1, BindingMode.TwoWay, propertyChanged: OnVisibleCardIndexPropertyChanged);
        #endregion

        #region CardTappedCommandProperty
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="CardTappedCommand"/> property.
        /// </summary>
        public static readonly BindableProperty CardTappedCommandProperty = BindableProperty.Create(nameof(CardTappedCommand), typeof(ICommand), typeof(SfCardLayout),propertyChanged:null);
        #endregion

        #region CardTappedCommandParameterProperty
        /// <summary>
        /// The <see cref="BindableProperty"/> for the <see cref="CardTappedCommandParameter"/> property.
        /// </summary>
        public static readonly BindableProperty CardTappedCommandParameterProperty = BindableProperty.Create(nameof(CardTappedCommandParameter), typeof(object), typeof(SfCardLayout), propertyChanged: null);
        #endregion
        #endregion

        #region Public Properties
        #region Padding
        /// <summary>
        /// Gets or sets the padding around every <see cref="SfCardView"/>.
        /// </summary>
        /// <value>
        /// It takes <see cref="Thickness"/> as values and default value is <c>15,5,15,5</c>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code>
        /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
        ///     &lt;cards:SfCardLayout Padding="50,0"/&gt;
        /// &lt;/ContentPage&gt;
        /// </code>
        /// # [C#](#tab/tabid-2)
        /// <code>
        /// SfCardLayout cardLayout = new SfCardLayout();
        /// cardLayout.Padding = new Thickness(50,0);
        /// </code>
        /// ***
        /// </example>
        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
        #endregion

        #region SwipeDirection
        /// <summary>
        /// Gets or sets a value that indicates the direction in which the card has to be swiped interactively.
        /// </summary>
        /// <value>
        /// It takes <see cref="CardSwipeDirection"/> as values and the default value is <c>Right</c>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code>
        /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
        ///     &lt;cards:SfCardLayout SwipeDirection="Left"/&gt;
        /// &lt;/ContentPage&gt;
        /// </code>
        /// # [C#](#tab/tabid-2)
        /// <code>
        /// SfCardLayout cardLayout = new SfCardLayout();
        /// cardLayout.SwipeDirection = CardSwipeDirection.Left;
        /// </code>
        /// ***
        /// </example>
        public CardSwipeDirection SwipeDirection
        {
            get { return (CardSwipeDirection)GetValue(SwipeDirectionProperty); }
            set { SetValue(SwipeDirectionProperty, value); }
        }
        #endregion

        #region ShowSwipedCard
        /// <summary>
        /// Gets or sets a value that indicates whether the swiped card has to be shown at the edge of the layout.
        /// </summary>
        /// <value>
        /// It takes <see cref="Boolean"/> as values and default value is <c>True</c>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code>
        /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
        ///     &lt;cards:SfCardLayout ShowSwipedCard="True"/&gt;
        /// &lt;/ContentPage&gt;
        /// </code>
        /// # [C#](#tab/tabid-2)
        /// <code>
        /// SfCardLayout cardLayout = new SfCardLayout();
        /// cardLayout.ShowSwipedCard = true;
        /// </code>
        /// ***
        /// </example>
        public bool ShowSwipedCard
        {
            get { return (bool)GetValue(ShowSwipedCardProperty); }
            set { SetValue(ShowSwipedCardProperty, value); }
        }
        #endregion

        #region VisibleCardIndex
        /// <summary>
        /// Gets or sets a value that indicates the index of the card that currently displays and also has the support for two-way binding.
        /// </summary>
        /// <value>
        /// It takes <see cref="Int32"/> as values and default value is <c>-1</c>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code>
        /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
        ///      &lt;cards:SfCardLayout VisibleCardIndex="2"/&gt;
        /// &lt;/ContentPage&gt;
        /// </code>
        /// # [C#](#tab/tabid-2)
        /// <code>
        /// SfCardLayout cardLayout = new SfCardLayout();
        /// cardLayout.VisibleCardIndex = 2;
        /// </code>
        /// ***
        /// </example> 
        public int VisibleCardIndex
        {
            get { return (int)GetValue(VisibleCardIndexProperty); }
            set { SetValue(VisibleCardIndexProperty, value); }
        }
        #endregion

        #region CardTappedCommand
        /// <summary>
        /// Gets or sets a command that has to be executed when the <see cref="SfCardView"/> is tapped.
        /// </summary>
        /// <value>
        /// It takes <see cref="ICommand"/> as values and default value is <c>Null</c>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code>
        /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
        ///     &lt;cards:SfCardLayout CardTappedCommand="{Binding CardTappedCommand}"/&gt;
        /// &lt;/ContentPage&gt;
        /// </code>
        /// # [C#](#tab/tabid-2)
        /// <code>
        /// SfCardLayout cardLayout = new SfCardLayout();
        /// cardLayout.CardTappedCommand = new Command((param) =>
        /// {
        /// });
        /// </code>
        /// ***
        /// </example>
        /// <seealso cref="CardTapped"/>
        /// <seealso cref="CardTappedCommandParameter"/>
        public ICommand CardTappedCommand
        {
            get { return (ICommand)GetValue(CardTappedCommandProperty); }
            set { SetValue(CardTappedCommandProperty, value); }
        }
        #endregion

        #region CardTappedCommandParameter
        /// <summary>
        /// Gets or sets the command parameter that has to be passed when the <see cref="SfCardView"/> is tapped.
        /// </summary>
        /// <value>
        /// It takes <see cref="Object"/> as values and default value is <c>Null</c>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code>
        /// &lt;ContentPage xmlns:cards="clr-namespace:Syncfusion.XForms.Cards;assembly=Syncfusion.Cards.XForms"&gt;
        ///     &lt;cards:SfCardLayout CardTappedCommandParameter="{Binding CardTappedCommandParameter}"/&gt;
        /// &lt;/ContentPage&gt;
        /// </code>
        /// # [C#](#tab/tabid-2)
        /// <code>
        /// cardLayout.CardTappedCommandParameter = parameter;
        /// </code>
        /// ***
        /// </example>
        /// <seealso cref="CardTapped"/>
        /// <seealso cref="CardTappedCommand"/>
        public object CardTappedCommandParameter
        {
            get { return GetValue(CardTappedCommandParameterProperty); }
            set { SetValue(CardTappedCommandParameterProperty, value); }
        }
        #endregion
        #endregion

        #region Internal Properties
        /// <summary>
        /// Number of cards in the stack, the front one included.
        /// </summary>
        internal int VisibleCardsCount { get; set; } = 3;
        #endregion

        #region Internal Methods

        /// <summary>
        /// Invoked when the card is being tapped.
        /// </summary>
        /// <param name="x">The X-position of the card being tapped.</param>
        /// <param name="y">The Y-position of the card being tapped.</param>
        internal void OnTapped(double x, double y)
        {
            // Taps count only on the front card; nothing happens while the index is outside the
            // children.
            if (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count)
            {
                var cardView = Children[VisibleCardIndex] as SfCardView;
                tappedEventArgs = new TappedEventArgs(cardView);

                // Cards are placed by translation, so the hit box adds CurrentTranslationX to the
                // layout X.
                Rectangle visibleBounds = new
                     Rectangle(
                                cardView.X + cardView.CurrentTranslationX,
                                cardView.Y,
                                cardView.Width,
                                cardView.Height);

                if (visibleBounds.Contains(x, y))
                {
                    CardTapped?.Invoke(this, tappedEventArgs);

                    if (CardTappedCommand != null)
                    {
                        // The event is raised first; the command receives
                        // CardTappedCommandParameter, or the tap event arguments when that is
                        // null.
                        if (CardTappedCommand.CanExecute(CardTappedCommandParameter ?? tappedEventArgs))
                        {
                            CardTappedCommand.Execute(CardTappedCommandParameter ?? tappedEventArgs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Invoked when the card is swiped by the user interaction.
        /// </summary>
        /// <param name="translateTo">Specifies the position where the swiped card has to be translated.</param>
        /// <param name="isSwipedRight">Specifies whether the card is swiped towards right direction.</param>
        internal void OnTouchMove(double translateTo, bool isSwipedRight)
        {
            // Null when nothing can be dragged in this direction; no event is raised then.
            var cardView = GetCurrentSwipingCard(isSwipedRight);
            if (cardView == null) return;
            bool isRightDirection = SwipeDirection == CardSwipeDirection.Right ? isSwipedRight : !isSwipedRight;
            int visibleCardIndex = VisibleCardIndex + (isRightDirection ? -1 : 1);
            // The Changing event is raised on every move, not once per gesture. Dismissing:
            // OldCard is the front card and NewCard the one below it. Bringing back: OldCard is
            // the front card and NewCard the swiped card above it. Either is null at the ends.
            visibleCardIndexChangingEventArgs = new VisibleCardIndexChangingEventArgs
            {
                OldCard = isRightDirection ? cardView : (VisibleCardIndex < 0 ? null : Children[VisibleCardIndex] as SfCardView),
                NewCard = visibleCardIndex > -1 && visibleCardIndex < Children.Count ? Children[visibleCardIndex] as SfCardView : null
            };
            InvokeVisibleCardIndexChangingEvent();
            // A cancelled move leaves every card where it is, and OnTouchEnded then snaps back,
            // since it checks this move's Cancel.
            if (visibleCardIndexChangingEventArgs.Cancel) return;
            cardView.PrevTranslationX = cardView.CurrentTranslationX;
            // The new offset is the card's rest position plus translateTo, clamped by
            // ValidateTranslationPosition.
            cardView.CurrentTranslationX = ValidateTranslationPosition(cardView, isSwipedRight, translateTo);

            AnimationArgs updatingCardViewArgs = null;
            // When a swiped card is dragged back, the front card is put back at its stack position
            // in the same animation.
            if (cardView.IsSwiped && (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count))
            {
                var updatingCardView = Children[VisibleCardIndex] as SfCardView;
                updatingCardView.PrevTranslationX = updatingCardView.CurrentTranslationX;
                updatingCardView.CurrentTranslationX = GetActualPosition(updatingCardView);
                updatingCardViewArgs = new AnimationArgs(updatingCardView, true, false, false);
            }

            AnimationArgs swipedCardViewArgs = null;
            var swipedcardView = GetPreviouslySwipedCard(isSwipedRight);
            if (swipedcardView != null)
            {
                swipedcardView.PrevTranslationX = swipedcardView.CurrentTranslationX;
                // The nearest swiped card follows the drag; translateTo is added to its current
                // offset without clamping.
                swipedcardView.CurrentTranslationX += translateTo;
                swipedCardViewArgs = new AnimationArgs(swipedcardView, true, false, false);
            }

            // All moved cards go in one call with the short move duration; absent cards are passed
            // as null.
            DependencyService.Get<IAnimate>().AnimateTo(animationDurationOnTouchMove, updatingCardViewArgs, new AnimationArgs(cardView, true,false, false), swipedCardViewArgs);
        }

        /// <summary>
        /// Invoked when the user finished the card swiping gesture.
        /// </summary>
        /// <param name="translateTo">Specifies the position where the card has to be translated back after the gesture is ended, if it can't be swiped.</param>
        /// <param name="isSwipedRight">Specifies whether the card is being swiped towards right direction.</param>
        /// <param name="isFlinged">Specifies whether the card is being flinged.</param>
        internal void OnTouchEnded(double translateTo, bool isSwipedRight, bool isFlinged)
        {
            // Same card as in OnTouchMove for this direction; nothing happens when there is none.
            var cardView = GetCurrentSwipingCard(isSwipedRight);
            if (cardView == null) return;
            // Only the layout's direction here; the swipe direction is combined with it below.
            bool isRightDirection = SwipeDirection == CardSwipeDirection.Right;
            // The swipe commits only if the last Changing event of the drag was not cancelled and
            // the card was flung or dragged past half of swipedCardTranslationX. Example: Width
            // 400, left padding 15 and ShowSwipedCard on give 397.5, so the threshold is 198.75.
            if (visibleCardIndexChangingEventArgs != null && !visibleCardIndexChangingEventArgs.Cancel && (isFlinged || Math.Abs(translateTo) > swipedCardTranslationX / 2))
            {
                var childCount = Children.Count;
                visibleCardIndexChangedEventArgs = new VisibleCardIndexChangedEventArgs
                {
                    OldCard = visibleCardIndexChangingEventArgs?.OldCard
                };                 
                // Swiping toward SwipeDirection removes the front card, so the index drops by one;
                // the opposite swipe brings back the nearest swiped card. The suppress flag is not
                // cleared here, so this assignment runs the property-changed handler, which
                // updates the other cards, and pushes the value to a TwoWay binding.
                VisibleCardIndex = VisibleCardIndex + ((isRightDirection ? isSwipedRight : !isSwipedRight) ? -1 : 1);
                visibleCardIndexChangedEventArgs.NewCard = VisibleCardIndex > -1 && VisibleCardIndex < childCount ? Children[VisibleCardIndex] as SfCardView : null;
                // One-based position for the accessibility name. Example: the new front at index 2
                // of four cards reads 3 of 4.
                var cardIndex = VisibleCardIndex + 1;

                AutomationProperties.SetIsInAccessibleTree(cardView, true);
                AutomationProperties.SetName(this,$"{cardView.AutomationId} SfCardLayoutItem {cardIndex} of {childCount}");

                // Raised after the index, the card update and the accessibility name, so handlers
                // see the new VisibleCardIndex.
                InvokeVisibleCardIndexChangedEvent();
                return;
            }
            // Not committed: the dragged card returns to its rest position and the nearest swiped
            // card back to the edge.
            cardView.PrevTranslationX = cardView.CurrentTranslationX;
            cardView.CurrentTranslationX = GetActualPosition(cardView);
            AnimationArgs updatingCardViewArgs = null;
            var updatingCardView = GetPreviouslySwipedCard(isSwipedRight);
            if (updatingCardView != null)
            {
                updatingCardView.PrevTranslationX = updatingCardView.CurrentTranslationX;
                updatingCardView.CurrentTranslationX = isRightDirection ? swipedCardTranslationX : -swipedCardTranslationX;
                updatingCardViewArgs = new AnimationArgs(updatingCardView, true, false, false);
            }
            DependencyService.Get<IAnimate>().AnimateTo(animationDurationOnTouchMove, new AnimationArgs(cardView, true,false, false), updatingCardViewArgs);                
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Invoked when the child is added to the layout.
        /// </summary>
        /// <param name="child">Specifies the current added child.</param>
        protected override void OnChildAdded(Element child)
        {
            // Other methods cast children to SfCardView and use them without a null check;
            // rejecting other views here keeps those casts valid.
            var cardView = child as SfCardView;
            if (cardView == null)
                throw new NotSupportedException("SfCardLayout supports only SfCardView as a child.");

            cardView.HasShadow = false;
            // A border width equal to 0.5 on UWP or 0 elsewhere becomes 0.5; any other width is
            // kept. The colour follows the same rule with DarkGray and Black.
            cardView.BorderWidth = cardView.BorderWidth == (Device.RuntimePlatform == Device.UWP ? 0.5 : 0) ? 0.5 : cardView.BorderWidth;
            cardView.BorderColor = cardView.BorderColor == (Device.RuntimePlatform == Device.UWP ? Color.DarkGray : Color.Black) ? Color.DarkGray : cardView.BorderColor;
            cardView.FadeOutOnSwiping = false;
            cardView.CardLayout = this;
            // Before the first layout, children are added without touching the index;
            // LayoutChildren sets it.
            if (isLayoutCompleted)
            {
                var lastIndex = Children.Count - 1;
                //When the child count increased more than one.
                //When initial VisibleCardIndex value is greater than -1 and less than lastIndex to render the card in that index as VisibleCard.
                if (VisibleCardIndex != lastIndex && VisibleCardIndex + 1 == lastIndex)
                {
                    // The front card was the old last child and a card was appended, so the new
                    // card becomes the front. The handler is skipped so the step is not taken for
                    // a swipe back.
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex = lastIndex;
                    //When a child is added at runtime.
                    //When the child is added at the initial VisibleCardIndex or last card is swiped (ShowSwipedCard = false) and added as a new child.
                }
                else if (VisibleCardIndex == -1 || VisibleCardIndex >= Children.IndexOf(child))
                {
                    // Inserted at or below the front card, or added while the index is -1: the
                    // index moves up by one so the same card stays in front. Example: front 2,
                    // insert at 1, index becomes 3; from -1 it becomes 0.
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex += 1;
                }
            }
            base.OnChildAdded(child);
        }

        /// <summary>
        /// Invoked when the child is removed from the layout.
        /// </summary>
        /// <param name="child">Specifies the removed child.</param>
        protected override void OnChildRemoved(Element child)
        {
            base.OnChildRemoved(child);
        }

        /// <summary>
        /// When overridden in a derived layout.
        /// </summary>
        /// <param name="x">Specifies the x.</param>
        /// <param name="y">Specifies the y.</param>
        /// <param name="width">Specifies the width.</param>
        /// <param name="height">Specifies the height.</param>
        protected override void LayoutChildren(double x, double y, double width, double height)
        {
            var left = Padding.Left;
            var top = Padding.Top;
            // The layout box is narrowed to leave room for the stacked cards' offsets. Example:
            // Width 400, scaleRatio 0.05 and three visible cards give a factor of 0.05; 400 * 0.05
            // = 20, then (400 - 20) * 0.05 = 19.
            double swipedCardScaling = scaleRatio * (VisibleCardsCount - 1) / 2;
            double visibleIndexXPosition = Width * swipedCardScaling;
            visibleIndexXPosition = (Width - visibleIndexXPosition) * swipedCardScaling;
            //Flow Direction
            var flowDirection = FlowDirection.ToString();
            // MatchParent is resolved by walking up the parents and reading each one's
            // FlowDirection through reflection, stopping at the first explicit value or at an
            // ancestor without that property. If every ancestor says MatchParent, or none has it,
            // the cards are laid out left to right.
            if (flowDirection == "MatchParent")
            {
                for (Element element = Parent; element != null; element = element.Parent)
                {
                    flowDirection = element.GetType()?.GetProperty("FlowDirection")?.GetValue(element, null)?.ToString();
                    if (flowDirection == null || flowDirection != "MatchParent")
                        break;
                }
            }
            if (!string.IsNullOrEmpty(flowDirection)&& flowDirection == "RightToLeft")
            {
                
                if (SwipeDirection == CardSwipeDirection.Right)
                {
                    newBounds =
                new Rectangle(
                        visibleIndexXPosition - left,
                        top,
                        Width - left - Padding.Right - visibleIndexXPosition,
                        Height - top - Padding.Bottom);
                }
                else
                {
                    newBounds =
                new Rectangle(
                        left + 2 * visibleIndexXPosition,
                        top,
                       Width - left - Padding.Right - visibleIndexXPosition,
                        Height - top - Padding.Bottom);
                }
            }
            else
            {
                // With SwipeDirection Right the box starts 19 left of the padding, with Left 38
                // right of it. Example with padding 15: x is -4 or 53, width 400 - 30 - 19 = 351.
                newBounds =
             new Rectangle(
                     left - (SwipeDirection == CardSwipeDirection.Right ? visibleIndexXPosition : -2 * visibleIndexXPosition),
                     top,
                     Width - left - Padding.Right - visibleIndexXPosition,
                     Height - top - Padding.Bottom);
            }
            // Every card gets the same bounds; stacked and swiped positions come only from the
            // translation and scale set in UpdateCards.
            Children.ForEach(child => LayoutChildIntoBoundingRegion(child, newBounds));
            // Recomputed here because it depends on Width, and UpdateCards below reads it.
            UpdateSwipedCardTranslationX();

            // The default -1 makes the last child, the top of the stack, the front card on first
            // layout. The handler is skipped because UpdateCardsState and UpdateCards rebuild
            // every card right after.
            if (VisibleCardIndex == -1)
            {
                allowVisibleCardIndexPropertyChanged = false;
                VisibleCardIndex = Children.Count - 1;
            }

            UpdateCardsState(Children.Count);
            // A full update places the cards at once (duration 0, or 1 on Android) instead of
            // animating them.
            UpdateCards(canUpdateAllCards: true);
            // From here on, adding or removing children adjusts VisibleCardIndex.
            isLayoutCompleted = true;
        }

        /// <summary>
        /// Invoked when the view removed from the layout.
        /// </summary>
        /// <param name="view">Specifies the removed view.</param>
        protected override void OnRemoved(View view)
        {
            if (view != null)
            {
                UpdateVisibleCardIndex(view);
            }
            base.OnRemoved(view);
        }
        #endregion

        #region Private Static

        /// <summary>
        /// Invoked the static method to change the layout swipe direction.
        /// </summary>
        /// <param name="bindable">Specifies current instance of SfCardLayout.</param>
        /// <param name="oldValue">Specifies the old value of layout swipe direction.</param>
        /// <param name="newValue">Specifies the new value of layout swipe direction.</param>
        private static void OnSwipeDirectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnSwipeDirectionPropertyChanged(oldValue, newValue);
        }

        /// <summary>
        /// Invoked the static method to change the need to show the swiped card.
        /// </summary>
        /// <param name="bindable">Specifies current instance of SfCardLayout.</param>
        /// <param name="oldValue">Specifies the old value.</param>
        /// <param name="newValue">Specifies the new value.</param>
        private static void OnShowSwipedCardPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnShowSwipedCardPropertyChanged(oldValue, newValue);
        }

        /// <summary>
        /// Invoked the static method to change the visible card index.
        /// </summary>
        /// <param name="bindable">Specifies current instance of SfCardLayout.</param>
        /// <param name="oldValue">Specifies the old value of the visible card index.</param>
        /// <param name="newValue">Specifies the new value of the visible card index.</param>
        private static void OnVisibleCardIndexPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnVisibleCardIndexPropertyChanged(oldValue, newValue);
        }

        /// <summary>
        /// Invoked the static method to change the padding around cards.
        /// </summary>
        /// <param name="bindable">Specifies current instance of SfCardLayout.</param>
        /// <param name="oldValue">Specifies the old value of padding for cards in a card layout.</param>
        /// <param name="newValue">Specifies the new value of padding for cards in a card layout.</param>
        private static void OnPaddingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardLayout = bindable as SfCardLayout;
            cardLayout.OnPaddingPropertyChanged(oldValue, newValue);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Invoked the method to when need to change the layout swipe direction.
        /// </summary>
        /// <param name="oldValue">Specifies the old value of layout swipe direction.</param>
        /// <param name="newValue">Specifies the new value of layout swipe direction.</param>
        private void OnSwipeDirectionPropertyChanged(object oldValue, object newValue)
        {
            // Bounds and every offset depend on the direction, so the whole layout is redone.
            ForceLayout();
        }

        /// <summary>
        /// Invoked the method to when need to change the need to show the swiped card.
        /// </summary>
        /// <param name="oldValue">Specifies the old value.</param>
        /// <param name="newValue">Specifies the new value.</param>
        private void OnShowSwipedCardPropertyChanged(object oldValue, object newValue)
        {
            // Only the edge distance changes; cards keep their offsets until the next layout or
            // index change.
            UpdateSwipedCardTranslationX();
        }

        /// <summary>
        /// Invoked the method to when need to change the visible card index.
        /// </summary>
        /// <param name="oldValue">Specifies the old value of the visible card index.</param>
        /// <param name="newValue">Specifies the new value of the visible card index.</param>
        private void OnVisibleCardIndexPropertyChanged(object oldValue,object newValue)
        {
            //When updating the VisibleCardIndex property after swiping the card.
            if (!allowVisibleCardIndexPropertyChanged)
            {
                // Re-arm the switch so the next change is handled normally; the code that made
                // this assignment handles the card state.
                allowVisibleCardIndexPropertyChanged = true;
                return;
            }
            var oldIndex = (int)oldValue;
            var newIndex = (int)newValue;
            var childCount = Children.Count;
            bool needToUpdateAllCards;
            //When updating the VisibleCardIndex property in code behind.
            if (oldIndex + 1 == newIndex)
            {
                // A swiped card came back. Example with three visible cards and newIndex 5: card 5
                // is unswiped and joins the stack, card 2 leaves it, and card 6 becomes the
                // nearest swiped card.
                needToUpdateAllCards = false;
                if (newIndex > -1 && newIndex < childCount)
                {
                    var cardView=Children[newIndex] as SfCardView;
                    cardView.IsSwiped = false;
                    cardView.IsAddedInLayout = true;
                }
                var lastVisibleCardindex = newIndex - VisibleCardsCount;
                if (lastVisibleCardindex > -1 && lastVisibleCardindex < childCount)
                {
                    (Children[lastVisibleCardindex] as SfCardView).IsAddedInLayout = false;
                }
                var nextVisibleCardindex = newIndex + 1;
                if (nextVisibleCardindex > -1 && nextVisibleCardindex < childCount)
                {
                    (Children[nextVisibleCardindex] as SfCardView).IsAddedInLayout = IsCardAddedInLayout(nextVisibleCardindex);
                }
            }
            else if (oldIndex - 1 == newIndex)//When updating the VisibleCardIndex property in code behind.
            { 
                // The front card was dismissed. Example with three visible cards and newIndex 4:
                // card 5 is marked swiped and card 2 joins the stack, giving cards 2 to 4.
                needToUpdateAllCards = false;
                if (oldIndex > -1 && oldIndex < childCount)
                {
                    (Children[oldIndex] as SfCardView).IsSwiped = true;
                }
                var cardIndex = newIndex - VisibleCardsCount + 1;
                if (cardIndex > -1 && cardIndex < childCount)
                {
                    (Children[cardIndex] as SfCardView).IsAddedInLayout =true;
                }
            }
            else//For rest of the cases, e.g., when user removed the child from the layout. 
            {
                // Any other jump, such as a removal or an assignment several steps away,
                // recomputes every card's state and places all cards at once.
                needToUpdateAllCards = true;
                UpdateCardsState(childCount);
            }
            UpdateCards(needToUpdateAllCards);
        }

        /// <summary>
        /// Invoked the method to when need to change the padding around cards.
        /// </summary>
        /// <param name="oldValue">Specifies the old value of padding for cards in a card layout.</param>
        /// <param name="newValue">Specifies the new value of padding for cards in a card layout.</param>
        private void OnPaddingPropertyChanged(object oldValue, object newValue)
        {
            ForceLayout();
        }

        /// <summary>
        /// Method to update the visibility of the cards used in the layout.
        /// </summary>
        /// <param name="cardsCount">Specifies the child count.</param>
        private void UpdateCardsState(int cardsCount)
        {
            // Rule used throughout: with front index v and three visible cards, cards v-2 to v are
            // stacked, every card above v is swiped and still kept in the layout, and cards below
            // v-2 are hidden. Example v = 4: 2 to 4 stacked, 5 onward swiped, 0 and 1 hidden.
            for (int i = 0; i < cardsCount; i++)
            {
                var cardView = Children[i] as SfCardView;
                //To set the visibility of the cards.
                cardView.IsAddedInLayout = IsCardAddedInLayout(i);
                //To set whether the card index for the swiped card.
                cardView.IsSwiped = IsCardSwiped(i);
            }
        }

        /// <summary>
        /// Method to get whether the card need to be added in the layout.
        /// </summary>
        /// <param name="cardIndex">Specifies the card index.</param>
        private bool IsCardAddedInLayout(int cardIndex)
        {
            return cardIndex >= VisibleCardIndex - (VisibleCardsCount - 1);
        }

        /// <summary>
        /// Method to get whether the card is swiped.
        /// </summary>
        /// <param name="cardIndex">specifies the card index.</param>
        private bool IsCardSwiped(int cardIndex)
        {
            return cardIndex > VisibleCardIndex;
        }

        /// <summary>
        /// Method to update the translation X of the swiped card.
        /// </summary>
        private void UpdateSwipedCardTranslationX()
        {
            var visibleCardTranslationX = Width * scaleRatio * (VisibleCardsCount -1) / 2;
            // Distance of a swiped card from its layout position. With ShowSwipedCard,
            // swipedCardWidth of it stays inside the layout at the edge; without it, the card
            // moves wholly past the width. Example: Width 400, scaleRatio 0.05, three visible
            // cards and left padding 15 add 20, giving 397.5 shown or 420 hidden.
            swipedCardTranslationX = ShowSwipedCard ? Width + visibleCardTranslationX - swipedCardWidth - Padding.Left : Width + visibleCardTranslationX;
        }

        /// <summary>
        /// Method to get the visible card count that lies behind the visible card.
        /// </summary>
        private int GetStackedVisibleCardsCount()
        {
            // Cards from the bottom up to the front, capped at VisibleCardsCount. Example: front
            // index 1 gives 2.
            if (VisibleCardIndex + 1 < VisibleCardsCount)
            {
                return VisibleCardIndex + 1;
            }
            return VisibleCardsCount;
        }

        /// <summary>
        /// Method to update the appearance of all card views.
        /// </summary>
        /// <param name="canUpdateAllCards">Specifies whether all the cards to be updated.</param>
        private void UpdateCards(bool canUpdateAllCards = false)
        {
            if (Children.Count > 0)
            {
                int viewIndex = 0;
                var childCount = Children.Count;
                bool isRightDirection = SwipeDirection == CardSwipeDirection.Right;
                var lastVisibleCardIndex = VisibleCardsCount - 1;
                var firstVisibleCardIndex = VisibleCardIndex - lastVisibleCardIndex;
                firstVisibleCardIndex = firstVisibleCardIndex < 0 ? 0 : firstVisibleCardIndex;
                // Cards actually in the stack: VisibleCardIndex + 1 while fewer than
                // VisibleCardsCount cards lie at or below the front, otherwise VisibleCardsCount,
                // or the count from the first stacked card when the index points past the
                // children.
                var visibleCardCountInStack = VisibleCardIndex + 1 >= VisibleCardsCount ? VisibleCardIndex + 1 > childCount ? childCount - firstVisibleCardIndex : VisibleCardsCount : VisibleCardIndex + 1;

                // Hidden cards are smaller than the back stacked card: 1 - 3 * 0.05 = 0.85 against
                // 0.9.
                var scale = 1 - VisibleCardsCount * scaleRatio;
                // Sized for the update window. Indexes from VisibleCardIndex - 3 up to
                // VisibleCardIndex + 2 give at most six cards, which is VisibleCardsCount + 3.
                // Widening the window in the loop below needs a larger array. Slots the loop does
                // not fill stay null.
                AnimationArgs[] cardViewArgs = new AnimationArgs[canUpdateAllCards ? childCount : VisibleCardsCount + 3];
                // The window covers two swiped cards above the front and one hidden card below the
                // stack, so cards moving in or out of view are updated too.
                var lastCardIndexToUpdate = VisibleCardIndex + 2;
                for (int index = 0; index < childCount; index++)
                {
                    var cardView = Children[index] as SfCardView;
                    if (index <= lastCardIndexToUpdate && index >= firstVisibleCardIndex - 1)
                    {
                        if (cardView.IsAddedInLayout)
                        {
                            cardView.PrevScale = cardView.CurrentScale;
                            cardView.PrevOpacity = cardView.CurrentOpacity;
                            cardView.PrevTranslationX = cardView.CurrentTranslationX;
                            if (cardView.IsSwiped)// When the card is swiped.
                            {
                                // The nearest swiped card peeks at the edge; the one after it goes
                                // twice as far, out of view.
                                cardView.CurrentTranslationX =(index == VisibleCardIndex+2)? 2 * swipedCardTranslationX : swipedCardTranslationX;
                                cardView.CurrentTranslationX *= isRightDirection ? 1 : -1;
                                cardView.CurrentScale = 1;
                            }
                            else if (index <= VisibleCardIndex)// When the card is visible. 
                            { 
                                // Stack position counts from the back (0) to the front
                                // (VisibleCardsCount - 1). Example with the front at 5: card 3 is
                                // 0 and card 5 is 2. Below VisibleCardsCount the child index
                                // already is the stack position.
                                var stackIndex = VisibleCardIndex < VisibleCardsCount ? index : index - VisibleCardIndex + lastVisibleCardIndex;
                                cardView.CurrentTranslationX = GetActualPosition(cardView, stackIndex, visibleCardCountInStack);
                                // Each step back shrinks by scaleRatio: front 1, then 0.95 and
                                // 0.9.
                                cardView.CurrentScale = 1 - (visibleCardCountInStack - 1 - stackIndex) * scaleRatio;
                            }
                            cardView.CurrentOpacity = 1;
                            // Opacity is animated only when its value changed; translation and
                            // scale are always passed as animated.
                            cardViewArgs[viewIndex] = new AnimationArgs(cardView, true,true, cardView.PrevOpacity != cardView.CurrentOpacity);
                        }
                        else
                        {
                            UpdateHiddenCards(cardView, scale, isRightDirection, out cardViewArgs[viewIndex]);
                        }
                        viewIndex++;
                    }
                    else if (canUpdateAllCards)
                    {
                        UpdateHiddenCards(cardView, scale, isRightDirection, out cardViewArgs[viewIndex]);
                        viewIndex++;
                    }
                }
                // A full update on UWP is queued on the main thread instead of run in place; its
                // duration is always 0, since this branch requires canUpdateAllCards.
                if (Device.RuntimePlatform == Device.UWP && canUpdateAllCards)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        DependencyService.Get<IAnimate>().AnimateTo(canUpdateAllCards ? 0 : animationDurationOnTouchEnd,cardViewArgs);
                    });
                }
                else
                {
                    // Full updates are immediate (1 on Android, 0 elsewhere); incremental ones use
                    // the touch-end duration.
                    DependencyService.Get<IAnimate>().AnimateTo(canUpdateAllCards ? (Device.RuntimePlatform== Device.Android? 1 : 0) : animationDurationOnTouchEnd, cardViewArgs);
                } 
            }
        }

        /// <summary>
        /// Method to get the translation X for a card placed in stack for the specific index.
        /// </summary>
        /// <param name="cardView">Specifies the card to get the translation X.</param>
        /// <param name="cardActualIndexInStack">Spcifies the card index in a stacked cards.</param>
        /// <param name="stackedVisibleCardsCount">Specifies the visible card count in a stack.</param>
        private double GetActualPosition(SfCardView cardView, int cardActualIndexInStack = -1, int stackedVisibleCardsCount = -1)
        {
             var isRightDirection = SwipeDirection == CardSwipeDirection.Right;
            // A swiped card rests at the edge, whatever its stack position.
            if (cardView.IsSwiped)
            {
                //Return translation X of Visible Card at the very next to the swiped card region.
                return swipedCardTranslationX * (isRightDirection ? 1 : -1);
            }
            // The -1 defaults stand for the front of the current stack.
            stackedVisibleCardsCount = stackedVisibleCardsCount == -1 ? GetStackedVisibleCardsCount() : stackedVisibleCardsCount;
            cardActualIndexInStack = cardActualIndexInStack == -1 ? stackedVisibleCardsCount - 1 : cardActualIndexInStack;
            // Stacked cards step by scaleRatio of the card width. Example: width 351 gives 17.55,
            // so a full stack sits at 0, 17.55 and 35.1, mirrored for SwipeDirection Left.
            var cardWidthWithScale = cardView.Width * scaleRatio;
            var actualPosition = cardActualIndexInStack * cardWidthWithScale;
            actualPosition *= isRightDirection ? 1 : -1;
            if (stackedVisibleCardsCount < VisibleCardsCount)
            {
                // A short stack is shifted further by 1.5 * step / count. Example: one card with
                // step 17.55 moves by 26.325, two cards by 13.1625.
                double cardIndexValuetoAlign = (1.0 / stackedVisibleCardsCount) * cardWidthWithScale;
                cardIndexValuetoAlign += (cardIndexValuetoAlign / 2);
                actualPosition += SwipeDirection == CardSwipeDirection.Right ? cardIndexValuetoAlign: -cardIndexValuetoAlign;
            }
            return actualPosition;
        }

        /// <summary>
        /// Method to update the appearance of all hidden card.
        /// </summary>
        /// <param name="cardView">Specifies the card going to hide.</param>
        /// <param name="hiddenCardScale">Specifies the scale value for hidden cards.</param>
        /// <param name="cardViewArgs">Specifies the card view arguments</param>
        private void UpdateHiddenCards(SfCardView cardView,double hiddenCardScale, bool isRightDirection,out AnimationArgs cardViewArgs)
        {
            cardView.PrevOpacity = cardView.CurrentOpacity;
            cardView.CurrentOpacity = 0;
            cardView.PrevScale = cardView.CurrentScale;
            // Hidden swiped cards go to twice the edge distance at full size; other hidden cards
            // keep their offset and only shrink, and only the swiped ones get translation
            // animated.
            if (cardView.IsSwiped)
            {
                hiddenCardScale = 1;
                cardView.PrevTranslationX = cardView.CurrentTranslationX;
                cardView.CurrentTranslationX = 2 * (isRightDirection ? swipedCardTranslationX : -swipedCardTranslationX);
            }
            cardView.CurrentScale = hiddenCardScale;
            cardViewArgs = new AnimationArgs(cardView, cardView.IsSwiped,true, cardView.PrevOpacity != cardView.CurrentOpacity);
        }

        /// <summary>
        /// Method to get the current swiping card.
        /// </summary>
        /// <param name="isSwipedRight">Specifies whether the card is swiped towards right direction.</param>
        private SfCardView GetCurrentSwipingCard(bool isSwipedRight)
        {
            var childCount = Children.Count;
            // Normalised so true always means toward SwipeDirection.
            isSwipedRight = SwipeDirection == CardSwipeDirection.Right ? isSwipedRight : !isSwipedRight;
            if (!isSwipedRight)
            {
                // A swipe against SwipeDirection drags back the nearest swiped card; there is none
                // when the front card is the last child. With the index at -1 this is the first
                // child.
                if (VisibleCardIndex + 1 >= childCount)
                    return null;
                return Children[VisibleCardIndex + 1] as SfCardView;
            }
            // A swipe toward SwipeDirection drags the front card; null when the index is outside
            // the children.
            return VisibleCardIndex > -1 && VisibleCardIndex < childCount ? Children[VisibleCardIndex] as SfCardView : null;
        }

        /// <summary>
        /// Method to get the previously swiped card.
        /// </summary>
        /// <param name="isSwipedRight">Specifies whether the card is swiped towards right direction.</param>
        private SfCardView GetPreviouslySwipedCard(bool isSwipedRight)
        {
            // Only a dismissing swipe moves the nearest swiped card, and only when one exists
            // above the front card.
            if (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count - 1)
            {
                isSwipedRight = SwipeDirection == CardSwipeDirection.Right ? isSwipedRight : !isSwipedRight;
                if (!isSwipedRight)
                    return null;
                return Children[VisibleCardIndex + 1] as SfCardView;
            }
            return null;
        }

        /// <summary>
        /// Method to validate whether the card has the to be translated within the allowed range.
        /// </summary>
        /// <param name="cardView">Specifies the card to get the translation X.</param>
        /// <param name="isSwipedRight">Specifies whether the card is swiped towards right direction.</param>
        /// <param name="translateTo">Specifies the translation position in which card is to be moved.</param>
        private double ValidateTranslationPosition(SfCardView cardView, bool isSwipedRight, double translateTo)
        {
            double minTranslationX = 0;
            bool isRightDirection = SwipeDirection == CardSwipeDirection.Right;
            double currentTranslationX = GetActualPosition(cardView);
            // A stacked card cannot be dragged back past its rest position. A swiped card being
            // brought back stops at the front card's offset, or at 1.5 steps when there is no
            // front card.
            if (!cardView.IsSwiped)
                minTranslationX = currentTranslationX;
            else
            {
                if (VisibleCardIndex > -1 && VisibleCardIndex < Children.Count)
                    minTranslationX = (Children[VisibleCardIndex] as SfCardView).CurrentTranslationX;
                else
                {
                    // Example: width 351 gives 17.55 + 8.775 = 26.325, negative for Left.
                    minTranslationX = cardView.Width * scaleRatio * (isRightDirection  ? 1 : -1);
                    minTranslationX += minTranslationX / 2;
                }
            }
            var newTranslationX = currentTranslationX + translateTo;
            if (isRightDirection)
            {
                // The result is clamped between the minimum and the swiped position. Example with
                // Right: rest 35.1 and swipedCardTranslationX 397.5 keep the card within 35.1 to
                // 397.5; Left mirrors both bounds.
                return newTranslationX < minTranslationX ? minTranslationX : newTranslationX > swipedCardTranslationX ? swipedCardTranslationX : newTranslationX;
            }
            return newTranslationX > minTranslationX ? minTranslationX : newTranslationX < -swipedCardTranslationX ? -swipedCardTranslationX : newTranslationX;
        }

        /// <summary>
        /// Method to invoke before the visible card index changes.
        /// </summary>
        private void InvokeVisibleCardIndexChangingEvent()
        {
            if (VisibleCardIndexChanging != null && visibleCardIndexChangingEventArgs!=null)
            {
                VisibleCardIndexChanging.Invoke(this, visibleCardIndexChangingEventArgs);
            }
        }

        /// <summary>
        /// Method to invoke when the visible card index changed.
        /// </summary>
        private void InvokeVisibleCardIndexChangedEvent()
        {
            if (VisibleCardIndexChanged != null && visibleCardIndexChangedEventArgs != null)
            {
                VisibleCardIndexChanged.Invoke(this, visibleCardIndexChangedEventArgs);
            }
        }

        /// <summary>
        /// Method to update the visible card index when the child is removed.
        /// </summary>
        /// <param name="child">Specifies the removed child.</param>
        private void UpdateVisibleCardIndex(object child)
        {
            //When the visible card index need to be kept at Last index when a card removed. 
            if (isLayoutCompleted)
            {
                // Children no longer holds the removed card here. Example: four cards with the
                // front at index 3; removing the last one leaves lastIndex 2, and the index is
                // pulled to it.
                var lastIndex = Children.Count - 1;
                if (VisibleCardIndex - 1 == lastIndex)
                {
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex = lastIndex;
                }
                //When a card removed and it is need to compare the last visible index with the child index.
                //In this case, visible card index is only required to decrease the value by one.
                else if ((child as SfCardView).CurrentScale < 1)
                {
                    // Reached when the removed card sat below the front card. In UpdateCards only
                    // stacked and hidden cards below the front get a scale under 1; the front and
                    // swiped cards sit at 1, so this depends on those scale assignments. The index
                    // drops by one so the same card stays in front.
                    allowVisibleCardIndexPropertyChanged = false;
                    VisibleCardIndex -= 1;
                }
            }
        }
        #endregion
    }
}
