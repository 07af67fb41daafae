/*
 * Pairs a BaseAttributes record with an ObjectData sized by the constructor, zero by default, plus
 * language and change flags.
 */
namespace Quaretix.InShop.MicroCore
{
    public class BaseData
    {
        public BaseAttributes Attributes;
        public ObjectData Data;

        public BaseData() : this(0)
        {
        }

        public bool IsChangeObject = true;
        public int IDLanguage = -1;

        public BaseData( int Capacty )
        {
            Data = new ObjectData( Capacty );
        }
    }
}
