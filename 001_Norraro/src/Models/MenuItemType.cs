/*
 * Menu destinations; each value's integer is its zero-based position in this list.
 */
namespace Norraro.Models
{
    public enum MenuItemType
    {
        Home,
        Espositori,
        Mappa,
        Media,
        News,
        Programma,
        Ospiti,
        Visitare,
        Vinum,
        BeerNCo,
        Partners
    }
}
