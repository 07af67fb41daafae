using System.Runtime.InteropServices;

namespace mon2kdbe
{
    /// <summary>
    /// The table object of the MON2kDBE type library as its coclass interface: it carries the
    /// Guid of its default interface IBFTable8 and is created by the class ID
    /// 86BCE057-6381-4224-A0BD-25E115FBAD94 (see MoneyDatFileAccess).
    /// </summary>
    [ComImport, Guid("68CD566F-6739-4842-9883-76F5F673850E"), CoClass(typeof(object))]
    public interface BFTable : IBFTable8
    {
    }

    // The earlier versions of the table interface that IBFTable8 extends; the code calls only
    // the members IBFTable8 declares.
    public interface IBFTable7 { }
    public interface IBFTable6 { }
    public interface IBFTable5 { }
    public interface IBFTable4 { }
    public interface IBFTable3 { }
    public interface IBFTable2 { }
    public interface IBFTable { }
}
