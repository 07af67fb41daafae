/*
 * Tracks a selection by value or by index and reports whether the current record is selected.
 */
using System;

namespace Quaretix.InShop.Modules
{
    public interface IIsSelectedInColl
    {
        Object SelectedValue { get; set; }
        Int32 SelectedIndex { get; set; }
        Boolean CurrentRecIsSelected { get; }

    }
}
