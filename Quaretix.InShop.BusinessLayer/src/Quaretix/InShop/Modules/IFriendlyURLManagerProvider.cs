/*
 * Supplies the manager that FriendlyURLManagerAccessor.Current returns on each read.
 */
namespace Quaretix.InShop.Modules
{
    public interface IFriendlyURLManagerProvider
    {
        IFriendlyURLManager Current { get; }
    }
}
