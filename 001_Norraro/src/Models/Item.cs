/*
 * Simple text record with a string Id; MockDataStore keeps a list of these.
 */
using System.ComponentModel;

namespace Norraro.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
