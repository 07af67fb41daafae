/*
 * Root attribute class whose primary key accessors throw until a subclass overrides them with its
 * own ID field.
 */
using System;

namespace Quaretix.InShop.MicroCore
{
    [Serializable]
    public class BaseAttributes
    {
        public virtual int GetPrimaryKey()
        {
            throw new Exception("PrimaryKey not implemented");
        }

        public virtual void SetPrimaryKey( int Value )
        {
            throw new Exception("PrimaryKey not implemented");
        }
    }
}
