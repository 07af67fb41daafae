/*
 * Holds a constraint name, an SQL expression and an SQL field name for a select field, all null
 * until set. The XML constructor passes the node to BusinessLayerConfig.LoadFromNode. SelectField
 * adds no members of its own.
 */
using System;
using System.Xml;

namespace Quaretix.InShop.BusinessLayer.BusinessConfig
{
    public class AvalaibleSelectField
    {
        private String _ConstraintName;
        
        private String _SqlExpression;
        
        private String _SqlFieldName;
        

        public AvalaibleSelectField()
        {
        }

        public AvalaibleSelectField(XmlNode node)
        {
            BusinessLayerConfig.LoadFromNode(this, node);
        }

        public String ConstraintName
        {
            get { return _ConstraintName; }
            set { _ConstraintName = value;  }
        }

        public String SqlExpression
        {
            get { return _SqlExpression; }
            set { _SqlExpression = value; }
        }

        public String SqlFieldName
        {
            get { return _SqlFieldName; }
            set { _SqlFieldName = value;  }
        }

    }

    public class SelectField : AvalaibleSelectField
    {
        public SelectField()
        {
        }

        /// <summary>
        /// Calls the parameterless base constructor explicitly and then loads from the node itself,
        /// so the node is loaded once, as it is in the base XML constructor.
        /// </summary>
        public SelectField(XmlNode node)
            : base()
        {
            BusinessLayerConfig.LoadFromNode(this, node);
        }
    }
}
