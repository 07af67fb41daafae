/*
 * Gives access to three component submodules. Each is built on the first read of its property,
 * using the shared _MicroCore inherited from BaseModule, and the same instance is returned on
 * later reads. ReleaseSubModuls drops all three cached instances, so the next property read
 * creates a new module; references that callers already hold are not affected.
 */
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;

namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
	public class ComponentsModule : BaseModule
	{

        private ComponentGroupModule _ComponentGroup;
        public ComponentGroupModule ComponentGroup
        {
            get
            {
                // The property never returns null: a null field is replaced by a new module before
                // it is returned.
                if (_ComponentGroup == null) _ComponentGroup = new ComponentGroupModule(_MicroCore);
                return _ComponentGroup;
            }
        }

        private ComponentGroupNameModule _ComponentGroupName;
        public ComponentGroupNameModule ComponentGroupName
        {
            get
            {
                if (_ComponentGroupName == null) _ComponentGroupName = new ComponentGroupNameModule(_MicroCore);
                return _ComponentGroupName;
            }
        }

        private ComponentOfProductModule _ComponentOfProduct;
        public ComponentOfProductModule ComponentOfProduct
        {
            get
            {
                if (_ComponentOfProduct == null) _ComponentOfProduct = new ComponentOfProductModule(_MicroCore);
                return _ComponentOfProduct;
            }
        }


        #region Constructor methods

        public ComponentsModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        { 
        }

        #endregion








        public void ReleaseSubModuls()
        {
            if (_ComponentGroup != null) _ComponentGroup = null;
            if (_ComponentGroupName != null) _ComponentGroupName = null;
            if (_ComponentOfProduct != null) _ComponentOfProduct = null;

        }
	}
}
