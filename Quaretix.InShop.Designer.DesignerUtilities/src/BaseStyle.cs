/*
 * Models one style rule as a name, raw data, a comment and an ordered list of elements whose names
 * may repeat, so a property can carry fallback entries ahead of its main value. Lookups match
 * names with String.Compare and return the first or all matches in list order. The SetElementValue
 * overloads rewrite a property's group of same-name entries in place, so the main value ends up
 * last. GetDiff compares the list with another style, reports changed entries and can also collect
 * unchanged entries that use url(...).
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.DesignerUtilities {
    public class BaseStyle {
        private string name = string.Empty;
        public string Name {
            get { return name; }
            set { name = value; }
        }

        private string rawData = string.Empty;
        public string RawData {
            get { return rawData; }
            set { rawData = value; }
        }


        private string comment = string.Empty;
        public string Comment {
            get { return comment; }
            set { comment = value; }
        }

        private StyleType elementType = StyleType.Style;
        public StyleType ElementType {
            get { return elementType; }
            set { elementType = value; }
        }
    
        private List<BaseElement> elements = new List<BaseElement>();
        public List<BaseElement> Elements {
            get { return elements; }
        }

        /// <summary>
        /// Uses String.Compare, which is case-sensitive and culture-sensitive. Returns null when
        /// nothing matches, and later duplicates are never returned.
        /// </summary>
        public BaseElement GetElement(string elementName) {
            BaseElement element = null;
            foreach (BaseElement be in this.Elements) {
                if (String.Compare(be.Name, elementName) == 0) {
                    element = be;
                    break;
                }
            }
            return element;
        }
        
        /// <summary>
        /// Comment entries print their raw data unchanged, while other styles print a summary
        /// limited to the first two elements.
        /// </summary>
        public override string ToString() {
            if (ElementType == StyleType.Comment) return RawData;
            string elements = string.Empty;
            for (int i = 0; i < Math.Min(this.Elements.Count, 2); i++) {
                BaseElement element = this.Elements[i];
                if (elements != string.Empty) elements += "; ";
                elements += element.ToString();
            }
            // Example: a style p with three elements prints "p {x; y...}", where x and y are the
            // first two elements' own string forms; with no elements it prints "p {}".
            if (this.Elements.Count > 2) elements += "...";
            

            return Name + " {" + elements + "}";
        }

        /// <summary>
        /// Returns every match in list order. The result is a new list, empty rather than null when
        /// nothing matches.
        /// </summary>
        public List<BaseElement> GetElements(string elementName) {
            List<BaseElement> elements = new List<BaseElement>();
            foreach (BaseElement be in this.Elements) {
                if (String.Compare(be.Name, elementName) == 0) {
                    elements.Add(be);
                }
            }
            return elements;
        }

        /// <summary>
        /// With a non-empty fallBackValue, the first match is reused as the fallback and the second
        /// as the main entry, and later matches are deleted. Without one, the first match takes the
        /// value and every other match is deleted. Either way the returned element holds value.
        /// </summary>
        public BaseElement SetElementValue(string elementName, string value, string fallBackValue) {
            List<BaseElement> elements = this.GetElements(elementName);
            if (!string.IsNullOrEmpty(fallBackValue)) {
                if (elements.Count == 0) {
                    BaseElement fallback = new BaseElement();
                    fallback.Name = elementName;
                    fallback.RawValue = fallBackValue;
                    // New entries are flagged IsAdded, while reused entries keep their flag.
                    fallback.IsAdded = true;
                		this.elements.Add(fallback);
                    
                    BaseElement element = new BaseElement();
                    element.Name = elementName;
                    element.RawValue = value;
                    element.IsAdded = true;
                	  this.elements.Add(element);
                	  return element;
                } else if (elements.Count == 1) {
                    BaseElement fallback = elements[0];
                    fallback.RawValue = fallBackValue;

                    BaseElement element = new BaseElement();
                    element.Name = elementName;
                    element.RawValue = value;
                    element.IsAdded = true;
                  	this.elements.Add(element);
                  	return element;
                } else {
                    BaseElement fallback = elements[0];
                    fallback.RawValue = fallBackValue;
                    
                    BaseElement element = elements[1];
                    element.RawValue = value;
                    
                    // Deletes the third and later matches, walking backwards so each remaining
                    // index still points at its element.
                    for (int i = (elements.Count - 1); i > 1; i--) {
                        BaseElement be = elements[i];
                        elements.RemoveAt(i);
                        this.Elements.Remove(be);
                    }
                  	return element;
                }
            } else {
                if (elements.Count == 0) {
                    BaseElement element = new BaseElement();
                    element.Name = elementName;
                    element.RawValue = value;
                    element.IsAdded = true;
                	  this.elements.Add(element);
                	  return element;
                } else {
                    BaseElement element = elements[0];
                    element.RawValue = value;
                  	
                    for (int i = elements.Count - 1; i > 0; i--) {
                        BaseElement be = elements[i];
                        elements.RemoveAt(i);
                        this.Elements.Remove(be);
                    }
                    return element;
                }
            }
        }

		    /// <summary>
		    /// Puts the fallbacks first and value last, so value's element is the one returned. A
		    /// null array goes to the single-value overload with no fallback. Example: fallbacks
		    /// {a, b} and value c give the group a, b, c.
		    /// </summary>
		    public BaseElement SetElementValue(string elementName, string value, string[] fallBackValues) {
            if (fallBackValues == null) return this.SetElementValue(elementName, value, string.Empty);
            List<string> list = new List<string>();
            list.AddRange(fallBackValues);
            list.Add(value);
            return this.SetElementValues(elementName, list.ToArray());
        }

        /// <summary>
        /// Writes values by position into the existing same-name entries, appends new entries when
        /// there are more values and removes surplus matches when there are fewer. Returns the
        /// entry given the last value, or null for an empty array, which removes every match.
        /// Unlike SetElementValue, this does not flag new entries IsAdded.
        /// </summary>
        internal BaseElement SetElementValues(string elementName, string[] values) {
            List<BaseElement> list = this.GetElements(elementName);
            BaseElement result = null;
            for (int i = 0; i < values.Length; i++) {
                BaseElement element = null;
                if (i >= list.Count) {
                    element = new BaseElement();
                    element.Name = elementName;
                    this.Elements.Add(element);
                } else {
                    element = list[i];
                }
                element.RawValue = values[i];
                result = element;
            }
            for (int j = values.Length; j < list.Count; j++) {
                BaseElement baseElement = list[j];
                this.Elements.Remove(baseElement);
            }
            return result;
        }

		    /// <summary>
		    /// Only background and color have their same-name entries compared as a group in
		    /// GetDiff.
		    /// </summary>
		    private static bool CanHaveMoreValues(BaseElement element) {
          if (element.Name == "background" || element.Name == "color") {
            return true;
          }
          return false;
        }

        /// <summary>
        /// Passing null turns off the collection of unchanged url(...) entries.
        /// </summary>
        internal List<BaseElement> GetDiff(BaseStyle originalStyle) {
            List<BaseElement> urlElements = null;
            return GetDiff(originalStyle, ref urlElements);
        }

        /// <summary>
        /// Returns, in this style's order, the entries that are new or that differ in value or
        /// source from originalStyle; names found only in the original are not reported. Each name
        /// is handled once, at its first occurrence. For background and color all entries are
        /// compared by position, and the whole group is reported on a count mismatch or any
        /// differing pair. For other names only the first entry on each side is compared.
        /// </summary>
        internal List<BaseElement> GetDiff(BaseStyle originalStyle, ref List<BaseElement> unchangedUrls) {
            List<BaseElement> tmpList = new List<BaseElement>();
            Dictionary<string, bool> processedElements = new Dictionary<string, bool>();
            foreach (BaseElement be in this.Elements)
            {
              if (!processedElements.ContainsKey(be.Name))
              {
                processedElements.Add(be.Name, true);
                if (CanHaveMoreValues(be))
                {
                    List<BaseElement> ownElements = this.GetElements(be.Name);
                    List<BaseElement> originalElements = originalStyle.GetElements(be.Name);
                    if (ownElements.Count != originalElements.Count)
                    {
                        tmpList.AddRange(ownElements);
                    }
                    else
                    {
                        bool chgd = false;
                        List<BaseElement> pendingUrls = new List<BaseElement>();
                        for (var j = 0; j < ownElements.Count; j++)
                        {
                            if (!(ownElements[j].EqualsValue(originalElements[j]) && ownElements[j].EqualsSource(originalElements[j])))
                            {
                                chgd = true;
                                tmpList.AddRange(ownElements);
                                break;
                            }
                            else if (unchangedUrls != null)
                            {
                                // The entry of the compared pair is collected, and kept only when
                                // no entry of the property changed.
                                if (ownElements[j].RawValue.Contains("url(")) pendingUrls.Add(ownElements[j]);
                            }
                        }
                        if (!chgd && unchangedUrls != null) unchangedUrls.AddRange(pendingUrls);
                    }
                }
                else 
                {
                    // A missing counterpart in the original counts as a change.
                    BaseElement originalElement = originalStyle.GetElement(be.Name);
                    if ((originalElement == null) || !(be.EqualsValue(originalElement) && be.EqualsSource(originalElement)))
                    {
                        tmpList.Add(be);
                    } 
                    else if (unchangedUrls != null) 
                    {
                        if (be.RawValue.Contains("url(")) unchangedUrls.Add(be);
                    }
                }
              }
            }
            return tmpList;
        }

    }
}
