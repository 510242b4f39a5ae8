using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.XForms.Core;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// An event argument class that holds the information about visible card being changed in <see cref="SfCardLayout"/>.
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
    public class VisibleCardIndexChangingEventArgs : CancelEventArgs
    {
        #region Properties
        #region OldCard
        /// <summary>
        /// Gets the <see cref="SfCardView"/> being swiped.
        /// </summary>
        public SfCardView OldCard { get; internal set; }
        #endregion

        #region NewCard
        /// <summary>
        /// Gets the next <see cref="SfCardView"/> to be swiped.
        /// </summary>
        public SfCardView NewCard { get; internal set; }
        #endregion
        #endregion
    }
}
