using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// An event argument class that holds the information about visible card index changed in <see cref="SfCardLayout"/>.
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
    public class VisibleCardIndexChangedEventArgs : EventArgs
    {
        #region Properties
        #region OldCard
        /// <summary>
        /// Gets the <see cref="SfCardView"/> which is swiped.
        /// </summary>
        public SfCardView OldCard { get; internal set; }
        #endregion

        #region NewCard
        /// <summary>
        /// Gets the current visible <see cref="SfCardView"/>.
        /// </summary>
        public SfCardView NewCard { get; internal set; }
        #endregion
        #endregion
    }
}
