using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Modules
{
    /// <summary>
    /// Kolekce rozsazena o SelectedValue - pouziva se pro dynamic repeater, kde je potreba mit moznost urcit aktualni hodnotu
    /// </summary>
    public class EnhInshopCollection : InShopCollection, IIsSelectedInColl
    {
        /// <summary>
        /// SelectedValue and SelectedIndex are independent. CurrentRecIsSelected is true if either
        /// one matches.
        /// </summary>
        object _SelectedValue = null;
        int _SelectedIndex = -1;

        public EnhInshopCollection(Array collection)
            :base(collection)
        {

        }

        public EnhInshopCollection()
        {

        }
        /// <summary>
        /// Hodnota ktera je nastavena v collekci, dynamic repeater s jeji pomoci ridi selected item
        /// </summary>
        public object SelectedValue
        {
            get
            {
                return _SelectedValue;
            }
            set
            {
                _SelectedValue = value;
            }
        }

        public override int Count
        {
            get
            {
                // A collection with no list reports 0 items, and the indexer returns null, instead
                // of throwing.
                if( List != null )
                    return List.Count;
                else
                    return 0;
            }
        }

        public override object this[int index]
        {
            get
            {
                if (List != null)
                    return List[index];
                else
                    return null;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }
            set
            {
                _SelectedIndex = value;
            }
        }

        //IIsSelectedInColl Members
        public virtual bool CurrentRecIsSelected
        {
            get
            {
                // The value comparison uses object.Equals, so an equal but separate string or
                // boxed number also matches.
                if (_SelectedIndex == RecNo)
                    return true;
                else if (_SelectedValue != null &&
                    CurrentItem() != null &&
                    object.Equals(_SelectedValue, CurrentItem().GetValue(String.Empty))
                    )
                    return true;
                else
                    return false;
            }
        }

    }

    /// <summary>
    /// Kolekce rozsazena o SelectedValue - pouziva se pro dynamic repeater, kde je potreba mit moznost urcit aktualni hodnotu
    /// </summary>
    public class EnhInshopCollection<T> : InShopCollection, IIsSelectedInColl
    {
        BasicInshopItem<T> _SelectedValue = null;
        int _SelectedIndex = -1;
        /// <summary>
        /// Nepouzivat - slouzi pouze pro dynamic_repeater
        /// </summary>
        /// <param name="collection">Polozky kolekce</param>
        public EnhInshopCollection(System.Collections.Generic.List<BasicInshopItem<T>> collection)
            :base( collection.ToArray() )
        {
        }
        /// <summary>
        /// Nepouzivat - slouzi pouze pro dynamic_repeater
        /// </summary>
        public EnhInshopCollection()
        {

        }
        /// <summary>
        /// Hodnota ktera je nastavena v collekci, dynamic repeater s jeji pomoci ridi selected item
        /// </summary>
        public object SelectedValue
        {
            get
            {
                return _SelectedValue;
            }
            set
            {
                // A value of any other type is silently ignored, and the previous selection is
                // kept.
                if (value == null)
                    _SelectedValue = null;
                else if (value is BasicInshopItem<T>)
                    _SelectedValue = (BasicInshopItem<T>)value;
            }
        }
        /// <summary>
        /// Hodnota ktera je nastavena v collekci, dynamic repeater s jeji pomoci ridi selected item, jako generic argument je mozne predat jakykoliv typ, ktery ma override ToString,
        /// napr. Enum nebo String
        /// </summary>
        /// <example>            
        ///Public Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles MyBase.Load
        ///		Dim Collection As New EnhInshopCollection(Of UDGenEmployees.SearchRecord)
        ///		Dim SelValue = New BasicInshopItem(Of String)("3")
        ///		Collection.SelectedGValue = SelValue
        ///
        ///		Collection.SelectedIndex = 3
        ///		RepCustomer.DataSource = Collection
        ///		RepCustomer.DataBind()
        ///End Sub
        ///</example>
        public BasicInshopItem<T> SelectedGValue
        {
            get
            {
                return _SelectedValue;
            }
            set
            {
                _SelectedValue = value;
            }
        }

        public override int Count
        {
            get
            {
                if (List != null)
                    return List.Count;
                else
                    return 0;
            }
        }

        public override object this[int index]
        {
            get
            {
                if (List != null)
                    return List[index];
                else
                    return null;
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _SelectedIndex;
            }
            set
            {
                _SelectedIndex = value;
            }
        }

        //IIsSelectedInColl Members
        public virtual bool CurrentRecIsSelected
        {
            get
            {
                if (_SelectedIndex == RecNo)
                    return true;
                else if (_SelectedValue != null &&
                    CurrentItem() != null &&
                    object.Equals(_SelectedValue.Value, CurrentItem().GetValue(String.Empty))
                    )
                    return true;
                else
                    return false;
            }
        }
    }
    /// <summary>
    /// Item, ktery obaluje object. Pouziva se v dynamic_repeateru
    /// </summary>
    /// <example>            
    ///  Public Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles MyBase.Load
    ///	 	Dim Collection As New EnhInshopCollection(Of UDGenEmployees.SearchRecord)
    ///	 	Dim SelValue = New BasicInshopItem(Of String)("3")
    ///	 	Collection.SelectedGValue = SelValue
    ///
    ///		Collection.SelectedIndex = 3
    ///	 	RepCustomer.DataSource = Collection
    ///	 	RepCustomer.DataBind()
    ///End Sub
    ///</example>
    public class BasicInshopItem : IInShopItem
    {
        object _Value;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="value">Hodnota, na kterou polozka odkazuje</param>
        public BasicInshopItem(object value)
        {
            _Value = value;
        }

        #region IInShopItem Members

        object IInShopItem.GetValue(string name)
        {
            return _Value;            
        }
        #endregion
    }
    /// <summary>
    /// Item, ktery obaluje object. Pouziva se v dynamic_repeateru
    /// ala Generics
    /// </summary>
    /// <example>            
    ///  Public Sub Page_Load(ByVal sender As Object, ByVal e As System.EventArgs) Handles MyBase.Load
    ///	 	Dim Collection As New EnhInshopCollection(Of UDGenEmployees.SearchRecord)
    ///	 	Dim SelValue = New BasicInshopItem(Of String)("3")
    ///	 	Collection.SelectedGValue = SelValue
    ///
    ///		Collection.SelectedIndex = 3
    ///	 	RepCustomer.DataSource = Collection
    ///	 	RepCustomer.DataBind()
    ///End Sub
    ///</example>
    public class BasicInshopItem<T> : IInShopItem
    {
        object _Value;
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="value">Hodnota, na kterou polozka odkazuje</param>
        public BasicInshopItem(T value)
        {
            // Value types are boxed here and unboxed again by the Value cast.
            _Value = value;
        }

        #region IInShopItem Members

        object IInShopItem.GetValue(string name)
        {
            return _Value;
        }

        public T Value
        {
            get
            {
                return (T)_Value;
            }
        }

        #endregion
    }

}
