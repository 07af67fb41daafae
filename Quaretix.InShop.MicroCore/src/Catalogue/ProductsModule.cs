/*
 * Exposes nine product submodules through properties that build each one on first read, using the
 * MicroCore instance this module received in its constructor. Each instance is cached in a private
 * field and handed back on every later read. ReleaseSubModuls clears all nine fields, so the next
 * read of any property builds a new submodule. Nothing is built in the constructor. A module that
 * never touches a property never creates that submodule.
 */
namespace Quaretix.InShop.MicroCore.Catalogue
{
    public class ProductsModule : BaseModule
    {
        #region Modulove promenne
        /// <summary>
        /// Each backing field below is null until its property is first read, and null again after
        /// ReleaseSubModuls. Only those two places assign them.
        /// </summary>
        private Products.ProductModule _Product;
        private Products.ProductBaseModule _ProductBase;
        private Products.ProductAssignmentsModule _ProductAssignments;
        private Products.ProductBasicOpsModule _ProductBasicOps;
        private Products.ProductBasicRequestsModule _ProductBasicRequests;
        private Products.ProductIDReadingModule _ProductIDReading;
        private Products.ProductPropertyRefinementModule _ProductPropertyRefinement;
        private Products.ProductAssemblyModule _ProductAssembly;
        private Products.ComponentsModule _Components;

        public Products.ProductModule Product
        {
            get 
            {
                // Lazy creation: the first read builds the submodule with the inherited
                // _MicroCore, and every later read returns the cached instance without a new
                // allocation.
                if (_Product==null) _Product = new Products.ProductModule(_MicroCore);
                return _Product;
            }
        }

        /// <summary> Podmoduly pro produkty </summary>
        public Products.ProductBaseModule ProductBase
        {
            get 
            {
                // Same lazy pattern as Product. Each property owns its own field, so ProductBase
                // shares no instance with any other property.
                if (_ProductBase==null) _ProductBase = new Products.ProductBaseModule(_MicroCore);
                return _ProductBase;
            }
        }

        public Products.ProductAssignmentsModule ProductAssignments
        {
            get 
            {
                if (_ProductAssignments==null) _ProductAssignments = new Products.ProductAssignmentsModule(_MicroCore);
                return _ProductAssignments;
            }
        }

        public Products.ProductBasicOpsModule ProductBasicOps
        {
            get 
            {
                if (_ProductBasicOps==null) _ProductBasicOps = new Products.ProductBasicOpsModule(_MicroCore);
                return _ProductBasicOps;
            }
        }

        public Products.ProductBasicRequestsModule ProductBasicRequests
        {
            get 
            {
                if (_ProductBasicRequests==null) _ProductBasicRequests = new Products.ProductBasicRequestsModule(_MicroCore);
                return _ProductBasicRequests;
            }
        }

        public Products.ProductIDReadingModule ProductIDReading
        {
            get 
            {
                if (_ProductIDReading==null) _ProductIDReading = new Products.ProductIDReadingModule(_MicroCore);
                return _ProductIDReading;
            }
        }

        public Products.ProductPropertyRefinementModule ProductPropertyRefinement
        {
            get 
            {
                if (_ProductPropertyRefinement==null) _ProductPropertyRefinement = new Products.ProductPropertyRefinementModule(_MicroCore);
                return _ProductPropertyRefinement;
            }
        }

        public Products.ProductAssemblyModule ProductAssembly
        {
            get 
            {
                if (_ProductAssembly==null) _ProductAssembly = new Products.ProductAssemblyModule(_MicroCore);
                return _ProductAssembly;
            }
        }

        public Products.ComponentsModule Components
        {
            get 
            {
                // Components is built and cached exactly like the other eight, even though its
                // type lacks the Product prefix.
                if (_Components==null) _Components = new Products.ComponentsModule(_MicroCore);
                return _Components;
            }
        }
        #endregion

        /// <summary>
        /// Only forwards the MicroCore instance to the base class. No submodule exists yet, so
        /// building this container costs nothing until a property is read.
        /// </summary>
        public ProductsModule(MicroCoreModule inMicroCoreModule) 
            : base(inMicroCoreModule)
        {
        }

        /// <summary>
        /// Dropping the references does not dispose the submodules. A caller holding one it fetched
        /// before this call keeps that old instance. A read through a property afterwards gets a
        /// freshly built one, so state kept in the old instance is not carried over.
        /// </summary>
        public void ReleaseSubModuls()
        {
            if (_Product!=null) _Product = null;
            if (_ProductBase!=null) _ProductBase = null;
            if (_ProductAssignments!=null)_ProductAssignments = null;
            if (_ProductBasicOps!=null)_ProductBasicOps = null;
            if (_ProductBasicRequests!=null)_ProductBasicRequests = null;
            if (_ProductIDReading!=null)_ProductIDReading = null;
            if (_ProductPropertyRefinement!=null)_ProductPropertyRefinement = null;
            if (_ProductAssembly!=null)_ProductAssembly = null;
            if (_Components!=null)_Components = null;
        }

	}
}
