/*
 * Filters an SfListView's chats as SearchText changes: each change rebuilds the list's filter
 * predicate from the trimmed text and refreshes it.
 */
using System;
using DorvoRix.Models.Chat;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace DorvoRix.Controls
{
    /// <summary>
    /// The recent-chats list: shows only the chats whose sender name or last message contains
    /// SearchText (ignoring case). An empty SearchText shows every chat.
    /// </summary>
    public class SearchableChatList : SfListView
    {
        public static readonly BindableProperty SearchTextProperty =
            BindableProperty.Create(nameof(SearchText), typeof(string), typeof(SearchableChatList), null,
                propertyChanged: (bindable, oldValue, newValue) => ((SearchableChatList)bindable).ApplySearch());

        public string SearchText
        {
            get => (string)GetValue(SearchTextProperty);
            set => SetValue(SearchTextProperty, value);
        }

        private void ApplySearch()
        {
            var searchText = SearchText?.Trim();
            // Whitespace-only text trims to empty and removes the filter; otherwise the trimmed
            // text is matched, so " bob " finds "Bob".
            DataSource.Filter = string.IsNullOrEmpty(searchText) ? (Predicate<object>)null : item => Matches(item, searchText);
            DataSource.RefreshFilter();
        }

        private static bool Matches(object item, string searchText)
        {
            // Items that are not ChatDetail never match, so a search hides them.
            if (!(item is ChatDetail chat))
                return false;

            return Contains(chat.SenderName, searchText) || Contains(chat.Message, searchText);
        }

        /// <summary>
        /// A null sender name or message counts as no match rather than throwing.
        /// </summary>
        private static bool Contains(string text, string searchText) =>
            text != null && text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
