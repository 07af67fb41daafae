/*
 * Plain holder for an entity's common attributes: a text id, built-in and deactivated flags, an
 * external id, and creation and change timestamps, each behind a get/set property.
 */
using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>Attributtes of ISEntity</summary>
    public class ISEntity
    {
        /// <summary>
        /// Has no setter; it is exposed only through the read-only IDISEntity property.
        /// </summary>
        private int _IDISEntity;
        public int IDISEntity
        {
            get { return _IDISEntity; }
        }
        public string TextID
        {
            get { return _TextID; }
            set { _TextID = value; }
        }
        public short BuiltIn
        {
            get { return _BuiltIn; }
            set { _BuiltIn = value; }
        }
        public short Deactivated
        {
            get { return _Deactivated; }
            set { _Deactivated = value; }
        }
        public int ExternalID
        {
            get { return _ExternalID; }
            set { _ExternalID = value; }
        }
        public DateTime CreatedOn
        {
            get { return _CreatedOn; }
            set { _CreatedOn = value; }
        }
        public DateTime ChangedOn
        {
            get { return _ChangedOn; }
            set { _ChangedOn = value; }
        }

        private string _TextID = null;
        /// <summary>
        /// The flags are shorts rather than bools and default to 0.
        /// </summary>
        private short _BuiltIn = 0;
        private short _Deactivated = 0;
        private int _ExternalID;
        private DateTime _CreatedOn;
        private DateTime _ChangedOn;

       
    }
}
