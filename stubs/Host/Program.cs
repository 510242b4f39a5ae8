// Stands in for the phone's platform: runs the real App headless, prints each screen as text and takes taps and typing as lines on stdin.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using HeadlessPlatform;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

var work = new BlockingCollection<object>();
var input = new BlockingCollection<object>();
var itemViews = new ConditionalWeakTable<Element, Dictionary<object, Element>>();
Application app = null;
Popup popup = null;
List<string> output = null;
List<Hit> hits = null;
string lastLabel = null;
bool busy = false, inItem = false;

// The UI thread: the app's awaits resume on it, one at a time.
SynchronizationContext.SetSynchronizationContext(new MainThread(work));
HeadlessForms.Init();
foreach (var (message, side) in new[] { ("setLandscape", "landscape"), ("setPortrait", "portrait") })
    MessagingCenter.Subscribe<IPTV_PLAYER.Views.MediPlayerPage>(typeof(Hit), message, _ => Console.WriteLine($"(orientation: {side})"));
NavigationExtensions.PopupShown = p =>
{
    popup = p;
    p.Dismissed += (s, e) => { if (popup == p) popup = null; };
};
Run(() =>
{
    Application.Current = app = new IPTV_PLAYER.App();
    CurrentPage();
    app.SendStart();
});
new Thread(() =>
{
    for (string l; (l = Console.ReadLine()) != null;)
        input.Add(l);
    input.Add("quit");
}) { IsBackground = true }.Start();
while (true)
{
    Settle();
    object next;
    while (BlockingCollection<object>.TakeFromAny(new[] { work, input }, out next) == 0)
        Run((Action)next);
    string line = ((string)next).Trim();
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    if (line == "quit")
        Environment.Exit(0);
    Run(() => Do(line));
}

void Run(Action a)
{
    try { a(); }
    catch (Exception e)
    {
        e = e.GetBaseException();
        Console.WriteLine($"! unhandled {e.GetType().Name}: {e.Message} {e.StackTrace?.Split('\n').FirstOrDefault(f => f.Contains("IPTV_PLAYER"))?.Trim()}");
    }
}

void Observe(Task t) => t.ContinueWith(x => Run(() => throw x.Exception), CancellationToken.None,
    TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());

// Lets the app's work run until the screen stays the same for 300 ms and nothing is busy (at most 5 s), then prints it.
void Settle()
{
    var clock = System.Diagnostics.Stopwatch.StartNew();
    string last = null;
    long since = 0;
    while (clock.ElapsedMilliseconds < 5000)
    {
        long until = clock.ElapsedMilliseconds + 50;
        while (work.TryTake(out object a, (int)Math.Max(0, until - clock.ElapsedMilliseconds)))
            Run((Action)a);
        string now = Render();
        if (now != last)
            (last, since) = (now, clock.ElapsedMilliseconds);
        else if (clock.ElapsedMilliseconds - since >= 300 && !busy)
            break;
    }
    Console.WriteLine(last);
}

Page CurrentPage()
{
    var nav = app.MainPage.Navigation;
    if (nav.ModalStack.Count > 0)
        return nav.ModalStack.Last();
    if (!(app.MainPage is Shell shell))
        return nav.NavigationStack.LastOrDefault() ?? app.MainPage;
    // A renderer makes the page of the ShellContent shown.
    return shell.Navigation.NavigationStack.LastOrDefault()
        ?? ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
}

string Render()
{
    (output, hits, busy, lastLabel, inItem) = (new List<string>(), new List<Hit>(), false, null, false);
    try
    {
        var page = CurrentPage();
        // A renderer enables the pages it shows; only then do their alerts reach the platform.
        for (Element e = page; e is not null; e = e.Parent)
            if (e is Page shown)
                shown.IsPlatformEnabled = true;
        output.Add($"== {(string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title)} ==");
        var toolbar = page.ToolbarItems.ToList();
        if (page is TabbedPage tabs)
        {
            output.Add("tabs: " + string.Join(" ", tabs.Children.Select(c => $"[{c.Title}]" + (c == tabs.CurrentPage ? "*" : ""))));
            hits.AddRange(tabs.Children.Select(c => new Hit(2, c.Title, _ => SwitchTab(tabs, c))));
            page = tabs.CurrentPage;
            page.IsPlatformEnabled = true;
            toolbar.AddRange(page.ToolbarItems);
            output.Add($"-- {page.Title} --");
        }
        Walk(page);
        Menu("toolbar", toolbar);
        if (app.MainPage is Shell shell)
        {
            // Menu items, and the shell's own items when there is more than one to choose.
            var items = shell.Items.Select(i => (i, menu: i.GetType().GetProperty("MenuItem")?.GetValue(i) as MenuItem)).ToList();
            bool choice = items.Count(x => x.menu is null) > 1;
            Menu("menu", items.Where(x => x.menu is not null || choice)
                .Select(x => x.menu ?? new MenuItem { Text = x.i.Title, Command = new Command(() => shell.CurrentItem = x.i) }));
        }
        if (popup is not null)
        {
            output.Add("popup:");
            hits.Clear(); // the popup covers the page
            Walk(popup.Content);
        }
        lock (HeadlessForms.Alerts)
            foreach (var a in HeadlessForms.Alerts)
            {
                if (a == HeadlessForms.Alerts[0])
                    hits.Clear(); // an alert takes every touch until answered
                var buttons = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList();
                output.Add($"alert: {a.Title}: {a.Message} " + string.Join(" ", buttons.Select(b => $"[{b}]")));
                hits.AddRange(buttons.Select(b => new Hit(0, b, _ => HeadlessForms.AnswerAlert(b))));
            }
    }
    catch (Exception e)
    {
        output.Add($"! screen not readable: {e.GetBaseException().Message}");
    }
    return string.Join(Environment.NewLine, output) + Environment.NewLine;
}

void Menu(string name, IEnumerable<MenuItem> items)
{
    var list = items.ToList();
    if (list.Count > 0)
        output.Add(name + ": " + string.Join(" ", list.Select(m => $"[{m.Text}]")));
    hits.AddRange(list.Select(m => new Hit(5, m.Text, _ => ((IMenuItemController)m).Activate())));
}

void SwitchTab(TabbedPage tabs, Page page)
{
    var old = tabs.CurrentPage;
    tabs.CurrentPage = page;
    if (old == page)
        return;
    old?.SendDisappearing();
    page.SendAppearing();
}

void Walk(Element e)
{
    if (e is null || (e is VisualElement v && !v.IsVisible))
        return;
    var type = e.GetType();
    string text = type.GetProperty("Text")?.GetValue(e) as string;
    var flag = type.GetProperty("IsToggled") ?? type.GetProperty("IsChecked");
    switch (e)
    {
        case Label l:
            text ??= l.FormattedText?.ToString();
            if (string.IsNullOrEmpty(text))
                return;
            output.Add(lastLabel = text);
            if (!inItem && TapTarget(l) is View target)
                hits.Add(new Hit(7, text, _ => Tap(target)));
            return;
        case IButtonController b:
            bool enabled = ((VisualElement)e).IsEnabled;
            output.Add($"[{text}]" + (enabled ? "" : " (disabled)"));
            hits.Add(new Hit(1, text, _ => { if (enabled) b.SendClicked(); }));
            return;
        case InputView field:
            output.Add($"{field.Placeholder}: {text}");
            hits.Add(new Hit(9, field.Placeholder, t => field.Text = t));
            return;
        case RadioButton r:
            string content = (r.Content ?? r.Value)?.ToString();
            output.Add($"({(r.IsChecked ? "o" : " ")}) {content}");
            hits.Add(new Hit(3, content, _ => r.IsChecked = true));
            return;
        case ActivityIndicator a:
            busy |= a.IsRunning;
            if (a.IsRunning)
                output.Add("(busy)");
            return;
        case ListView list:
            Items(list, list.ItemsSource, list.ItemTemplate, (item, cell, i) => list.NotifyRowTapped(i, (Cell)cell));
            return;
        case ItemsView items:
            Items(items, items.ItemsSource, items.ItemTemplate, (item, view, i) =>
            {
                // Only single selection is set. A tap in Multiple mode, which a real
                // CollectionView adds to SelectedItems, changes nothing here.
                if (items is SelectableItemsView sel && sel.SelectionMode == SelectionMode.Single)
                    sel.SelectedItem = item;
            });
            return;
    }
    // Switches and check boxes: their state, named by their own text or the text before them.
    if (flag?.GetValue(e) is bool on)
    {
        output.Add($"{{{(on ? "on" : "off")}}} {text}".TrimEnd());
        hits.Add(new Hit(4, text ?? lastLabel, _ => flag.SetValue(e, !on)));
        return;
    }
    if (type.GetProperty("MediaPlayer")?.GetValue(e) is object player)
        output.Add($"(video: {player.GetType().GetProperty("State")?.GetValue(player)})");
    foreach (var child in ((IElementController)e).LogicalChildren.ToList())
        Walk(child);
}

// Each item made from the ItemTemplate (selector aware) with the item as BindingContext and the items view as parent.
void Items(Element view, IEnumerable source, DataTemplate template, Action<object, Element, int> select)
{
    var made = itemViews.GetValue(view, _ => new Dictionary<object, Element>(ReferenceEqualityComparer.Instance));
    var all = source?.Cast<object>().ToList() ?? new List<object>();
    Part((view as StructuredItemsView)?.Header, view);
    if (all.Count == 0)
        Part((view as ItemsView)?.EmptyView, view);
    for (int i = 0; i < all.Count; i++)
    {
        object item = all[i];
        if (!made.TryGetValue(item, out var element))
        {
            var t = template is DataTemplateSelector s ? s.SelectTemplate(item, view) : template;
            element = t?.CreateContent() as Element ?? (view is ListView ? new TextCell { Text = item?.ToString() } : new Label { Text = item?.ToString() });
            element.BindingContext = item;
            element.Parent = view;
            made[item] = element;
        }
        var (outer, first) = (output, hits.Count);
        (output, inItem) = (new List<string>(), true);
        var root = element is ViewCell cell ? cell.View : element as View;
        if (element is TextCell textCell)
            output.Add(textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " | " + textCell.Detail));
        Walk(root);
        string line = string.Join(" | ", output);
        (output, inItem) = (outer, false);
        output.Add("- " + line);
        int index = i;
        hits.Add(new Hit(6, line, _ => { select(item, element, index); Tap(root); }, hits.GetRange(first, hits.Count - first)));
    }
    Part((view as StructuredItemsView)?.Footer, view);
}

// A header, footer or empty view: text, or a view that takes the items view's BindingContext.
void Part(object part, Element view)
{
    if (part is string text)
        output.Add(text);
    if (part is Element element)
    {
        element.Parent ??= view;
        Walk(element);
    }
}

// The nearest view, from this one up to the page, that a tap gesture listens on.
View TapTarget(Element e)
{
    for (; e is not null && !(e is Page); e = e.Parent)
        if (e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            return v;
    return null;
}

// Runs the tap gestures of a view, or of the first content below it that has some.
void Tap(View v)
{
    while (v is not null && !v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
        v = (v as ContentView)?.Content ?? (v as Frame)?.Content ?? (v as SwipeView)?.Content;
    foreach (var g in v?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>())
        g.SendTapped(v);
}

// The first hit, by rank, whose text is TEXT, else the first that contains it.
Hit Find(IEnumerable<Hit> among, string text)
{
    var ranked = among.OrderBy(h => h.Rank).ToList();
    return ranked.FirstOrDefault(h => string.Equals(h.Text?.Trim(), text, StringComparison.OrdinalIgnoreCase))
        ?? ranked.FirstOrDefault(h => h.Text?.Contains(text, StringComparison.OrdinalIgnoreCase) == true);
}

void Do(string line)
{
    Render();
    string word = line.Split(' ')[0], rest = line.Substring(word.Length).Trim();
    int at = rest.LastIndexOf(" > "), eq = rest.IndexOf('=');
    var nav = app.MainPage.Navigation;
    string cancel;
    switch (word)
    {
        case "tap":
            // "tap ITEM > BUTTON" reaches a button inside one item of a list.
            var hit = at < 0 ? Find(hits.Where(h => h.Rank < 9), rest)
                : Find(Find(hits.Where(h => h.Rank == 6), rest.Substring(0, at))?.Inner ?? new List<Hit>(), rest.Substring(at + 3));
            if (hit is null)
                Console.WriteLine($"(nothing to tap called '{rest}')");
            hit?.Act(null);
            break;
        case "type":
            var field = eq < 0 ? null : Find(hits.Where(h => h.Rank == 9), rest.Substring(0, eq).Trim());
            if (field is null)
                Console.WriteLine("(no such field; type FIELD = TEXT, FIELD being its placeholder)");
            field?.Act(rest.Substring(eq + 1).TrimStart());
            break;
        case "back":
            lock (HeadlessForms.Alerts)
                cancel = HeadlessForms.Alerts.FirstOrDefault()?.Cancel;
            if (cancel is not null)
                HeadlessForms.AnswerAlert(cancel);
            else if (popup is not null)
                popup.Dismiss(null);
            else if (nav.ModalStack.Count > 0)
                Observe(nav.PopModalAsync());
            else if (nav.NavigationStack.Count > 1)
                Observe(app.MainPage is Shell shell ? shell.GoToAsync("..") : nav.PopAsync());
            else
                Console.WriteLine("(nothing to go back to)");
            break;
        case "clip":
            Observe(Xamarin.Essentials.Clipboard.SetTextAsync(rest));
            break;
        case "sleep":
            app.SendSleep();
            break;
        case "resume":
            app.SendResume();
            break;
        case "":
            break;
        default:
            Console.WriteLine("(unknown; use: tap TEXT | tap ITEM > BUTTON | type FIELD = TEXT | back | clip TEXT | sleep | resume | quit)");
            break;
    }
}

// Something on screen a line reaches; taps try ranks in order: alert, button, tab, radio, switch, menu, item, tappable text (9: field).
sealed record Hit(int Rank, string Text, Action<string> Act, List<Hit> Inner = null);

sealed class MainThread : SynchronizationContext
{
    readonly BlockingCollection<object> work;
    public MainThread(BlockingCollection<object> work) => this.work = work;
    /// <summary>
    /// Send is not overridden, so it runs the callback at once on the calling thread instead of
    /// queuing it for the UI thread.
    /// </summary>
    public override void Post(SendOrPostCallback d, object state) => work.Add((Action)(() => d(state)));
}
