// The ids that the head's code reads, as Debian's aapt numbers them from Resources/ (layout names lowercased).
namespace Norraro.Droid
{
    public partial class Resource
    {
        public partial class Layout
        {
            public const int activity_splash = 0x7f040000;
            public const int Tabbar = 0x7f040001;
            public const int Toolbar = 0x7f040002;
        }
    }
}
