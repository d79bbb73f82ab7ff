/*
 * Plain data holder for a guest's image URL, name and role.
 */
namespace Norraro.Models
{
    public class Guest
    {
        public string ImageUrl { get; set; }
        public string Name { get; set; }
        public string Role{ get; set; }
    }
}
