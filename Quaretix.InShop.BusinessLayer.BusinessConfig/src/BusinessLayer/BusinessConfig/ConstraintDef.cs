/*
 * Describes a named constraint with a description, an SQL type name and an Operatorless flag, and
 * classifies it as text or as language text. Instances are created only through the internal
 * constructors, which keep the owning BusinessLayerConfig.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class ConstraintDef
    {
        private BusinessLayerConfig _Config;
        private String _Name;
        private String _Description;
        public String Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public String Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private bool _operatorless = false;
        /// <summary>
        /// Příznak, zda lze nastavit hodnotu pole se zadando hodnotou.
        /// </summary>
        public Boolean Operatorless
        {
            get { return _operatorless; }
            set { _operatorless = value; }
        }

        /// <summary>
        /// Defaults to "Int", so a constraint whose type is never loaded counts as non-text.
        /// </summary>
        private String _ConstraintType = "Int";

        internal ConstraintDef(BusinessLayerConfig Config)
        {
            _Config = Config;
        }

        internal ConstraintDef(BusinessLayerConfig Config, XmlNode node)
        {
            _Config = Config;
            BusinessLayerConfig.LoadFromNode(this, node);
        }

        public string ConstraintType
        {
            get { return _ConstraintType; }
            set { _ConstraintType = value; }
        }

        /// <summary>
        /// Uses a case-insensitive prefix test. "NVarChar(50)" and "ntext" give true, while
        /// "varchar(50)", the default "Int" and null give false.
        /// </summary>
        public Boolean IsTextConstraint()
        {
            return ConstraintType != null &&
                (ConstraintType.ToLower().StartsWith("nvarchar") ||
                ConstraintType.ToLower().StartsWith("ntext"));
        }

        public Boolean IsLangTextConstraint()
        {
            // Compares the name exactly and with case against three fixed names, so "productname"
            // gives false.
            return _Name == "ProductName" || _Name == "ProductDescription" || _Name == "ProductEnhancedDescription";
        }
    }
}
