using System;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    /// <summary>
    /// Extended metadata.
    /// </summary>
    /// <remarks>
    /// This object servers default value or conversion SQL query. Typicaly used in GridVields wrappers.
    /// </remarks>
    public class ConstraintDefEx : ConstraintDef
    {

        /// <summary>
        /// Empowered ctr.
        /// </summary>
        /// <remarks>
        /// This object cannot be serialized.
        /// </remarks>
        /// <param name="constraint"></param>
        /// <param name="Config"></param>
        public ConstraintDefEx(ConstraintDef constraint, BusinessLayerConfig Config)
            : base(Config)
        {
            // Only the description, type and name are copied. Operatorless keeps its default of
            // false, and the Config passed in takes the place of the source constraint's config.
            this.Description = constraint.Description;
            this.ConstraintType = constraint.ConstraintType;
            this.Name = constraint.Name;
        }

        private object _fieldSettings;

        /// <summary>
        /// Field setting that usualy host default value or something related to constraintres default value.
        /// </summary>
        public object FieldSetting
        {
            get { return _fieldSettings; }
            set { _fieldSettings = value; }
        }

        private String _fieldSQL;

        /// <summary>
        /// Host SQL that will be applied over standard sql or object reference.
        /// </summary>
        public String FieldSQL
        {
            get { return _fieldSQL; }
            set { _fieldSQL = value; }
        }
    }
}
