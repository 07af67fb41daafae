/*
 * Binds one selected ConstraintDef to the available select fields whose ConstraintName matches its
 * name, ignoring case. It can return the first match, or render every match as SQL select-list
 * text, copying the matched expression and name onto itself as it goes. Each method comes in two
 * forms, one for a list of AvalaibleSelectField and one for a list of SelectField.
 */
using System;
using System.Collections.Generic;

using System.Text;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
	public class SelectedField : SelectField
	{
        public delegate void ChangeAttrs(EventArgs Args);

        private ConstraintDef _ConstraintDef;

        public ConstraintDef ConstraintDef
        {
            get { return _ConstraintDef; } 
        }

        public SelectedField(ConstraintDef constr):base()
        {
            _ConstraintDef = constr;
        }

        /// <summary>
        /// SelectedFields.Add subscribes its ServeChanges handler here.
        /// </summary>
        public event ChangeAttrs OnChangedAttrs;

        public AvalaibleSelectField CompareToAvailSelectedFields(List<AvalaibleSelectField> availSelectedFields)
        {
            // Names are lowered on both sides, so "Price" matches "PRICE"; only the first match is
            // returned.
            foreach (AvalaibleSelectField f in availSelectedFields)
                if (f.ConstraintName.ToLower().CompareTo(_ConstraintDef.Name.ToLower()) == 0)
                    return f;
            // Null means no available field carries this name;
            // SelectedFields.CompareToAvailableSelectFields treats it as a miss.
            return null;
        }

        public AvalaibleSelectField CompareToAvailSelectedFields(List<SelectField> availSelectedFields)
        {
            // The foreach casts each element to AvalaibleSelectField, so every element of the list
            // must be one.
            foreach (AvalaibleSelectField f in availSelectedFields)
                if (f.ConstraintName.ToLower().CompareTo(_ConstraintDef.Name.ToLower()) == 0)
                    return f;
            return null;
        }

        /// <summary>
        /// Like the lookup above, this match is case-insensitive, so a name that passes selection
        /// also yields its column here.
        /// </summary>
        public string ToDynSql(List<AvalaibleSelectField> avaiFields)
        {
            StringBuilder result = new StringBuilder();

            foreach (AvalaibleSelectField f in avaiFields)
            {
                if (f.ConstraintName.ToLower().CompareTo(_ConstraintDef.Name.ToLower()) == 0)
                {
                    // This overwrites the inherited values on each match, so the last match is the
                    // one that stays.
                    SqlExpression = f.SqlExpression;
                    SqlFieldName = f.SqlFieldName;
                
                    // Matches are joined with commas; two matches with expressions a and b and
                    // names X and Y give "a AS X,b AS Y".
                    if (result.Length > 0)
                        result.Append(",");
                    
                    result.Append(f.SqlExpression);
                    result.Append(" AS " + f.SqlFieldName);
                }
            }

            return result.ToString();
        }

        public string ToDynSql(List<SelectField> avaiFields)
        {
            StringBuilder result = new StringBuilder();

            // As in the lookup, each SelectField is cast to AvalaibleSelectField by the foreach.
            foreach (AvalaibleSelectField f in avaiFields)
            {
                if (f.ConstraintName.ToLower().CompareTo(_ConstraintDef.Name.ToLower()) == 0)
                {
                    SqlExpression = f.SqlExpression;
                    SqlFieldName = f.SqlFieldName;

                    if (result.Length > 0)
                        result.Append(",");
                    result.Append(f.SqlExpression);
                    result.Append(" AS " + f.SqlFieldName);
                }
            }
            return result.ToString();
        }

    }
}
