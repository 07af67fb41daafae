/*
 * Holds one level-property refinement record. It stores its own ID plus the IDs of a property
 * base, a level and a property, and slots for the related Level, Property, PropertyBase and
 * LevelPropertyTextValueRefinementCollection. The four IDs are exposed through read-only getters.
 * The four related objects are reachable only through private get/set accessors, so code outside
 * the class cannot read or replace them. No constructor is declared, so the language supplies a
 * parameterless one and every field starts at its default value.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    public class LevelPropertyRefinement
    {
    
        #region Members

            /// <summary>
            /// None of the ID fields has a setter, so only code inside this class can assign them.
            /// </summary>
            private int _IDLevelPropertyRefinement;
            private int _IDPropertyBase;
            private int _IDLevel;
            private int _IDProperty;

            /// <summary>
            /// These are object references for the related entities and stay null until assigned
            /// through the private accessors.
            /// </summary>
            private Level _related_Level;
            private Property _related_Property;
            private PropertyBase _related_PropertyBase;
            private LevelPropertyTextValueRefinementCollection _related_LevelPropertyTextValueRefinements;


        #endregion

        #region Properties

            public int IDLevelPropertyRefinement
            {
                get { return _IDLevelPropertyRefinement; }
            }
            public int IDPropertyBase
            {
                get { return _IDPropertyBase; }
            }
            public int IDLevel
            {
                get { return _IDLevel; }
            }
            public int IDProperty
            {
                get { return _IDProperty; }
            }
            private Level related_Level
            {
                get { return _related_Level; }
                set { _related_Level = value; }
            }
            private Property related_Property
            {
                get { return _related_Property; }
                set { _related_Property = value; }
            }
            private PropertyBase related_PropertyBase
            {
                get { return _related_PropertyBase; }
                set { _related_PropertyBase = value; }
            }
            private LevelPropertyTextValueRefinementCollection related_LevelPropertyTextValueRefinements
            {
                get { return _related_LevelPropertyTextValueRefinements; }
                set { _related_LevelPropertyTextValueRefinements = value; }
            }


        #endregion

        #region Constructors

        #endregion
    }



}
