// Runs the card layout headless: four cards driven through their gesture recognizers.
using System;
using System.Linq;
using System.Threading;
using HeadlessPlatform;
using Syncfusion.XForms.Cards;
using Xamarin.Forms;

namespace CardsExample
{
    public static class Program
    {
        /// <summary>
        /// Steps the layout through a layout pass, a right swipe, a left swipe, a tap, an add and a
        /// remove. After each step it prints the visible index and every card's state.
        /// </summary>
        public static void Main()
        {
            HeadlessForms.Init();
            // A renderer marks each view it draws as platform enabled; layouts lay out only those.
            var layout = Rendered(new SfCardLayout());
            for (int i = 1; i <= 4; i++)
                layout.Children.Add(Card("Card " + i));
            // Assumes the command parameter is a TappedEventArgs whose Parameter is the tapped
            // SfCardView.
            layout.CardTappedCommand = new Command(p => Console.WriteLine($"  command ran for {((SfCardView)((TappedEventArgs)p).Parameter).AutomationId}"));
            layout.VisibleCardIndexChanged += (s, e) => Console.WriteLine($"  changed: {e.OldCard?.AutomationId} -> {e.NewCard?.AutomationId}");
            // A 360 by 640 area; the swipe distances below are measured against this width.
            layout.Layout(new Rectangle(0, 0, 360, 640));
            Print("laid out", layout);

            // Totals reach 240, two thirds of the 360 width and so past its 180 midpoint.
            Pan(FrontCard(layout), 40, 80, 120, 160, 200, 240);
            Print("swiped right past half way (dismissed)", layout);

            Pan(FrontCard(layout), -40, -80, -120, -160, -200, -240);
            Print("swiped left (brought back)", layout);

            // Uses the tap recognizer the card itself carries and sends the front card as the
            // tapped view.
            var tap = FrontCard(layout).GestureRecognizers.OfType<TapGestureRecognizer>().First();
            tap.SendTapped(FrontCard(layout));
            Print("tapped", layout);

            // Adding and removing lays the cards out again at once.
            layout.Children.Add(Card("Card 5"));
            Print("Card 5 added", layout);

            // Index 1 is the second child, Card 2, whichever card is in front.
            layout.Children.RemoveAt(1);
            Print("Card 2 removed", layout);
        }

        static SfCardView Card(string name) => Rendered(new SfCardView { AutomationId = name, Content = Rendered(new Label { Text = name }) });

        /// <summary>
        /// Returns the same instance, so it can wrap a constructor inside an expression.
        /// </summary>
        static T Rendered<T>(T view) where T : VisualElement
        {
            view.IsPlatformEnabled = true;
            return view;
        }

        static SfCardView FrontCard(SfCardLayout layout) => (SfCardView)layout.Children[layout.VisibleCardIndex];

        /// <summary>A pan as a platform sends it; then waits for the cards' animations to end.</summary>
        static void Pan(SfCardView card, params double[] totals)
        {
            // The cast reaches the Send methods a platform would call; id 1 ties start, updates
            // and completion into one pan.
            var pan = (IPanGestureController)card.GestureRecognizers.OfType<PanGestureRecognizer>().First();
            pan.SendPanStarted(card, 1);
            // Each value is the total X offset since the pan began, not a step; Y stays 0.
            foreach (var x in totals)
                pan.SendPan(card, x, 0, 1);
            pan.SendPanCompleted(card, 1);
            var cards = ((SfCardLayout)card.Parent).Children;
            // Waits at most 5000 ms; after that SpinUntil gives up, and the printed values may be
            // taken mid-animation.
            SpinWait.SpinUntil(() => !cards.Any(c => c.AnimationIsRunning("TranslationX") || c.AnimationIsRunning("Scale") || c.AnimationIsRunning("Opacity")), 5000);
        }

        static void Print(string step, SfCardLayout layout)
        {
            Console.WriteLine($"{step}: VisibleCardIndex {layout.VisibleCardIndex}");
            foreach (var card in layout.Children)
                Console.WriteLine($"  {card.AutomationId}: TranslationX {card.TranslationX:0.##}, Scale {card.Scale:0.##}, Opacity {card.Opacity:0.##}, IsVisible {card.IsVisible}");
        }
    }
}
