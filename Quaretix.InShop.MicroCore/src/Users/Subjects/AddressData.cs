/*
 * ISObject-linked data record whose attribute part is an AddressAttributes instance.
 */
namespace Quaretix.InShop.MicroCore.Users.Subjects
{
    public class AddressData: GenISObjectData
    {
        public AddressAttributes Address;
    }   
}
