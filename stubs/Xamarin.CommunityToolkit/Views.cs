// Stand-in for Xamarin.CommunityToolkit (not served here): state layout, state views and popups.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]
[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.Converters")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum LayoutState { None, Loading, Saving, Success, Error, Empty, Custom }

    /// <summary>
    /// Attached to a layout: shows the StateView matching CurrentState as its only child, or its own children when none matches.
    /// </summary>
    public static class StateLayout
    {
        public static readonly BindableProperty CurrentStateProperty = BindableProperty.CreateAttached("CurrentState", typeof(LayoutState), typeof(StateLayout), LayoutState.None, propertyChanged: (b, o, n) => Apply(b));
        public static readonly BindableProperty CustomStateProperty = BindableProperty.CreateAttached("CustomState", typeof(string), typeof(StateLayout), null, propertyChanged: (b, o, n) => Apply(b));
        /// <summary>
        /// Nothing in this stub reads this property, so state changes are never animated. In the
        /// toolkit, a true value fades the layout's children while it switches state.
        /// </summary>
        public static readonly BindableProperty AnimateStateChangesProperty = BindableProperty.CreateAttached("AnimateStateChanges", typeof(bool), typeof(StateLayout), true);
        public static readonly BindableProperty StateViewsProperty = BindableProperty.CreateAttached("StateViews", typeof(IList<StateView>), typeof(StateLayout), null, defaultValueCreator: b =>
        {
            // The XAML fills the views after CurrentState may already be set, so each change re-applies the state.
            var views = new ObservableCollection<StateView>();
            views.CollectionChanged += (s, e) => Apply(b);
            return views;
        });
        static readonly BindableProperty OriginalChildrenProperty = BindableProperty.CreateAttached("OriginalChildren", typeof(List<View>), typeof(StateLayout), null);

        public static LayoutState GetCurrentState(BindableObject b) => (LayoutState)b.GetValue(CurrentStateProperty);
        public static void SetCurrentState(BindableObject b, LayoutState value) => b.SetValue(CurrentStateProperty, value);
        public static string GetCustomState(BindableObject b) => (string)b.GetValue(CustomStateProperty);
        public static void SetCustomState(BindableObject b, string value) => b.SetValue(CustomStateProperty, value);
        public static bool GetAnimateStateChanges(BindableObject b) => (bool)b.GetValue(AnimateStateChangesProperty);
        public static void SetAnimateStateChanges(BindableObject b, bool value) => b.SetValue(AnimateStateChangesProperty, value);
        public static IList<StateView> GetStateViews(BindableObject b) => (IList<StateView>)b.GetValue(StateViewsProperty);

        static void Apply(BindableObject b)
        {
            if (b is not Layout<View> layout)
                return;
            LayoutState state = GetCurrentState(layout);
            StateView shown = GetStateViews(layout).FirstOrDefault(v => v.StateKey == state && (state != LayoutState.Custom || v.CustomStateKey == GetCustomState(layout)));
            if (shown != null && layout.Children.Count == 1 && layout.Children[0] == shown)
                return;
            var original = (List<View>)layout.GetValue(OriginalChildrenProperty);
            if (original == null)
                layout.SetValue(OriginalChildrenProperty, original = layout.Children.Where(c => c is not StateView).ToList());
            layout.Children.Clear();
            // Being the layout's child gives the state view the layout's BindingContext.
            foreach (View child in shown != null ? new List<View> { shown } : original)
                layout.Children.Add(child);
        }
    }

    public class StateView : ContentView
    {
        public static readonly BindableProperty StateKeyProperty = BindableProperty.Create(nameof(StateKey), typeof(LayoutState), typeof(StateView), LayoutState.None);
        public static readonly BindableProperty CustomStateKeyProperty = BindableProperty.Create(nameof(CustomStateKey), typeof(string), typeof(StateView), null);

        public LayoutState StateKey { get => (LayoutState)GetValue(StateKeyProperty); set => SetValue(StateKeyProperty, value); }
        public string CustomStateKey { get => (string)GetValue(CustomStateKeyProperty); set => SetValue(CustomStateKeyProperty, value); }
    }

    public class PopupDismissedEventArgs : EventArgs
    {
        public PopupDismissedEventArgs(object result) => Result = result;
        public object Result { get; }
    }

    /// <summary>
    /// A view shown over the page through ShowPopupAsync; Dismiss closes it with a result.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class Popup : VisualElement
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Popup), null, propertyChanged: (b, o, n) => ((Popup)b).OnContentChanged((View)o, (View)n));
        /// <summary>
        /// Nothing in this stub reads Size. In the toolkit it sets the size of the popup that is
        /// shown.
        /// </summary>
        public static readonly BindableProperty SizeProperty = BindableProperty.Create(nameof(Size), typeof(Size), typeof(Popup), default(Size));

        internal TaskCompletionSource<object> Result;

        public event EventHandler<PopupDismissedEventArgs> Dismissed;

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Size Size { get => (Size)GetValue(SizeProperty); set => SetValue(SizeProperty, value); }

        public void Dismiss(object result)
        {
            Result?.TrySetResult(result);
            Dismissed?.Invoke(this, new PopupDismissedEventArgs(result));
        }

        void OnContentChanged(View oldContent, View newContent)
        {
            if (oldContent != null)
                oldContent.Parent = null;
            if (newContent != null)
            {
                newContent.Parent = this;
                SetInheritedBindingContext(newContent, BindingContext);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Content != null)
                SetInheritedBindingContext(Content, BindingContext);
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    using Xamarin.CommunityToolkit.UI.Views;

    public static class NavigationExtensions
    {
        /// <summary>
        /// Called with each popup shown, so the host can display it and close it.
        /// </summary>
        public static Action<Popup> PopupShown;

        /// <summary>
        /// Shows the popup over the app and completes with the result given to Dismiss.
        /// </summary>
        public static Task<object> ShowPopupAsync(this INavigation navigation, Popup popup)
        {
            // This stub draws nothing. It only parents the popup to the main page and passes it to
            // PopupShown, and the task stays pending until Dismiss is called. The toolkit displays
            // the popup natively.
            popup.Result = new TaskCompletionSource<object>();
            popup.Parent = Application.Current?.MainPage;
            PopupShown?.Invoke(popup);
            return popup.Result.Task;
        }
    }
}
