
/*
 * Declares a collection type for component group names and a plain data class for one name. The
 * class holds three integer identifiers behind read-only properties and three private references
 * to related objects behind private accessors. Nothing in the class assigns these fields. It has
 * only a parameterless constructor and no load, save or lookup logic of its own.
 */
namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Názvy ComponentGroup
    /// </summary>
    public class ComponentGroupNameCollection : BasicCollection
    {
        /// <summary>
        /// Unlike the collections that pass a business core, a name and an owner to
        /// BasicCollection, this one is built with no arguments.
        /// </summary>
        public ComponentGroupNameCollection() : base() { }
    }

    public class ComponentGroupName
    {
        private int _IDComponentGroupName;
        private int _IDLanguageDependant;
        private int _IDISObject;

        private ISObjectBase _related_ISObject;
        private LanguageDependant _related_LanguageDependant;
        private ComponentGroupCollection _related_ComponentGroups;

        #region Attributes

        /// <summary>
        /// IDComponentGroupName
        /// </summary>
        public int IDComponentGroupName
        {
            get { return _IDComponentGroupName; }
        }

        /// <summary>
        /// IDLanguageDependant
        /// </summary>
        public int IDLanguageDependant
        {
            get { return _IDLanguageDependant; }
        }

        /// <summary>
        /// IDISObject
        /// </summary>
        public int IDISObject
        {
            get { return _IDISObject; }
        }

        #endregion

        #region Collections_Related

        private ISObjectBase related_ISObject
        {
            get { return _related_ISObject; }
            set { _related_ISObject = value; }
        }

        private LanguageDependant related_LanguageDependant
        {
            get { return _related_LanguageDependant; }
            set { _related_LanguageDependant = value; }
        }

        private ComponentGroupCollection related_ComponentGroups
        {
            get { return _related_ComponentGroups; }
            set { _related_ComponentGroups = value; }
        }

        #endregion

        #region GENERATED CODE
        public ComponentGroupName()
        { }

    
        #endregion

    }
}
