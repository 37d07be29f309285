// Stand-in for Syncfusion.SfRotator.XForms' SfRotator (not served): only the members DorvoRix uses.
// It shows the item at SelectedIndex through ItemTemplate (its BindingContext is the item), realised again when
// SelectedIndex, ItemsSource, the collection or ItemTemplate change. No swiping or navigation strip is drawn.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace Syncfusion.SfRotator.XForms
{
    /// <summary>
    /// Nothing here changes SelectedIndex, so the shown item moves only when code or a binding sets
    /// it, whereas the library's rotator also moves as the user swipes.
    /// </summary>
    public class SfRotator : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<object>), typeof(SfRotator), null,
                propertyChanged: (b, o, n) => ((SfRotator)b).OnItemsSourceChanged(o, n));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfRotator), null,
                propertyChanged: (b, o, n) => ((SfRotator)b).ShowSelected());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfRotator), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfRotator)b).ShowSelected());

        public SfRotator()
        {
            LicenseNotice.ControlCreated();
        }

        public IEnumerable<object> ItemsSource
        {
            get => (IEnumerable<object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        void OnItemsSourceChanged(object oldItems, object newItems)
        {
            if (oldItems is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnCollectionChanged;
            if (newItems is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnCollectionChanged;
            ShowSelected();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowSelected();

        void ShowSelected()
        {
            var item = ItemsSource?.ElementAtOrDefault(SelectedIndex);
            if (item == null || ItemTemplate == null)
            {
                Content = null;
                return;
            }

            View view;
            var content = ItemTemplate.CreateContent();
            if (content is ViewCell cell)
            {
                cell.BindingContext = item;
                view = cell.View;
            }
            else
            {
                view = content as View;
            }
            if (view != null)
                view.BindingContext = item;
            Content = view;
        }
    }
}
