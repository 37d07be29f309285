// Stand-in for the phone's screen and touch, the part of Xamarin.Forms.Platform.Android that shows the app's pages
// (the Shell renderer, the modal container, the dialogs). The console is the screen: after each change the page
// shown is printed (its route and title, then its labels, entries, buttons, switches, pickers and list items in
// the order they appear, any open dialog, and the Shell's tab bar). Touches come as calls (Tap, Type, Pick, Back)
// or as typed lines (Touch): "tap <text or x:Name>", "type <x:Name> <text>", "pick <x:Name> <item>", "back",
// "show". All of it runs on the main thread; RunUntil runs the main thread's queue for a caller (a test) that is
// the main thread itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Xamarin.Forms.Internals;
using Context = Android.Content.Context;

namespace Xamarin.Forms.Platform.Android
{
    public static class Phone
    {
        const string ActionSheetSignalName = "Xamarin.ShowActionSheet";
        const string PromptSignalName = "Xamarin.SendPrompt";

        static readonly HashSet<string> s_quietProperties = new HashSet<string>
        {
            "X", "Y", "Width", "Height", "Bounds", "Opacity", "TranslationX", "TranslationY", "Scale", "ScaleX",
            "ScaleY", "Rotation", "RotationX", "RotationY", "AnchorX", "AnchorY", "Renderer", "IsPlatformEnabled",
            "IsNativeStateConsistent", "Batched", "Padding", "Margin", "ContainerArea",
        };

        static readonly object s_subscriber = new object();
        static readonly List<Dialog> s_dialogs = new List<Dialog>();
        static readonly HashSet<object> s_observed = new HashSet<object>();
        static readonly Dictionary<ItemsView, List<KeyValuePair<object, View>>> s_realised =
            new Dictionary<ItemsView, List<KeyValuePair<object, View>>>();
        static readonly Dictionary<(ItemsView, DataTemplate), View> s_realisedTemplates = new Dictionary<(ItemsView, DataTemplate), View>();
        static readonly HashSet<Cell> s_appearedCells = new HashSet<Cell>();

        static FormsAppCompatActivity s_activity;
        static Application s_application;
        static Page s_root;
        static Page s_shown;
        static Page s_shownInner;
        static List<Target> s_targets = new List<Target>();
        static int s_redrawPending;
        static bool s_subscribed;

        /// <summary>Where the screen is printed; the console unless set.</summary>
        public static TextWriter Out { get; set; }

        /// <summary>The screen as last printed.</summary>
        public static string Text { get; private set; } = "";

        /// <summary>The page shown (the top modal page, else the Shell's current page, else MainPage).</summary>
        public static Page CurrentPage => s_shown;

        // --- starting ---

        // Each start of the app is a new process on a phone: what the last one left is dropped.
        internal static void Reset()
        {
            MainLoop.Reset();
            foreach (var observed in s_observed)
                Unobserve(observed);
            s_observed.Clear();
            s_realised.Clear();
            s_realisedTemplates.Clear();
            s_appearedCells.Clear();
            s_dialogs.Clear();
            s_targets = new List<Target>();
            s_activity = null;
            s_application = null;
            s_root = null;
            s_shown = null;
            s_shownInner = null;
            s_redrawPending = 0;
            Text = "";
            if (s_subscribed)
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(s_subscriber, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(s_subscriber, ActionSheetSignalName);
                MessagingCenter.Unsubscribe<Page, PromptArguments>(s_subscriber, PromptSignalName);
                s_subscribed = false;
            }
            Application.ClearCurrent();
        }

        internal static void Load(FormsAppCompatActivity activity, Application application)
        {
            s_activity = activity;
            s_application = application;
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage) && sender == s_application)
                    RequestRedraw();
            };
            application.ModalPushed += (sender, e) => RequestRedraw();
            application.ModalPopped += (sender, e) => RequestRedraw();

            // Page.DisplayAlert, DisplayActionSheet and DisplayPromptAsync reach the platform as messages.
            MessagingCenter.Subscribe<Page, AlertArguments>(s_subscriber, Page.AlertSignalName,
                (page, arguments) => MainLoop.Post(() => OpenDialog(Dialog.ForAlert(arguments))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_subscriber, ActionSheetSignalName,
                (page, arguments) => MainLoop.Post(() => OpenDialog(Dialog.ForActionSheet(arguments))));
            MessagingCenter.Subscribe<Page, PromptArguments>(s_subscriber, PromptSignalName,
                (page, arguments) => MainLoop.Post(() => OpenDialog(Dialog.ForPrompt(arguments))));
            s_subscribed = true;

            RequestRedraw();
        }

        // --- the main thread ---

        /// <summary>Runs the main thread's queue on the calling thread until the condition holds (true) or the time
        /// is up (false). The calling thread becomes the main thread.</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout) => MainLoop.RunUntil(condition, timeout);

        /// <summary>Runs the main thread's queue until the screen shows the text (true) or the time is up (false).</summary>
        public static bool WaitFor(string textOnScreen, TimeSpan timeout) =>
            RunUntil(() => Text.Contains(textOnScreen), timeout);

        /// <summary>The launcher's loop: runs the main thread's queue until Quit.</summary>
        public static void Run() => MainLoop.Loop();

        /// <summary>Ends Run once the main thread has had nothing to do for the given time.</summary>
        public static void Quit(TimeSpan whenQuietFor) => MainLoop.QuitWhenQuiet(whenQuietFor);

        // --- the screen ---

        static void RequestRedraw()
        {
            if (Interlocked.Exchange(ref s_redrawPending, 1) == 0)
                MainLoop.PostForGeneration(MainLoop.Generation, Redraw);
        }

        static void Redraw()
        {
            Interlocked.Exchange(ref s_redrawPending, 0);
            var text = Render();
            if (text != Text)
            {
                Text = text;
                Print(text);
            }
        }

        static void Print(string text)
        {
            var writer = Out ?? Console.Out;
            writer.WriteLine();
            writer.Write(text);
            writer.Flush();
        }

        /// <summary>Prints the screen (as "show" does) and returns it.</summary>
        public static string Show()
        {
            return OnMainThread(() =>
            {
                Interlocked.Exchange(ref s_redrawPending, 0);
                Text = Render();
                Print(Text);
                return Text;
            });
        }

        static string Render()
        {
            var lines = new List<string>();
            var targets = new List<Target>();
            var seen = new HashSet<object>();
            var root = s_application?.MainPage;
            if (root != s_root)
                ChangeRoot(root);
            if (root == null)
            {
                s_targets = targets;
                return "== (no page) ==\n";
            }

            var page = ShownPage(root);
            if (page != s_shown)
            {
                var old = s_shown;
                s_shown = page;
                if (old != null)
                    ((IPageController)old).SendDisappearing();
                if (page != null)
                {
                    // Its renderers first, then its layout on the screen, then Appearing.
                    new Walker(lines, targets, seen).Walk(page, true);
                    LayOut(page);
                    ((IPageController)page).SendAppearing();
                }
                lines.Clear();
                targets.Clear();
            }
            else if (Innermost(page) != s_shownInner)
            {
                // A page pushed or popped inside the NavigationPage shown.
                if (s_shownInner != null)
                    ((IPageController)s_shownInner).SendDisappearing();
                if (Innermost(page) is Page inner)
                    ((IPageController)inner).SendAppearing();
            }
            s_shownInner = Innermost(page);

            Observe(root, seen);
            if (root is Shell shell)
                ObserveShell(shell, seen);
            lines.Add(Header(root, page));
            if (page != null)
                new Walker(lines, targets, seen).Walk(page, true);

            for (int i = 0; i < s_dialogs.Count; i++)
            {
                var dialog = s_dialogs[i];
                lines.Add(dialog.Describe());
                foreach (var button in dialog.Buttons)
                    targets.Add(new Target { Text = button.Key, Dialog = dialog, Action = button.Value, IsDialog = true });
            }

            var tabs = TabBar(root as Shell, page);
            if (tabs.Count > 0)
            {
                var current = (root as Shell).CurrentItem.CurrentItem;
                lines.Add("  Tabs: " + string.Join(" | ", tabs.Select(t => t == current ? t.Title + " (current)" : t.Title)));
                foreach (var tab in tabs)
                {
                    var section = tab;
                    // A tab's name is its page's route, so of two tabs with one title either can be touched.
                    targets.Add(new Target { Text = section.Title, Name = section.CurrentItem?.Route, Action = () => SelectTab(section), IsTab = true });
                }
            }

            foreach (var observed in s_observed.Where(o => !seen.Contains(o)).ToList())
            {
                Unobserve(observed);
                s_observed.Remove(observed);
            }
            s_targets = targets;
            return string.Join("\n", lines) + "\n";
        }

        static void ChangeRoot(Page root)
        {
            var old = s_root;
            s_root = root;
            if (old != null)
                ((IPageController)old).SendDisappearing();
            if (root != null)
            {
                if (Platform.GetRenderer(root) == null)
                    Platform.CreateRendererWithContext(root, s_activity);
                ((IPageController)root).SendAppearing();
            }
        }

        static Page ShownPage(Page root)
        {
            var modals = root.Navigation.ModalStack;
            if (modals.Count > 0)
                return modals[modals.Count - 1];
            if (!(root is Shell shell))
                return root;
            var content = shell.CurrentItem?.CurrentItem?.CurrentItem;
            if (content == null)
                return null;
            // The Shell renderer realises the current ShellContent's page (ContentTemplate) when it shows it.
            var page = shell.CurrentPage ?? ((IShellContentController)content).GetOrCreateContent();
            return shell.CurrentPage ?? page;
        }

        static Page Innermost(Page page)
        {
            while (page is NavigationPage navigation && navigation.CurrentPage != null)
                page = navigation.CurrentPage;
            return page;
        }

        // The page fills the screen; a NavigationPage's renderer then lays out its own area.
        static void LayOut(Page page)
        {
            var metrics = s_activity.Resources.DisplayMetrics;
            // The page gets the whole screen, in device-independent units: the pixel size divided
            // by the density. Nothing is taken off for the status bar or the navigation bar, as it
            // is on a phone.
            page.Layout(new Rectangle(0, 0, metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density));
            Platform.GetRenderer(page)?.View.Layout(0, 0, metrics.WidthPixels, metrics.HeightPixels);
        }

        static string Header(Page root, Page page)
        {
            string where = root is Shell shell ? shell.CurrentState?.Location?.ToString() : null;
            var shownPage = page is NavigationPage navigation ? navigation.CurrentPage : page;
            if (string.IsNullOrEmpty(where))
                where = shownPage?.GetType().Name ?? "(no page)";
            return string.IsNullOrEmpty(shownPage?.Title) ? "== " + where + " ==" : "== " + where + " - " + shownPage.Title + " ==";
        }

        static List<ShellSection> TabBar(Shell shell, Page page)
        {
            var tabs = new List<ShellSection>();
            if (shell?.CurrentItem == null || page == null || shell.Navigation.ModalStack.Count > 0 || !Shell.GetTabBarIsVisible(page))
                return tabs;
            tabs.AddRange(shell.CurrentItem.Items.Where(section => section.IsVisible));
            if (tabs.Count < 2)
                tabs.Clear();
            return tabs;
        }

        // --- watching the elements shown ---

        static void Observe(object target, HashSet<object> seen)
        {
            seen.Add(target);
            if (!s_observed.Add(target))
                return;
            if (target is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += OnObservedPropertyChanged;
            if (target is INotifyCollectionChanged collection)
                collection.CollectionChanged += OnObservedCollectionChanged;
            if (target is Element element)
            {
                element.ChildAdded += OnObservedChildrenChanged;
                element.ChildRemoved += OnObservedChildrenChanged;
            }
            if (target is Shell shell)
                shell.Navigated += OnShellNavigated;
        }

        static void Unobserve(object target)
        {
            if (target is INotifyPropertyChanged notifying)
                notifying.PropertyChanged -= OnObservedPropertyChanged;
            if (target is INotifyCollectionChanged collection)
                collection.CollectionChanged -= OnObservedCollectionChanged;
            if (target is Element element)
            {
                element.ChildAdded -= OnObservedChildrenChanged;
                element.ChildRemoved -= OnObservedChildrenChanged;
            }
            if (target is Shell shell)
                shell.Navigated -= OnShellNavigated;
        }

        static void ObserveShell(Shell shell, HashSet<object> seen)
        {
            foreach (var item in shell.Items)
            {
                Observe(item, seen);
                foreach (var section in item.Items)
                    Observe(section, seen);
            }
        }

        static void OnObservedPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == null || !s_quietProperties.Contains(e.PropertyName))
                RequestRedraw();
        }

        static void OnObservedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => RequestRedraw();

        static void OnObservedChildrenChanged(object sender, ElementEventArgs e) => RequestRedraw();

        static void OnShellNavigated(object sender, ShellNavigatedEventArgs e) => RequestRedraw();

        // --- the walk over the page shown, in the order of the screen ---

        sealed class Walker
        {
            readonly List<string> _lines;
            readonly List<Target> _targets;
            readonly HashSet<object> _seen;

            public Walker(List<string> lines, List<Target> targets, HashSet<object> seen)
            {
                _lines = lines;
                _targets = targets;
                _seen = seen;
            }

            // Invisible parts are walked too (their renderers exist on a phone), but show nothing.
            public void Walk(Element element, bool visible)
            {
                if (element is VisualElement visual)
                {
                    if (Platform.GetRenderer(visual) == null)
                        Platform.CreateRendererWithContext(visual, s_activity);
                    visible = visible && visual.IsVisible;
                }
                Observe(element, _seen);
                if (visible)
                    AddName(element);

                switch (element)
                {
                    case NavigationPage navigation:
                        if (navigation.CurrentPage != null)
                            Walk(navigation.CurrentPage, visible);
                        return;
                    case TabbedPage tabbed:
                        if (tabbed.CurrentPage != null)
                            Walk(tabbed.CurrentPage, visible);
                        return;
                    case Label label:
                        WalkLabel(label, visible);
                        return;
                    case InputView input when input is Entry || input is Editor || input is SearchBar:
                        Show(visible, element, null, DescribeInput(input));
                        return;
                    case Button button:
                        Show(visible, element, button.Text, "[ " + button.Text + " ]" + Disabled(button));
                        return;
                    case Switch toggle:
                        Show(visible, element, null, "Switch " + NameOf(toggle) + ": " + (toggle.IsToggled ? "on" : "off"));
                        return;
                    case CheckBox check:
                        Show(visible, element, null, "CheckBox " + NameOf(check) + ": " + (check.IsChecked ? "checked" : "unchecked"));
                        return;
                    case Picker picker:
                        Observe(picker.Items, _seen);
                        Show(visible, element, picker.Title, "Picker " + NameOf(picker) + " \"" + picker.Title + "\": " + SelectedText(picker));
                        return;
                    case ListView list:
                        WalkListView(list, visible);
                        return;
                    case ItemsView items:
                        WalkItemsView(items, visible);
                        return;
                }

                if (element is View view && IsButtonLike(view, out var text))
                {
                    // A button drawn by its own views (SfButton): its text once (its inner views are walked only for
                    // their renderers), or, when it has no text, what its own content shows.
                    if (text.Length > 0)
                    {
                        Show(visible, element, text, "[ " + text + " ]" + Disabled(view));
                        WalkChildren(element, false);
                        return;
                    }
                    var pieces = new List<string>();
                    new Walker(pieces, _targets, _seen).WalkChildren(element, visible);
                    Show(visible, element, null, "[ " + string.Join(" | ", pieces.Select(p => p.Trim())) + " ]" + Disabled(view));
                    return;
                }
                if (element is View onOff && OnOffProperty(onOff) is PropertyInfo isOn)
                {
                    Show(visible, element, null, "Switch " + NameOf(onOff) + ": " + (Equals(isOn.GetValue(onOff), true) ? "on" : "off"));
                    WalkChildren(element, false);
                    return;
                }
                if (element is Layout<View> layout && ItemsSourceOf(layout) is IEnumerable source)
                {
                    WalkItemsLayout(layout, source, visible);
                    return;
                }
                // The Shell's navigation bar shows the page's TitleView (a child of the page, not a logical one).
                if (element is Page page && Shell.GetTitleView(page) is View titleView)
                    Walk(titleView, visible && Shell.GetNavBarIsVisible(page));
                WalkChildren(element, visible);
            }

            public void WalkChildren(Element element, bool visible)
            {
                IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
                if (element is Grid)
                    children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
                foreach (var child in children.ToList())
                    Walk(child, visible);
            }

            void WalkLabel(Label label, bool visible)
            {
                var formatted = label.FormattedText;
                if (formatted != null)
                {
                    Observe(formatted, _seen);
                    foreach (var span in formatted.Spans)
                    {
                        Observe(span, _seen);
                        if (visible && !string.IsNullOrEmpty(span.Text))
                            _targets.Add(new Target { Element = span, Text = span.Text });
                    }
                }
                var text = formatted != null ? string.Concat(formatted.Spans.Select(s => s.Text)) : label.Text;
                if (!string.IsNullOrWhiteSpace(text))
                    Show(visible, label, text, text.Trim().Replace("\r\n", "\n").Replace("\n", "\n    "));
            }

            void WalkListView(ListView list, bool visible)
            {
                Observe(list.ItemsSource as INotifyCollectionChanged ?? (object)list, _seen);
                WalkHeaderFooter(list.Header, visible);
                var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                if (list.IsGroupingEnabled)
                {
                    for (int g = 0; g < cells.Count; g++)
                    {
                        var group = cells.GetGroup(g);
                        WalkCell(list, cells[g], visible, group.Name);
                        for (int i = 0; i < group.Count; i++)
                            WalkCell(list, group[i], visible, null);
                    }
                }
                else
                {
                    for (int i = 0; i < cells.Count; i++)
                        WalkCell(list, cells[i], visible, null);
                }
                WalkHeaderFooter(list.Footer, visible);
            }

            void WalkHeaderFooter(object headerOrFooter, bool visible)
            {
                if (headerOrFooter is View view && view.Parent != null)
                    Walk(view, visible);
                else if (headerOrFooter is string text)
                    Show(visible, null, text, text);
            }

            void WalkCell(ListView list, Cell cell, bool visible, string groupName)
            {
                if (cell == null)
                    return;
                Observe(cell, _seen);
                // Each cell gets ItemAppearing once, the first time it is walked, and
                // ItemDisappearing never. s_appearedCells is cleared only by Reset. On Android
                // these events follow the cells as they scroll in and out of sight.
                if (s_appearedCells.Add(cell))
                    list.SendCellAppearing(cell);
                var pieces = new List<string>();
                var inner = new Walker(pieces, _targets, _seen);
                switch (cell)
                {
                    case ViewCell viewCell when viewCell.View != null:
                        inner.Walk(viewCell.View, visible);
                        break;
                    case TextCell textCell:
                        inner.Show(visible, textCell, textCell.Text, textCell.Text);
                        inner.Show(visible, textCell, textCell.Detail, textCell.Detail);
                        break;
                    case SwitchCell switchCell:
                        inner.Show(visible, switchCell, switchCell.Text, "Switch " + switchCell.Text + ": " + (switchCell.On ? "on" : "off"));
                        break;
                    case EntryCell entryCell:
                        inner.Show(visible, entryCell, entryCell.Label, entryCell.Label + ": " + entryCell.Text);
                        break;
                }
                if (visible && pieces.Count > 0)
                    _lines.Add((groupName != null ? "  # " : "  - ") + string.Join(" | ", pieces.Select(p => p.Trim())));
            }

            // CollectionView and CarouselView: the platform realises their items from ItemsSource and ItemTemplate.
            void WalkItemsView(ItemsView view, bool visible)
            {
                Observe(view.ItemsSource as INotifyCollectionChanged ?? (object)view, _seen);
                var structured = view as StructuredItemsView;
                if (structured != null)
                    WalkHeaderFooter(Realise(view, structured.Header, structured.HeaderTemplate), visible);
                var realised = RealiseItems(view);
                foreach (var pair in realised)
                    WalkItem(pair.Value, visible);
                if (realised.Count == 0)
                    WalkHeaderFooter(Realise(view, view.EmptyView, view.EmptyViewTemplate), visible);
                if (structured != null)
                    WalkHeaderFooter(Realise(view, structured.Footer, structured.FooterTemplate), visible);
            }

            // A layout whose children are realised from an ItemsSource (BindableLayout, SfListView): each child
            // that stands for an item is one line.
            void WalkItemsLayout(Layout layout, IEnumerable source, bool visible)
            {
                Observe(source, _seen);
                var items = new HashSet<object>(source.Cast<object>().Where(i => i != null));
                IEnumerable<Element> children = ((IElementController)layout).LogicalChildren;
                if (layout is Grid)
                    children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
                foreach (var child in children.ToList())
                {
                    if (child is View item && item.BindingContext != null && items.Contains(item.BindingContext))
                        WalkItem(item, visible);
                    else
                        Walk(child, visible);
                }
            }

            void WalkItem(View item, bool visible)
            {
                var pieces = new List<string>();
                new Walker(pieces, _targets, _seen).Walk(item, visible);
                if (visible && item.IsVisible && pieces.Count > 0)
                    _lines.Add("  - " + string.Join(" | ", pieces.Select(p => p.Trim())));
            }

            void Show(bool visible, object element, string text, string line)
            {
                if (!visible || line == null)
                    return;
                _lines.Add("  " + line);
                if (!string.IsNullOrEmpty(text))
                    _targets.Add(new Target { Element = element, Text = text });
            }

            void AddName(Element element)
            {
                var name = NameOf(element);
                if (name.Length > 0)
                    _targets.Add(new Target { Element = element, Name = name });
            }
        }

        static string DescribeInput(InputView input)
        {
            string kind = input is Editor ? "Editor" : input is SearchBar ? "SearchBar" : "Entry";
            string placeholder = input is Entry entry ? entry.Placeholder : input is Editor editor ? editor.Placeholder
                : ((SearchBar)input).Placeholder;
            string text = TextOf(input) ?? "";
            if (input is Entry secret && secret.IsPassword)
                text = new string('*', text.Length);
            var name = NameOf(input);
            return kind + (name.Length > 0 ? " " + name : "") + (string.IsNullOrEmpty(placeholder) ? "" : " \"" + placeholder + "\"")
                + ": " + text + Disabled(input);
        }

        static string TextOf(InputView input) =>
            input is Entry entry ? entry.Text : input is Editor editor ? editor.Text : ((SearchBar)input).Text;

        static string Disabled(VisualElement element) => element.IsEnabled ? "" : " (disabled)";

        static string SelectedText(Picker picker) =>
            picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "";

        // An element's x:Name (the XAML sets StyleId to it), else its AutomationId.
        static string NameOf(Element element) =>
            !string.IsNullOrEmpty(element.StyleId) ? element.StyleId : element.AutomationId ?? "";

        static readonly Dictionary<Type, PropertyInfo> s_buttonTexts = new Dictionary<Type, PropertyInfo>();
        static readonly Dictionary<Type, PropertyInfo> s_onOffs = new Dictionary<Type, PropertyInfo>();

        // A view with a Text and a Command of its own (SfButton) is a button.
        static bool IsButtonLike(View view, out string text)
        {
            var type = view.GetType();
            if (!s_buttonTexts.TryGetValue(type, out var textProperty))
            {
                textProperty = type.GetProperty("Text", BindingFlags.Public | BindingFlags.Instance);
                var commandProperty = type.GetProperty("Command", BindingFlags.Public | BindingFlags.Instance);
                if (textProperty?.PropertyType != typeof(string) || commandProperty == null
                    || !typeof(ICommand).IsAssignableFrom(commandProperty.PropertyType))
                    textProperty = null;
                s_buttonTexts[type] = textProperty;
            }
            text = textProperty == null ? null : (string)textProperty.GetValue(view) ?? "";
            return textProperty != null;
        }

        // A view with a writable bool IsOn (SfSwitch) is a switch.
        static PropertyInfo OnOffProperty(View view)
        {
            var type = view.GetType();
            if (!s_onOffs.TryGetValue(type, out var property))
            {
                property = type.GetProperty("IsOn", BindingFlags.Public | BindingFlags.Instance);
                if (property == null || !property.CanWrite || (property.PropertyType != typeof(bool) && property.PropertyType != typeof(bool?)))
                    property = null;
                s_onOffs[type] = property;
            }
            return property;
        }

        static IEnumerable ItemsSourceOf(Layout layout)
        {
            var source = BindableLayout.GetItemsSource(layout);
            if (source != null)
                return source;
            var property = layout.GetType().GetProperty("ItemsSource", BindingFlags.Public | BindingFlags.Instance);
            return property != null && typeof(IEnumerable).IsAssignableFrom(property.PropertyType)
                ? property.GetValue(layout) as IEnumerable : null;
        }

        // A header, footer or empty view of an ItemsView: a view, a text, or content shown through its template.
        static object Realise(ItemsView view, object content, DataTemplate template)
        {
            if (content is View existing)
            {
                if (existing.Parent == null)
                    view.AddLogicalChild(existing);
                return existing;
            }
            if (template == null)
                return content?.ToString();
            if (!s_realisedTemplates.TryGetValue((view, template), out var created))
            {
                created = template.CreateContent() as View;
                if (created == null)
                    return null;
                created.BindingContext = content ?? view.BindingContext;
                view.AddLogicalChild(created);
                s_realisedTemplates[(view, template)] = created;
            }
            return created;
        }

        // One view per item of ItemsSource, kept while its item stays.
        static List<KeyValuePair<object, View>> RealiseItems(ItemsView view)
        {
            if (!s_realised.TryGetValue(view, out var kept))
                kept = new List<KeyValuePair<object, View>>();
            var result = new List<KeyValuePair<object, View>>();
            foreach (var item in view.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                // Every item gets its view at once, and keeps it while an equal item stays in
                // ItemsSource. A CollectionView on Android realises and recycles views only for
                // the items scrolled into sight, so item views here live longer and all exist
                // together.
                int index = kept.FindIndex(p => Equals(p.Key, item));
                if (index >= 0)
                {
                    result.Add(kept[index]);
                    kept.RemoveAt(index);
                    continue;
                }
                var template = view.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : view.ItemTemplate;
                var created = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                created.BindingContext = item;
                view.AddLogicalChild(created);
                result.Add(new KeyValuePair<object, View>(item, created));
            }
            foreach (var gone in kept)
                view.RemoveLogicalChild(gone.Value);
            s_realised[view] = result;
            return result;
        }

        // --- touches ---

        sealed class Target
        {
            public object Element;
            public string Text;
            public string Name;
            public Dialog Dialog;
            public Action Action;
            public bool IsDialog;
            public bool IsTab;
        }

        /// <summary>A touch on the element whose text or x:Name is given: an open dialog's button first, then the page
        /// (the nearest Button, tap gesture, switch, picker or list item at or above the element), then a tab.</summary>
        public static bool Tap(string textOrName) => OnMainThread(() =>
        {
            Refresh();
            var wanted = Normalise(textOrName);
            var matches = s_targets.Where(t => Matches(t, wanted, StringComparison.Ordinal)).ToList();
            if (matches.Count == 0)
                matches = s_targets.Where(t => Matches(t, wanted, StringComparison.OrdinalIgnoreCase)).ToList();
            var ordered = matches.Where(t => t.IsDialog).Reverse()
                .Concat(matches.Where(t => !t.IsDialog && !t.IsTab))
                .Concat(matches.Where(t => t.IsTab));
            foreach (var target in ordered)
            {
                if (target.Action != null)
                {
                    if (target.Dialog != null)
                        CloseDialog(target.Dialog);
                    target.Action();
                    RequestRedraw();
                    return true;
                }
                if (TapElement(target.Element))
                {
                    RequestRedraw();
                    return true;
                }
            }
            Say(matches.Count == 0 ? "nothing on the screen is \"" + textOrName + "\"" : "\"" + textOrName + "\" does not respond to a touch");
            return false;
        });

        static bool TapElement(object start)
        {
            if (start is Span span && TapGestures(span).Any())
            {
                Element label = span.Parent;
                while (label != null && !(label is Label))
                    label = label.Parent;
                foreach (var gesture in TapGestures(span).ToList())
                    gesture.SendTapped(label as View);
                return true;
            }
            var element = start as Element;
            while (element != null && !(element is Page))
            {
                if (element is VisualElement visual && !visual.IsEnabled)
                    return true; // a disabled view takes the touch and does nothing
                switch (element)
                {
                    case Button button:
                        ((IButtonController)button).SendPressed();
                        ((IButtonController)button).SendReleased();
                        ((IButtonController)button).SendClicked();
                        return true;
                    case ImageButton imageButton:
                        ((IButtonController)imageButton).SendPressed();
                        ((IButtonController)imageButton).SendReleased();
                        ((IButtonController)imageButton).SendClicked();
                        return true;
                }
                if (element is View view && TapGestures(view).Any())
                {
                    foreach (var gesture in TapGestures(view).ToList())
                        gesture.SendTapped(view);
                    return true;
                }
                switch (element)
                {
                    case Switch toggle:
                        ((IElementController)toggle).SetValueFromRenderer(Switch.IsToggledProperty, !toggle.IsToggled);
                        return true;
                    case CheckBox check:
                        ((IElementController)check).SetValueFromRenderer(CheckBox.IsCheckedProperty, !check.IsChecked);
                        return true;
                    case Picker picker:
                        OpenDialog(Dialog.ForPicker(picker));
                        return true;
                    case InputView input:
                        input.Focus();
                        return true;
                }
                if (element is View onOff && OnOffProperty(onOff) is PropertyInfo isOn)
                {
                    isOn.SetValue(onOff, !Equals(isOn.GetValue(onOff), true));
                    return true;
                }
                if (element is View commanded && IsButtonLike(commanded, out _))
                {
                    var type = commanded.GetType();
                    var command = (ICommand)type.GetProperty("Command").GetValue(commanded);
                    var parameter = type.GetProperty("CommandParameter")?.GetValue(commanded);
                    if (command != null && command.CanExecute(parameter))
                        command.Execute(parameter);
                    return true;
                }
                if (element is Cell cell && cell.Parent is ListView list)
                {
                    TapCell(list, cell);
                    return true;
                }
                if (element.Parent is SelectableItemsView selectable && element is View itemView && selectable.SelectionMode != SelectionMode.None
                    && s_realised.TryGetValue(selectable, out var realised) && realised.Any(p => p.Value == itemView))
                {
                    var item = realised.First(p => p.Value == itemView).Key;
                    if (selectable.SelectionMode == SelectionMode.Single)
                        selectable.SelectedItem = item;
                    else if (selectable.SelectedItems.Contains(item))
                        selectable.SelectedItems.Remove(item);
                    else
                        selectable.SelectedItems.Add(item);
                    return true;
                }
                element = element.Parent;
            }
            return false;
        }

        /// <summary>
        /// Only recognizers that need a single tap fire here. One needing two or more taps never
        /// fires in this stub, where a phone fires it on a double tap.
        /// </summary>
        static IEnumerable<TapGestureRecognizer> TapGestures(IGestureRecognizers element) =>
            element.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired <= 1);

        static void TapCell(ListView list, Cell cell)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (!list.IsGroupingEnabled)
            {
                list.NotifyRowTapped(cells.IndexOf(cell), cell);
                return;
            }
            for (int g = 0; g < cells.Count; g++)
            {
                int index = cells.GetGroup(g).IndexOf(cell);
                if (index >= 0)
                {
                    list.NotifyRowTapped(g, index, cell);
                    return;
                }
            }
        }

        static void SelectTab(ShellSection section)
        {
            var item = (ShellItem)section.Parent;
            if (item.CurrentItem == section)
            {
                // Touching the current tab again takes it back to its first page.
                if (section.Stack.Count > 1)
                    section.Navigation.PopToRootAsync();
                return;
            }
            ((IShellItemController)item).ProposeSection(section, true);
        }

        /// <summary>Types the text into the Entry or Editor of that x:Name (or placeholder), or into the first Entry
        /// inside the element of that name (an OTP control); an open prompt's field is "prompt".</summary>
        public static bool Type(string name, string text) => OnMainThread(() =>
        {
            Refresh();
            var prompt = s_dialogs.LastOrDefault(d => d.Prompt != null);
            if (prompt != null && (Normalise(name) == "prompt" || Normalise(name) == Normalise(prompt.Prompt.Placeholder)))
            {
                // The prompt's MaxLength and Keyboard are not applied to the text set here. The
                // prompt dialog on Android limits the field to MaxLength.
                prompt.Field = text;
                RequestRedraw();
                return true;
            }
            var input = s_targets.Where(t => !t.IsDialog && !t.IsTab && t.Element is Element && Normalise(t.Name) == Normalise(name))
                .Select(t => FirstInput((Element)t.Element)).FirstOrDefault(i => i != null)
                ?? s_targets.Select(t => t.Element).OfType<InputView>().FirstOrDefault(i => Normalise(PlaceholderOf(i)) == Normalise(name));
            if (input == null)
            {
                Say("no field \"" + name + "\" on the screen");
                return false;
            }
            if (!input.IsEnabled || input.IsReadOnly)
            {
                Say("\"" + name + "\" does not take text");
                return false;
            }
            var property = input is Entry ? Entry.TextProperty : input is Editor ? Editor.TextProperty : SearchBar.TextProperty;
            input.Focus();
            var controller = (IElementController)input;
            // The field is emptied first, then filled one character at a time up to MaxLength. A
            // person typing on a phone adds at the cursor to the text already there. Completed is
            // never raised here, because no Return key is pressed.
            controller.SetValueFromRenderer(property, "");
            var typed = new StringBuilder();
            foreach (var character in text ?? "")
            {
                if (input.MaxLength >= 0 && typed.Length >= input.MaxLength)
                    break;
                typed.Append(character);
                controller.SetValueFromRenderer(property, typed.ToString());
            }
            input.Unfocus();
            RequestRedraw();
            return true;
        });

        static InputView FirstInput(Element element)
        {
            if (element is InputView input && (input is Entry || input is Editor || input is SearchBar))
                return input;
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                var found = FirstInput(child);
                if (found != null)
                    return found;
            }
            return null;
        }

        static string PlaceholderOf(InputView input) =>
            input is Entry entry ? entry.Placeholder : input is Editor editor ? editor.Placeholder : (input as SearchBar)?.Placeholder;

        /// <summary>Selects the item with that text in the Picker of that x:Name (or title).</summary>
        public static bool Pick(string pickerName, string item) => OnMainThread(() =>
        {
            Refresh();
            var picker = s_targets.Where(t => t.Element is Picker && (Normalise(t.Name) == Normalise(pickerName) || Normalise(t.Text) == Normalise(pickerName)))
                .Select(t => (Picker)t.Element).FirstOrDefault();
            if (picker == null)
            {
                Say("no picker \"" + pickerName + "\" on the screen");
                return false;
            }
            int index = picker.Items.IndexOf(item);
            if (index < 0)
                index = picker.Items.ToList().FindIndex(i => Normalise(i) == Normalise(item));
            if (index < 0 || !picker.IsEnabled)
            {
                Say("\"" + pickerName + "\" has no item \"" + item + "\"");
                return false;
            }
            ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
            RequestRedraw();
            return true;
        });

        /// <summary>The Android back button: closes an open dialog, else the app goes back (a modal page is popped,
        /// else the Shell goes back); at the first page the app closes.</summary>
        public static bool Back() => OnMainThread(() =>
        {
            Refresh();
            if (s_dialogs.Count > 0)
            {
                var dialog = s_dialogs[s_dialogs.Count - 1];
                CloseDialog(dialog);
                dialog.Cancel();
                return true;
            }
            if (s_activity == null)
                return false;
            s_activity.OnBackPressed();
            if (s_activity.IsFinishing)
            {
                Say("the app has closed");
                MainLoop.Quit();
                return false;
            }
            RequestRedraw();
            return true;
        });

        // FormsAppCompatActivity.OnBackPressed: the page shown decides first.
        internal static bool SendBackButtonPressed()
        {
            var root = s_application?.MainPage;
            if (root == null)
                return false;
            var modals = root.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                    root.Navigation.PopModalAsync();
                return true;
            }
            return root.SendBackButtonPressed();
        }

        /// <summary>One typed line: "tap X", "type NAME TEXT", "pick NAME ITEM", "back" or "show".</summary>
        public static bool Touch(string line)
        {
            line = (line ?? "").Trim();
            if (line.Length == 0)
                return false;
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tap":
                    return Tap(rest);
                case "type":
                case "pick":
                    var second = rest.IndexOf(' ');
                    var name = second < 0 ? rest : rest.Substring(0, second);
                    var value = second < 0 ? "" : rest.Substring(second + 1);
                    return verb == "type" ? Type(name, value) : Pick(name, value);
                case "back":
                    return Back();
                case "show":
                    Show();
                    return true;
                default:
                    Say("touches: tap <text or name> | type <name> <text> | pick <name> <item> | back | show");
                    return false;
            }
        }

        static bool Matches(Target target, string wanted, StringComparison comparison) =>
            string.Equals(Normalise(target.Text), wanted, comparison) || string.Equals(Normalise(target.Name), wanted, comparison);

        static string Normalise(string text) =>
            text == null ? null : string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));

        static void Say(string message)
        {
            var writer = Out ?? Console.Out;
            writer.WriteLine("(" + message + ")");
            writer.Flush();
        }

        // Brings the screen up to date before a touch, as a person touches what is drawn.
        static void Refresh()
        {
            if (Interlocked.CompareExchange(ref s_redrawPending, 0, 0) == 1 || s_targets.Count == 0)
                Redraw();
        }

        static T OnMainThread<T>(Func<T> action)
        {
            // On the main thread, or when no thread runs the queue (a test's thread after an await): here, and this
            // thread is the main thread from now on. Else the loop's thread does it.
            if (MainLoop.IsMainThread || !MainLoop.IsRunning)
            {
                using (MainLoop.Enter())
                    return action();
            }
            T result = default(T);
            new MainThreadSynchronizationContext().Send(_ => result = action(), null);
            return result;
        }

        // --- dialogs ---

        static void OpenDialog(Dialog dialog)
        {
            s_dialogs.Add(dialog);
            RequestRedraw();
        }

        static void CloseDialog(Dialog dialog)
        {
            s_dialogs.Remove(dialog);
            RequestRedraw();
        }

        sealed class Dialog
        {
            public string Kind;
            public string Title;
            public string Message;
            public PromptArguments Prompt;
            public string Field = "";
            public List<KeyValuePair<string, Action>> Buttons = new List<KeyValuePair<string, Action>>();
            public Action Cancel = () => { };

            public static Dialog ForAlert(AlertArguments arguments)
            {
                var dialog = new Dialog { Kind = "ALERT", Title = arguments.Title, Message = arguments.Message };
                if (arguments.Accept != null)
                    dialog.Buttons.Add(new KeyValuePair<string, Action>(arguments.Accept, () => arguments.SetResult(true)));
                if (arguments.Cancel != null)
                    dialog.Buttons.Add(new KeyValuePair<string, Action>(arguments.Cancel, () => arguments.SetResult(false)));
                dialog.Cancel = () => arguments.SetResult(false);
                return dialog;
            }

            public static Dialog ForActionSheet(ActionSheetArguments arguments)
            {
                var dialog = new Dialog { Kind = "SHEET", Title = arguments.Title };
                foreach (var button in (arguments.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null))
                    dialog.Buttons.Add(new KeyValuePair<string, Action>(button, () => arguments.SetResult(button)));
                if (arguments.Destruction != null)
                    dialog.Buttons.Add(new KeyValuePair<string, Action>(arguments.Destruction, () => arguments.SetResult(arguments.Destruction)));
                if (arguments.Cancel != null)
                    dialog.Buttons.Add(new KeyValuePair<string, Action>(arguments.Cancel, () => arguments.SetResult(arguments.Cancel)));
                dialog.Cancel = () => arguments.SetResult(arguments.Cancel);
                return dialog;
            }

            public static Dialog ForPrompt(PromptArguments arguments)
            {
                var dialog = new Dialog { Kind = "PROMPT", Title = arguments.Title, Message = arguments.Message, Prompt = arguments,
                    Field = arguments.InitialValue ?? "" };
                dialog.Buttons.Add(new KeyValuePair<string, Action>(arguments.Accept, () => arguments.SetResult(dialog.Field)));
                dialog.Buttons.Add(new KeyValuePair<string, Action>(arguments.Cancel, () => arguments.SetResult(null)));
                dialog.Cancel = () => arguments.SetResult(null);
                return dialog;
            }

            public static Dialog ForPicker(Picker picker)
            {
                var dialog = new Dialog { Kind = "PICK", Title = picker.Title };
                for (int i = 0; i < picker.Items.Count; i++)
                {
                    int index = i;
                    dialog.Buttons.Add(new KeyValuePair<string, Action>(picker.Items[i],
                        () => ((IElementController)picker).SetValueFromRenderer(Picker.SelectedIndexProperty, index)));
                }
                return dialog;
            }

            public string Describe()
            {
                var text = new StringBuilder("  " + Kind);
                if (!string.IsNullOrEmpty(Title))
                    text.Append(" " + Title + ":");
                if (!string.IsNullOrEmpty(Message))
                    text.Append(" " + Message.Replace("\r\n", "\n").Replace("\n", "\n    "));
                if (Prompt != null)
                    text.Append("  Entry prompt" + (string.IsNullOrEmpty(Prompt.Placeholder) ? "" : " \"" + Prompt.Placeholder + "\"") + ": " + Field);
                foreach (var button in Buttons)
                    text.Append("  [ " + button.Key + " ]");
                return text.ToString();
            }
        }
    }
}
