using Syncfusion.XForms.Core;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// An event argument class that holds the information about card being dismissing in <see cref="SfCardView"/>.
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
    public class DismissingEventArgs : CancelEventArgs
    {
        #region Properties
        #region DismissDirection
        /// <summary>
        /// Gets the direction of card being dismissed.
        /// </summary>
        public DismissDirection DismissDirection { get; internal set; }
        #endregion
        #endregion
    }
}
