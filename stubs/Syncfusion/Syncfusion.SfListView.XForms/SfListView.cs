// Stand-in for Syncfusion.SfListView.XForms' SfListView (not served): only the members DorvoRix uses.
// A Grid that realises one row per item of ItemsSource through ItemTemplate (each row's BindingContext is its
// item), then one row for FooterTemplate. Tapping a row raises ItemTapped and runs TapCommand with an
// ItemTappedEventArgs. DataSource.Filter hides items; RefreshView and DataSource.RefreshFilter realise again.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    /// <summary>
    /// Lays out every unfiltered item at once in a single auto-height Grid column with no scrolling
    /// and no row recycling, unlike the library's SfListView, which scrolls and virtualises its
    /// rows. The swipe, layout-manager, sizing and selection properties are stored but never read.
    /// </summary>
    public class SfListView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).RefreshView());

        public static readonly BindableProperty FooterTemplateProperty =
            BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).RefreshView());

        /// <summary>
        /// Nothing reads the swipe settings, so rows never swipe, even with AllowSwiping true.
        /// </summary>
        public static readonly BindableProperty RightSwipeTemplateProperty =
            BindableProperty.Create(nameof(RightSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);

        public static readonly BindableProperty LayoutManagerProperty =
            BindableProperty.Create(nameof(LayoutManager), typeof(LayoutBase), typeof(SfListView), null);

        public static readonly BindableProperty AutoFitModeProperty =
            BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);

        public static readonly BindableProperty ItemSizeProperty =
            BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 40d);

        public static readonly BindableProperty ItemSpacingProperty =
            BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));

        public static readonly BindableProperty IsScrollBarVisibleProperty =
            BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(SfListView), true);

        public static readonly BindableProperty IsStickyHeaderProperty =
            BindableProperty.Create(nameof(IsStickyHeader), typeof(bool), typeof(SfListView), false);

        public static readonly BindableProperty SelectionBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);

        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);

        public static readonly BindableProperty SelectionGestureProperty =
            BindableProperty.Create(nameof(SelectionGesture), typeof(TouchGesture), typeof(SfListView), TouchGesture.Tap);

        public static readonly BindableProperty FocusBorderThicknessProperty =
            BindableProperty.Create(nameof(FocusBorderThickness), typeof(Thickness), typeof(SfListView), default(Thickness));

        public static readonly BindableProperty AllowSwipingProperty =
            BindableProperty.Create(nameof(AllowSwiping), typeof(bool), typeof(SfListView), false);

        public static readonly BindableProperty SwipeOffsetProperty =
            BindableProperty.Create(nameof(SwipeOffset), typeof(double), typeof(SfListView), 0d);

        public static readonly BindableProperty TapCommandProperty =
            BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView), null);

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public SfListView()
        {
            LicenseNotice.ControlCreated();
            DataSource = new global::Syncfusion.DataSource.DataSource(RefreshView);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate FooterTemplate
        {
            get => (DataTemplate)GetValue(FooterTemplateProperty);
            set => SetValue(FooterTemplateProperty, value);
        }

        public DataTemplate RightSwipeTemplate
        {
            get => (DataTemplate)GetValue(RightSwipeTemplateProperty);
            set => SetValue(RightSwipeTemplateProperty, value);
        }

        public LayoutBase LayoutManager
        {
            get => (LayoutBase)GetValue(LayoutManagerProperty);
            set => SetValue(LayoutManagerProperty, value);
        }

        public AutoFitMode AutoFitMode
        {
            get => (AutoFitMode)GetValue(AutoFitModeProperty);
            set => SetValue(AutoFitModeProperty, value);
        }

        public double ItemSize
        {
            get => (double)GetValue(ItemSizeProperty);
            set => SetValue(ItemSizeProperty, value);
        }

        public Thickness ItemSpacing
        {
            get => (Thickness)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public bool IsScrollBarVisible
        {
            get => (bool)GetValue(IsScrollBarVisibleProperty);
            set => SetValue(IsScrollBarVisibleProperty, value);
        }

        public bool IsStickyHeader
        {
            get => (bool)GetValue(IsStickyHeaderProperty);
            set => SetValue(IsStickyHeaderProperty, value);
        }

        public Color SelectionBackgroundColor
        {
            get => (Color)GetValue(SelectionBackgroundColorProperty);
            set => SetValue(SelectionBackgroundColorProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public TouchGesture SelectionGesture
        {
            get => (TouchGesture)GetValue(SelectionGestureProperty);
            set => SetValue(SelectionGestureProperty, value);
        }

        public Thickness FocusBorderThickness
        {
            get => (Thickness)GetValue(FocusBorderThicknessProperty);
            set => SetValue(FocusBorderThicknessProperty, value);
        }

        public bool AllowSwiping
        {
            get => (bool)GetValue(AllowSwipingProperty);
            set => SetValue(AllowSwipingProperty, value);
        }

        public double SwipeOffset
        {
            get => (double)GetValue(SwipeOffsetProperty);
            set => SetValue(SwipeOffsetProperty, value);
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        /// <summary>Filters the shown items (Filter) and realises them again (RefreshFilter).</summary>
        public global::Syncfusion.DataSource.DataSource DataSource { get; }

        /// <summary>Realises the rows again from ItemsSource, DataSource.Filter and the templates.</summary>
        public void RefreshView()
        {
            // Each refresh, whether from a collection change, a template change or RefreshFilter,
            // discards and rebuilds every row, where the library updates only the items affected.
            Children.Clear();
            RowDefinitions.Clear();

            var items = ItemsSource;
            var template = ItemTemplate;
            var filter = DataSource?.Filter;
            if (items != null && template != null)
            {
                foreach (var item in items)
                {
                    if (filter != null && !filter(item))
                        continue;
                    var view = Realise(template, item);
                    if (view == null)
                        continue;
                    var row = new ContentView { Content = view, BindingContext = item };
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (sender, e) => OnItemTapped(item);
                    row.GestureRecognizers.Add(tap);
                    AddRow(row);
                }
            }

            // The footer keeps the list's own BindingContext.
            if (FooterTemplate != null)
            {
                var footer = Realise(FooterTemplate, null);
                if (footer != null)
                    AddRow(footer);
            }
        }

        void AddRow(View view)
        {
            // Rows are always GridLength.Auto in one column, so ItemSize, AutoFitMode and a
            // GridLayout's SpanCount have no effect here, unlike in the library.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Children.Add(view, 0, RowDefinitions.Count - 1);
        }

        static View Realise(DataTemplate template, object item)
        {
            var content = template.CreateContent();
            if (content is ViewCell cell)
            {
                if (item != null)
                    cell.BindingContext = item;
                return cell.View;
            }
            return content as View;
        }

        /// <summary>
        /// A tap only raises ItemTapped and runs TapCommand. No item is selected or highlighted, so
        /// SelectionMode and SelectionBackgroundColor change nothing.
        /// </summary>
        void OnItemTapped(object item)
        {
            var args = new ItemTappedEventArgs(item);
            ItemTapped?.Invoke(this, args);
            var command = TapCommand;
            if (command != null && command.CanExecute(args))
                command.Execute(args);
        }

        void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnCollectionChanged;
            if (newItems is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnCollectionChanged;
            RefreshView();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => RefreshView();
    }

    public class ItemTappedEventArgs : EventArgs
    {
        internal ItemTappedEventArgs(object itemData)
        {
            ItemData = itemData;
        }

        public object ItemData { get; }
    }

    public abstract class LayoutBase : BindableObject
    {
    }

    public class GridLayout : LayoutBase
    {
        public static readonly BindableProperty SpanCountProperty =
            BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(GridLayout), 1);

        public int SpanCount
        {
            get => (int)GetValue(SpanCountProperty);
            set => SetValue(SpanCountProperty, value);
        }
    }

    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight
    }

    public enum SelectionMode
    {
        None,
        Single
    }

    public enum TouchGesture
    {
        Tap
    }
}
