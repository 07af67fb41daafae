/*
 * Declares a COM interface of the Money database engine's table object, inheriting its earlier
 * versions and binding each member to a fixed dispatch ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mon2kdbe
{
    [ComImport, Guid("68CD566F-6739-4842-9883-76F5F673850E")]
    public interface IBFTable8 : IBFTable7, IBFTable6, IBFTable5, IBFTable4, IBFTable3, IBFTable2, IBFTable
    {
        [DispId(2)]
        int Open(
            [In, Optional, MarshalAs(UnmanagedType.Struct)] object Source);
        [DispId(3)]
        void Close();
        bool EOF
        {
            [DispId(5)] get;
        }
        [DispId(7)]
        int Top();
        [DispId(11)]
        int Next();
        [DispId(15)]
        int Update();

 
        /// <summary>
        /// Renamed to Value for COM; cells are keyed by column name and marshaled as VARIANT, so
        /// reads come back as dynamic and are typed only at run time.
        /// </summary>
        [IndexerName("Value")]
        dynamic this[[In, MarshalAs(UnmanagedType.BStr)] string Index]
        {
            [DispId(17)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(17)]
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }
        [DispId(24)]
        void Append();
        [DispId(28)]
        int LockRec();
        [DispId(29)]
        int UnlockRec();

        int ColCount
        {
            [DispId(48)]
            get;
        }
        /// <summary>
        /// SpecialName marks this as a property accessor with an index argument; together with
        /// ColCount it lets callers list column names.
        /// </summary>
        [SpecialName]
        [DispId(49)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ColName(
            [In] int Index);


        [DispId(52)]
        int MultiSeek2(
            [In, MarshalAs(UnmanagedType.Struct)] object Value1,
            [In, MarshalAs(UnmanagedType.Struct)] object Value2);
        
    }
}
