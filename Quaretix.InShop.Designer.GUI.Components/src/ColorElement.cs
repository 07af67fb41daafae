/*
 * Keys for theme colour entries read through ThemeColorManager.GetColorElementData; each member
 * has an explicit number from 0 to 27.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum ColorElement
    {
        FormBackground = 0,
        FormGradientBackground = 1,
        GridOddLineBackground = 2,
        GridEvenLineBackground = 3,
        SlimGradientPanel = 4,
        SlimGradientPanelUpperLine = 5,
        SlimGradientPanelBottomLine = 6,
        ThickGradientPanel = 7,
        ThickGradientPanelFont = 8,
        GradientPanelAroundLine = 9,
        MenuGradient = 10,
        /// <summary>
        /// Entries 11 to 17 are read by AVDockPanelHeader and AVDockPanelHeaderButton; 11 to 14 are
        /// used as gradient or hover colour pairs.
        /// </summary>
        DockPanelActiveHeader = 11,
        DockPanelInactiveHeader = 12,
        DockPanelActiveHeaderButton = 13,
        DockPanelInActiveHeaderButton = 14,
        DockPanelActiveHeaderFontColor = 15,
        DockPanelInActiveHeaderFontColor = 16,
        PanelOuterGrayLine = 17,
        GradientPanel = 18,
        OrderStateACCEPTED = 19,
        OrderStateCANCELLED = 20,
        OrderStateFINISHED = 21,
        OrderStateISSUED = 22,
        OrderStatePARTIALLY_EXECUTED = 23,
        OrderStatePROCESSING = 24,
        OrderStateSHIPPED = 25,
        OrderStateUNEXECUTABLE = 26,
        OrderStateREACTION = 27
    }
}
