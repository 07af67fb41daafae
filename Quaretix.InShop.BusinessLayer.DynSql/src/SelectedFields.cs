/*
 * Keeps an ordered list of SelectedField entries with unique names, compared without case. It
 * turns them into a comma-joined SQL select list or a comma-joined list of names, and it checks
 * that every entry has an available field. OnChangedAttrs is raised when an entry is added, when
 * the list is cleared, and when an entry raises its own event, because Add wires each new entry to
 * ServeChanges.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    public class SelectedFields 
    {
        public delegate void ChangeAttrs(EventArgs Args);

        public event ChangeAttrs OnChangedAttrs;

        public SelectedField this [int index]
        {
            get { return _SelectedFields[index]; }
        }
        
        /// <summary>
        /// The copy holds new SelectedField objects built from the same ConstraintDef instances; it
        /// has no event handlers, and its entries are not wired to ServeChanges.
        /// </summary>
        public SelectedFields Copy()
        {
            SelectedFields SelFields = new SelectedFields();

            foreach (SelectedField f in _SelectedFields)
                SelFields._SelectedFields.Add(new SelectedField(f.ConstraintDef));
            
            return SelFields;
        }

        /// <summary>
        /// Entries keep their insertion order, and that order sets the order of the SQL and the
        /// text output.
        /// </summary>
        private List<SelectedField> _SelectedFields = new List<SelectedField>();
        
        public SelectedFields(): base()
		{
		}

        public string ToDynSql(List<AvalaibleSelectField> availConstrs)
        {
            StringBuilder result = new StringBuilder();

            foreach (SelectedField sf in _SelectedFields)
            {
                // Each entry's output may itself hold several comma-joined matches, and this adds
                // a comma between entries.
                if (result.Length > 0)
                    result.Append(",");
                result.Append(sf.ToDynSql(availConstrs));
            }
            return result.ToString();
        }

        public string ToDynSql(List<SelectField> availConstrs)
        {
            StringBuilder result = new StringBuilder();

            foreach (SelectedField sf in _SelectedFields)
            {
                if (result.Length > 0)
                    result.Append(",");
                result.Append(sf.ToDynSql(availConstrs));
            }
            return result.ToString();
        }

        public string ToText()
        {
            StringBuilder result = new StringBuilder();

            foreach (SelectedField f in _SelectedFields)
            {
                if (result.Length > 0)
                    result.Append(",");
                // For entries named Price and Name this yields "Price,Name".
                result.Append(f.ConstraintDef.Name);
            }

            return result.ToString();
        }

        public SelectedField Add(ConstraintDef Constr)
        {
            SelectedField f = new SelectedField(Constr);

            // A name already present, in any case, returns the existing entry; nothing is added
            // and no event is raised.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].ConstraintDef.Name.Equals(Constr.Name, StringComparison.OrdinalIgnoreCase))
                    return this[i];
            }
            
            _SelectedFields.Add(f);
            // The subscription lets a change inside an entry reach listeners of the collection.
            f.OnChangedAttrs += new SelectedField.ChangeAttrs(ServeChanges);

            if (OnChangedAttrs != null)
                OnChangedAttrs(new EventArgs());
            
            return f;
            
        }

        public int Count
        {
            get {return _SelectedFields.Count;}
        }

        public void Clear()
        {
            // The event is raised even when the list was already empty.
            _SelectedFields.Clear();

            if (OnChangedAttrs != null)
                OnChangedAttrs(new EventArgs());
        }

        public void ServeChanges(EventArgs Args)
        {
            if (OnChangedAttrs != null)
                OnChangedAttrs(new EventArgs());
        }

        public bool CompareToAvailableSelectFields(List<AvalaibleSelectField> availSelectedFields)
        {
            // An empty collection returns true; the first entry with no match returns false.
            foreach (SelectedField f in _SelectedFields)
            {
                if (f.CompareToAvailSelectedFields(availSelectedFields) == null)
                    return false;
            }
            return true;
        }

        public bool CompareToAvailableSelectFields(List<SelectField> availSelectedFields)
        {
            foreach (SelectedField f in _SelectedFields)
            {
                if (f.CompareToAvailSelectedFields(availSelectedFields) == null)
                    return false;
            }
            return true;
        }

    }
}
