using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// The Xamarin.Forms <see cref="IAnimate"/>, registered by <see cref="SfCardView"/>.
    /// </summary>
    internal class FormsAnimate : IAnimate
    {
        #region Public Methods
        /// <summary>
        /// Animates the given cards as their arguments allow.
        /// </summary>
        /// <param name="duration">Specifies the duration in milliseconds; 0 moves the cards at once.</param>
        /// <param name="cards">Specifies the cards to animate; null entries are skipped.</param>
        public void AnimateTo(int duration, params AnimationArgs[] cards)
        {
            foreach (var args in cards)
            {
                if (args == null) continue;
                var card = args.CardView;
                // Each value runs under its own name, so a move that animates only the translation
                // does not stop a running scale or fade. A dismissed card is hidden once moved.
                Animate(card, args.AllowTranslation, nameof(card.TranslationX), card.TranslationX, card.CurrentTranslationX, value => card.TranslationX = value, duration, args.HideOnDismissed);
                Animate(card, args.AllowScaling, nameof(card.Scale), card.Scale, card.CurrentScale, value => card.Scale = value, duration, false);
                Animate(card, args.AllowFading, nameof(card.Opacity), card.Opacity, card.CurrentOpacity, value => card.Opacity = value, duration, false);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Moves one value of the card from its present value to the given one.
        /// </summary>
        private static void Animate(SfCardView card, bool allow, string name, double from, double to, Action<double> setValue, int duration, bool hide)
        {
            if (!allow) return;
            card.AbortAnimation(name);
            if (duration == 0)
            {
                setValue(to);
                card.IsVisible &= !hide;
                return;
            }
            card.Animate(name, setValue, from, to, length: (uint)duration, finished: (value, cancelled) => card.IsVisible &= !hide || cancelled);
        }
        #endregion
    }
}
