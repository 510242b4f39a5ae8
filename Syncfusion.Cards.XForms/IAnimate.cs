namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Moves cards to their current translation, scale and opacity; got from the <see cref="Xamarin.Forms.DependencyService"/>.
    /// </summary>
    internal interface IAnimate
    {
        /// <summary>
        /// Animates the given cards as their arguments allow.
        /// </summary>
        /// <param name="duration">Specifies the duration in milliseconds; 0 moves the cards at once.</param>
        /// <param name="cards">Specifies the cards to animate; null entries are skipped.</param>
        void AnimateTo(int duration, params AnimationArgs[] cards);
    }
}
