/*
 * Drives SfCardLayout and SfCardView with the gestures a platform would send and checks each
 * card's TranslationX, Scale and Opacity afterwards. Layouts are 360 by 640 with four cards unless
 * a test says otherwise, and the last child starts as the front card. Pan sends pan totals then
 * completion and waits for every card animation to end before anything is asserted. Tests cover
 * stacking, swipe commit and fling, cancelling, index upkeep on adds and removes, two-way binding
 * of VisibleCardIndex and dismissal of a lone card.
 */
using System.ComponentModel;
using System.Linq;
using System.Threading;
using HeadlessPlatform;
using Syncfusion.XForms.Cards;
using Xamarin.Forms;
using Xunit;

namespace Syncfusion.Cards.XForms.Tests
{
    public class CardLayoutTests
    {
        // A layout 360 wide with padding 15 gives cards 312.9 wide, a stack step of 5 % of that
        // and swiped cards 355.5 away; a swipe commits past half of that.
        const double Step = 15.645, Swiped = 355.5;

        public CardLayoutTests() => HeadlessForms.Init();

        // A renderer marks every view it draws as platform enabled; layouts lay out only those.
        static T Rendered<T>(T view) where T : VisualElement
        {
            view.IsPlatformEnabled = true;
            return view;
        }

        static SfCardView[] AddCards(SfCardLayout layout, int count)
        {
            var cards = Enumerable.Range(0, count).Select(i => Rendered(new SfCardView())).ToArray();
            foreach (var card in cards)
                layout.Children.Add(card);
            return cards;
        }

        /// <summary>
        /// Cards are added before the layout call, so their positions come from this call.
        /// </summary>
        static SfCardLayout LaidOut(out SfCardView[] cards, int count = 4)
        {
            var layout = Rendered(new SfCardLayout());
            cards = AddCards(layout, count);
            layout.Layout(new Rectangle(0, 0, 360, 640));
            return layout;
        }

        static IPanGestureController PanOf(SfCardView card) => card.GestureRecognizers.OfType<PanGestureRecognizer>().Single();

        // A pan as a platform sends it; then waits for the cards' animations to end.
        static void Pan(SfCardView card, params double[] totals)
        {
            foreach (var x in totals)
                PanOf(card).SendPan(card, x, 0, 1);
            PanOf(card).SendPanCompleted(card, 1);
            var cards = card.Parent is SfCardLayout layout ? layout.Children.Cast<SfCardView>().ToArray() : new[] { card };
            // Spins up to 5 s until no card runs a TranslationX, Scale or Opacity animation, and
            // fails otherwise.
            Assert.True(SpinWait.SpinUntil(() => !cards.Any(c => new[] { "TranslationX", "Scale", "Opacity" }.Any(c.AnimationIsRunning)), 5000));
        }

        static void AssertCard(SfCardView card, double translationX, double scale, double opacity)
        {
            // Two decimal places absorb rounding in the step values.
            Assert.Equal(translationX, card.TranslationX, 2);
            Assert.Equal(scale, card.Scale, 2);
            Assert.Equal(opacity, card.Opacity, 2);
        }

        static SfCardView Front(SfCardLayout layout) => (SfCardView)layout.Children[layout.VisibleCardIndex];

        [Fact]
        public void Stacks_three_cards_stepping_back_and_shifts_a_short_stack()
        {
            var layout = LaidOut(out var c);
            // With four cards the front index is 3, the last child.
            Assert.Equal(3, layout.VisibleCardIndex);
            // The card three back is hidden, with scale 0.85 and opacity 0; the others step 0.05
            // in scale and one Step (15.645) in X, so the front sits at 31.29.
            AssertCard(c[0], 0, 0.85, 0);
            AssertCard(c[1], 0, 0.9, 1);
            AssertCard(c[2], Step, 0.95, 1);
            AssertCard(c[3], 2 * Step, 1, 1);

            LaidOut(out c, 2);
            // With two cards the stack sits further right: 11.73 and 27.38.
            AssertCard(c[0], 0.75 * Step, 0.95, 1);
            AssertCard(c[1], 1.75 * Step, 1, 1);
        }

        [Fact]
        public void Swipe_commits_past_half_way_or_flung_and_tap_reaches_the_front_card_only()
        {
            var layout = LaidOut(out var c);
            VisibleCardIndexChangedEventArgs changed = null;
            var indexWhenChanged = -1;
            layout.VisibleCardIndexChanged += (s, e) => { changed = e; indexWhenChanged = layout.VisibleCardIndex; };

            // The pan ends at 170, below half of Swiped (177.75), and its last step of 10 is no
            // fling, so the card springs back and no event fires.
            Pan(c[3], 40, 80, 120, 160, 170);
            Assert.Equal(3, layout.VisibleCardIndex);
            Assert.Null(changed);
            AssertCard(c[3], 2 * Step, 1, 1);

            // Ending at 180 passes 177.75 and commits; the index was already 2 when the Changed
            // event ran.
            Pan(c[3], 40, 80, 120, 160, 180);
            Assert.Equal(2, indexWhenChanged);
            Assert.Same(c[3], changed.OldCard);
            Assert.Same(c[2], changed.NewCard);
            AssertCard(c[3], Swiped, 1, 1);
            AssertCard(c[2], 2 * Step, 1, 1);
            // c[0] moves up one place to scale 0.9 and becomes visible.
            AssertCard(c[0], 0, 0.9, 1);

            object tapped = null;
            layout.CardTappedCommand = new Command(p => tapped = ((TappedEventArgs)p).Parameter);
            c[3].GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(c[3]);
            // A tap on the swiped-away card is ignored; the front card's tap passes that card as
            // the parameter.
            Assert.Null(tapped);
            c[2].GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(c[2]);
            Assert.Same(c[2], tapped);

            // A short swipe back whose last step is long is a fling.
            Pan(c[2], -10, -60);
            // The total of 60 is far below 177.75, yet the final step of 50 brings c[3] back.
            Assert.Equal(3, layout.VisibleCardIndex);
            AssertCard(c[3], 2 * Step, 1, 1);
            AssertCard(c[0], 0, 0.85, 0);
        }

        [Fact]
        public void Cancelled_changing_leaves_the_card_in_place()
        {
            var layout = LaidOut(out var c);
            layout.VisibleCardIndexChanging += (s, e) =>
            {
                Assert.Same(c[3], e.OldCard);
                Assert.Same(c[2], e.NewCard);
                // Cancelling Changing on a 300 pan, well past 177.75, leaves index and position
                // untouched and raises no Changed.
                e.Cancel = true;
            };
            var changed = false;
            layout.VisibleCardIndexChanged += (s, e) => changed = true;
            Pan(c[3], 100, 300);
            Assert.Equal(3, layout.VisibleCardIndex);
            Assert.False(changed);
            AssertCard(c[3], 2 * Step, 1, 1);
        }

        [Fact]
        public void Adding_and_removing_cards_keeps_the_front_card()
        {
            var layout = LaidOut(out var c);
            layout.VisibleCardIndex = 2;
            // Inserting below the front card raises the index so c[2] stays in front.
            layout.Children.Insert(0, Rendered(new SfCardView()));
            Assert.Equal(3, layout.VisibleCardIndex);
            Assert.Same(c[2], Front(layout));
            // Below the front card: the index drops by one, once.
            layout.Children.Remove(c[1]);
            Assert.Equal(2, layout.VisibleCardIndex);
            Assert.Same(c[2], Front(layout));
            // Removing the card above the front one leaves the index on c[2].
            layout.Children.Remove(c[3]);
            Assert.Same(c[2], Front(layout));
            // Appended after a front card that was last: the new card comes to the front.
            var added = Rendered(new SfCardView());
            layout.Children.Add(added);
            Assert.Same(added, Front(layout));
            layout.Children.Remove(added);
            Assert.Same(c[2], Front(layout));
        }

        class ViewModel : INotifyPropertyChanged
        {
            /// <summary>
            /// Starts at -1 so that 3 below can only have come from the layout through the binding.
            /// </summary>
            int index = -1;
            public event PropertyChangedEventHandler PropertyChanged;
            public int Index
            {
                get => index;
                set { index = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Index))); }
            }
        }

        [Fact]
        public void VisibleCardIndex_binds_both_ways_from_an_empty_layout()
        {
            var vm = new ViewModel();
            var layout = Rendered(new SfCardLayout { BindingContext = vm });
            layout.SetBinding(SfCardLayout.VisibleCardIndexProperty, nameof(ViewModel.Index));
            layout.Layout(new Rectangle(0, 0, 360, 640));
            var c = AddCards(layout, 4);
            // Adding four cards to the empty bound layout writes 3 back to the view model.
            Assert.Equal(3, vm.Index);
            Pan(c[3], 100, 200);
            Assert.Equal(2, vm.Index);

            // Setting the source moves the layout: cards after index 0 lie swiped at Swiped and 2
            // * Swiped, and the one card left sits 1.5 steps in.
            vm.Index = 0;
            Assert.Equal(0, layout.VisibleCardIndex);
            AssertCard(c[0], 1.5 * Step, 1, 1);
            AssertCard(c[1], Swiped, 1, 1);
            AssertCard(c[2], 2 * Swiped, 1, 1);
        }

        [Fact]
        public void A_card_alone_is_dismissed_only_where_allowed_and_not_cancelled()
        {
            var card = Rendered(new SfCardView { DismissDirection = DismissDirection.Left });
            card.Layout(new Rectangle(0, 0, 300, 200));
            var cancel = true;
            DismissDirection? dismissed = null;
            card.Dismissing += (s, e) => { Assert.Equal(DismissDirection.Left, e.DismissDirection); e.Cancel = cancel; };
            card.Dismissed += (s, e) => dismissed = e.DismissDirection;

            // A rightward pan is ignored, as only leftward dismissal is allowed.
            PanOf(card).SendPan(card, 200, 0, 1);
            AssertCard(card, 0, 1, 1);
            PanOf(card).SendPan(card, -75, 0, 1);
            // A leftward pan moves the card with it; at -75 on a 300-wide card the expected
            // opacity is 0.75.
            AssertCard(card, -75, 1, 0.75);
            // The Dismissing handler cancels, so the card returns to rest and Dismissed never
            // fires.
            Pan(card, -150, -200);
            AssertCard(card, 0, 1, 1);
            Assert.Null(dismissed);

            cancel = false;
            // Uncancelled, the same gesture raises Dismissed with Left and hides the card.
            Pan(card, -100, -200);
            Assert.Equal(DismissDirection.Left, dismissed);
            Assert.False(card.IsVisible);
        }
    }
}
