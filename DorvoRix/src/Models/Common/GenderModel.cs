/*
 * Supplies the fixed list of gender choices, "Male", "Female" and "Other", as an
 * ObservableCollection for binding.
 */
using System.Collections.ObjectModel;


namespace DorvoRix.Models.Common
{
    public class GenderModel
    {
        public GenderModel()
        {
            Genders = new ObservableCollection<string>()
            {
               "Male",
               "Female",
               "Other"
            };


        }
        /// <summary>
        /// The setter raises no change notification, so bindings only see a replaced collection if
        /// they re-read the property; items added to the existing collection do notify.
        /// </summary>
        ObservableCollection<string> _genders;

        public ObservableCollection<string> Genders
        {
            get { return _genders; }
            set
            {
                _genders = value;
            }
        }
    }
}
