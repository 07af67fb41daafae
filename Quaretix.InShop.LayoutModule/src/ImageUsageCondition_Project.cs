/*
 * Typed collections of image usage conditions, each entry carrying schema, language and image
 * identifier ids and an Image. The base collection stores the items, and this class casts them
 * back through its indexer. It also offers linear lookups by schema, language and image identifier
 * id. The four subclasses only choose which owner type (image identifier, image or schema) is
 * handed to the base through the protected constructors.
 */
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class ImageUsageConditionCollection : BasicCollection
    {

        public ImageUsageConditionCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {

        }

        /// <summary>
        /// The protected owner constructors are reachable only through the subclasses below, so a
        /// caller picks the owner kind by picking the subclass.
        /// </summary>
        protected ImageUsageConditionCollection(BusinessCore inpBussinessCore, string inpName, ImageIdentifier Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        protected ImageUsageConditionCollection(BusinessCore inpBussinessCore, string inpName, Image Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        protected ImageUsageConditionCollection(BusinessCore inpBussinessCore, string inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        /// <summary>
        /// Hides the base indexer and casts the stored object, so an element of another type throws
        /// InvalidCastException here.
        /// </summary>
        new public ImageUsageCondition this[int index]
        {
            get
            {
                return (ImageUsageCondition)GetObject(index);
            }
        }

        ///<summary>Metoda pro vyřazení z kolekce ImageUsageCondition</summary>
        ///<param name="imageusage">ImageUsage object</param>
        public void Remove(ImageUsageCondition imageusage)
        {
            
            // Matching is by IDImageUsageCondition, not by reference, so a different instance with
            // the same id is removed. A null argument does nothing.
            if (imageusage != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    if (imageusage.IDImageUsageCondition == this[i].IDImageUsageCondition) //Porovnaj podle ID objektu
                    {
                        // Only the first match is removed, and the break stops the loop before
                        // Count shrinks under the running index.
                        base.Remove(i);
                        break;
                    }
                }
            }

        }

        ///<summary>Metoda pro navrácení imag (jazykové mutace) ve schématu</summary>
        ///<param name="schema">Schema</param>
        ///<param name="language">Language</param>
        ///<returns>Image object</returns>
        public Image GetImageBySchemaAndLang(Schema schema, Language language)
        {
            Image _oImage = null;

            for (int i = 0; i < this.Count; i++)
            {
                // Returns the Image of the first entry whose schema and language ids both match,
                // or null if none do. Schema and language must not be null, since their ids are
                // read on every pass.
                if (this[i].IDSchema == schema.IDSchema && this[i].IDLanguage == language.IDLanguage)
                {
                    _oImage = this[i].Image;
                    break;
                }
            }


            return _oImage;
        }

        /// <summary>
        /// Same first-match search as above, but on raw ids, so no Schema or Language object is
        /// needed.
        /// </summary>
        public Image GetImageBySchemaAndLang(int idschema, int idlanguage) 
        {
            Image _oImage = null;

            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].IDSchema == idschema  && this[i].IDLanguage == idlanguage)
                {
                    _oImage = this[i].Image;
                    break;
                }
            }


            return _oImage;
        }


        public ImageUsageCondition GetUsageBySchemaAndLangAndImgIdent(int idschema, int idlanguage, int imgIdent)
        {
            ImageUsageCondition _oIUCondition = null;

            // With no break, the loop runs to the end and keeps the last matching entry: if
            // entries 0 and 2 both match, entry 2 is returned, or null if none match.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].IDSchema == idschema && this[i].IDLanguage == idlanguage && this[i].IDImageIdentifier == imgIdent)
                    _oIUCondition = this[i];


            }

            return _oIUCondition;
        }

        ///<summary>Metoda pro navrácení podmínky použití imag (jazykové mutace) ve schématu</summary>
        ///<param name="schema">Schema</param>
        ///<param name="language">Language</param>
        ///<returns>ImageUsageCondition object</returns>
        public ImageUsageCondition GetUsageBySchemaAndLang(Schema schema, Language language)
        {
            ImageUsageCondition _oIUCondition = null;

            // Like the method above, this keeps the last match, while GetImageBySchemaAndLang
            // stops at the first. Schema and language must not be null.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].IDSchema == schema.IDSchema && this[i].IDLanguage == language.IDLanguage)
                    _oIUCondition = this[i];
                    
                
            }

            return _oIUCondition;
        }




    }

    /// <summary>
    /// Adds nothing to the base and only makes the ImageIdentifier-owner constructor public. The
    /// not-for-identifier variant below has the same body and differs only by its type.
    /// </summary>
    public class ImageUsageConditionForIdentifierCollection : ImageUsageConditionCollection
    {
        public ImageUsageConditionForIdentifierCollection(BusinessCore inpBussinessCore, string inpName, ImageIdentifier Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }

    public class ImageUsageConditionNotForIdentifierCollection : ImageUsageConditionCollection
    {
        public ImageUsageConditionNotForIdentifierCollection(BusinessCore inpBussinessCore, string inpName, ImageIdentifier Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }

    public class ImageUsageConditionForImageCollection : ImageUsageConditionCollection
    {
        public ImageUsageConditionForImageCollection(BusinessCore inpBussinessCore, string inpName, Image Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }

    public class ImageUsageConditionForSchemaCollection : ImageUsageConditionCollection
    {
        public ImageUsageConditionForSchemaCollection(BusinessCore inpBussinessCore, string inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }
    }

}
