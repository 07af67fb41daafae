/*
 * Right types for ISObjects, function class data, and RightsToISObject, which stores one Int16 per
 * right kind for a single rights holder on a single ISObject.
 */
using System;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore.Users.Rights
{
    /// <summary>
    /// Members are numbered implicitly from 0 in declaration order, with CREATE at 0 and
    /// ja_nevim_co at 5.
    /// </summary>
    public enum EnumISObjectRightType
    {
        CREATE,
        DELETE,
        EXECUTE,
        READ,
        UPDATE,
        ja_nevim_co
    }

    public struct FunctionClassData
    {
      public ISObjectData ISObjectData;
      public FunctionClassAttributtes FunctionClass;
    }

    public struct RightsToISObject
    {
        public Int16 EXECUTE;
        public Int16 ACCESS;
        public Int16 READ;
        public Int16 CHANGE;
        public Int16 CHANGERIGHTS;
        public Int16 WRITE;
        public Int16 DELETE;
        public Int32 IDRightsHolder; 
        public Int32 IDISObject;
    }
}
