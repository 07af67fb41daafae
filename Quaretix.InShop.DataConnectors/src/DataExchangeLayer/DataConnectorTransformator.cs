/*
 * Runs XSL transforms for a channel's exchange entities on top of DataTransformator, from which
 * the extension list, location properties and single-transform methods are inherited. The
 * constructor adds extension instances built from the configuration and relation database once.
 * Before each entity is processed, every DataConnectorXslExtension among them receives that
 * entity's Mode, so these shared extensions must be prepared per entity. Transform(Channel) sets
 * all locations and then processes the entities in order. PrepareTransformElement and
 * GeneratePreCompiledTranforms let a caller do the same work step by step for precompiled
 * transforms.
 */
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class DataConnectorTransformator : DataTransformator
    {
        #region Fields

        private Configuration _configuration;
        private IRelationDatabase _relationDatabase;

        #endregion

        #region Constructor

        /// <summary>
        /// Without a relation database, the extensions are built with null in its place.
        /// </summary>
        public DataConnectorTransformator(Configuration configuration)
            : this(configuration, null)
        {
        }

        public DataConnectorTransformator(Configuration configuration, IRelationDatabase relationDatabase)
        {
            Configuration = configuration;
            RelationDatabase = relationDatabase;

            XslExtensions.AddRange(XslExtensionType.GetXslExtensionsInstance(configuration, relationDatabase));
        }

        #endregion

        #region Properties

        protected Configuration Configuration
        {
            get { return _configuration; }
            private set { _configuration = value; }
        }

        protected IRelationDatabase RelationDatabase
        {
            get { return _relationDatabase; }
            private set { _relationDatabase = value; }
        }

        #endregion

        #region Methods

        public void Transform(Channel channel)
        {
            // All four locations are assigned before any entity is processed, so every transform
            // of every entity uses the channel's locations.
            SourceDataLocation = channel.Locations.SourceDataLocation;
            SourceDataLocationCopy = channel.Locations.SourceDataLocationCopy;
            StylesheetLocation = channel.Locations.StylesheetLocation;
            TargetDataLocation = channel.Locations.TargetDataLocation;
            TransformEntites(channel.Entites);
        }

        private void TransformEntites(IEnumerable<ExchangeEntity> entites)
        {
            foreach (ExchangeEntity exEntity in entites)
            {
                // The mode must be set before this entity's transforms run; otherwise the
                // extensions still carry the previous entity's mode.
                PrepareTransformEntites(exEntity);
                foreach (Transform transform in exEntity.Transfers)
                {
                    Transform(transform);
                }
            }
        }

        private void PrepareTransformEntites(ExchangeEntity ExEntity)
        {
            foreach (DataConnectors.DataTransformLayer.XslExtensionItem item in XslExtensions)
            {
                if (item.XslExtensionObject is DataConnectorXslExtension)
                   ((DataConnectorXslExtension)item.XslExtensionObject).Mode = ExEntity.Mode;
            }
        }

        /// <summary>
        /// Sets only the stylesheet location, unlike Transform(Channel), then applies the entity's
        /// mode to the extensions.
        /// </summary>
        public void PrepareTransformElement(ExchangeEntity ExEntity, Locations Locate)
        {
            this.StylesheetLocation = Locate.StylesheetLocation;
            PrepareTransformEntites(ExEntity);
        }

        public List<PrecompiledDataTransformElement> GeneratePreCompiledTranforms(ExchangeEntity ExEntity)
        {
            List<PrecompiledDataTransformElement> transforms = new List<PrecompiledDataTransformElement>();
            PrecompiledDataTransformElement transform;
            foreach (TransformElement transformElement in ExEntity.TransferElements)
            {
                // Null and disabled elements are skipped, as are elements for which generation
                // returns null, so the list can be shorter than TransferElements or empty.
                if (transformElement != null && transformElement.IsEnable)
                {
                    transform = GeneratePreCompiledTranform(transformElement);
                    if (transform != null)
                        transforms.Add(transform);

                }
            }
            return transforms;
        }

        #endregion
    }
}
