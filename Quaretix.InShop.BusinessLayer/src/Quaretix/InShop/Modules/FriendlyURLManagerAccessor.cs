/*
 * Static holder shared by all callers. The provider is stored through a write-only property, and
 * Current returns null until one is set; after that it asks the provider on every read.
 */
namespace Quaretix.InShop.Modules
{
    public static class FriendlyURLManagerAccessor
    {
        private static IFriendlyURLManagerProvider _FriendlyURLManagerProvider;

        public static IFriendlyURLManagerProvider FriendlyURLManagerProvider
        {
            set { _FriendlyURLManagerProvider = value; }
        }

        public static IFriendlyURLManager Current
        {
            get
            {
                if (_FriendlyURLManagerProvider == null)
                    return null;
                else
                    return _FriendlyURLManagerProvider.Current;
            }
        }
    }
}
