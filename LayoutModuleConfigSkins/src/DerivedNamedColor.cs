/*
 * A named color whose value is taken from another color (its source) or from a fixed base color,
 * with an optional list of derivations (lighten, saturate, shift hue) applied on top. With a
 * source set, the color subscribes to the source's OnChange event and recomputes its own Value
 * when the source changes. Setting a source clears the base color, and setting a non-empty base
 * color drops the source. Colors are saved to XML as uid, name and a CSS-like value; on load, that
 * value is either a literal color or another color's UID plus derivations, resolved against a list
 * of colors already loaded. Source chains that lead back to the color itself are rejected with
 * EAutoReferringColor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Quaretix.InShop.Designer.DesignerUtilities;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Thrown while loading a color whose source chain reaches a color with its own UID, or runs
    /// past the step limit in checkIsAutoReferring.
    /// </summary>
    public class EAutoReferringColor : Exception
    {
        public EAutoReferringColor() :
            base()
        {
        }
    }

    public class DerivedNamedColor : Designer.GUI.Components.NamedColor
    {
        /// <summary>
        /// The color this one follows; Value is recomputed from the source's Value whenever it
        /// changes.
        /// </summary>
        private Designer.GUI.Components.NamedColor _sourceColor = null;
        /// <summary>
        /// Derivations applied by Apply and ApplyCss; null or an empty list means the source or
        /// base color is used unchanged.
        /// </summary>
        private ColorDerivations _derivations = null;

        /// <summary>
        /// Identity by which CSS values and XML refer to this color; it is a new GUID unless loaded
        /// or copied.
        /// </summary>
        string _UID = null;
        public string UID
        {
            get { return _UID; }
            private set { _UID = value; }
        }

        public override string CustomName
        {
            get
            {
                // Without an explicit name, a name is built from the source chain and the
                // derivations, e.g. "Primary L+10%".
                if ( string.IsNullOrEmpty( base.CustomName ) ) return getAutoName();
                else return base.CustomName;
            }
        }

        /// <summary>
        /// With an empty derivation list, Value simply follows the source's value.
        /// </summary>
        public DerivedNamedColor(string name, Designer.GUI.Components.NamedColor sourceColor)
            : this( name, sourceColor, new ColorDerivations() )
        {
        }

        /// <summary>
        /// Fixed color used when there is no source; Color.Empty means none, and updateValueByBase
        /// then does nothing.
        /// </summary>
        private Color _baseColor = Color.Empty;
        private int transparency = 0;

        public DerivedNamedColor( string name, Designer.GUI.Components.NamedColor sourceColor, ColorDerivations colorDerivations )
            : base( name, Color.Empty )
        {
            if ( sourceColor == null || colorDerivations == null ) throw new ArgumentNullException();

            UID = Guid.NewGuid().ToString();

            // Set before SourceColor so the first recalculation from the source already applies
            // the derivations.
            this.ColorDerivations = colorDerivations;

            if ( sourceColor != null )
            {
                this.SourceColor = sourceColor;
                updateColorBySource();
            }
        }

        /// <summary>
        /// Builds a color from a fixed base color with at most one derivation; with mode none,
        /// Value stays the given color.
        /// </summary>
        public DerivedNamedColor(string name, Color color, EnumColorDerivation mode, int amount)
            : base(name, color)
        {
            UID = Guid.NewGuid().ToString();
            this._baseColor = color;
            this.ColorDerivations = new ColorDerivations();

            if ( mode != EnumColorDerivation.none )
            {
                ColorDerivation deriv = new ColorDerivation();

                deriv.Mode = mode;
                deriv.Amount = amount;
                this.ColorDerivations.Add( deriv );

                updateValueByBase();
            }
        }

        /// <summary>
        /// Loading constructor: cssValue is a literal color or a reference plus derivations, and
        /// the reference is matched against the UIDs in otherColors, so a referenced color must
        /// already be in that list.
        /// </summary>
        public DerivedNamedColor( string uid, string name, string cssValue, List<DerivedNamedColor> otherColors )
            : base( name, Color.Empty )
        {
            this.UID = uid;

            ColorDerivations derivation;
            ColorCssValue cssDerivedFrom;

            Color color = parseCss( cssValue, out cssDerivedFrom, out derivation );

            if ( !color.Equals( Color.Empty ) )
            {
                this.Value = color;
                this._baseColor = color;
            }

            // The setter recalculates from the base color if one was parsed; there is no source
            // yet.
            this.ColorDerivations = derivation;

            if ( cssDerivedFrom != null )
            {
                for ( int i = 0; i < otherColors.Count; i++ )
                {
                    if ( (otherColors[i] as DerivedNamedColor ).UID == cssDerivedFrom.RawValue )
                    {
                        this.SourceColor = otherColors[i];
                        break;
                    }
                }

                // If no UID matches, the reference may itself be a literal color, which then
                // becomes the base color.
                if ( this.SourceColor == null )
                {
                    if ( !cssDerivedFrom.IsInvalid && cssDerivedFrom.Color != Color.Empty ) this.BaseColor = cssDerivedFrom.Color;
                }

                // A color in the chain with this color's UID, for instance a duplicate uid in the
                // XML, counts as a cycle and aborts loading.
                if ( checkIsAutoReferring() ) throw new EAutoReferringColor();

                updateColorBySource();
            }

        }

        /// <summary>
        /// Copy with change colors on right UIDs
        /// </summary>
        public DerivedNamedColor( DerivedNamedColor source, List<DerivedNamedColor> otherColors )
            : base( source )
        {
            // The UID is kept so colors copied together still refer to each other; the source is
            // then remapped to the entry in otherColors with the same UID.
            this.UID = source.UID;
            this._baseColor = source._baseColor;
            // Writes the field rather than the property, so nothing is recalculated before the
            // source is linked.
            if ( source.ColorDerivations != null ) this._derivations = new ColorDerivations( source.ColorDerivations );
            else this._derivations = null;

            if ( source.SourceColor != null )
            {
                if ( source.SourceColor is DerivedNamedColor )
                {
                    // If no entry in otherColors has the source's UID, SourceColor stays null and
                    // updateColorBySource returns without changing Value.
                    for ( int i = 0; i < otherColors.Count; i++ )
                    {
                        if ( (otherColors[i] as DerivedNamedColor).UID == (source.SourceColor as DerivedNamedColor).UID )
                        {
                            this.SourceColor = otherColors[i];
                            break;
                        }
                    }
                }
                else this.SourceColor = new Designer.GUI.Components.NamedColor( source.SourceColor );

                updateColorBySource();
            }
            else
                updateValueByBase();
        }

        internal static string getNodeValue(System.Xml.XmlNode node, string name)
        {
            System.Xml.XmlNode tmpNode = node.SelectSingleNode( name );
            if ( tmpNode != null ) return tmpNode.InnerText.Trim();
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the node is null or uid or cssvalue is empty; an empty name is
        /// allowed. EAutoReferringColor from the constructor is not caught here.
        /// </summary>
        public static DerivedNamedColor LoadFromXml( System.Xml.XmlNode node, List<DerivedNamedColor> otherColors )
        {
            if ( node != null )
            {
                string uid = getNodeValue( node, "@uid" );
                string name = getNodeValue( node, "@name" );
                string cssValue = getNodeValue( node, "@cssvalue" );

                if (!string.IsNullOrEmpty(uid) && !string.IsNullOrEmpty(cssValue))
                {
                    return new DerivedNamedColor( uid, name, cssValue, otherColors );

                }
            }

            return null;
        }

        public void SaveToXml( System.Xml.XmlNode node )
        {
            System.Xml.XmlAttribute nodeUid = node.OwnerDocument.CreateAttribute( "uid" );
            nodeUid.Value = UID;
            node.Attributes.SetNamedItem( nodeUid );

            nodeUid = node.OwnerDocument.CreateAttribute( "name" );
            // CustomName may be the generated auto name when no explicit name was set.
            nodeUid.Value = CustomName;
            node.Attributes.SetNamedItem( nodeUid );

            nodeUid = node.OwnerDocument.CreateAttribute( "cssvalue" );
            // Unexpanded form, so a derived source is written as its UID for LoadFromXml to
            // resolve.
            nodeUid.Value = getDerivedCssSource();
            node.Attributes.SetNamedItem( nodeUid );
        }

        public Designer.GUI.Components.NamedColor SourceColor
        {
            get { return _sourceColor; }
            set 
            {
                // Unsubscribes from the previous source so it no longer drives this color.
                if ( _sourceColor != null ) _sourceColor.OnChange -= new EventHandler( SourceColor_OnChange );
                _sourceColor = value;

                if ( value != null )
                {
                    // A source and a base color are exclusive: linking a source clears the base
                    // color.
                    _baseColor = Color.Empty;
                    _sourceColor.OnChange += new EventHandler( SourceColor_OnChange );
                    updateColorBySource();
                }
            }
        }

        public ColorDerivations ColorDerivations
        {
            get { return _derivations; }
            set
            {
                _derivations = value;
                updateColorBySource();
                // Each update returns early when its input is missing, so with only a source or
                // only a base color just one of them changes Value.
                if ( _baseColor != Color.Empty ) updateValueByBase();
            }
        }

        public Color BaseColor
        {
            get { return _baseColor; }
            set
            {
                // Assigning Color.Empty keeps any current source, and updateValueByBase then
                // returns early, leaving Value unchanged.
                if ( value != Color.Empty ) SourceColor = null;

                _baseColor = value;
                updateValueByBase();
            }
        }

        public bool IsAutoReferring
        {
            get { return checkIsAutoReferring(); }
        }

        public string CssValue
        {
            get { return getCssValue(); }
        }

        public string getDerivedCssSource()
        {
            return getDerivedCssSource( false );
        }

        /// <summary>
        /// With expand true, a derived source is written as its own full CSS text, recursively,
        /// instead of its UID; without a source, the base color is written as its known name or a
        /// hex string from ColorCssValue.getHexaRgb.
        /// </summary>
        public string getDerivedCssSource( bool expand )
        {
            string source = string.Empty;

            if ( SourceColor != null )
            {
                if ( SourceColor is DerivedNamedColor )
                {
                    if ( expand ) source = (SourceColor as DerivedNamedColor).getDerivedCssSource( true );
                    else source = (SourceColor as DerivedNamedColor).UID;
                }
                else source = SourceColor.CustomName;
            }
            else
            {
                if ( BaseColor.IsNamedColor ) source = BaseColor.Name;
                else source = ColorCssValue.getHexaRgb( BaseColor );
            }

            if ( this.ColorDerivations != null && this.ColorDerivations.Count > 0 )
            {
                // ApplyCss adds the derivations to the source text; parseCss reads this form back
                // through ColorCssValue and ColorDerivations.
                source = this.ColorDerivations.ApplyCss( source );
            }

            return source;

        }

        private string getCssValue()
        {
            // The CSS value is the UID, by which CSS values refer to this color; the color text
            // comes from getDerivedCssSource.
            return this.UID;
        }

        private string getCssValue( Color color )
        {
            // Opaque colors become hex; others become rgba with an opacity derived from the alpha
            // channel.
            if ( color.A != 255 ) return ColorToRGBAString( color, getTransparency(color) );
            else return ColorToHexString( color );
        }

        private static int getTransparency( Color color )
        {
            if ( color.A == 255 ) return 0;
            else
            {
                // Transparency is a percentage: alpha 128 gives 100 - round(50.2) = 50.
                return 100 - (int)Math.Round( 100 * (double)color.A / 255 );
            }

        }

        private static double getOpacity( int transparency )
        {
            // Inverse of getTransparency: transparency 50 gives opacity 0.5, and 0 gives 1.
            return ( 100 - transparency ) / (double)100;
        }

        private void updateColorBySource()
        {
            if ( SourceColor == null ) return;

            Color color = SourceColor.Value;

            if ( this.ColorDerivations != null && this.ColorDerivations.Count > 0 )
            {
                color = this.ColorDerivations.Apply( color );
            }

            base.Value = color;
        }

        private void updateValueByBase()
        {
            if ( _baseColor == Color.Empty ) return;

            Color color = _baseColor;

            if ( this.ColorDerivations != null && this.ColorDerivations.Count > 0 )
            {
                color = this.ColorDerivations.Apply( color );
            }

            base.Value = color;
        }


        private void SourceColor_OnChange( object sender, EventArgs e )
        {
            updateColorBySource();
        }

        private string ColorToRGBAString( Color c, int transparency )
        {
            double opacity = getOpacity( transparency );

            // Two decimals, with any comma replaced, so cultures that use a decimal comma still
            // produce valid CSS, e.g. "0,50" becomes "0.50".
            string sOpacity = string.Format( "{0:f2}", opacity ).Replace( ",", "." );

            return string.Format( "rgba({0},{1},{2},{3})", c.R, c.G, c.B, sOpacity );
        }

        private string ColorToHexString( Color c )
        {
            string hvalue = string.Format( "{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B ).ToLower();
            // Uses the three-digit short form when each pair repeats: ff,66,00 gives "#f60", while
            // 12ab34 stays "#12ab34".
            if ( hvalue[0] == hvalue[1] && hvalue[2] == hvalue[3] && hvalue[4] == hvalue[5] ) return "#" + hvalue[0].ToString() + hvalue[2].ToString() + hvalue[4].ToString();
            else return "#" + hvalue;
        }

        /// <summary>
        /// Follows only DerivedNamedColor links; a plain NamedColor or a missing source ends the
        /// chain with no cycle.
        /// </summary>
        private bool checkIsAutoReferring()
        {
            if ( SourceColor == null ) return false;

            int tryCount = 0;

            DerivedNamedColor source = SourceColor as DerivedNamedColor;
            while ( source != null )
            {
                if ( source.UID == this.UID ) return true;
                source = source.SourceColor as DerivedNamedColor;
                tryCount++;

                // More than 1000 steps counts as a cycle, which bounds the walk when a loop does
                // not pass through this color.
                if ( tryCount > 1000 ) return true;
            }
            return false;

        }

        /// <summary>
        /// Chain length: 0 without a source, 1 when the source is a plain NamedColor, and one more
        /// for each DerivedNamedColor on the chain, e.g. 2 when the source is a derived color with
        /// no source of its own.
        /// </summary>
        private int getDerivationDeep()
        {
            if ( this.SourceColor == null ) return 0;

            int deep = 1;

            DerivedNamedColor source = this.SourceColor as DerivedNamedColor;
            while ( source != null )
            {
                source = source.SourceColor as DerivedNamedColor;
                deep++;
            }

            return deep;
        }

        /// <summary>
        /// A derived value yields Color.Empty, the referenced part in baseCssValue and derivations
        /// parsed from the whole string; a literal value yields its color, with both outputs null.
        /// </summary>
        private static Color parseCss( string cssValue, out ColorCssValue baseCssValue, out ColorDerivations derivation )
        {
            ColorCssValue cssValueObj = new ColorCssValue( cssValue );
            if ( cssValueObj.IsDerivedValue )
            {
                baseCssValue = cssValueObj.DerivedFrom;
                derivation = new ColorDerivations( cssValue );
                return Color.Empty;
            }
            else
            {
                baseCssValue = null;
                derivation = null;
                return cssValueObj.Color;
            }
        }

        /// <summary>
        /// Uses the source's name, recursing through unnamed derived sources, then appends a tag
        /// for each derivation: lighten 10 adds " L+10%" and shift hue 30 adds " H+30"; other modes
        /// add nothing.
        /// </summary>
        private string getAutoName()
        {
            if ( SourceColor != null )
            {
                string result = SourceColor.CustomName;
                if ( string.IsNullOrEmpty( result ) && SourceColor is DerivedNamedColor ) result = (SourceColor as DerivedNamedColor ).getAutoName();

                if ( this.ColorDerivations != null && this.ColorDerivations.Count > 0 )
                {
                    foreach ( ColorDerivation d in this.ColorDerivations )
                    {
                        switch ( d.Mode )
                        {
                            case EnumColorDerivation.lighten:
                                result += " L";
                                if ( d.Amount >= 0 ) result += "+";
                                else result += "-";
                                result = result + d.Amount.ToString() + "%";
                                break;
                            case EnumColorDerivation.saturate:
                                result += " S";
                                if ( d.Amount >= 0 ) result += "+";
                                else result += "-";
                                result = result + d.Amount.ToString() + "%";
                                break;
                            case EnumColorDerivation.shifthue:
                                result += " H";
                                if ( d.Amount >= 0 ) result += "+";
                                else result += "-";
                                result += d.Amount.ToString();
                                break;
                        }
                    }
                }

                return result;
            }
            else
            {
                // Color.Name gives a known name or the ARGB hex digits, e.g. "Red" or "ff336699".
                if ( !string.IsNullOrEmpty( Value.Name ) ) return Value.Name;
                else return Value.ToString();
            }

        }

    }
}
