// Stand-in for Syncfusion.DataSource.Portable (C# only, not served): the DataSource an SfListView filters its
// items through (Filter, RefreshFilter), and the Syncfusion.DataSource.Extensions namespace DorvoRix imports
// without using anything from it.
using System;

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        readonly Action refresh;

        internal DataSource(Action refresh)
        {
            this.refresh = refresh;
        }

        /// <summary>Items for which this returns false are not shown; null shows every item.</summary>
        public Predicate<object> Filter { get; set; }

        /// <summary>Applies Filter to the owning list again.</summary>
        public void RefreshFilter() => refresh();
    }
}

namespace Syncfusion.DataSource.Extensions
{
    // Gives the namespace a type so that `using Syncfusion.DataSource.Extensions;` compiles.
    internal static class DataSourceExtensionsNamespace
    {
    }
}
