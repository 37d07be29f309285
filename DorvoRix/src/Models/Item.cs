/*
 * Plain data record holding a string id, a title text and a description.
 */
namespace DorvoRix.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
