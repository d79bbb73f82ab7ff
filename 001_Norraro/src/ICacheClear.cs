/*
 * Contract with one ClearCache method; each implementer decides what clearing means.
 */
namespace Norraro
{
    public interface ICacheClear
    {
        void ClearCache();
    }
}
