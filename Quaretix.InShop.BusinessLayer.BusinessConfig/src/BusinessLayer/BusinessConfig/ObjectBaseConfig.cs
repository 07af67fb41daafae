/*
 * Base class for object configuration. It holds an item type, an assembly name and a name, each
 * starting as an empty string. It also keeps a protected reference to the owning
 * BusinessLayerConfig, which subclasses such as BusinessObjectConfig assign in their constructors.
 */
using System;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class ObjectBaseConfig
    {
        private String _ItemType = String.Empty;
        private String _Assembly = String.Empty;
        private String _Name = String.Empty;
        protected BusinessLayerConfig _Config;

        public String ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        public String Assembly
        {
            get { return _Assembly; }
            set { _Assembly = value; }
        }

        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
