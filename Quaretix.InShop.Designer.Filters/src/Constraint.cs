/*
 * Holds one filter constraint: its numeric ID, owning module GUID, name, description, value data
 * type, and lists of allowed values with their descriptions. getTypeForOperator maps a search
 * operator to the type its operand should have. For DateTime constraints it switches to double
 * when the operator is OLDER or YOUNGER.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer
{
    public class Constraint
    {
        Guid moduleID = Guid.Empty;
        int id;
        string constraint = string.Empty;
        string constraintDescription = string.Empty;
        Type dataType;
        /// <summary>
        /// Neither list has a setter, so callers fill this list and PossibleValuesDescription in
        /// place through the getters. Nothing here keeps the two lists the same length.
        /// </summary>
        List<object> possibleValues = new List<object>();
        List<string> possibleValuesDescription = new List<string>();

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public Guid ModuleID
        {
            get
            {
                return moduleID;
            }
            set
            {
                moduleID = value;
            }
        }

        public String ConstraintName
        {
            get
            {
                return constraint;
            }
            set
            {
                constraint = value;
            }
        }

        public String ConstraintDescription
        {
            get
            {
                return constraintDescription;
            }
            set
            {
                constraintDescription = value;
            }
        }

        public Type DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }

        public List<object> PossibleValues
        {
            get
            {
                return possibleValues;
            }
        }

        public List<string> PossibleValuesDescription
        {
            get
            {
                return possibleValuesDescription;
            }
        }

        #region Public methods
        /// <summary>
        /// Returns DataType unchanged except in one case: a DateTime constraint with OLDER or
        /// YOUNGER yields typeof(double). For example, a DateTime constraint with any other
        /// operator returns typeof(DateTime), and a string constraint returns typeof(string) for
        /// every operator. A null DataType comes back as null.
        /// </summary>
        public Type getTypeForOperator(EnumSearchOperator op)
        {
            if (DataType == typeof(DateTime))
            {
                switch (op)
                {
                    case EnumSearchOperator.OLDER:
                    case EnumSearchOperator.YOUNGER:
                        return typeof(double);

                    default:
                        return DataType;
                }
            }
            else
            {
                return DataType;
            }
        }
        #endregion
    }
}
