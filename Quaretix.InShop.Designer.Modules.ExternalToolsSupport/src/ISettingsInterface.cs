/*
 * The contract every settings tab implements, so ModuleControl can label it, pass it the shared
 * LayoutModule, and load, check and save its settings.
 */
using System;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.ExternalToolsSupport
{
    public interface ISettingsInterface
    {
        String Description { get; }

        bool SaveSettings();
        bool LoadSettings();

        bool DataChanged { get; }

        System.Drawing.Image Image { get; }

        Quaretix.InShop.LayoutModule.LayoutModule LayoutModule { get; set; }
    }
}
