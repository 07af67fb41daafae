/*
 * Business object for one function-class record, whose fields live in a FunctionClassAttributtes
 * instance created lazily by CreateAttributes. Each readable property except IDFunctionClass first
 * calls CheckAttributes with its own name. Each setter stores whatever SetAttrribute returns for
 * the old and new value. Loading, saving and module lookup run through the ISObjectBase base, with
 * Get_Module pointing it at the rights module's FunctionClass entry.
 */
using System;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    public class FunctionClass: ISObjectBase
    {
        FunctionClassAttributtes _Attributes;
        public int IDFunctionClass
        {
            // Reads the key straight from _Attributes without calling CheckAttributes, so the
            // attributes object must already exist.
            get { return _Attributes.IDFunctionClass; }
        }
        public String Description
        {

            get { CheckAttributes("Description");  return _Attributes.Description; }
            set { _Attributes.Description = SetAttrribute(_Attributes.Description, value); }
        }
        public String ShortName
        {
            get { CheckAttributes("ShortName"); return _Attributes.ShortName; }
            set { _Attributes.ShortName = SetAttrribute(_Attributes.ShortName, value); }
        }
        public Boolean DefaultRight
        {
            get { CheckAttributes("DefaultRight"); return _Attributes.DefaultRight; }
            set { _Attributes.DefaultRight = SetAttrribute(_Attributes.DefaultRight,value); }
        }
        public Boolean Removable
        {
            get { CheckAttributes("Removable"); return _Attributes.Removable; }
            set { _Attributes.Removable = SetAttrribute(_Attributes.Removable, value); }
        }
        public Boolean Interface
        {
            get { CheckAttributes("Interface"); return _Attributes.Interface; }
            set { _Attributes.Interface = SetAttrribute(_Attributes.Interface, value); }
        }
        protected override void CreateAttributes()
        {
            // The null guard means a repeated call keeps the existing attributes and any values
            // already set on them.
            if (null == _Attributes)
                _Attributes = new FunctionClassAttributtes();
        }
        protected override global::Quaretix.InShop.MicroCore.BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override BaseModule Get_Module()
        {
            return _BusinessCore.MicroCore.Users.Rights.FunctionClass;
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
        }

        internal FunctionClass(BusinessCore inBusinessCore, System.Int32 PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        public FunctionClass(BusinessCore inBusinessCore, ObjectData Data, String Property)
            : base(inBusinessCore, Data, Property) { }

        /// <summary>
        /// Constructor for an instance without a primary key; it passes the FUNCTION object type to
        /// the base.
        /// </summary>
        internal FunctionClass(BusinessCore inBusinessCore)
            : base((int)ISObjectTypeEnum.FUNCTION, inBusinessCore)
        { }
    }
}
