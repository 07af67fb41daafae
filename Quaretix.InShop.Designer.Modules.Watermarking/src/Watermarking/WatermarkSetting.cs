namespace Quaretix.InShop.Modules.Watermarking
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;

    /// <summary>
    /// Umístění textu nebo loga na obrázku. PositionBottomTop je text čtený odspodu nahoru podél pravého okraje.
    /// </summary>
    public enum PositionEnum
    {
        PositionTopLeft = 0,
        PositionTopRight = 1,
        PositionMiddle = 2,
        PositionBottomLeft = 3,
        PositionBottomRight = 4,
        PositionBottomTop = 5
    }

    /// <summary>
    /// Efekt vodoznaku: poloprůhlednost nebo reliéf
    /// </summary>
    public enum Effect
    {
        EffectTransparency = 0,
        EffectEmboss = 1
    }

    /// <summary>
    /// Výraznost stínu a reliéfu (pořadí odpovídá položkám výběru)
    /// </summary>
    public enum ShadowStrength
    {
        Weak = 0,
        Medium = 1,
        Strong = 2
    }

    /// <summary>
    /// Tloušťka okraje textu (pořadí odpovídá položkám výběru)
    /// </summary>
    public enum OutlineStrength
    {
        VeryThin = 0,
        Thin = 1,
        Medium = 2,
        Thick = 3,
        VeryThick = 4
    }

    /// <summary>
    /// Průhlednost okraje textu (pořadí odpovídá položkám výběru)
    /// </summary>
    public enum OutlineTransparency
    {
        AsText = 0,
        VeryTransparent = 1,
        SlightlyTransparent = 2,
        Opaque = 3
    }

    /// <summary>
    /// Nastavení vodoznaku jednoho druhu obrázků (velké, náhledy, malé). Názvy vlastností jsou zároveň
    /// klíči hodnot v podsekci globálního nastavení WATERMARKING.
    /// </summary>
    public class WatermarkSetting
    {
        public bool Enabled { get; set; } = true;

        public bool UseText { get; set; } = true;
        public bool UseDomainNameAsText { get; set; } = true;
        public string Text { get; set; } = string.Empty;
        public PositionEnum TextPosition { get; set; } = PositionEnum.PositionBottomRight;
        public int TextRotation { get; set; }
        public bool TextAutoSize { get; set; } = true;
        public int TextWidthRel { get; set; } = 40;
        public float TextSize { get; set; } = 24;
        public string FontFamily { get; set; } = "Arial";
        public bool Bold { get; set; } = true;
        public bool Italic { get; set; }
        public Effect TextEffect { get; set; } = Effect.EffectTransparency;
        public Color TextColor { get; set; } = Color.FromArgb(255, 255, 255);
        public int TextTransparency { get; set; } = 50;
        public bool AdjustColorToBackground { get; set; }
        public bool DropShadow { get; set; }
        public ShadowStrength DropShadowStrength { get; set; } = ShadowStrength.Medium;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
        public bool TextOutlineEnabled { get; set; }
        public OutlineStrength TextOutlineStrength { get; set; } = OutlineStrength.Thin;
        public OutlineTransparency TextOutlineTransparency { get; set; } = OutlineTransparency.AsText;
        public Color TextOutlineColor { get; set; } = Color.FromArgb(0, 0, 0);
        public ShadowStrength TextEmbossStrength { get; set; } = ShadowStrength.Medium;

        public bool UseLogo { get; set; }
        public string LogoFileName { get; set; } = string.Empty;
        public string LogoID { get; set; } = string.Empty;
        public PositionEnum LogoPosition { get; set; } = PositionEnum.PositionTopLeft;
        public int LogoRotation { get; set; }
        public bool LogoAutoSize { get; set; } = true;
        /// <summary>Pevná šířka loga v pixelech; -1 je původní velikost loga</summary>
        public int LogoWidth { get; set; } = 100;
        public int LogoWidthRel { get; set; } = 40;
        public Effect LogoEffect { get; set; } = Effect.EffectTransparency;
        public ShadowStrength LogoEmbossStrength { get; set; } = ShadowStrength.Medium;
        public int LogoTransparency { get; set; } = 50;
        public bool AdjustLogoColorToBackground { get; set; }

        /// <summary>
        /// Vlastnosti nastavení v pořadí deklarace (všechny čitelné i zapisovatelné)
        /// </summary>
        public static PropertyInfo[] GetSettingProperties()
        {
            return typeof(WatermarkSetting).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        }

        public void CopyTo(WatermarkSetting target)
        {
            foreach (PropertyInfo pi in GetSettingProperties())
                pi.SetValue(target, pi.GetValue(this, null), null);
        }

        public WatermarkSetting Clone()
        {
            WatermarkSetting result = new WatermarkSetting();
            CopyTo(result);
            return result;
        }

        /// <summary>
        /// Názvy vlastností, jimiž se nastavení liší od jiného nastavení
        /// </summary>
        public static string[] getDifferentAttributes(WatermarkSetting setting, WatermarkSetting other)
        {
            List<string> result = new List<string>();
            foreach (PropertyInfo pi in GetSettingProperties())
            {
                object value = pi.GetValue(setting, null), otherValue = pi.GetValue(other, null);
                // barvy se porovnávají hodnotou (pojmenovaná barva se jinak nerovná téže barvě z čísla)
                if (value is Color && otherValue is Color ? ((Color)value).ToArgb() != ((Color)otherValue).ToArgb() : !object.Equals(value, otherValue))
                    result.Add(pi.Name);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Názvy vlastností, které se liší od výchozího nastavení (uživatelem změněné)
        /// </summary>
        public static string[] getChangedAttributes(WatermarkSetting setting)
        {
            return getDifferentAttributes(setting, new WatermarkSetting());
        }
    }
}
