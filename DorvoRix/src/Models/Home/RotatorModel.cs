/*
 * Holds the data for one rotator entry: an image string plus a title and body text for its label.
 * The constructor sets all three, and each property stays freely readable and writable afterward.
 */
namespace DorvoRix.Models.Home
{
    public class RotatorModel
    {
        /// <summary>
        /// Arguments come in the order image, title, text. Assigning text before title has no
        /// effect, because each setter only stores its value.
        /// </summary>
        public RotatorModel(string imageString, string lableTitleString, string lableString)
        {
            Image = imageString;
            LableText = lableString;
            LableTitle = lableTitleString;

        }
        /// <summary>
        /// The backing fields take any string, null included, with no validation.
        /// </summary>
        private string _image;
        public string Image
        {
            get { return _image; }
            set
            {
                _image = value;
                
            }
        }

        private string _lableText;
        public string LableText
        {
            get { return _lableText; }
            set
            {
                _lableText = value;
                
            }
        }

        private string _lableTitle;
        public string LableTitle
        {
            get { return _lableTitle; }
            set
            {
                _lableTitle = value;
                
            }
        }
    }
}
