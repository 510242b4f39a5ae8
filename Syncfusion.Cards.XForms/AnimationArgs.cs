namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Holds the properties used to perform custom animation on <see cref="SfCardView"/>.
    /// </summary>
    internal class AnimationArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AnimationArgs"/> class.
        /// </summary>
        /// <param name="cardView">Specifies the card view.</param>
        /// <param name="allowTranslation">Specifies translation is allowed on animation.</param>
        /// <param name="allowScaling">Specifies scaling is allowed on animation.</param>
        /// <param name="allowFading">Specifies fading is allowed on animation</param>
        /// <param name="hideOnDismissed">Specifies whether the dismissed card to be hided.</param>
        internal AnimationArgs(SfCardView cardView, bool allowTranslation, bool allowScaling, bool allowFading,  bool hideOnDismissed = false)
        {
            // The three Allow flags say whether translation, scale and opacity are animated for
            // this card. The layout sets AllowFading only when a card's opacity value changes, and
            // AllowTranslation false for hidden cards that are not swiped, so those keep their
            // offset. HideOnDismissed stays false unless passed.
            CardView = cardView;
            AllowTranslation = allowTranslation;
            AllowScaling = allowScaling;
            AllowFading = allowFading;
            HideOnDismissed = hideOnDismissed;
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets or sets the card view.
        /// </summary>
        internal SfCardView CardView { get; set; }

        /// <summary>
        /// Specifies whether the translation is allowed in animation.
        /// </summary>
        internal bool AllowTranslation { get; set; }

        /// <summary>
        /// Specifies whether the scaling is allowed in animation.
        /// </summary>
        internal bool AllowScaling { get; set; }

        /// <summary>
        /// Specifies whether the fading is allowed in animation.
        /// </summary>
        internal bool AllowFading { get; set; }

        /// <summary>
        /// Specifies whether the swiped card to be hided.
        /// </summary>
        internal bool HideOnDismissed { get; set; }
        #endregion
    }
}
