/*
 * Holds a picture string, a product name and two DateTime values, Date and Creation, with no
 * serialization attributes.
 */
using System;
using Xamarin.Forms;

namespace DorvoRix.Models.Panics
{
    public class PanicCountDown
    {
        public string Picture { get; set; }
        public DateTime Date { get; set; }
        public DateTime Creation { get; set; }
        public string ProductName { get; set; }
    }


}
