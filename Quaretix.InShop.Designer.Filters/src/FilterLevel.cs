/*
 * Represents one group in a filter tree: a logical operator joining its SelectConditions, plus
 * nested child groups of the same kind. Changes to either list or to LogicalOperator raise
 * PropertyChanged with an empty name, which a parent BindingList of levels surfaces as its own
 * ListChanged. SetValueInConditions pushes a quick-search value into conditions. When the group is
 * an unfilled range, it splits text such as "10-20" into a lower and an upper bound. The remaining
 * methods walk conditions and children recursively to answer questions about the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop;
using System.Globalization;

namespace Quaretix.InShop.Designer
{
    public class FilterLevel : INotifyPropertyChanged
    {
        #region GUI property

        int id;

        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        #endregion

        private void SetAsChanged()
        {
            // An empty property name tells binding clients that the whole object changed.
            NotifyPropertyChanged(string.Empty);
        }


        /// <summary>
        /// Both lists are created once and only exposed through get-only properties, so the
        /// ListChanged handlers attached in the constructor stay attached.
        /// </summary>
        BindingList<FilterLevel> childLevels = new BindingList<FilterLevel>();
        BindingList<SelectCondition> selectConditions = new BindingList<SelectCondition>();

        /// <summary>
        /// Init FilterLevel
        /// </summary>
        /// <remarks>Add handling in child lists</remarks>
        public FilterLevel()
        {
            // Both lists report into SetAsChanged, so edits to conditions or sub-groups propagate
            // upward as a property change on this level.
            childLevels.ListChanged += new System.ComponentModel.ListChangedEventHandler(childListChanged);
            selectConditions.ListChanged += new System.ComponentModel.ListChangedEventHandler(childListChanged);
        }

        private void childListChanged(object sender, ListChangedEventArgs e)
        {
            SetAsChanged();
        }


 
        EnumLogicalOperator logicalOperator;

        public EnumLogicalOperator LogicalOperator
        {
            get { return logicalOperator; }
            // Setting the field directly, as CopyTo does, skips this notification.
            set {logicalOperator=value;SetAsChanged(); }
        }

        public BindingList<FilterLevel> ChildLevels
        {
            get { return childLevels; }
        }

        public BindingList<SelectCondition> SelectConditions
        {
            get { return selectConditions; }
        }

        /// <summary>
        /// Detects a blank range. Exactly two conditions must count as empty, meaning null, an
        /// empty string, or 0 on a double or int constraint. One must use HIGHER or HIGHEREQUAL,
        /// the other LESS or LESSEQUAL, and both must name the same constraint. Filled conditions
        /// are ignored. An empty condition with any other operator still adds to the count and
        /// rules the range out.
        /// </summary>
        private bool hasEmptyRange()
        {
            if (selectConditions != null)
            {
                bool gt = false;
                bool lt = false;
                int count = 0;
                string ltField = string.Empty;
                string gtField = string.Empty;
                foreach (SelectCondition sel in SelectConditions)
                {
                    // Reads as: the value is null, an empty string, a zero double or int on a
                    // double constraint, or a zero int on an int constraint.
                    if (!(sel.Value != null && ! (sel.Value is string && (string)sel.Value == string.Empty)
                        && ! (sel.Constraint.DataType == typeof(double) && (sel.Value is double ||  sel.Value is int) && Convert.ToDouble(sel.Value)==0)
                         && !(sel.Constraint.DataType == typeof(int) && sel.Value is int && (int)sel.Value == 0)))
                    {
                        if (sel.SearchOperator == EnumSearchOperator.HIGHER || sel.SearchOperator == EnumSearchOperator.HIGHEREQUAL)
                        {
                            gt = true;
                            ltField = sel.Constraint.ConstraintName;
                        }
                        else
                            if (sel.SearchOperator == EnumSearchOperator.LESS || sel.SearchOperator == EnumSearchOperator.LESSEQUAL)
                            {
                                lt = true;
                                gtField = sel.Constraint.ConstraintName;
                            }

                        count++;
                    }
                }

                // Only the equality of the two stored constraint names matters here, not which
                // variable holds which.
                return (count == 2 && gt!=false && lt!=false && ltField==gtField);
            }
            return false;
        }

        /// <summary>
        /// Emptiness rule used for fast-filter counting. The string and double/float tests use the
        /// passed type, while the int test reads the constraint's own DataType. A float zero also
        /// counts as empty here.
        /// </summary>
        private bool isValueEmpty(SelectCondition cond, Type type)
        {
            if (cond.Value == null)
                return true;

            if (type == typeof(string) && cond.Value is string && (string)cond.Value == string.Empty)
                return true;

            if ((type == typeof(double) || type == typeof(float) ) && (cond.Value is double || cond.Value is int || cond.Value is float) && Convert.ToDouble(cond.Value) == 0)
                return true;


            if (cond.Constraint.DataType == typeof(int) && cond.Value is int && (int)cond.Value == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Fills the group with a search value. A blank range takes both bounds from the text and
        /// returns without visiting child levels or calling SetAsChanged. Otherwise each condition
        /// gets the value converted to its constraint's DataType using the current culture, and
        /// then children are filled recursively. Convert.ChangeType throws if the value cannot be
        /// converted, and conditions set before that point keep their new values.
        /// </summary>
        public void SetValueInConditions(object value, bool onlyWhenEmpty)
        {

            string strValue = string.Empty, strValue1 = strValue, strValue2 = string.Empty;

            // Non-string values leave strValue empty, so range splitting only works on text.
            if (value is string)
                strValue = (string)value;


            bool valueWasSplittedToBothFields = false;

            if (hasEmptyRange())
            {
                splitRange(strValue, ref strValue1, ref strValue2);
                setRangeValues(strValue1, strValue2);
            }
            else
            {
                if (selectConditions != null)
                {
                    bool splitedOrAssigned = true;
                    foreach (SelectCondition cond in SelectConditions)
                    {
                        // With onlyWhenEmpty, a condition already holding a non-empty value keeps
                        // it. The test is the same emptiness rule that hasEmptyRange uses.
                        if (onlyWhenEmpty && (cond.Value != null && !(cond.Value is string && (string)cond.Value == string.Empty)
                        && !(cond.Constraint.DataType == typeof(double) && (cond.Value is double || cond.Value is int) && Convert.ToDouble(cond.Value) == 0)
                         && !(cond.Constraint.DataType == typeof(int) && cond.Value is int && (int)cond.Value == 0)))
                            continue;

                        if (!valueWasSplittedToBothFields)
                            cond.Value = Convert.ChangeType(value, cond.Constraint.DataType, CultureInfo.CurrentCulture);
                        else
                            if (splitedOrAssigned)
                                cond.Value = Convert.ChangeType(strValue1, cond.Constraint.DataType, CultureInfo.CurrentCulture);
                            else
                                cond.Value = Convert.ChangeType(strValue2, cond.Constraint.DataType, CultureInfo.CurrentCulture);

                        splitedOrAssigned = false;
                    }


                }

                // Children receive the original value, so each child makes its own range decision.
                if (ChildLevels != null)
                    foreach (FilterLevel level in ChildLevels)
                    {
                        level.SetValueInConditions(value, onlyWhenEmpty);
                    }
            
                SetAsChanged();
            }
        }

        /// <summary>
        /// Splits range text into lower and upper bounds. A dash after the first character triggers
        /// a split. "10-20" gives 10 and 20. "-5-10" drops the leading sign, splits "5-10", then
        /// restores the sign to give -5 and 10. "10-" gives 10 and int.MaxValue. Only the first two
        /// parts are used. Text starting with &lt; gives -999999999 and the rest. Anything else
        /// becomes a lower bound with an optional &gt; removed: "&gt;5" gives 5 and int.MaxValue,
        /// and "-5" stays -5.
        /// </summary>
        private static void splitRange(string strValue, ref string firstValue, ref string secondValue)
        {
            string[] afterSplit;
            if ((!strValue.StartsWith("-") || strValue.IndexOf('-', 1) > 0) && strValue.Contains("-"))
            {
                afterSplit = (strValue.StartsWith("-") ? strValue.Substring(1) : strValue).Split('-');

                firstValue = afterSplit[0];
                secondValue = afterSplit[1];

                if (strValue.StartsWith("-"))
                    firstValue = "-" + firstValue;

                if (string.IsNullOrEmpty(secondValue))
                    secondValue = int.MaxValue.ToString();
            }
            else
                if (strValue.StartsWith("<") || firstValue.StartsWith("- "))
                {
                    secondValue = strValue.Substring(1).Trim();
                    firstValue = "-999999999";
                }
                else
                {
                    firstValue = strValue;
                    if (firstValue.StartsWith(">"))
                        firstValue = firstValue.Substring(1).Trim();

                    secondValue = int.MaxValue.ToString();
                }
        }

        /// <summary>
        /// Only empty conditions receive a bound. HIGHER and HIGHEREQUAL take the lower value and
        /// every other operator takes the upper one, each converted to the constraint's DataType
        /// with the current culture.
        /// </summary>
        private void setRangeValues(object value1, object value2)
        {

            if (selectConditions != null)
            {
                foreach (SelectCondition cond in SelectConditions)
                {
                    if (!(cond.Value != null && !(cond.Value is string && (string)cond.Value == string.Empty)
                        && !(cond.Constraint.DataType == typeof(double) && (cond.Value is double || cond.Value is int) && Convert.ToDouble(cond.Value) == 0)
                         && !(cond.Constraint.DataType == typeof(int) && cond.Value is int && (int)cond.Value == 0)))
                    {
                        bool isHigher = (cond.SearchOperator == EnumSearchOperator.HIGHER || cond.SearchOperator == EnumSearchOperator.HIGHEREQUAL);
                        if (isHigher)
                            cond.Value = Convert.ChangeType(value1, cond.Constraint.DataType, CultureInfo.CurrentCulture);
                        else
                            cond.Value = Convert.ChangeType(value2, cond.Constraint.DataType, CultureInfo.CurrentCulture);
                    }

                }
            }
        }


        /// <summary>
        /// Deep copy: conditions and child levels are rebuilt as new objects. Copying onto itself
        /// is refused because clearing the target's lists would empty the source before it is read.
        /// </summary>
        public void CopyTo(FilterLevel target)
        {
            if (object.ReferenceEquals(target, this))
            {
                throw new ArgumentException("Target FilterLevel can't be the same as source");
            }

            // These field writes bypass the LogicalOperator setter. The list Clear and Add calls
            // still raise change notifications on the target.
            target.logicalOperator = this.logicalOperator;
            target.id = this.id;
            target.SelectConditions.Clear();
            for (int i = 0; i < this.SelectConditions.Count; i++)
            {
                SelectCondition item = this.SelectConditions[i];
                SelectCondition newItem = new SelectCondition();
                item.CopyTo(newItem);
                target.SelectConditions.Add(newItem);
            }
            target.ChildLevels.Clear();
            foreach (FilterLevel item in this.ChildLevels)
            {
                FilterLevel newItem = new FilterLevel();
                item.CopyTo(newItem);
                target.ChildLevels.Add(newItem);
            }
        }

        /// <summary>
        /// Names match ignoring case, via ToLower on both sides. This group's conditions are
        /// searched first, then each child level recursively.
        /// </summary>
        internal bool ContainsConstraint(string constraintName)
        {
            foreach (SelectCondition cond in SelectConditions)
            {
                if (cond.Constraint.ConstraintName.ToLower() == constraintName.ToLower())
                    return true;
            }

            foreach (FilterLevel fl in ChildLevels)
            {
                if (fl.ContainsConstraint(constraintName))
                    return true;
            }
            return false;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region NeedValue    
        /// <summary>
        /// A condition needs a value when it is null, an empty string or the literal "?". Unlike
        /// the emptiness rule used elsewhere, a numeric zero counts as filled. The method returns
        /// at the first hit, checking this group before its children.
        /// </summary>
        internal bool getNeedValue()
        {
            //Kontrola selectConditions
            if (selectConditions != null)
            {
                foreach (SelectCondition conditon in selectConditions)
                {
                    if (conditon.Value == null || (conditon.Value is string && (string)conditon.Value == string.Empty) || (conditon.Value is string && (string)conditon.Value == "?"))
                    {
                        return true;
                    }
                }
            }

            // Kontrola child filtru
            if (ChildLevels != null)
            {
                foreach (FilterLevel level in ChildLevels)
                {
                    bool nv = level.getNeedValue();
                    if (nv)
                        return true;
                }
            }

            return false;
        }
        #endregion

        #region FastFilter

        /// <summary>
        /// Counts conditions whose constraint reports checkType for the condition's search
        /// operator, optionally only those that isValueEmpty treats as empty, and adds the counts
        /// from all child levels. Example: a group with one empty string condition and a child with
        /// another gives 2 for typeof(string).
        /// </summary>
        internal int getCountOfType(Type checkType, bool onlyEmpty)
        {
            int result = 0;
            if (selectConditions != null)
            {
                foreach (SelectCondition conditon in selectConditions)
                {
                    if (conditon.Constraint.getTypeForOperator(conditon.SearchOperator) == checkType)
                    {
                        if (!onlyEmpty || isValueEmpty(conditon, checkType))
                            result++;
                    }
                }
            }

            // Kontrola child filtru
            if (ChildLevels != null)
            {
                foreach (FilterLevel level in ChildLevels)
                {
                    result += level.getCountOfType(checkType, onlyEmpty);
                }
            }

            return result;
        }
        #endregion
    }
}
