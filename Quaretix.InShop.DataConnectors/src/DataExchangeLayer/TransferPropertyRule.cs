/*
 * Describes a tree of transfer rules, each with a property ID, a UseableRules value and an
 * optional semicolon-separated list that limits which values Rule may take. GetByID searches the
 * tree by ID, and the two static GetAvailableRules overloads convert between that list string and
 * a list of rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    public class TransferPropertyRule
    {
        /// <summary>
        /// Značí znak používaný k oddělení pravidel v proměnné <see cref="AvailableRules"/>.
        /// </summary>
        public const char AvailableRulesSeparator = ';';

        private string _propertyID;
        private string _name;
        private UseableRules _rule;
        private string _availableRules;

        private List<TransferPropertyRule> _properties;

        public TransferPropertyRule()
        {
            // AvailableRules is still null here, which allows every rule, so this assignment
            // passes the check.
            Rule = UseableRules.Always;
            Properties = new List<TransferPropertyRule>();
        }

        [XmlAttribute]
        public string PropertyID
        {
            get { return _propertyID; }
            set { _propertyID = value; }
        }

        [XmlAttribute]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        [XmlAttribute]
        public UseableRules Rule
        {
            get { return _rule; }
            set
            {
				// The check uses AvailableRules as it is at assignment time; setting
				// AvailableRules later does not re-check the current Rule.
				if (!GetAvailableRules(AvailableRules).Contains(value))
                    throw new ArgumentException(string.Format("Value {0} is not in available rules.", value));

                _rule = value;
            }
        }

        [XmlAttribute]
        public string AvailableRules
        {
            get { return _availableRules; }
            set { _availableRules = value; }
        }

        [XmlArray]
        public List<TransferPropertyRule> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// The search is depth-first with this node first, returns the first match, and returns
        /// null when no node in the tree matches.
        /// </summary>
        public TransferPropertyRule GetByID(string propertyId)
        {
            if (PropertyID == propertyId)
                return this;

            TransferPropertyRule findedPropertyRule = null;

            foreach (var item in Properties)
            {
                if ((findedPropertyRule = item.GetByID(propertyId)) != null)
					return findedPropertyRule;
            }

            return findedPropertyRule;
        }

        /// <summary>
        /// Two rules A and B give "A;B"; an empty sequence gives an empty string, which the string
        /// overload reads back as all rules.
        /// </summary>
        public static string GetAvailableRules(IEnumerable<UseableRules> availableRules)
        {
            StringBuilder sb = new StringBuilder();

            foreach (var item in availableRules)
            {
                if (sb.Length > 0) 
                    sb.Append(AvailableRulesSeparator.ToString());

                sb.Append(item.ToString());
            }

            return sb.ToString();
        }
        /// <summary>
        /// Enum.Parse is case-sensitive and throws on an unknown name or an empty piece, so "A;"
        /// fails on the empty text after the separator.
        /// </summary>
        public static List<UseableRules> GetAvailableRules(string availableRules)
        {
			List<UseableRules> availableUseableRules = new List<UseableRules>();

            // No limited available rules configuration mean that all rules are used...  
			if (string.IsNullOrEmpty(availableRules))
				foreach (UseableRules rule in Enum.GetValues(typeof(UseableRules)))
					availableUseableRules.Add(rule);
			else
				foreach (string item in availableRules.Split(AvailableRulesSeparator))
					availableUseableRules.Add((UseableRules)Enum.Parse(typeof(UseableRules), item));

            return availableUseableRules;
        }
    }
}
