using System.Collections.Generic;

using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataConnectors.Configurations
{
    /// <summary>
    /// Nastavení pravidel přenosu vlastností objektů
    /// </summary>
    public class TransferRulesSetting
    {
        private List<ObjectOfTransferPropertyRules> _objects;
        /// <summary>
        /// Defaults to true, so properties without any rule are transferred unless configuration
        /// sets this off.
        /// </summary>
        bool _isEnableIfRuleNotFound = true;

        public TransferRulesSetting()
        {
            Objects = new List<ObjectOfTransferPropertyRules>();
        }

        /// <summary>
        /// když je isEnableIfRuleNotFound= true => vlastnost se přenese
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool IsEnableIfRuleNotFound
        {
            get { return _isEnableIfRuleNotFound; }
            set { _isEnableIfRuleNotFound = value; }
        }

        /// <summary>
        /// objekty s vlastnostmi
        /// </summary>
        [System.Xml.Serialization.XmlArray()]
        public List<ObjectOfTransferPropertyRules> Objects
        {
            get { return _objects; }
            set { _objects = value; }
        }

        /// <summary>
        /// splneni podminek pro pouziti při prenosu
        /// </summary>
        /// <param name="objectId"> identifikace objektu u nas</param>
        /// <param name="propertyId">identifikace vlastnosti u nas</param>
        /// <param name="transferMode">směr prenosu</param>
        /// <returns></returns>
        public bool IsPropertyTransferEnable(string objectId, string propertyId, TransferMode transferMode)
        {
            return IsPropertyTransferEnable(objectId, propertyId, transferMode, IsEnableIfRuleNotFound);
        }

        /// <summary>
        /// splneni podminek pro pouziti při prenosu
        /// </summary>
        /// <param name="objectId"> identifikace objektu u nas </param>
        /// <param name="propertyId"> identifikace vlastnosti u nas</param>
        /// <param name="transferMode">směr prenosu</param>
        /// <param name="isEnableIfRuleNotFound">když není pravidlo, default hodnota vracene funkci</param>
        /// <returns>true - property can transfer else false </returns>
        public bool IsPropertyTransferEnable(string objectId, string propertyId, TransferMode transferMode, bool isEnableIfRuleNotFound)
        {
            // No rule for the object or the property falls back to the supplied default.
            TransferPropertyRule propertyRule = GetByIDs(objectId, propertyId);

            if (propertyRule == null)
                return isEnableIfRuleNotFound;

            if (propertyRule.Rule == UseableRules.None)
                return false;

            if (propertyRule.Rule == UseableRules.Always)
                return true;

            // OnlyNew allows only inserts and OnlyUpdate only updates; any other mode or rule
            // combination denies.
            if (propertyRule.Rule == UseableRules.OnlyNew
                && transferMode == TransferMode.Insert)
            {
                return true;
            }
            
            if (propertyRule.Rule == UseableRules.OnlyUpdate
                && transferMode == TransferMode.Update)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///  vrací prvek s identifikaci z naší strany podle ID ( nazev funkce v IS)  
        /// </summary>
        /// <param name="objectId"></param>
        /// <returns></returns>
        public ObjectOfTransferPropertyRules GetObjectByID(string objectId)
        {
            // First object with a matching ID wins; null when the object is not configured.
            foreach (ObjectOfTransferPropertyRules o in Objects)
            {
                if(o.ObjectID==objectId)
                    return o;
            }

            // není definováno u nás
            return null;
        }

        /// <summary>
        /// vrací konfiguraci vlastnosti objektu
        /// </summary>
        /// <param name="objectId"> obejct ID</param>
        /// <param name="propertyId"> Property ID</param>
        /// <returns></returns>
        public TransferPropertyRule GetByIDs(string objectId, string propertyId)
        {
            ObjectOfTransferPropertyRules oObject = GetObjectByID(objectId);

            // pokud nemáme objekt definovaný v konfiguraci
            if (oObject == null) return null;

            //pokud je objekt v konfiguraci => pokus o posun na vlastnost objektu
            return oObject.GetByID(propertyId);
        }

    }
}
