/*
 * Cursor-style collection: First, Last, Next and Prev move the position, Bof and Eof test the
 * ends, and RecNo reads or sets it.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface IInShopCollection
    {
        Boolean Bof();
        Int32 Count { get; }
        IInShopItem CurrentItem();
        Boolean Eof();
        Boolean First();
        Boolean Last();
        Boolean Next();
        Boolean Prev();
        Int32 RecNo { get; set; }
    }
}
