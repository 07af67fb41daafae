using System;
using Quaretix.InShop.MicroCore;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// CompareParamAttributes - atributy objektu CompareParam
    /// </summary>
    [Serializable]
    public class CompareParamAttributes : BaseAttributes
    {
        public override int GetPrimaryKey()
        {
            return ID;
        }

        public override void SetPrimaryKey(int Value)
        {
            ID = Value;
        }

        /// <summary>
        /// ID stays int.MinValue until the object is saved or loaded, which marks the parameter as
        /// new.
        /// </summary>
        public int ID = int.MinValue;
        public string Name = string.Empty;
        public int PropertyID = int.MinValue;
        /// <summary>
        /// When true, PropertyID points to the product property whose text value is read.
        /// </summary>
        public bool IsProperty = false;
    }

    /// <summary>
    /// CompareParam - Parametr, ktery ma cist manazer z produktu na zaklade nastaveneho nazvu.
    /// <para>Name = attribute:Name : varchar</para>
    /// <para>IsProperty = attribute:IsProperty : bool</para>
    /// <para>PropertyID = attribute:PropertyID : int</para>
    /// </summary>
    public class CompareParam : BaseBusinessObject
    {
        CompareParamAttributes _Attributes = new CompareParamAttributes();

        #region Implementace atributů BaseBusinessObject

        /// <summary>
        /// Atributy objektu
        /// </summary>
        protected override BaseAttributes Attributes { get { return _Attributes; } }

        #endregion

        #region Standardní properties

        /// <summary>
        /// ID - primary key
        /// </summary>
        public int ID
        {
            get { return _Attributes.ID; }
        }


        /// <summary>
        /// Name - Nazev contact parametru
        /// </summary>
        public string Name
        {
            get 
            {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set
            {
                _Attributes.Name = SetAttrribute(_Attributes.Name, value);
            }
        }

        /// <summary>
        /// IsProperty - True: Tento parametr je PropertyText
        /// </summary>
        public bool IsProperty
        {
            get
            {
                CheckAttributes("IsProperty");
                return _Attributes.IsProperty;
            }
            set
            {
                _Attributes.IsProperty = SetAttrribute(_Attributes.IsProperty, value);
            }
        }
        
        /// <summary>
        /// PropertyID - ID Property nazvu zbozi
        /// </summary>
        public int PropertyID
        {
            get
            {
                CheckAttributes("PropertyID");
                return _Attributes.PropertyID;
            }
            set
            {
                _Attributes.PropertyID = SetAttrribute(_Attributes.PropertyID, value);
            }
        }

        #endregion // Standardní properties

        #region Konstruktory

        public CompareParam(BusinessCore inBusinessCore) : base(inBusinessCore) { }

        public CompareParam(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        public CompareParam(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

        #endregion // Konstruktory


    }

    /// <summary>
    /// CompareParamCollection - 
    /// </summary>
    public class CompareParamCollection : BasicCollection
    {
        /// <summary>
		/// CompareParam - collection standard constructor
		/// </summary>
		/// <param name="inBusinessCore">BusinessCore</param>
        /// <param name="inpName">Owner property of collection</param>
        public CompareParamCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName) { }

        internal override BaseModule Get_Module()
        {
            // Compare parameters are served by the generic base module.
            return _BusinessCore.MicroCore.Bases.BaseModule;
        }

        /// <summary>
        /// Indexator vracející položku kolekce dle zadaného indexu
        /// </summary>
        /// <param name="index">index vybrané položky</param>
        /// <returns></returns>
        public CompareParam this[int index]
        {
            get { return (CompareParam)GetObject(index); }
        }

        /// <summary>
        /// Metoda přidá novou položku do kolekce s originalním jménem 
        /// </summary>
        public void AddNew(string Name)
        {
            // The new parameter is unsaved and only its name is set; IsProperty stays false and
            // PropertyID stays int.MinValue.
            CompareParam param = new CompareParam(_BusinessCore);
            param.Name = Name;	
            this.Add(param);
        }
    }

}
