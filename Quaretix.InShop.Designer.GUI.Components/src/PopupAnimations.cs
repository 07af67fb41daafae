/*
 * Bit flags for popup animations, so a direction such as LeftToRight can be OR-ed with an effect
 * such as Slide.
 */
using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    [Flags]
    public enum PopupAnimations
    {
        None = 0,
        LeftToRight = 0x1,
        RightToLeft = 0x2,
        TopToBottom = 0x4,
        BottomToTop = 0x8,
        Center = 0x10,
        Slide = 0x40000,
        Blend = 0x80000,
        Roll = 0x100000,
        SystemDefault = 0x200000
    }
}
