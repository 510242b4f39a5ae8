namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Specifies the directions in which a <see cref="SfCardView"/> standing alone can be dismissed.
    /// </summary>
    public enum DismissDirection
    {
        /// <summary>
        /// Dismissed by a swipe towards the left.
        /// </summary>
        Left,

        /// <summary>
        /// Dismissed by a swipe towards the right.
        /// </summary>
        Right,

        /// <summary>
        /// Dismissed by a swipe towards either side.
        /// </summary>
        Both
    }
}
