namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Specifies the direction in which the visible card of <see cref="SfCardLayout"/> is swiped away.
    /// </summary>
    public enum CardSwipeDirection
    {
        /// <summary>
        /// Cards are swiped towards the left.
        /// </summary>
        Left,

        /// <summary>
        /// Cards are swiped towards the right.
        /// </summary>
        Right
    }
}
