using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.DesignerUtilities;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Drawing.Imaging;

namespace Quaretix.InShop.Designer.GUI.Components
{
    /// <summary>
    /// Label is subclassed but its own text painting is replaced: OnPaint never calls the base, and
    /// Text hides the base property, so Label never sees the markup. IDisposable is listed again so
    /// that a call through an IDisposable reference reaches the explicit IDisposable.Dispose at the
    /// end of the class.
    /// </summary>
    public class AVHTMLLabel : Label, IDisposable
    {
        /// <summary>
        /// Raised from OnMouseClick with the href of the clicked link token; the string is empty
        /// when the &lt;a&gt; tag had no href attribute.
        /// </summary>
        public delegate void LinkClick( object sender, string link );
        
        /// <summary>
        /// One positioned drawing unit produced by layout: a run of text, a space, an image, a
        /// linked image, or a horizontal rule. X and Y are content coordinates before the scroll
        /// shift is applied, LineNo groups tokens into layout lines for AlignTokens, and ID groups
        /// all tokens that came from one &lt;a&gt; element so hovering one highlights the whole
        /// link.
        /// </summary>
        private class TokenInfo
        {
            #region Members
            private String token;
            private Color color;
            private Font font;
            private float x;
            private float y;
            private float width;
            private float height;
            /// <summary>
            /// Layout line the token belongs to; numbers come from the label's lastLineIndex and
            /// are not guaranteed to be contiguous, so per-line lookups may find empty lines.
            /// </summary>
            private int lineNo;
            /// <summary>
            /// Index into the label's ImageList for "idx:" images; -1 for rules and for images
            /// loaded from system icons or resources.
            /// </summary>
            private int imageIndex;
            private TokenType tokenType;
            /// <summary>
            /// Hover state used for links: 1 while the pointer is over any token with the same ID,
            /// 0 otherwise. OnPaint underlines link text and DrawLinkImage tints images when it is
            /// 1.
            /// </summary>
            private int state;
            private String link;
            /// <summary>
            /// A fresh Guid for each &lt;a&gt; tag; tokens that are not links keep Guid.Empty.
            /// </summary>
            private Guid linkID;
            #endregion

            #region Properties

            public TokenType TokenType
            {
                get { return tokenType; }
                set { tokenType = value; }
            }

            public String Token
            {
                get { return token; }
                set { token = value; }
            }
            public Color Color
            {
                get { return color; }
                set { color = value; }
            }
            public Font Font
            {
                get { return font; }
                set { font = value; }
            }
            public float X
            {
                get { return x; }
                set { x = value; }
            }
            public float Y
            {
                get { return y; }
                set { y = value; }
            }
            public float Width
            {
                get { return width; }
                set { width = value; }
            }
            public float Height
            {
                get { return height; }
                set { height = value; }
            }
            public int LineNo
            {
                get { return lineNo; }
                set { lineNo = value; }
            }
            public int ImageIndex
            {
                get { return imageIndex; }
                set { imageIndex = value; }
            }
            public int State
            {
                get { return state; }
                set { state = value; }
            }
            public String Link
            {
                get { return link; }
                set { link = value; }
            }
            public Guid ID
            {
                get { return linkID; }
                set { linkID = value; }
            }
            #endregion

            #region Public methods
            /// <summary>
            /// Returns the text for plain text tokens and just the type name for all other kinds,
            /// so space, link and image tokens show their kind rather than their content.
            /// </summary>
            public override string ToString()
            {
                if( TokenType == TokenType.Standard )
                    return Token;
                else return TokenType.ToString();
            }
            #endregion
        }

        /// <summary>
        /// Space tokens are skipped when painting but are the only tokens that justification
        /// widens; Line is what an &lt;hr&gt; produces.
        /// </summary>
        private enum TokenType
        {
            Standard,
            Image,
            Link,
            LinkImage,
            Line,
            Space
        }

        /// <summary>
        /// Result of the last layout pass. An empty list, or tokenized being false, makes OnPaint
        /// run CreateTokens again before drawing.
        /// </summary>
        List<TokenInfo> tokens = new List<TokenInfo>();
        /// <summary>
        /// Rebuilt on every CreateTokens call; ProcessTag adds one entry per &lt;p&gt;, and
        /// AlignTokens uses it to find the alignment and last line of each paragraph.
        /// </summary>
        Paragraphs paragraphs;

        #region Private members
        /// <summary>
        /// Markup source kept apart from the base Label.Text, because the Text property here hides
        /// the base one.
        /// </summary>
        private String text = String.Empty;
        private Color linkColor = Color.Blue;
        /// <summary>
        /// True between an &lt;a&gt; tag and its &lt;/a&gt;; while set, AddToken and ProcessTagIMG
        /// turn new tokens into Link and LinkImage tokens.
        /// </summary>
        private bool linkProcessing = false;
        /// <summary>
        /// Gates OnMouseMove: while false, no hover state changes and the cursor never becomes the
        /// hand.
        /// </summary>
        private bool hovering = false;
        private ImageList imageList;
        private ResourceManager resourceManager;
        private bool imageHoverEnabled = true;
        private Color imageHoverColor = Color.Blue;
        /// <summary>
        /// Percentage of ImageHoverColor added to each colour channel of a hovered linked image; 50
        /// adds half of each channel.
        /// </summary>
        private float imageHoverPercent = 50;
        /// <summary>
        /// Width of the widest line, summed from its token widths, as computed by the last
        /// AlignTokens call.
        /// </summary>
        private float _maxLineWidth = 0f;
        /// <summary>
        /// Created fresh at the start of each layout. &lt;font&gt; pushes onto both stacks;
        /// &lt;sup&gt; pushes only onto the font stack.
        /// </summary>
        private Stack<Font> stackFont = null;
        private Stack<Color> stackColor = null;
        /// <summary>
        /// Number of the current layout line, -1 before the first token. AddToken opens a new line
        /// when a token lands at x 0; wrapping, &lt;p&gt;, &lt;/p&gt;, &lt;hr&gt; and images also
        /// advance it.
        /// </summary>
        private int lastLineIndex;
        /// <summary>
        /// When true, AlignTokens sets Height to the measured content height after each layout.
        /// </summary>
        private bool autoHeight = false;
        /// <summary>
        /// X at which lines start. A &lt;p margin-left&gt; adds to it and the matching &lt;/p&gt;
        /// subtracts again; CreateTokens restores the starting value in its finally block.
        /// </summary>
        private int leftIndent = 0;
        /// <summary>
        /// The colour, href and ID of the &lt;a&gt; tag currently open, copied into every token
        /// created until &lt;/a&gt;; ProcessTagA sets all three.
        /// </summary>
        private Color actualLinkColor;
        private String actualLinkLink;
        private Guid actualLinkID;
        /// <summary>
        /// Content height from the last layout, in pixels. It is set to Int32.MaxValue when the
        /// client width leaves no room to lay text out.
        /// </summary>
        private int contentHeight;
        /// <summary>
        /// Pixels the content is scrolled up: subtracted from token Y when painting and added to
        /// mouse Y when hit-testing.
        /// </summary>
        private float scrollPosition = 0f;
        private float scrollStep = 0.2f;
        /// <summary>
        /// The control which is the logical owner of this control - if not set then the base container control is returned
        /// </summary>
        private Control _owner;
        /// <summary>
        /// Direction of the next scroll steps; set back to Down when an upward scroll reaches the
        /// top.
        /// </summary>
        private ScrollDirection scrollDirection = ScrollDirection.Down;
        /// <summary>
        /// Created on first use by startScrolling; each 50 ms tick moves the content one pixel.
        /// </summary>
        private Timer scrollTimer;
        /// <summary>
        /// One-shot delay timer; when it fires, the content scrolls back up to the top.
        /// </summary>
        private Timer stopTimer;
        private bool _wordBreakingEnabled = true;
        private bool isScrolling = false;
        /// <summary>
        /// Rectangles supplied by the caller, in this control's client coordinates; merged into
        /// _allFloatAroundRegions by rebuildDisabledRegions.
        /// </summary>
        private List<RectangleF> _floatAroundRegions = null;
        /// <summary>
        /// Merged list that every layout check reads: the caller's rectangles plus the bounds of
        /// the tracked controls, converted into client coordinates.
        /// </summary>
        private List<RectangleF> _allFloatAroundRegions = null;
        private List<Control> _objectsToFloatAround = null;
        /// <summary>
        /// Whether the merged list held any rectangle before the latest rebuild, so
        /// Invalidate(false) still discards the layout once the last region is gone.
        /// </summary>
        private bool _wasRegions = false;
        private float _horizontalLineHeight;
        private float _defaultParagraphBottomMargin;
        #endregion

        #region Constructor & destructor
        /// <summary>
        /// Sets the defaults: a 10 pixel band per horizontal rule and a bottom margin of 10 for
        /// paragraphs that give no margin-bottom.
        /// </summary>
        public AVHTMLLabel()
        {
            this.tokens = new List<TokenInfo>();
            this.HorizontalLineHeight = 10f;
            this.DefaultParagraphBottomMargin = 10f;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources. The method has no effect if <see cref="P:System.Windows.Forms.Control.IsDisposed"></see> is already true.</param>
        protected override void Dispose(bool disposing)
        {
            // Unhooks the Move handlers so that the floated-around controls no longer reference
            // this label, and stops and disposes the scroll timers so no tick reaches it.
            if( disposing )
            {
                if( _objectsToFloatAround != null )
                {
                    foreach( Control c in _objectsToFloatAround )
                        c.Move -= new EventHandler( control_Move );
                    _objectsToFloatAround.Clear();
                    _objectsToFloatAround = null;
                }
                if( scrollTimer != null )
                {
                    scrollTimer.Enabled = false;
                    scrollTimer.Dispose();
                    scrollTimer = null;
                }
                if( stopTimer != null )
                {
                    stopTimer.Enabled = false;
                    stopTimer.Dispose();
                    stopTimer = null;
                }

            }

            // The base dispose runs after the Move handlers and timers have been released.
            base.Dispose( disposing );
        }
        #endregion

        #region Public properties
        public event LinkClick OnLinkClick;
        /// <summary>
        /// Raised when scrolling starts or stops, when a downward scroll reaches the end, and when
        /// an upward scroll reaches the top.
        /// </summary>
        public event EventHandler OnScrollStateChanged;

        /// <summary>
        /// Hides Label.TextChanged; raised only by the Text setter below, after the new markup has
        /// been stored.
        /// </summary>
        public new event EventHandler TextChanged;

        /// <summary>
        /// Assigning the same string does nothing. A new value drops the layout, stops any scroll
        /// and returns to the top, then requests a repaint.
        /// </summary>
        public new String Text
        {
            get { return text; }
            set
            {
                if( value != text )
                {
                    text = value;
                    clearTokens();
                    resetScrolling();
                    this.Invalidate();
                    if( TextChanged != null )
                        TextChanged( this, EventArgs.Empty );
                }
            }
        }

        /// <summary>
        /// Sets list of RectangleF structures which are regions around which text should float
        /// </summary>
        public List<RectangleF> FloatAroundRegions
        {
            get { return _floatAroundRegions; }
            set
            {
                // The rectangles are copied into the merged list only when rebuildDisabledRegions
                // runs (here, on a tracked control's move, or on this label's own move), so later
                // edits to the same list instance take effect at the next rebuild.
                _floatAroundRegions = value;
                rebuildDisabledRegions();
            }
        }

        /// <summary>
        /// When false, splitWord is never tried; a word that does not fit moves whole to the next
        /// line or past a region.
        /// </summary>
        public bool WordBreakingEnabled
        {
            get { return _wordBreakingEnabled; }
            set
            {
                if( _wordBreakingEnabled != value )
                {
                    _wordBreakingEnabled = value;
                    // Invalidate(false) discards the layout only when float-around regions exist
                    // or existed; otherwise the existing tokens are only repainted.
                    Invalidate( false );
                }
            }
        }

        /// <summary>
        /// Sets list of Controls around which text should float - any future move of any of them (or setting FloatAroundRegions property) will cause a refresh
        /// </summary>
        public List<Control> ObjectsToFloatAround
        {
            get { return _objectsToFloatAround; }
            set
            {
                // Rebuilds the merged region list from the new set of controls.
                _objectsToFloatAround = value;
                rebuildDisabledRegions();
            }
        }
        /// <summary>
        /// add control around which text should float
        /// any future move of the control will cause a refresh
        /// </summary>
        /// <param name="control">control</param>
        public void AddObjectToFloatAround( Control control )
        {
            // The list is created on first use; the Move hook makes each later move of the control
            // rebuild the regions, which re-lays out the text.
            if( _objectsToFloatAround == null )
                _objectsToFloatAround = new List<Control>();
            _objectsToFloatAround.Add( control );
            control.Move += new EventHandler( control_Move );
            rebuildDisabledRegions();
        }

        /// <summary>
        /// Handler attached to every control added through AddObjectToFloatAround and detached in
        /// Dispose.
        /// </summary>
        private void control_Move( object sender, EventArgs e )
        {
            rebuildDisabledRegions();
        }

        /// <summary>
        /// HorizontalLineHeight
        /// </summary>
        public float HorizontalLineHeight
        {
            // Height of the band reserved for each <hr>; the rule itself is drawn at half this
            // height below the band's top.
            get { return _horizontalLineHeight; }
            set { _horizontalLineHeight = value; }
        }
        /// <summary>
        /// Bottom margin given to each &lt;p&gt; that has no margin-bottom attribute;
        /// ProcessSimpleTag adds it below the paragraph at &lt;/p&gt;.
        /// </summary>
        public float DefaultParagraphBottomMargin
        {
            get { return _defaultParagraphBottomMargin; }
            set { _defaultParagraphBottomMargin = value; }
        }

        /// <summary>
        /// Lays out on demand when no valid layout exists, so reading this creates the window
        /// handle and may run a full CreateTokens pass; the value is the sum of token widths on the
        /// widest line, not that line's span.
        /// </summary>
        public float MaxLineWidth
        {
            get
            {
                if( !tokenized )
                {
                    using( Graphics graphic = Graphics.FromHwnd( this.Handle ) )
                    {
                        tokens.Clear();
                        // CreateTokens only reads e.Graphics, so paint arguments wrapped around a
                        // Graphics for the window handle are enough to measure text outside a real
                        // paint.
                        PaintEventArgs pea = new PaintEventArgs( graphic, this.ClientRectangle );
                        CreateTokens( pea );
                        this.Invalidate();
                    }
                }
                return _maxLineWidth;
            }
        }

        /// <summary>
        /// True only when scrollPosition is exactly 0.
        /// </summary>
        public bool IsScrolledUp
        {
            get { return scrollPosition == 0; }
        }

        /// <summary>
        /// False whenever all content fits. Otherwise true once the visible bottom reaches the end:
        /// content 300, Height 100, position 200 gives 200 + 100 &gt;= 300, so true.
        /// </summary>
        public bool IsScrolledDown
        {
            get
            {
                int contentHeight = ContentHeight();
                if( Height > contentHeight )
                    return false;
                return scrollPosition + Height >= contentHeight;
            }
        }
        #endregion

        #region Private methods & event handlers
        /// <summary>
        /// Despite its name it returns both width and height, taken from TextRenderer.MeasureText
        /// with NoPadding inside a 10000 by 100 proposed size. The origin is always 0,0, so callers
        /// that add .Left add 0. Painting also uses TextRenderer with NoPadding, so measured and
        /// drawn widths agree.
        /// </summary>
        public static RectangleF MeasureDisplayStringWidth( Graphics graphics, String text, Font font )
        {
            StringFormat format = new StringFormat();
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            RectangleF rect = new RectangleF( 0, 0, 10000, 100 );
            CharacterRange[] ranges = { new CharacterRange( 0, text.Length ) };
            Region[] regions = new Region[ 1 ];
            format.SetMeasurableCharacterRanges( ranges );
            Size size = TextRenderer.MeasureText( graphics, text, font, new Size( 10000, 100 ), TextFormatFlags.NoPadding );

            return new RectangleF( 0, 0, (float) size.Width, (float) size.Height );

        }

        /// <summary>
        /// Replaces a pattern regardless of case: it searches uppercased copies but copies
        /// characters from the original, so text outside the matches keeps its case. It returns an
        /// empty string if any argument is null.
        /// </summary>
        private static String ReplaceEx( string original,
                                        string pattern,
                                        string replacement )
        {
            if( original == null || pattern == null || replacement == null ) return string.Empty;
            // Buffer growth assumes the largest possible number of matches, original length
            // divided by pattern length; when the replacement is not longer, inc is 0 or less and
            // the buffer stays at the original length.
            int count, position0, position1; int inc = ( original.Length / pattern.Length ) *
            ( replacement.Length - pattern.Length );
            char[] chars = new char[ original.Length + Math.Max( 0, inc ) ];
            int i;

            string tmpOrig = original.ToUpper();
            string tmpPattern = pattern.ToUpper();
            for( count = 0, position0 = 0; ( position1 = tmpOrig.IndexOf( tmpPattern, position0 ) ) != -1; position0 = position1 + pattern.Length )
            {
                for( i = position0; i < position1; ++i )
                    chars[ count++ ] = original[ i ];
                for( i = 0; i < replacement.Length; ++i )
                    chars[ count++ ] = replacement[ i ];
            }
            // position0 stays 0 only when no match was found, so the original string is returned
            // unchanged. Example: "a&NBSP;b" with "&nbsp;" becomes "a<NBSP>b".
            if( position0 == 0 ) return original;
            for( i = position0; i < original.Length; ++i )
                chars[ count++ ] = original[ i ];
            return new string( chars, 0, count );
        }

        /// <summary>
        /// Converts the integer bounds to float fields one by one.
        /// </summary>
        private RectangleF getRectangleF( Rectangle Bounds )
        {
            return new RectangleF( (float) Bounds.X, (float) Bounds.Y, (float) Bounds.Width, (float) Bounds.Height );
        }
        /// <summary>
        /// Rebuilds the merged region list from the caller's rectangles and the tracked controls'
        /// bounds, then calls Invalidate(false), which discards the layout because regions exist
        /// now or existed before.
        /// </summary>
        private void rebuildDisabledRegions()
        {
            if( _allFloatAroundRegions == null )
                _allFloatAroundRegions = new List<RectangleF>();
            else
            {
                // Records whether the previous set was non-empty before it is cleared, so removing
                // the last region still forces a re-layout.
                _wasRegions = _allFloatAroundRegions.Count > 0;
                _allFloatAroundRegions.Clear();
            }
            if( _floatAroundRegions != null ) //pridej ty z vlastnosti FloatAroundRegions
                _allFloatAroundRegions.AddRange( _floatAroundRegions );
            if( _objectsToFloatAround != null ) //pridej ty z ObjectsToFloatAround
            {
                // Only rectangles that overlap this control's own area are kept.
                RectangleF thisRect = new RectangleF( 0, 0, this.Width, this.Height );
                foreach( Control obj in _objectsToFloatAround )
                {
                    Rectangle bounds = obj.Bounds;
                    // Control bounds are relative to the control's parent, so they go through
                    // screen coordinates into this label's client coordinates; each tracked
                    // control must have a parent when this runs.
                    Rectangle screenBounds = obj.Parent.RectangleToScreen( bounds );
                    Rectangle clientBounds = this.RectangleToClient( screenBounds );
                    RectangleF rect = getRectangleF( clientBounds );
                    if( obj is Label && ( (Label) obj ).BackColor == Color.Transparent )
                    {
                        //for transparent labels there's sometimes some difference - adjust here
                        rect = new RectangleF( rect.X, rect.Y + 2, rect.Width, rect.Height - 2 );
                    }
                    if( rect.Bottom > this.Height )
                    {
                        // A rectangle reaching below this control's bottom is made 100 taller.
                        rect = new RectangleF( rect.X, rect.Y, rect.Width, rect.Height + 100 );
                    }
                    if( rect.IntersectsWith( thisRect ) )
                        _allFloatAroundRegions.Add( rect );
                }
            }
            Invalidate( false );
        }

        /// <summary>
        /// Measures the text and creates a list of TokenInfos
        /// </summary>
        /// <param name="e">Paint event args</param>
        private void CreateTokens( PaintEventArgs e )
        {
            // The error text of a previous failed pass is cleared first.
            _errText = String.Empty;
            // Paragraph margins change leftIndent during the pass; the finally block restores this
            // value, so every layout starts from the same indent even after an exception or an
            // unclosed <p>.
            int startLeftIndent = this.leftIndent;
            if( paragraphs == null )
                paragraphs = new Paragraphs();
            else
                paragraphs.Clear();
            try
            {
                ParagraphInfo currentParagraph = null;
                stackFont = new Stack<Font>();
                stackColor = new Stack<Color>();
                // Base colour entry: </font> pops the colour stack without checking it, so this
                // entry absorbs one </font> too many; a further one throws, and the catch below
                // turns that into _errText.
                this.stackColor.Push( this.ForeColor );
                lastLineIndex = -1;

                tokens.Clear();
                String analyzed = text;
                // With no <p or <br (in either of these letter cases), newlines become <br> tags,
                // so "a\nb" becomes "a<br>b"; otherwise newlines are dropped and only the markup
                // breaks lines.
                if( !analyzed.Contains( "<p" ) && !analyzed.Contains( "<br" ) &&
                    !analyzed.Contains( "<P" ) && !analyzed.Contains( "<BR" ) )
                    analyzed = analyzed.Replace( "\r\n", "<br>" ).Replace( "\n", "<br>" );
                else
                    analyzed = analyzed.Replace( "\r", "" ).Replace( "\n", "" );
                //neumi pracovat s <a href="blah blah">
                String analyzedCrude = ReplaceEx( analyzed, "&nbsp;", "<NBSP>" ).Replace( "/>", ">" ).Replace( "<", "<|" ).Replace( ">", "|>" );
                // Before the split, "&nbsp;" becomes <NBSP> in any case, "/>" becomes ">" so <br/>
                // acts as <br>, and every '<' and '>' gets a bar inside it. Splitting on '<' and
                // '>' therefore yields tags as "|tag|" and text without bars: "a<b>c" becomes "a",
                // "|b|", "c".
                String[] splitted = analyzedCrude.Split( '<', '>' );
                Color actualTokenColor = this.ForeColor;
                Font actualFont = this.Font;
                float actualX = this.leftIndent;
                float actualY = 0;
                float actualLineHeight = 0;
                // Right limit for text on a line: the client width minus the right margin.
                float actualTokenWidth = this.ClientSize.Width - this.Margin.Right;

                // With no usable width, the whole text becomes one unwrapped token and the content
                // height is reported as Int32.MaxValue.
                if( actualTokenWidth <= 0 )
                {
                    contentHeight = Int32.MaxValue;
                    RectangleF aaa = MeasureDisplayStringWidth( e.Graphics, analyzed, actualFont );
                    AddToken( text, actualTokenColor, actualFont, actualX, actualY, aaa.Width, aaa.Height );
                    tokenized = true;
                    return;
                }

                for( int i = 0; i <= splitted.Length - 1; i++ )
                {
                    // Entities are decoded only after the split, so an encoded bracket becomes
                    // literal text and never starts a tag.
                    string rawToken = splitted[ i ].Replace( "&gt;", ">" ).Replace( "&lt;", "<" );
                    if( rawToken != String.Empty )
                        if( rawToken.StartsWith( "|" ) && rawToken.EndsWith( "|" ) )
                        {
                            // Simple tags are matched by the exact uppercased text between the
                            // bars, so "<b>" and "< B >" both match, but a simple tag written with
                            // attributes does not match and goes on to ProcessTag.
                            String token = rawToken.Substring( 1, rawToken.LastIndexOf( '|' ) - 1 ).Trim().ToUpper();
                            bool tagProcessed = ProcessSimpleTag( e.Graphics, token, ref actualX, ref actualY, ref actualLineHeight, ref actualFont, ref actualTokenColor, ref currentParagraph );
                            if( !tagProcessed )
                            {
                                Hashtable parameters = new Hashtable();
                                // Attributes are read from the raw piece, so values keep their
                                // case; the tag name is uppercased afterwards, while attribute
                                // names stay as written and ProcessTag looks them up in lowercase.
                                string tagName = getTagWithParams( rawToken, parameters );
                                //sem se nedostanu, pokud je tag <A> uzavren tady:
                                float tagWidth = 0;
                                float tagHeight = 0;
                                ProcessTag( tagName.ToUpper(), parameters, ref actualX, ref actualY, ref tagWidth, ref tagHeight, ref actualLineHeight, ref actualFont, ref actualTokenColor, ref currentParagraph );
                            }
                            else
                            {

                                // After a </p>, whitespace-only pieces up to a following <p> are
                                // skipped so they produce no tokens; the check compares the raw
                                // piece, so only the lowercase form "</p>" is matched here.
                                if( isTagParagraphEnd( rawToken ) )
                                {
                                    int id = i + 1;
                                    while( id < splitted.Length - 1 && isWhiteSpace( splitted[ id ] ) ) id++;
                                    if( id < splitted.Length && isTagParagraphStart( splitted[ id ].ToLower() ) )
                                    {
                                        // Set one short of the <p> so the loop's increment lands
                                        // on it.
                                        i = id - 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // lastToken is true for the final piece, or when
                            // followsTextInParagraph finds no more text before a paragraph
                            // boundary; it stops the wrapping code from splitting the last word of
                            // a paragraph.
                            bool lastToken = i == splitted.Length - 1;
                            if( !lastToken )
                            {
                                lastToken = !followsTextInParagraph( splitted, i );

                            }
                            RectangleF tokenSize = MeasureDisplayStringWidth( e.Graphics, rawToken, actualFont );
                            int rightSpaces = rawToken.Length - rawToken.Trim().Length;
                            if( tokenSize.Height > actualLineHeight )
                                actualLineHeight = tokenSize.Height;
                            // Checks whether the whole run, placed at the current pen position,
                            // overlaps any region.
                            bool interfereWithDisabledRegions = isTokenInDisabledRegion( tokenSize, actualX, actualY );
                            bool multilineVerticalAdjust = false;
                            // Right and centre aligned runs next to regions estimate their line
                            // count from the width over the usable width: 250 over 100 gives
                            // Round(3.0) = 3. If a full-width band of that many lines touches a
                            // region, each word becomes its own token.
                            if( currentParagraph != null && currentParagraph.Alignment.HasValue &&
                                ( currentParagraph.Alignment.Value == HorizontalTextAlignment.Right ||
                                  currentParagraph.Alignment.Value == HorizontalTextAlignment.Center ) &&
                                  _allFloatAroundRegions != null && _allFloatAroundRegions.Count > 0 )
                            {
                                //pro pravoplacate a centrovane radky at ani nedelam zadne kalkulace, zda se tam nejaka jina oblast 
                                int lines = (int) Math.Round( tokenSize.Width / ( this.ClientSize.Width - leftIndent ) + 0.5f );
                                RectangleF multilineTokenSize = new RectangleF( leftIndent, actualY, this.ClientSize.Width, tokenSize.Height * lines );
                                multilineVerticalAdjust = isTokenInDisabledRegion( multilineTokenSize, leftIndent, actualY );
                            }

                            //zarovnani do bloku - vzdy musim jet token po tokenu (tzn. zadna optimalizace ) 
                            if( !multilineVerticalAdjust && currentParagraph != null && currentParagraph.Alignment.HasValue &&
                                ( currentParagraph.Alignment.Value == HorizontalTextAlignment.Justify ) )
                            {
                                multilineVerticalAdjust = true;
                            }

                            bool tokenProcessed = false;
                            // Fast path: the run fits where it stands and nothing forces
                            // word-by-word placement.
                            if( !multilineVerticalAdjust && !interfereWithDisabledRegions && ( tokenSize.Width + actualX ) <= actualTokenWidth )
                            {
                                bool acceptNonBreakedToken = true;
                                //zkontroluju-li, zda nemam posledni token na pripadnou hranici, potrebuju vediet, co je v nasledujicim tokenu  
                                if( ( actualTokenWidth - actualX - tokenSize.Width ) < actualLineHeight && !rawToken.EndsWith( " " ) )
                                {
                                    String nextTextToken = getNextTextToken( splitted, i );
                                    char[] separators = { ' ' };
                                    string[] ooo = nextTextToken.Split( separators );
                                    if( ooo.Length > 0 )
                                    {
                                        nextTextToken = ooo[ 0 ];
                                        if( !String.IsNullOrEmpty( nextTextToken ) && !nextTextToken.StartsWith( " " ) && nextTextToken != String.Empty )
                                        {
                                            RectangleF tokenSizeWithNext = MeasureDisplayStringWidth( e.Graphics, rawToken + nextTextToken, actualFont );
                                            acceptNonBreakedToken = ( ( tokenSizeWithNext.Width + actualX ) <= actualTokenWidth );
                                        }
                                    }
                                }

                                if( acceptNonBreakedToken )
                                {
                                    // tokenSize.Left is always 0, so the width is the measured
                                    // width.
                                    TokenInfo tok = AddToken( rawToken, actualTokenColor, actualFont, actualX, actualY, tokenSize.Width + tokenSize.Left, tokenSize.Height );
                                    if( tok != null && currentParagraph != null )
                                        currentParagraph.AddLine( tok.LineNo );
                                    if( tok != null )
                                        actualX += tok.Width;
                                    tokenProcessed = true;
                                }
                            }

                            if( !tokenProcessed )
                            {
                                // Slow path: the run is split at spaces, words are added to
                                // tokenPart one by one, and finished text is emitted whenever a
                                // line fills up or a region interrupts it.
                                String[] splittedToken = rawToken.Split( ' ' );
                                String actualTokenPart = String.Empty;
                                String tokenPart = String.Empty;
                                String actualBrokenToken = String.Empty;
                                // True while the pen is still at the line's start, i.e. nothing
                                // has yet been placed on this line from this run.
                                bool firstTokenInLine = ( actualX == leftIndent );
                                for( int j = 0; j <= splittedToken.Length - 1; j++ )
                                {
                                    bool lastTokenPart = j == ( splittedToken.Length - 1 );
                                    string operationalToken = splittedToken[ j ];
                                    if( tokenPart == String.Empty )
                                        tokenPart = splittedToken[ j ] == String.Empty ? " " : splittedToken[ j ];
                                    else
                                    {
                                        if( tokenPart != " " )
                                        {
                                            tokenPart += " ";
                                            firstTokenInLine = false;
                                        }
                                        tokenPart += splittedToken[ j ];
                                    }
                                    actualBrokenToken = String.Empty;

                                    tokenSize = MeasureDisplayStringWidth( e.Graphics, tokenPart, actualFont );
                                    if( tokenSize.Height > actualLineHeight )
                                        actualLineHeight = tokenSize.Height;
                                    bool interfereWithDisabledRegionsTokenPart = isTokenInDisabledRegion( tokenSize, actualX, actualY );
                                    bool cut = false;
                                    bool dontAdd = false;
                                    // The words gathered so far, placed at the pen, run into a
                                    // region.
                                    if( interfereWithDisabledRegionsTokenPart )
                                    {
                                        if( String.IsNullOrEmpty( actualTokenPart ) )
                                        {
                                            // With nothing pending, this loop splits the word into
                                            // any free space before the region if it can, then
                                            // jumps past the region. If that lands beyond the
                                            // client width it moves down one line and tries again,
                                            // until a free position is found or the pen passes the
                                            // client height.
                                            while( true )
                                            {
                                                if( _wordBreakingEnabled )
                                                {
                                                    float freeSpaceFromXpos = getFreeSpaceAtLineFrom( actualX, actualY, actualLineHeight );
                                                    if( freeSpaceFromXpos > 0 )
                                                    {
                                                        SplitWordResult splitAnswer = splitWord( e.Graphics, actualFont, tokenPart, freeSpaceFromXpos );
                                                        if( splitAnswer.Result )
                                                        {
                                                            RectangleF sizeSplitLeft = MeasureDisplayStringWidth( e.Graphics, splitAnswer.LeftPart, actualFont );
                                                            TokenInfo tok = AddToken( splitAnswer.LeftPart, actualTokenColor, actualFont, actualX, actualY, sizeSplitLeft.Width + sizeSplitLeft.Left, sizeSplitLeft.Height );
                                                            tokenPart = splitAnswer.RightPart;
                                                            operationalToken = tokenPart;
                                                            if( tok != null )
                                                                actualX += tok.Width;
                                                            cut = true;
                                                            actualBrokenToken = splitAnswer.RightPart;
                                                            firstTokenInLine = false;
                                                        }
                                                    }
                                                }
                                                // Returns the x just past the regions that block a
                                                // token of this width, or the same x if none do.
                                                actualX = getNextFreeXPositionForToken( actualX, actualY, tokenSize.Width, actualLineHeight );
                                                if( actualX <= this.ClientSize.Width )
                                                    break;
                                                actualY += actualLineHeight;
                                                actualX = leftIndent;
                                                if( actualY > this.ClientSize.Height )
                                                    break;
                                                if( !isTokenInDisabledRegion( tokenSize, actualX, actualY ) )
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            //newline
                                            RectangleF actSize = MeasureDisplayStringWidth( e.Graphics, actualTokenPart + " ", actualFont );
                                            TokenInfo tokInf = AddToken( actualTokenPart, actualTokenColor, actualFont, actualX, actualY, actSize.Width + actSize.Left, actSize.Height );
                                            if( tokInf != null && currentParagraph != null )
                                                currentParagraph.AddLine( tokInf.LineNo );
                                            if( tokInf != null )
                                                actualX += tokInf.Width;
                                            actualTokenPart = String.Empty;
                                            // Starts again from the current word alone, after the
                                            // pending words have been emitted.
                                            tokenPart = splittedToken[ j ];

                                            if( _wordBreakingEnabled )
                                            {
                                                float freeSpaceFromXpos = getFreeSpaceAtLineFrom( actualX, actualY, actualLineHeight );
                                                if( freeSpaceFromXpos > 0 )
                                                {
                                                    SplitWordResult splitAnswer = splitWord( e.Graphics, actualFont, tokenPart, freeSpaceFromXpos );
                                                    if( splitAnswer.Result )
                                                    {
                                                        RectangleF sizeSplitLeft = MeasureDisplayStringWidth( e.Graphics, splitAnswer.LeftPart, actualFont );
                                                        TokenInfo tok = AddToken( splitAnswer.LeftPart, actualTokenColor, actualFont, actualX, actualY, sizeSplitLeft.Width + sizeSplitLeft.Left, sizeSplitLeft.Height );
                                                        tokenPart = splitAnswer.RightPart;
                                                        operationalToken = String.Empty;
                                                        if( tok != null )
                                                            actualX += tok.Width;
                                                        cut = true;
                                                        actualBrokenToken = splitAnswer.RightPart;
                                                        firstTokenInLine = false;
                                                    }
                                                }
                                            }

                                            float tokenWidth = 0;
                                            if( !String.IsNullOrEmpty( tokenPart ) )
                                            {
                                                RectangleF partSize = MeasureDisplayStringWidth( e.Graphics, tokenPart, actualFont );
                                                tokenWidth = partSize.Width;
                                                tokenSize = partSize;
                                            }

                                            // The pen jumps past the region for whatever part of
                                            // the word is left.
                                            actualX = getNextFreeXPositionForToken( actualX, actualY, tokenWidth, actualLineHeight );
                                        }
                                    }
                                    RectangleF tmpSize = tokenSize;
                                    // A trailing space does not count towards whether the words
                                    // fit.
                                    if( tokenPart.EndsWith( " " ) )
                                        tmpSize = MeasureDisplayStringWidth( e.Graphics, tokenPart.TrimEnd(), actualFont );
                                    bool acceptToken = ( tmpSize.Width + actualX ) <= actualTokenWidth;

                                    // The same continuation check as in the fast path, done only
                                    // for the last word of the run.
                                    if( acceptToken && j == splittedToken.Length - 1 && ( actualTokenWidth - actualX - tokenSize.Width ) < actualLineHeight && !tokenPart.EndsWith( " " ) )
                                    {
                                        String nextTextToken = getNextTextToken( splitted, i );
                                        char[] separators = { ' ' };
                                        string[] ooo = nextTextToken.Split( separators );
                                        if( ooo.Length > 0 )
                                        {
                                            nextTextToken = ooo[ 0 ];
                                            if( !String.IsNullOrEmpty( nextTextToken ) && !nextTextToken.StartsWith( " " ) && nextTextToken != String.Empty )
                                            {
                                                RectangleF tokenSizeWithNext = MeasureDisplayStringWidth( e.Graphics, tokenPart + nextTextToken, actualFont );
                                                acceptToken = ( ( tokenSizeWithNext.Width + actualX ) <= actualTokenWidth );
                                            }
                                        }
                                    }

                                    // A single . , : or ; may hang past the right limit rather
                                    // than start a new line.
                                    if( !acceptToken && isPunctuation( tokenPart ) )
                                    {//levy spojovaci token muze zustat na predeslem radku
                                        acceptToken = true;
                                    }

                                    if( !acceptToken )
                                    {
                                        // Tries to split the current word into the remaining
                                        // width, minus the pending words, unless it is the last
                                        // part of the paragraph's last run; the remaining width
                                        // here is measured against the full client width.
                                        if( _wordBreakingEnabled && !( lastTokenPart && lastToken ) )
                                        {
                                            string s = String.Empty;
                                            if( !String.IsNullOrEmpty( actualTokenPart ) && !actualTokenPart.EndsWith( " " ) )
                                                s = " ";
                                            RectangleF actSize = MeasureDisplayStringWidth( e.Graphics, actualTokenPart + s, actualFont );
                                            float divideToken = this.ClientSize.Width - actualX - actSize.Width;
                                            SplitWordResult presplitResult = splitWord( e.Graphics, actualFont, operationalToken, divideToken );
                                            if( presplitResult.Result )
                                            {
                                                // A space separates the left part from pending
                                                // words, and from earlier words on the line in
                                                // word-by-word mode.
                                                if( ( !String.IsNullOrEmpty( actualTokenPart ) || ( multilineVerticalAdjust && !firstTokenInLine ) ) &&
                                                    !actualTokenPart.EndsWith( " " ) )
                                                    actualTokenPart += " ";
                                                actualTokenPart += presplitResult.LeftPart;
                                                dontAdd = true;
                                                actualBrokenToken = presplitResult.RightPart;
                                                cut = true;
                                            }
                                            else
                                            {
                                                // An unsplittable word alone at a clear line start
                                                // is accepted even though it overflows; anywhere
                                                // else it causes a line break.
                                                if( !( actualX == leftIndent && !interfereWithDisabledRegionsTokenPart && firstTokenInLine ) )
                                                {
                                                    dontAdd = true;
                                                }
                                                else acceptToken = true;
                                            }
                                        }
                                        else if( !( !interfereWithDisabledRegionsTokenPart && actualX == leftIndent && firstTokenInLine ) )
                                        {
                                            dontAdd = true;
                                        }
                                        else acceptToken = true;
                                    }

                                    // Ends the current line: emits the pending words, moves the
                                    // pen to the next line, and carries any split-off right part
                                    // along as the start of the new line.
                                    if( dontAdd )
                                    {
                                        if( actualTokenPart != String.Empty )
                                        {
                                            RectangleF actSize = MeasureDisplayStringWidth( e.Graphics, actualTokenPart, actualFont );
                                            TokenInfo tokInf = AddToken( actualTokenPart, actualTokenColor, actualFont, actualX, actualY, actSize.Width + actSize.Left, actSize.Height );
                                            if( tokInf != null && currentParagraph != null )
                                                currentParagraph.AddLine( tokInf.LineNo );
                                        }
                                        else
                                        {
                                            // With nothing pending, a Space token left at the end
                                            // of the line is removed so justification does not
                                            // count it.
                                            if( tokens.Count > 0 && tokens[ tokens.Count - 1 ].TokenType == TokenType.Space )
                                            {
                                                tokens.RemoveAt( tokens.Count - 1 );
                                            }
                                        }
                                        actualX = leftIndent;
                                        actualY += actualLineHeight;
                                        actualLineHeight = 0f;
                                        // An unsplit word is processed again on the new line; a
                                        // split word continues through actualBrokenToken instead.
                                        if( !cut )
                                            j--;
                                        firstTokenInLine = true;
                                        tokenPart = actualBrokenToken;
                                        if( !String.IsNullOrEmpty( tokenPart ) )
                                        {
                                            RectangleF partSize = MeasureDisplayStringWidth( e.Graphics, tokenPart, actualFont );
                                            // The carried right part jumps past a region if the
                                            // new line's start is blocked.
                                            if( isTokenInDisabledRegion( partSize, actualX, actualY ) )
                                                actualX = getNextFreeXPositionForToken( actualX, actualY, partSize.Width, partSize.Height );
                                            actualLineHeight = partSize.Height;
                                        }
                                        actualBrokenToken = String.Empty;
                                        lastLineIndex++;
                                    }
                                    else
                                    {
                                        actualBrokenToken = String.Empty;
                                    }
                                    actualTokenPart = tokenPart;

                                    // Word-by-word mode emits each word at once, followed by its
                                    // own Space token unless it is the last word or the next piece
                                    // is empty.
                                    if( multilineVerticalAdjust ) //pro pravoplacate a centrovane radky udelam align hned na konci kazdeho tokenParq
                                    {
                                        tokenSize = MeasureDisplayStringWidth( e.Graphics, actualTokenPart, actualFont );
                                        TokenInfo actTok = AddToken( actualTokenPart, actualTokenColor, actualFont, actualX, actualY, tokenSize.Width + tokenSize.Left, tokenSize.Height );
                                        if( actTok != null && currentParagraph != null )
                                            currentParagraph.AddLine( actTok.LineNo );
                                        if( actTok != null )
                                            actualX += actTok.Width;
                                        string nextText = String.Empty;
                                        if( !lastTokenPart )
                                            nextText = splittedToken[ j + 1 ];
                                        if( actTok != null && !lastTokenPart && actualTokenPart != " " && nextText != String.Empty )
                                        {
                                            firstTokenInLine = false;
                                            RectangleF spaceSize = MeasureDisplayStringWidth( e.Graphics, " ", actualFont );
                                            TokenInfo spaceTok = AddToken( " ", actualTokenColor, actualFont, actualX, actualY, spaceSize.Width, spaceSize.Height );
                                            // Set after AddToken because inside a link AddToken
                                            // marks a single space as Link, while justification
                                            // counts only Space tokens.
                                            spaceTok.TokenType = TokenType.Space;
                                            actualX += spaceTok.Width;
                                        }
                                        actualTokenPart = String.Empty;
                                        tokenPart = actualTokenPart;
                                    }
                                }
                                // Emits whatever remains of the run, including a split-off right
                                // part, at the current pen position.
                                if( !String.IsNullOrEmpty( actualBrokenToken ) )
                                    tokenPart += actualBrokenToken;
                                if( tokenPart != String.Empty )
                                {
                                    RectangleF tknSize = MeasureDisplayStringWidth( e.Graphics, tokenPart, actualFont );
                                    TokenInfo tknInf = AddToken( tokenPart, actualTokenColor, actualFont, actualX, actualY, tknSize.Width + tknSize.Left, tknSize.Height );
                                    if( tknInf != null && currentParagraph != null )
                                        currentParagraph.AddLine( tknInf.LineNo );
                                    if( tknInf != null )
                                        actualX += tknInf.Width;
                                }
                            }
                        }
                }

                // Alignment needs the complete token list and line numbers, so it runs once after
                // every piece has been placed.
                AlignTokens();
                tokenized = true;
            }
            catch( Exception exc )
            {
                // Any failure is kept as text and tokenized stays false, so the next paint runs
                // the whole layout again over the partly built list.
                _errText = exc.Message;
            }
            finally
            {
                this.leftIndent = startLeftIndent;
            }
        }

        /// <summary>
        /// Scans forward from the given piece. It returns false at the first tag that starts or
        /// ends a paragraph, and true at the first text piece that is not a single character
        /// accepted by WordBreaker.isSentenceSeparator or WordBreaker.belongsToWord.
        /// </summary>
        private bool followsTextInParagraph( String[] tok, int tokenIndex )
        {
            for( int i = tokenIndex + 1; i < tok.Length; i++ )
            {
                String tk = tok[ i ];
                if( tk.StartsWith( "|" ) && tk.EndsWith( "|" ) )
                {
                    if( isTagParagraphEnd( tk.ToLower() ) || isTagParagraphStart( tk.ToLower() ) )
                        return false;
                }
                else
                {
                    //text token
                    String s = tk.Trim();
                    if( s.Length != 1 || !( WordBreaker.isSentenceSeparator( s[ 0 ] ) || WordBreaker.belongsToWord( s[ 0 ] ) ) )
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Expects the bar-wrapped lowercase form, "|/p|".
        /// </summary>
        private bool isTagParagraphEnd( String token )
        {
            if( token == "|/p|" )
                return true;
            return false;
        }

        /// <summary>
        /// Accepts "|p|" or "|p" followed by whitespace with more after it, such as "|p
        /// align=center|"; "|pre|" does not match.
        /// </summary>
        private bool isTagParagraphStart( String token )
        {
            if( token == "|p|" || token.StartsWith( "|p" ) && token.Length > 3 && isWhiteSpace( token[ 2 ] ) )
                return true;
            return false;
        }

        private bool isWhiteSpace( char c )
        {
            return c == '\r' || c == '\n' || c == '\t' || c == ' ';
        }

        /// <summary>
        /// True for empty strings and for strings made only of whitespace.
        /// </summary>
        private bool isWhiteSpace( String text )
        {
            return text.Trim() == String.Empty;
        }

        /// <summary>
        /// Only a single dot, comma, colon or semicolon counts.
        /// </summary>
        private bool isPunctuation( string dummy )
        {
            return dummy.Length == 1 && ( dummy == "." || dummy == "," || dummy == ":" || dummy == ";" );
        }

        /// <summary>
        /// Returns the first non-tag piece after the index, crossing any tags on the way, or an
        /// empty string when none follows.
        /// </summary>
        private string getNextTextToken( string[] tokens, int currentIndex )
        {
            for( int i = currentIndex + 1; i < tokens.Length; i++ )
            {
                if( !tokens[ i ].StartsWith( "|" ) )
                    return tokens[ i ];
            }
            return string.Empty;
        }

        /// <summary>
        /// The first tokenizer token is the tag name. Later tokens build an attribute name until
        /// '=' is seen, after which the next token is the value, with its double quotes removed if
        /// it starts with one. Because '-' is a symbol character, a name such as margin-top may
        /// arrive in pieces, which are concatenated. Repeating an attribute makes Hashtable.Add
        /// throw, and CreateTokens turns that into _errText.
        /// </summary>
        private static String getTagWithParams( String token, Hashtable parameters )
        {
            String tag; ;
            StringTokenizer tok = new StringTokenizer( token.Substring( 1, token.LastIndexOf( '|' ) - 1 ).Trim() );
            tok.IgnoreWhiteSpace = true;
            tok.SymbolChars = new char[] { '-', '=' };
            Token actToken;
            Token prevToken = null;
            actToken = tok.Next();
            tag = actToken.Value;
            String actPropName = String.Empty;
            bool name = true;
            bool hodnotaBudeDal = false;
            String actPropValue = String.Empty;
            bool uvozovky = false;
            char uvozovkyKoncis = '\0';
            do
            {
                actToken = tok.Next();
                if( actToken.Kind == TokenKind.EOF )
                {
                    break;
                }
                if( name )
                {
                    if( actToken.Value == "=" )
                    {
                        name = false;
                        actPropValue = String.Empty;
                    }
                    else
                    {
                        actPropName = actPropName + actToken.Value;
                    }
                }
                if( !name )
                {
                    if( hodnotaBudeDal )
                    {
                        actPropValue += actToken.Value;
                        hodnotaBudeDal = false;
                        name = true;
                        if( actPropValue.StartsWith( "\"" ) )
                            actPropValue = actPropValue.Substring( 1, actPropValue.LastIndexOf( '"' ) - 1 );
                        parameters.Add( actPropName, actPropValue );
                        actPropName = String.Empty;
                    }
                    else
                    {
                        // Reached in the same pass that saw '=', so the token after it is taken as
                        // the value.
                        if( actToken.Value == "=" ) hodnotaBudeDal = true;
                    }
                }
                prevToken = actToken;
            }
            while( actToken.Kind != TokenKind.EOF );

            return tag;
        }

        /// <summary>
        /// Free width from x to the nearest region that the band from x to the right edge, one line
        /// high, intersects; without such a region, up to the client's right edge. Example: x 20
        /// with a region starting at 120 gives 100. If that region starts at or before x, the
        /// result is 0.
        /// </summary>
        private float getFreeSpaceAtLineFrom( float x, float y, float lineHeight )
        {
            if( _allFloatAroundRegions == null )
                return this.ClientSize.Width - x;
            RectangleF possibleLine = new RectangleF( x, y, this.ClientSize.Width - x, lineHeight );
            RectangleF closesRect = RectangleF.Empty;
            foreach( RectangleF r in _allFloatAroundRegions )
            {
                if( possibleLine.IntersectsWith( r ) )
                {
                    if( closesRect.Equals( RectangleF.Empty ) ||
                       r.X < closesRect.X )
                    {
                        closesRect = r;
                    }
                }
            }
            if( !closesRect.Equals( RectangleF.Empty ) )
            {
                if( closesRect.X >= x )
                    return closesRect.X - x;
                else
                    return 0;
            }
            return this.ClientSize.Width - x;
        }

        /// <summary>
        /// First tests the start of the token and jumps past any region chain there. If the start
        /// is clear it tests the end, x plus width; if that is also clear, it follows regions
        /// overlapping the token's span to the right. Example: x 10, width 50 and a region from 30
        /// to 80: the start is clear, 60 lies inside, so 80 is returned.
        /// </summary>
        private float getNextFreeXPositionForToken( float xpos, float ypos, float tokenWidth, float lineHeight )
        {
            float foundPos = getNextFreeXPosition( xpos, ypos, lineHeight );
            if( foundPos == xpos )
            {
                foundPos = getNextFreeXPosition( xpos + tokenWidth, ypos, lineHeight );
                if( foundPos == xpos + tokenWidth )
                {
                    //vysotu zatim neresime
                    //find rect
                    RectangleF disabledRegion = getDisabledRegionForRegion( xpos, ypos, tokenWidth, lineHeight, RectangleF.Empty );
                    RectangleF lastRegion = RectangleF.Empty;
                    while( !disabledRegion.Equals( RectangleF.Empty ) )
                    {
                        lastRegion = disabledRegion;
                        // The 0.01 step moves just past the previous region's right edge, so the
                        // next lookup finds a different rectangle.
                        disabledRegion = getDisabledRegionForRegion( lastRegion.Right + 0.01f, ypos, tokenWidth, lineHeight, lastRegion );
                    }
                    if( !lastRegion.Equals( RectangleF.Empty ) )
                    {
                        foundPos = lastRegion.Right + 0.01f;
                    }
                }
            }
            return foundPos;
        }

        /// <summary>
        /// Follows regions overlapping the span from xpos to lineWidth leftwards and returns the
        /// left edge of the last one found, or lineWidth when nothing overlaps.
        /// </summary>
        private float getLastFreeXPosition( float xpos, float ypos, float lineWidth, float lineHeight )
        {
            RectangleF tokenRect = new RectangleF( xpos, ypos, lineWidth - xpos, lineHeight );
            RectangleF disabledRegion = getDisabledRegionForRegion( tokenRect.X, tokenRect.Y, tokenRect.Width, tokenRect.Height, RectangleF.Empty );
            RectangleF lastRegion = RectangleF.Empty;
            while( !disabledRegion.Equals( RectangleF.Empty ) )
            {
                lastRegion = disabledRegion;
                disabledRegion = getDisabledRegionForRegion( lastRegion.Left - 0.01f, tokenRect.Y, tokenRect.Width, tokenRect.Height, disabledRegion );
            }
            if( !lastRegion.Equals( RectangleF.Empty ) )
                return lastRegion.Left;
            return lineWidth;
        }

        /// <summary>
        /// Mirror of getNextFreeXPositionForToken: it tests the token's right end, then its left
        /// end, and finally walks overlapping regions leftwards, returning a position 0.01 before
        /// the last one.
        /// </summary>
        private float getPrevFreeXPositionForToken( float xpos, float ypos, float tokenWidth, float lineHeight )
        {
            float foundPos = getPrevFreeXPosition( xpos, ypos, lineHeight );
            if( foundPos == xpos )
            {
                foundPos = getPrevFreeXPosition( xpos - tokenWidth, ypos, lineHeight );
                if( foundPos == xpos - tokenWidth )
                {
                    //vysotu zatim neresime
                    //find rect
                    RectangleF disabledRegion = getDisabledRegionForRegion( xpos, ypos, tokenWidth, lineHeight, RectangleF.Empty );
                    RectangleF lastRegion = RectangleF.Empty;
                    while( !disabledRegion.Equals( RectangleF.Empty ) )
                    {
                        lastRegion = disabledRegion;
                        disabledRegion = getDisabledRegionForRegion( lastRegion.Left - 0.01f, ypos, tokenWidth, lineHeight, lastRegion );
                    }
                    if( !lastRegion.Equals( RectangleF.Empty ) )
                    {
                        foundPos = lastRegion.Left - 0.01f;
                    }
                }
            }
            return foundPos;
        }

        /// <summary>
        /// Returns the first rectangle in list order that intersects the given area, skipping only
        /// omitRect; RectangleF.Empty when there are no regions or none intersects.
        /// </summary>
        private RectangleF getDisabledRegionForRegion( float x, float y, float width, float height, RectangleF omitRect )
        {
            if( _allFloatAroundRegions == null )
                return RectangleF.Empty;
            RectangleF tokenRect = new RectangleF( x, y, width, height );
            foreach( RectangleF r in _allFloatAroundRegions )
            {
                if( !r.Equals( omitRect ) && r.IntersectsWith( tokenRect ) )
                    return r;
            }
            return RectangleF.Empty;
        }

        //returns true if rawtag is simple tag (</p>,<b>,<i>,<br>,<s>), false otherwise
        private bool ProcessSimpleTag( Graphics graphics, String friendlyTagName, ref float xpos, ref float ypos, ref float lineHeight, ref Font currentFont, ref Color currentColor, ref ParagraphInfo currentParagraph )
        {
            // Handles tags that take no attributes and returns false for anything else. The names
            // arrive uppercased and without bars.
            if( friendlyTagName == "/P" )
            {
                if( currentParagraph != null )
                {
                    // </p> moves below the current line plus the paragraph's bottom margin and
                    // removes the paragraph's left margin from the indent; with no open paragraph
                    // it only clears the reference.
                    ypos = ypos + lineHeight;
                    ypos = ypos + currentParagraph.BottomMargin;
                    this.leftIndent -= (int) currentParagraph.LeftMargin;
                    xpos = leftIndent;
                    this.lastLineIndex++;
                }
                currentParagraph = null;
                return true;
            }

            if( friendlyTagName == "/A" )
            {
                linkProcessing = false;
                return true;
            }

            // </sup> restores the font pushed by <sup>; it leaves the colour stack alone.
            if( friendlyTagName == "/SUP" )
            {
                if( stackFont.Count > 0 )
                {
                    currentFont = stackFont.Pop();
                }
                return true;
            }

            if( friendlyTagName == "/FONT" )
            {
                if( stackFont.Count > 0 )
                {
                    currentFont = stackFont.Pop();
                }
                // Pops the colour without checking the stack; the entry pushed at the start of
                // CreateTokens covers one extra </font>.
                currentColor = stackColor.Pop();
                return true;
            }

            if( friendlyTagName == "B" )
            {
                Font oldFont = currentFont;
                // Opening style tags OR the style bit in.
                currentFont = new Font( currentFont, currentFont.Style | FontStyle.Bold );
                return true;
            }

            if( friendlyTagName == "/B" )
            {
                Font oldFont = currentFont;
                // Closing style tags flip the bit with XOR, so a </b> with no open <b> makes the
                // text bold.
                currentFont = new Font( currentFont, currentFont.Style ^ FontStyle.Bold );
                return true;
            }

            if( friendlyTagName == "I" )
            {
                Font oldFont = currentFont;
                currentFont = new Font( currentFont, currentFont.Style | FontStyle.Italic );
                return true;
            }

            if( friendlyTagName == "/I" )
            {
                Font oldFont = currentFont;
                currentFont = new Font( currentFont, currentFont.Style ^ FontStyle.Italic );
                return true;
            }

            if( friendlyTagName == "S" )
            {
                Font oldFont = currentFont;
                currentFont = new Font( currentFont, currentFont.Style | FontStyle.Strikeout );
                return true;
            }

            if( friendlyTagName == "/S" )
            {
                Font oldFont = currentFont;
                currentFont = new Font( currentFont, currentFont.Style ^ FontStyle.Strikeout );
                return true;
            }

            if( friendlyTagName == "U" )
            {
                Font oldFont = currentFont;
                currentFont = new Font( currentFont, currentFont.Style | FontStyle.Underline );
                return true;
            }

            if( friendlyTagName == "/U" )
            {
                Font oldFont = currentFont;
                currentFont = new Font( currentFont, currentFont.Style ^ FontStyle.Underline );
                return true;
            }

            if( friendlyTagName == "NBSP" ) //Non Break Spacing Character
            {
                // A non-breaking space adds no token; it only advances the pen by one space
                // measured with GDI+ MeasureString.
                xpos = xpos + (float) graphics.MeasureString( " ", currentFont ).Width;
                return true;
            }

            if( friendlyTagName == "BR" )
            {
                // A <br> on an empty line still moves down by the height of "|" in the current
                // font, so consecutive breaks leave blank lines.
                if( lineHeight == 0f )
                    ypos = ypos + MeasureDisplayStringWidth( graphics, "|", currentFont ).Height;
                else ypos = ypos + lineHeight;
                // The line number is not advanced here; the next token placed at x 0 opens the new
                // line through AddToken.
                xpos = leftIndent;
                lineHeight = 0f;
                return true;
            }

            return false;
        }

        private void ProcessTag( String tagName, Hashtable parameters, ref float xpos, ref float ypos, ref float width, ref float height, ref float lineHeight, ref Font currentFont, ref Color currentColor, ref ParagraphInfo paragraph )
        {
            // <ind x=.. y=..> puts the pen at x relative to the indent and at an absolute y;
            // values that do not parse as integers are ignored.
            if( tagName == "IND" )
            {
                int i = 0;
                if( parameters.ContainsKey( "x" ) && int.TryParse( parameters[ "x" ].ToString(), out i ) )
                    xpos = i + leftIndent;
                if( parameters.ContainsKey( "y" ) && int.TryParse( parameters[ "y" ].ToString(), out i ) )
                    ypos = i;
            }

            if( tagName == "FONT" )
            {
                ProcessTagFONT( parameters, ref currentFont, ref currentColor );
            }

            if( tagName == "SUP" )
            {
                ProcessTagSUP( parameters, ref currentFont, ref currentColor );
            }

            if( tagName == "A" )
            {
                ProcessTagA( parameters );
            }

            if( tagName == "IMG" )
            {
                ProcessTagIMG( parameters, paragraph, ref xpos, ref ypos, ref width, ref height, ref lineHeight );
            }

            if( tagName == "HR" )
            {
                ProcessTagHR( parameters, ref xpos, ref ypos, ref width, ref height, ref lineHeight );
            }

            // ProcessTagP may raise leftIndent, so the pen is compared with the old indent: if
            // text already stands on the line, the paragraph starts on a new one.
            if( tagName == "P" )
            {
                int oldLeftIndent = this.leftIndent;
                paragraph = ProcessTagP( parameters );
                this.paragraphs.Add( paragraph );
                if( xpos > oldLeftIndent )
                {
                    xpos = leftIndent;
                    ypos = ypos + lineHeight;
                    this.lastLineIndex++;
                }
                else
                    xpos = leftIndent;
                // The top margin is added after any line break, and the line height resets so the
                // first line of the paragraph measures its own height.
                if( paragraph.TopMargin != 0 )
                    ypos = ypos + paragraph.TopMargin;
                lineHeight = 0f;
                return;
            }
        }

        /// <summary>
        /// Only the lowercase values left, center, right and justify set an alignment; any other
        /// value leaves it unset and the control's TextAlign applies. Margins accept a bare number
        /// or a number with "px", parsed in the current culture; values that do not parse are
        /// ignored.
        /// </summary>
        private ParagraphInfo ProcessTagP( Hashtable parameters )
        {
            ParagraphInfo result = new ParagraphInfo();
            if( parameters.ContainsKey( "align" ) )
            {
                String align = parameters[ "align" ].ToString();
                switch( align )
                {
                    case "left":
                        result.Alignment = HorizontalTextAlignment.Left;
                        break;
                    case "center":
                        result.Alignment = HorizontalTextAlignment.Center;
                        break;
                    case "right":
                        result.Alignment = HorizontalTextAlignment.Right;
                        break;
                    case "justify":
                        result.Alignment = HorizontalTextAlignment.Justify;
                        break;
                }
            }

            result.TopMargin = 0;
            if( parameters.ContainsKey( "margin-top" ) )
            {
                String topMargin = parameters[ "margin-top" ].ToString();
                if( topMargin.EndsWith( "px" ) ) topMargin = topMargin.Substring( 0, topMargin.Length - 2 );
                float topMarginFloat;
                if( float.TryParse( topMargin, out topMarginFloat ) )
                    result.TopMargin = topMarginFloat;
            }

            result.BottomMargin = DefaultParagraphBottomMargin;

            if( parameters.ContainsKey( "margin-bottom" ) )
            {
                String bottomMargin = parameters[ "margin-bottom" ].ToString();
                if( bottomMargin.EndsWith( "px" ) ) bottomMargin = bottomMargin.Substring( 0, bottomMargin.Length - 2 );
                float bottomMarginFloat;
                if( float.TryParse( bottomMargin, out bottomMarginFloat ) )
                    result.BottomMargin = bottomMarginFloat;
            }
            if( parameters.ContainsKey( "margin-left" ) )
            {
                String leftMargin = parameters[ "margin-left" ].ToString();
                if( leftMargin.EndsWith( "px" ) ) leftMargin = leftMargin.Substring( 0, leftMargin.Length - 2 );
                float leftMarginFloat;
                if( float.TryParse( leftMargin, out leftMarginFloat ) )
                {
                    result.LeftMargin = leftMarginFloat;
                    // The indent grows here and shrinks again only at </p>. An unclosed paragraph
                    // keeps it until the layout ends.
                    this.leftIndent += (int) result.LeftMargin;
                }
            }
            return result;
        }

        /// <summary>
        /// An &lt;hr&gt; ends the current line and becomes a Line token spanning from the indent,
        /// pushed past any region, to the client's right edge, centred vertically in a
        /// HorizontalLineHeight band.
        /// </summary>
        private void ProcessTagHR( Hashtable parameters, ref float xpos, ref float ypos, ref float width, ref float height, ref float lineHeight )
        {
            ypos = ypos + lineHeight;
            xpos = leftIndent;
            this.lastLineIndex++;

            TokenInfo token = new TokenInfo();
            token.ImageIndex = -1;
            token.TokenType = TokenType.Line;
            token.X = xpos;
            lineHeight = HorizontalLineHeight;
            token.Y = ypos + lineHeight / 2;
            token.Token = "HR";
            token.Color = Color.Black;

            if( parameters.ContainsKey( "color" ) )
            {
                String color = parameters[ "color" ].ToString();
                // The colour may be "r,g,b", "a,r,g,b" with alpha first, or a colour name; a
                // non-numeric part makes Convert.ToInt32 throw, which CreateTokens catches.
                String[] rgbA = color.Split( ',' );
                if( rgbA.Length == 3 )
                    token.Color = Color.FromArgb(
                        Convert.ToInt32( rgbA[ 0 ] ),
                        Convert.ToInt32( rgbA[ 1 ] ),
                        Convert.ToInt32( rgbA[ 2 ] ) );
                else if( rgbA.Length == 4 )
                    token.Color = Color.FromArgb(
                        Convert.ToInt32( rgbA[ 0 ] ),
                        Convert.ToInt32( rgbA[ 1 ] ),
                        Convert.ToInt32( rgbA[ 2 ] ),
                        Convert.ToInt32( rgbA[ 3 ] ) );
                else if( rgbA.Length == 1 )
                    token.Color = Color.FromName( color );
            }
            this.tokens.Add( token );
            height = lineHeight;
            token.Height = height;
            // Moves the rule right if its start lies in a region, then sizes it to reach the right
            // edge from there.
            xpos = checkTokenPositionAgainstDisabledRegions( token );
            token.Width = this.ClientSize.Width - xpos;
            if( xpos + token.Width > this.ClientSize.Width )
            {
                xpos = leftIndent;
                token.X = xpos;
                ypos = ypos + lineHeight;
                token.Y = ypos;
                xpos = checkTokenPositionAgainstDisabledRegions( token );
                token.Width = this.ClientSize.Width - xpos;
                xpos = xpos + token.Width;
                this.lastLineIndex++;
                token.LineNo = this.lastLineIndex;
                lineHeight = token.Height;
            }
            else
            {
                if( height > lineHeight )
                    lineHeight = height;
                xpos = xpos + token.Width;
                // Guarantees a line index of at least 0 when the rule is the first thing laid out.
                if( lastLineIndex == -1 ) this.lastLineIndex++;
                token.LineNo = this.lastLineIndex;
            }
        }

        /// <summary>
        /// Pushes the current font and colour so &lt;/font&gt; can restore them, then builds a font
        /// from the given or current family and size, keeping the current style. A colour that
        /// getHtmlColor cannot read leaves the current colour.
        /// </summary>
        private void ProcessTagFONT( Hashtable parameters, ref Font currentFont, ref Color currentColor )
        {
            String family;
            Color color = currentColor;
            float size;

            if( parameters.ContainsKey( "size" ) )
            {
                String pSize = parameters[ "size" ].ToString();
                float tempSize = getFontSize( pSize );
                size = tempSize;
            }
            else
                size = currentFont.Size;

            if( parameters.ContainsKey( "family" ) )
                family = parameters[ "family" ].ToString();
            else
                family = currentFont.FontFamily.Name;

            if( parameters.ContainsKey( "color" ) )
            {
                String pColor = parameters[ "color" ].ToString();
                Color tempColor = getHtmlColor( pColor );
                if( !tempColor.Equals( Color.Empty ) )
                    color = tempColor;
            }
            else
                color = currentColor;

            stackFont.Push( currentFont );
            stackColor.Push( currentColor );
            FontStyle fs = currentFont.Style;
            currentFont = new Font( family, size, fs );
            currentColor = color;
        }

        /// <summary>
        /// Accepts "r,g,b", "a,r,g,b", "#rrggbb", or a colour name. "#FF8000" gives 255, 128, 0; a
        /// # form with invalid digits or a length other than six returns Color.Empty.
        /// </summary>
        private Color getHtmlColor( String sColor )
        {
            Color result = Color.Empty;
            String[] rgbA = sColor.Split( ',' );
            if( rgbA.Length == 3 )
                result = Color.FromArgb(
                    Convert.ToInt32( rgbA[ 0 ] ),
                    Convert.ToInt32( rgbA[ 1 ] ),
                    Convert.ToInt32( rgbA[ 2 ] ) );
            else if( rgbA.Length == 4 )
                result = Color.FromArgb(
                    Convert.ToInt32( rgbA[ 0 ] ),
                    Convert.ToInt32( rgbA[ 1 ] ),
                    Convert.ToInt32( rgbA[ 2 ] ),
                    Convert.ToInt32( rgbA[ 3 ] ) );
            else if( rgbA.Length == 1 )
            {
                if( rgbA[ 0 ].StartsWith( "#" ) )
                {
                    String hexaString = rgbA[ 0 ].Substring( 1 );
                    if( hexaString.Length == 6 )
                    {
                        String arg4 = hexaString.Substring( 0, 2 );
                        String arg3 = hexaString.Substring( 2, 2 );
                        String arg2 = hexaString.Substring( 4, 2 );
                        int arg1R = HexaToInt( arg4 );
                        int arg1G = HexaToInt( arg3 );
                        int arg1B = HexaToInt( arg2 );
                        if( arg1R != -1 && arg1G != -1 && arg1B != -1 )
                            result = Color.FromArgb( arg1R, arg1G, arg1B );
                    }
                }
                else
                    result = Color.FromName( rgbA[ 0 ] );
            }
            return result;
        }

        /// <summary>
        /// Two characters give high * 16 + low: "8C" is 8 * 16 + 12 = 140. A single character is a
        /// decimal digit or A–F in either case; anything else returns -1.
        /// </summary>
        private static int HexaToInt( String value )
        {
            int result = 0;
            if( value.Length == 2 )
            {
                String highDigit = value[ 0 ] + "";
                String lowDigit = value[ 1 ] + "";
                int highValue = HexaToInt( highDigit );
                int lowValue = HexaToInt( lowDigit );
                if( highValue != -1 && lowValue != -1 )
                    return highValue * 16 + lowValue;
                return -1;
            }
            else if( value.Length == 1 )
            {
                if( int.TryParse( value, out result ) )
                    return result;
                switch( value.ToUpper() )
                {
                    case "A":
                        return 10;
                    case "B":
                        return 11;
                    case "C":
                        return 12;
                    case "D":
                        return 13;
                    case "E":
                        return 14;
                    case "F":
                        return 15;
                }
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// A bare integer is a size on a scale where 3 is the control's font: "6" gives 6 / 3 ×
        /// Font.Size, twice the base. A number with "pt" or "px", or a decimal without a unit, is
        /// used directly as the size. The names xx-small to xx-large map to 1–7 on the same scale,
        /// and anything else falls back to 3, the base size.
        /// </summary>
        private float getFontSize( String sSize )
        {
            float result = this.Font.Size;
            // The dot is swapped for the current culture's decimal separator so that "10.5pt"
            // parses in cultures that use a comma.
            String pSize = sSize.Replace( ".", System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator );
            bool pointsOrPixels = false;
            if( pSize.EndsWith( "pt" ) || pSize.EndsWith( "px" ) )
            {
                pointsOrPixels = true;
                pSize = pSize.Substring( 0, pSize.Length - 2 );
            }

            int tempSize;
            if( !pointsOrPixels && int.TryParse( sSize, out tempSize ) )
            {
                result = this.Font.Size;
                result = ( ( (float) tempSize ) / 3 ) * result;
            }
            else if( float.TryParse( pSize, out result ) )
            {
            }
            else
            {
                tempSize = 3;
                switch( sSize )
                {
                    case "xx-small":
                        tempSize = 1;
                        break;
                    case "x-small":
                        tempSize = 2;
                        break;
                    case "small":
                        tempSize = 3;
                        break;
                    case "medium":
                        tempSize = 4;
                        break;
                    case "large":
                        tempSize = 5;
                        break;
                    case "x-large":
                        tempSize = 6;
                        break;
                    case "xx-large":
                        tempSize = 7;
                        break;
                    default:
                        break;
                }
                result = this.Font.Size;
                result = ( ( (float) tempSize ) / 3 ) * result;
            }

            return result;
        }

        /// <summary>
        /// &lt;sup&gt; uses two thirds of the current point size and pushes the old font for
        /// &lt;/sup&gt;; no vertical offset is applied.
        /// </summary>
        private void ProcessTagSUP( Hashtable parameters, ref Font currentFont, ref Color currentColor )
        {
            float size = currentFont.SizeInPoints / 3 * 2;
            stackFont.Push( currentFont );
            currentFont = new Font( currentFont.FontFamily, size, currentFont.Style );
        }

        /// <summary>
        /// Starts a link: a new ID, the default link colour unless the colour attribute gives
        /// "r,g,b" or "a,r,g,b", and the href or an empty string.
        /// </summary>
        private void ProcessTagA( Hashtable parameters )
        {
            actualLinkID = Guid.NewGuid();
            actualLinkColor = linkColor;
            if( parameters.ContainsKey( "color" ) )
            {
                String[] rgbA = parameters[ "color" ].ToString().Split( ',' );
                if( rgbA.Length == 3 )
                    actualLinkColor = Color.FromArgb( Convert.ToInt32( rgbA[ 0 ] ), Convert.ToInt32( rgbA[ 1 ] ), Convert.ToInt32( rgbA[ 2 ] ) );
                else if( rgbA.Length == 4 )
                    actualLinkColor = Color.FromArgb( Convert.ToInt32( rgbA[ 0 ] ), Convert.ToInt32( rgbA[ 1 ] ), Convert.ToInt32( rgbA[ 2 ] ), Convert.ToInt32( rgbA[ 3 ] ) );
            }
            if( parameters.ContainsKey( "href" ) )
                actualLinkLink = parameters[ "href" ].ToString();
            else actualLinkLink = String.Empty;
            linkProcessing = true;
        }

        /// <summary>
        /// Three sources are recognised: "idx:N" from the ImageList (only when one is set),
        /// "systemicons:name", and "res:name". The image is loaded only to read its size and then
        /// disposed; OnPaint loads it again. Width and height attributes override the natural size.
        /// </summary>
        private void ProcessTagIMG( Hashtable parameters, ParagraphInfo paragraph, ref float xpos, ref float ypos, ref float width, ref float height, ref float lineHeight )
        {
            if( parameters.ContainsKey( "src" ) )
            {
                float offsetY = 0;
                bool success = false;
                int imageIndex = -1;
                string src = parameters[ "src" ].ToString();
                // "idx:" may appear anywhere in the value and is case-sensitive; "systemicons:" is
                // matched in any case, and "res:" must be the prefix.
                if( src.IndexOf( "idx:" ) > -1 && imageList != null )
                {
                    success = true;
                    src = src.Substring( src.IndexOf( ":" ) + 1 ).Trim();
                    imageIndex = Convert.ToInt32( src );
                    if( parameters.ContainsKey( "width" ) )
                        width = Convert.ToSingle( parameters[ "width" ].ToString() );
                    else
                        width = imageList.ImageSize.Width;

                    if( parameters.ContainsKey( "height" ) )
                    {
                        height = Convert.ToSingle( parameters[ "height" ].ToString() );
                        // A given height larger than the image moves it down by half the
                        // difference: a height of 24 for 16 pixel images puts it 4 lower.
                        offsetY = ( height - imageList.ImageSize.Height ) / 2;
                    }
                    else
                        height = imageList.ImageSize.Height;
                }
                else
                {
                    if( src.ToLower().IndexOf( "systemicons:" ) > -1 )
                    {
                        src = src.Substring( src.IndexOf( ":" ) + 1 ).Trim().ToLower();
                        Icon icon = GetSystemIcon( src );
                        if( icon != null )
                        {
                            success = true;
                            try
                            {
                                if( parameters.ContainsKey( "width" ) )
                                    width = Convert.ToSingle( parameters[ "width" ].ToString() );
                                else width = icon.Width;
                                if( parameters.ContainsKey( "height" ) )
                                {
                                    height = Convert.ToSingle( parameters[ "height" ].ToString() );
                                    offsetY += ( height - icon.Height ) / 2;
                                }
                                else height = icon.Height;
                            }
                            finally
                            {
                                icon.Dispose();
                            }
                        }
                    }
                    else if( src.ToLower().StartsWith( "res:" ) )
                    {
                        src = src.Substring( 4 );
                        Image image = getResourceImage( src );
                        if( image != null )
                        {
                            success = true;
                            try
                            {
                                if( parameters.ContainsKey( "width" ) )
                                    width = Convert.ToSingle( parameters[ "width" ].ToString() );
                                else width = image.Width;
                                if( parameters.ContainsKey( "height" ) )
                                {
                                    height = Convert.ToSingle( parameters[ "height" ].ToString() );
                                    offsetY += ( height - image.Height ) / 2;
                                }
                                else height = image.Height;
                            }
                            finally
                            {
                                image.Dispose();
                            }
                        }
                    }
                }
                if( success )
                {
                    TokenInfo token = new TokenInfo();
                    token.ImageIndex = imageIndex;
                    token.TokenType = TokenType.Image;
                    token.X = xpos;
                    token.Y = ypos;
                    // Keeps the value after the prefix, so painting can tell an index (idx) from a
                    // system icon or resource name.
                    token.Token = src;

                    this.tokens.Add( token );

                    if( linkProcessing )
                    {
                        token.TokenType = TokenType.LinkImage;
                        token.Color = actualLinkColor;
                        token.Link = actualLinkLink;
                        token.ID = actualLinkID;
                    }

                    token.Y += offsetY;

                    token.Width = width;
                    token.Height = height;
                    xpos = checkTokenPositionAgainstDisabledRegions( token );
                    // Pushes the image past any region, and wraps it to a new line at the indent
                    // when it would cross the right edge.
                    if( xpos + token.Width > this.ClientSize.Width )
                    {
                        //posunut nove na zacatek
                        xpos = leftIndent;
                        token.X = xpos;
                        ypos = ypos + lineHeight;
                        token.Y = ypos;
                        xpos = checkTokenPositionAgainstDisabledRegions( token );
                        xpos = xpos + token.Width;
                        this.lastLineIndex++;
                        token.LineNo = this.lastLineIndex;
                        lineHeight = token.Height;
                    }
                    else
                    {
                        if( height > lineHeight )
                            lineHeight = height;
                        xpos = xpos + token.Width;
                        if( lastLineIndex == -1 ) this.lastLineIndex++;
                        token.LineNo = this.lastLineIndex;
                    }
                    if( paragraph != null )
                        paragraph.AddLine( token.LineNo );
                }
            }
        }

        /// <summary>
        /// Tries the WordBreaker split positions from last to first and keeps the first left part
        /// that fits, which is the longest one that fits; Result stays false when none fits.
        /// </summary>
        private SplitWordResult splitWord( Graphics g, Font font, String word, float width )
        {
            SplitWordResult result = new SplitWordResult();
            result.Result = false;
            WordBreaker breaker = new WordBreaker( word );
            if( breaker.HasSplits )
            {
                for( int i = breaker.Positions.Count - 1; i >= 0; --i )
                {
                    SplitPosition pos = breaker.Positions[ i ];
                    SplitWordResult currentResult = breaker.SplitWordAt( pos );
                    RectangleF size = MeasureDisplayStringWidth( g, currentResult.LeftPart, font );
                    if( size.Width <= width )
                    {
                        result = currentResult;
                        result.Result = true;
                        break;
                    }
                }
            }
            return result;
        }

        // zjistuje a koriguje vyjimecne pripady tokenu blizko rohu obrazku
        // umisti token na misto kam nede zasahnout
        // volano pouze pri vypoctech, nikoliv pri kreslenim !
        private float checkTokenPositionAgainstDisabledRegions( TokenInfo token )
        {
            return checkTokenPositionAgainstDisabledRegions( token, FlowDirection.LeftToRight );
        }

        /// <summary>
        /// Left to right, the token's X moves to the first free position after the blocking
        /// regions. Right to left, its right edge moves before them and the width is then taken
        /// off, unless nothing moved.
        /// </summary>
        private float checkTokenPositionAgainstDisabledRegions( TokenInfo token, FlowDirection direction )
        {
            bool tokenOverlaps = isTokenInDisabledRegion( new RectangleF( new PointF( 0, 0 ), new SizeF( token.Width, token.Height ) ), token.X, token.Y );
            if( tokenOverlaps )
            {
                float possibleX;
                if( direction == FlowDirection.LeftToRight ) //levokoncovy text
                    possibleX = getNextFreeXPositionForToken( token.X, token.Y, token.Width, token.Height );
                else
                {
                    //Pravokoncovy text                    
                    possibleX = getPrevFreeXPositionForToken( token.X + token.Width, token.Y, token.Width, token.Height );
                    if( possibleX != token.X )
                        possibleX -= token.Width;
                }
                token.X = possibleX;
            }
            return token.X;
        }

        /// <summary>
        /// For each line, tokens are centred vertically when the line holds an Image, the line
        /// height is recorded, and tokens are shifted for the paragraph's or control's alignment.
        /// Afterwards it computes the widest line, the content height, an AutoHeight resize, and
        /// the vertical offset for TextAlign.
        /// </summary>
        private void AlignTokens()
        {

            HorizontalTextAlignment align;
            int valign;
            if( tokens.Count == 0 )
            {
                _maxLineWidth = 0;
                return;
            }
            setAlignmentParams( out align, out valign );
            int oldValign = valign;
            // Filled in line order, so the index into this list is the line number.
            List<float> lineHeights = new List<float>( lastLineIndex + 1 );

            for( int i = 0; i <= lastLineIndex; i++ )
            {
                float offset = 0;
                bool containsImage;
                List<TokenInfo> lineTokens = getTokensOfLine( i );
                RectangleF linesize = getLineSize( lineTokens, out containsImage );

                //Tokens normally have their first .X arranged to accomodate disabled region 
                float firstXinLine = 0;
                if( lineTokens.Count > 0 )
                    firstXinLine = lineTokens[ 0 ].X;
                if( containsImage )
                {
                    // Every token on a line with an image moves down by half the difference from
                    // the line height: text 16 high on a 32 high line moves 8. Only Image tokens
                    // trigger this, not LinkImage.
                    foreach( TokenInfo token in tokens )
                    {
                        TokenInfo tok = (TokenInfo) token;
                        if( tok.LineNo == i )
                        {
                            tok.Y += ( linesize.Height - tok.Height ) / 2;
                        }
                    }
                }
                lineHeights.Add( linesize.Height );

                ParagraphInfo par = this.paragraphs.getParagraphForLine( i );
                HorizontalTextAlignment paragraphAlign = align;
                bool lastLineInParagraph = false;
                if( par != null )
                {
                    if( par.Alignment.HasValue )
                        paragraphAlign = par.Alignment.Value;
                    // The last line of a paragraph is never stretched by justify.
                    if( par.Lines[ par.Lines.Count - 1 ] == i )
                        lastLineInParagraph = true;
                }

                if( paragraphAlign != HorizontalTextAlignment.Left )
                {
                    switch( paragraphAlign )
                    {
                        case HorizontalTextAlignment.Center:
                            offset = ( this.ClientSize.Width - linesize.Width ) / 2;
                            break;
                        case HorizontalTextAlignment.Right:
                            offset = this.ClientSize.Width - linesize.Width;
                            break;
                        case HorizontalTextAlignment.Justify:
                            if( !lastLineInParagraph )
                            {
                                int numOfSpaces = 0;
                                foreach( TokenInfo token in lineTokens )
                                {
                                    TokenInfo tok = (TokenInfo) token;
                                    if( tok.TokenType == TokenType.Space )
                                        numOfSpaces++;
                                }
                                if( numOfSpaces > 0 )
                                    offset = ( this.ClientSize.Width - firstXinLine - linesize.Width - this.Margin.Right ) / numOfSpaces;
                            }
                            break;
                    }

                    bool rectInDisabled = false;
                    if( paragraphAlign == HorizontalTextAlignment.Center )
                    {
                        linesize = new RectangleF( linesize.X + offset, linesize.Y, linesize.Width, linesize.Height );
                        rectInDisabled = isTokenInDisabledRegion( linesize, linesize.X, linesize.Y );
                    }
                    else
                    {
                        // Right and justified lines test a full-width band from the indent against
                        // the regions; centred lines test only their own shifted rectangle.
                        RectangleF sizeFromLeft = new RectangleF( leftIndent, linesize.Y, this.ClientSize.Width, linesize.Height );
                        rectInDisabled = isTokenInDisabledRegion( sizeFromLeft, linesize.X, linesize.Y );
                    }

                    if( !rectInDisabled )
                    {
                        float displace = offset;
                        if( paragraphAlign == HorizontalTextAlignment.Justify )
                        {
                            // Justify starts the shift at 0 and adds one offset after each Space,
                            // so the first word stays put and later words move further each time.
                            displace = 0;
                        }
                        for( int j = 0; j < lineTokens.Count; j++ )
                        {
                            TokenInfo tok = lineTokens[ j ];
                            tok.X += displace;
                            if( paragraphAlign == HorizontalTextAlignment.Justify && tok.TokenType == TokenType.Space )
                                displace += offset;
                        }
                    }
                    else
                    {
                        // A line that touches a region cannot move as a block, so helper methods
                        // place its tokens around the regions one by one.
                        if( paragraphAlign == HorizontalTextAlignment.Right ) //radek je necelistvy, musime rucne
                            alignTokensToRight( lineTokens );
                        else if( paragraphAlign == HorizontalTextAlignment.Center ) //radek je necelistvy, musime rucne
                            placeTokensToCenterOfLine( lineTokens, linesize.Width );
                        else
                        {
                            if( !lastLineInParagraph )
                                alignTokensToBlock( lineTokens, linesize.Height );
                        }
                    }
                }
            }

            float maxLine = 0;
            for( int i = 0; i <= lastLineIndex; i++ )
            {
                float lineWidth = 0;
                List<TokenInfo> lineTokens = getTokensOfLine( i );
                for( int j = 0; j < lineTokens.Count; j++ )
                {
                    // Line width here is the sum of token widths, so gaps left around regions are
                    // not counted.
                    lineWidth += lineTokens[ j ].Width;
                }
                if( lineWidth > maxLine )
                    maxLine = lineWidth;
            }
            _maxLineWidth = maxLine;

            float ypos = 0f;
            int maxYIndex = 0;
            foreach( TokenInfo token in tokens )
            {
                TokenInfo tmpTok = (TokenInfo) token;
                if( tmpTok.Y > ypos )
                    ypos = tmpTok.Y;
                // Takes the line of the last token in list order, not the lowest line.
                maxYIndex = tmpTok.LineNo;
            }
            if( lineHeights.Count >= maxYIndex )
                ypos += lineHeights[ maxYIndex ];

            // Changing Height raises OnResize, which discards this layout, so the next paint lays
            // out again at the new size.
            if( autoHeight )
                this.Height = (int) ypos;

            contentHeight = (int) ypos;
            //align vertical
            float vOffset;
            if( oldValign != 0 )
            {
                // Middle and bottom offsets become negative when the content is taller than the
                // client: client 100 and content 160 give -60 for bottom alignment.
                if( oldValign == 1 ) //middle
                    vOffset = ( this.ClientSize.Height - ypos ) / 2;
                else //bottom
                    vOffset = this.ClientSize.Height - ypos;
                foreach( TokenInfo token in tokens )
                {
                    TokenInfo tmpTok = (TokenInfo) token;
                    tmpTok.Y += vOffset;
                }
            }
        }

        /// <summary>
        /// Places tokens from the right edge leftwards, each ending where the previous one began,
        /// and slides any token that lands in a region to just left of it.
        /// </summary>
        private void alignTokensToRight( List<TokenInfo> lineTokens )
        {
            float actualPos = this.ClientSize.Width;
            for( int i = lineTokens.Count - 1; i >= 0; i-- )
            {
                TokenInfo tok = lineTokens[ i ];
                actualPos -= tok.Width;
                tok.X = actualPos;
                actualPos = checkTokenPositionAgainstDisabledRegions( tok, FlowDirection.RightToLeft );
                tok.X = actualPos;
            }
        }
        /// <summary>
        /// Walks the line left to right placing tokens with the region check. Whenever a token has
        /// to jump a region, the group before it is justified into the free span before that
        /// region. The last group is justified up to the last free position before the right limit.
        /// </summary>
        private void alignTokensToBlock( List<TokenInfo> lineTokens, float lineHeight )
        {
            if( lineTokens.Count == 0 ) return;
            float actualPos = leftIndent;
            TokenInfo tok0 = lineTokens[ 0 ];
            float actualY = tok0.Y;
            float lastPosition = actualPos;
            List<TokenInfo> partialTokens = new List<TokenInfo>();
            for( int i = 0; i < lineTokens.Count; i++ )
            {
                TokenInfo token = lineTokens[ i ];
                float prevPos = actualPos;
                actualPos = checkTokenPositionAgainstDisabledRegions( token );
                if( actualPos != prevPos )
                {
                    if( partialTokens.Count > 0 )
                    {
                        float maxWidth = getFreeSpaceAtLineFrom( lastPosition, actualY, lineHeight );
                        reAlignTokensToBlock( partialTokens, lastPosition, maxWidth );
                        partialTokens.Clear();
                        lastPosition = actualPos;
                    }
                }
                partialTokens.Add( token );
                token.X = actualPos;
                actualPos += token.Width;
            }
            if( partialTokens.Count > 0 )
            {
                float maxWidth = this.ClientSize.Width - this.Margin.Right - leftIndent;
                float freeSpace = getLastFreeXPosition( actualPos, actualY, maxWidth, lineHeight );
                maxWidth = freeSpace - lastPosition;
                reAlignTokensToBlock( partialTokens, lastPosition, maxWidth );
            }
        }
        /// <summary>
        /// Justifies one group: the group here is the parameter, not the field. Spaces at either
        /// end of the group get no extra width. Example: two inner spaces, maxWidth 200 and token
        /// widths summing to 180 give 10 per space. The first token never moves.
        /// </summary>
        private void reAlignTokensToBlock( List<TokenInfo> tokens, float xpos, float maxWidth )
        {
            int numOfSpaces = 0;
            float totalWidth = 0;
            foreach( TokenInfo tok0 in tokens )
            {
                TokenInfo tok = (TokenInfo) tok0;
                if( tok.TokenType == TokenType.Space )
                {
                    numOfSpaces++;
                }
                totalWidth += tok.Width;
            }
            if( tokens[ 0 ].TokenType == TokenType.Space )
                numOfSpaces--;
            if( tokens[ tokens.Count - 1 ].TokenType == TokenType.Space )
                numOfSpaces--;
            if( numOfSpaces == 0 ) //nedelam vice
                return;
            float spaceWidth = ( maxWidth - totalWidth ) / numOfSpaces;
            float shift = 0;
            for( int i = 1; i < tokens.Count; i++ )
            {
                TokenInfo tok = tokens[ i ];
                tok.X += shift;
                if( tok.TokenType == TokenType.Space && i < tokens.Count - 1 ) //posledni space mame pouze u posledniho radku odstavce
                    shift += spaceWidth;
            }
        }
        /// <summary>
        /// Searches for a centred position in at most 10 tries. Each try places the tokens at a
        /// guess, reads the span they really occupy after region jumps, and moves the guess halfway
        /// towards equal free space on both sides. It stops when the position repeats or the step
        /// is no more than a two-hundredth of the width, 2 pixels in a 400 wide line.
        /// </summary>
        private void placeTokensToCenterOfLine( List<TokenInfo> lineTokens, float minLineWidth )
        {
            if( lineTokens == null || lineTokens.Count == 0 ) return;
            float maxLineWidth = this.ClientSize.Width - leftIndent;
            float actPos = ( maxLineWidth - minLineWidth ) / 2;
            int maxTries = 10;
            float divider = maxLineWidth / 200f;
            float lastPos = actPos;
            for( int i = 0; i < maxTries; i++ )
            {
                RectangleF results = placeTokensToPosition( actPos, lineTokens, minLineWidth );

                if( i > 0 && lastPos == results.X )
                    return;

                lastPos = results.X;
                float freeLeft = results.X;
                float freeRight = maxLineWidth - freeLeft - results.Width;
                float shift;
                if( freeLeft > freeRight ) //posunu do prava
                {
                    shift = ( freeLeft - freeRight ) / 2;
                    actPos = freeLeft - shift;
                    if( actPos < leftIndent ) actPos = leftIndent;
                }
                else //posunu do lava
                {
                    shift = ( freeRight - freeLeft ) / 2;
                    actPos = freeLeft + shift;
                }
                if( shift <= divider )
                    return;
            }
        }
        /// <summary>
        /// Places the tokens from x with the region check and returns the span they occupy. If the
        /// first token must jump a region and the line would then overflow, it is placed before
        /// that region instead, and the returned X is where placement really started.
        /// </summary>
        private RectangleF placeTokensToPosition( float x, List<TokenInfo> lineTokens, float minLineWidth ) //vraci pozici, na ktere je racio opravdu umisteno
        {
            float maxLineWidth = this.ClientSize.Width - leftIndent;
            TokenInfo firstToken = lineTokens[ 0 ];
            firstToken.X = x;
            float xpos = checkTokenPositionAgainstDisabledRegions( firstToken );
            bool interferes = x != xpos;
            bool success = true;
            if( interferes && xpos + minLineWidth > maxLineWidth )
            {
                xpos = getPrevFreeXPositionForToken( x, firstToken.Y, firstToken.Width, firstToken.Height );
                success = false;
                if( xpos != x )
                    interferes = true;
            }
            float actPos = xpos;
            float maxRight = 0;
            foreach( TokenInfo token in lineTokens )
            {
                token.X = xpos;
                xpos = checkTokenPositionAgainstDisabledRegions( token );
                xpos += token.Width;
                if( xpos > maxRight )
                    maxRight = xpos;
            }
            if( success )
            {
                actPos = x;
            }
            return new RectangleF( actPos, firstToken.Y, maxRight - actPos, firstToken.Height );
        }
        /// <summary>
        /// Returns the smallest X, the largest Y, the summed width and the largest height of the
        /// tokens; this is not their bounding box.
        /// </summary>
        private RectangleF getLineSize( List<TokenInfo> lineTokens, out bool containsImage )
        {
            containsImage = false;
            float width = 0;
            float height = 0;
            float xpos = this.ClientSize.Width;
            float ypos = 0;
            foreach( TokenInfo token in lineTokens )
            {
                if( token.TokenType == TokenType.Image )
                    containsImage = true;
                width += token.Width;
                if( token.Height > height )
                    height = token.Height;
                if( token.X < xpos )
                    xpos = token.X;
                if( token.Y > ypos )
                    ypos = token.Y;
            }
            SizeF size = new SizeF( width, height );
            return new RectangleF( new PointF( xpos, ypos ), size );
        }

        /// <summary>
        /// Scans the whole token list, so tokens come back in the order they were laid out.
        /// </summary>
        private List<TokenInfo> getTokensOfLine( int lineNo )
        {
            List<TokenInfo> result = new List<TokenInfo>();
            float minX = 0;
            float maxX = 0;
            foreach( TokenInfo token in tokens )
                if( token.LineNo == lineNo )
                {
                    result.Add( token );
                }

            return result;
        }

        /// <summary>
        /// Maps TextAlign to a horizontal alignment and a vertical code; cases not handled keep
        /// Left and code 0.
        /// </summary>
        private void setAlignmentParams( out HorizontalTextAlignment align, out int valign ) //valign: 0 - top, 1 - middle, 2 - bottom
        {
            align = HorizontalTextAlignment.Left;
            valign = 0;
            switch( TextAlign )
            {
                case ContentAlignment.TopCenter:
                    align = HorizontalTextAlignment.Center;
                    valign = 0;
                    break;
                case ContentAlignment.TopRight:
                    align = HorizontalTextAlignment.Right;
                    valign = 0;
                    break;
                case ContentAlignment.TopLeft:
                    break;
                case ContentAlignment.MiddleLeft:
                    align = HorizontalTextAlignment.Left;
                    valign = 1;
                    break;
                case ContentAlignment.MiddleCenter:
                    align = HorizontalTextAlignment.Center;
                    valign = 1;
                    break;
                case ContentAlignment.MiddleRight:
                    align = HorizontalTextAlignment.Right;
                    valign = 1;
                    break;
                case ContentAlignment.BottomLeft:
                    break;
                case ContentAlignment.BottomCenter:
                    align = HorizontalTextAlignment.Center;
                    valign = 2;
                    break;
                case ContentAlignment.BottomRight:
                    align = HorizontalTextAlignment.Right;
                    valign = 2;
                    break;
            }
        }

        /// <summary>
        /// Returns null for empty text, so callers check before using the token. A token at x 0, or
        /// the first token of the layout, opens a new line. Inside a link, every token, a single
        /// space included, becomes a Link token with the link's colour, href and ID.
        /// </summary>
        private TokenInfo AddToken( String token, Color color, Font font, float x, float y, float width, float height )
        {
            if( token != String.Empty )
            {
                TokenInfo tok = new TokenInfo();
                tok.Color = color;
                tok.Font = font;
                tok.Height = height;
                tok.Width = width;
                tok.X = x;
                tok.Y = y;
                tok.Token = token;
                if( token == " " )
                    tok.TokenType = TokenType.Space;
                else
                    tok.TokenType = TokenType.Standard;
                if( x == 0 || lastLineIndex == -1 )
                    this.lastLineIndex++;
                tok.LineNo = lastLineIndex;
                tokens.Add( tok );
                if( linkProcessing )
                {
                    tok.TokenType = TokenType.Link;
                    tok.Color = actualLinkColor;
                    tok.Link = actualLinkLink;
                    tok.ID = actualLinkID;
                }
                return tok;
            }
            else return null;
        }

        /// <summary>
        /// Only the size of tokenSize is used; the position comes from x and y. Any intersection
        /// with any region counts.
        /// </summary>
        private bool isTokenInDisabledRegion( RectangleF tokenSize, float x, float y )
        {
            if( _allFloatAroundRegions == null || _allFloatAroundRegions.Count == 0 )
                return false;
            RectangleF tokenRect = new RectangleF( new PointF( x, y ), new SizeF( tokenSize.Width, tokenSize.Height ) );
            foreach( RectangleF disabled in _allFloatAroundRegions )
            {
                if( disabled.IntersectsWith( tokenRect ) )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Tests only two points, the top-left and bottom-left corners of a line position.
        /// </summary>
        private bool isTextPointInDisabledRegion( float x, float y, float lineHeight )
        {
            if( _allFloatAroundRegions == null || _allFloatAroundRegions.Count == 0 )
                return false;
            PointF point1 = new PointF( x, y );
            PointF point2 = new PointF( x, y + lineHeight );
            bool p1in = isPointInDisabledRegion( point1 );
            if( p1in )
                return true;
            bool p2in = isPointInDisabledRegion( point2 );
            if( p2in )
                return true;

            return false;
        }

        private bool isPointInDisabledRegion( PointF point )
        {
            if( _allFloatAroundRegions == null || _allFloatAroundRegions.Count == 0 )
                return false;
            foreach( RectangleF disabled in _allFloatAroundRegions )
            {
                if( disabled.Contains( point ) )
                    return true;
            }
            return false;
        }

        private RectangleF getFirstDisabledRegionForPoint( PointF point )
        {
            return getNextDisabledRegionForPoint( point, RectangleF.Empty );
        }

        /// <summary>
        /// Skips only the one rectangle r, compared by value, so two equal rectangles in the list
        /// are both skipped.
        /// </summary>
        private RectangleF getNextDisabledRegionForPoint( PointF point, RectangleF r )
        {
            if( _allFloatAroundRegions == null || _allFloatAroundRegions.Count == 0 )
                return RectangleF.Empty;
            foreach( RectangleF rect in _allFloatAroundRegions )
            {
                if( rect != r )
                    if( rect.Contains( point ) )
                        return rect;
            }
            return RectangleF.Empty;
        }

        /// <summary>
        /// If the top or bottom of the pen lies in a region, it follows adjacent regions to the
        /// right by probing just past each right edge and returns the right edge of the last one;
        /// otherwise it returns x. Regions 10–50 and 50–90 with x 20 give 90.
        /// </summary>
        private float getNextFreeXPosition( float x, float y, float lineHeight )
        {

            PointF point1 = new PointF( x, y );
            PointF point2 = new PointF( x, y + lineHeight );
            RectangleF rect = getFirstDisabledRegionForPoint( point1 );
            if( rect.Equals( RectangleF.Empty ) )
                rect = getFirstDisabledRegionForPoint( point2 );

            RectangleF first = rect;

            if( first.Equals( RectangleF.Empty ) ) //test, zda je zacatek vubec platny
                return x;

            while( !rect.Equals( RectangleF.Empty ) )
            {
                point1 = new PointF( rect.Right + 0.01f, y );
                point2 = new PointF( rect.Right + 0.01f, y + lineHeight );
                first = rect;
                rect = getNextDisabledRegionForPoint( point1, first );
                if( rect.Equals( RectangleF.Empty ) )
                    rect = getNextDisabledRegionForPoint( point2, first );
            }
            return first.Right;
        }
        /// <summary>
        /// Mirror of getNextFreeXPosition, following regions leftwards and returning the left edge
        /// of the last one.
        /// </summary>
        private float getPrevFreeXPosition( float x, float y, float lineHeight )
        {
            PointF point1 = new PointF( x, y );
            PointF point2 = new PointF( x, y + lineHeight );
            RectangleF rect = getFirstDisabledRegionForPoint( point1 );
            if( rect.Equals( RectangleF.Empty ) )
                rect = getFirstDisabledRegionForPoint( point2 );

            RectangleF first = rect;

            if( first.Equals( RectangleF.Empty ) ) //test, zda je zacatek vubec platny
                return x;

            while( !rect.Equals( RectangleF.Empty ) )
            {
                point1 = new PointF( rect.Left - 0.01f, y );
                point2 = new PointF( rect.Left - 0.01f, y + lineHeight );
                first = rect;
                rect = getNextDisabledRegionForPoint( point1, first );
                if( rect.Equals( RectangleF.Empty ) )
                    rect = getNextDisabledRegionForPoint( point2, first );
            }
            return first.Left;
        }
        #endregion

        /// <summary>
        /// Vrat velikost pocne celeho textu
        /// </summary>
        /// <returns>Number of pixels</returns>
        public int ContentHeight()
        {
            // Lays out on demand like MaxLineWidth; the result is in pixels and is Int32.MaxValue
            // when the client width left no room.
            if( !tokenized )
            {
                using( Graphics graphic = Graphics.FromHwnd( this.Handle ) )
                {
                    tokens.Clear();
                    PaintEventArgs pea = new PaintEventArgs( graphic, this.ClientRectangle );
                    CreateTokens( pea );
                    this.Invalidate();
                }
            }

            return contentHeight;
        }

        /// <summary>
        /// Discards the layout when asked, or whenever regions exist or existed, because their
        /// placement depends on positions outside this control; it repaints in every case.
        /// </summary>
        public void Invalidate( bool rebuild )
        {
            if( rebuild || _wasRegions || _allFloatAroundRegions != null && _allFloatAroundRegions.Count > 0 )
                clearTokens();
            base.Invalidate();
        }

        /// <summary>
        /// Regions come from other controls' screen positions, so this control's own move changes
        /// their client coordinates.
        /// </summary>
        protected override void OnMove( EventArgs e )
        {
            //if there is regions which should be transparent it's better if I will redraw myself
            rebuildDisabledRegions();
            base.OnMove( e );
        }

        protected override void OnMouseHover( EventArgs e )
        {
            // Hovering starts the scroll only when the content is taller than the control; reading
            // ContentHeight may run a layout.
            if( ContentHeight() > this.Height )
            {
                startScrolling();
            }

            base.OnMouseHover( e );
        }

        /// <summary>
        /// Creates the timer on first use and runs it at 50 ms; the event is raised on every call,
        /// even if scrolling was already running.
        /// </summary>
        private void startScrolling()
        {
            isScrolling = true;
            if( scrollTimer == null )
            {
                scrollTimer = new Timer();
                scrollTimer.Tick += new EventHandler( scrollTimer_Tick );
            }

            scrollTimer.Interval = 50;
            scrollTimer.Enabled = true;

            if( OnScrollStateChanged != null )
                OnScrollStateChanged( this, EventArgs.Empty );
        }

        /// <summary>
        /// Leaving focus stops the scroll and, 5 seconds later, scrolls back up to the top.
        /// </summary>
        protected override void OnLeave( EventArgs e )
        {
            stopScrolling();
            resetScrollingSmoothly( 5000 );
        }

        /// <summary>
        /// Disabling before re-enabling restarts the delay, so repeated calls push the return to
        /// the top further back.
        /// </summary>
        private void resetScrollingSmoothly( int timeout )
        {
            if( stopTimer == null )
            {
                stopTimer = new Timer();
                stopTimer.Tick += new EventHandler( stopTimer_Tick );
            }
            stopTimer.Enabled = false;
            stopTimer.Interval = timeout;
            stopTimer.Enabled = true;
        }

        /// <summary>
        /// One-shot: the timer disables itself, then scrollUp starts the upward scroll.
        /// </summary>
        private void stopTimer_Tick( object sender, EventArgs e )
        {
            Timer timer = sender as Timer;
            timer.Enabled = false;
            scrollUp();
        }

        private void stopScrolling()
        {
            // The event is raised only when a scroll was actually running.
            if( isScrolling )
                if( OnScrollStateChanged != null )
                    OnScrollStateChanged( this, EventArgs.Empty );
            isScrolling = false;

            if( scrollTimer != null )
            {
                scrollTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Each tick moves one pixel and re-enables the timer only if another step remains.
        /// Downward scrolling stops when the bottom edge reaches the content end, raises the event
        /// and starts the 5 second delay before returning up. Upward scrolling stops at 0 and
        /// resets the direction to Down. Content 300 in a control 100 high needs 200 ticks down,
        /// about 10 seconds.
        /// </summary>
        private void scrollTimer_Tick( object sender, EventArgs e )
        {
            Timer timer = sender as Timer;
            timer.Enabled = false;

            if( !isScrolling ) return;

            float contentHeight = ContentHeight();

            // Upward steps continue while above the top even if the content would now fit.
            if( scrollPosition + this.Height < contentHeight ||
                ( scrollDirection == ScrollDirection.Up && scrollPosition > 0 ) )
            {
                if( scrollDirection == ScrollDirection.Down )
                    scrollPosition++;
                else
                {
                    scrollPosition--;
                    if( scrollPosition <= 0 )
                    {
                        scrollPosition = 0;
                        timer.Enabled = false;
                        isScrolling = false;
                        //pro jistotu vzdy resetuju smer
                        this.scrollDirection = ScrollDirection.Down;
                        this.Invalidate();
                        if( OnScrollStateChanged != null )
                            OnScrollStateChanged( this, EventArgs.Empty );
                        return;
                    }
                }

                this.Invalidate();
                if( ( scrollDirection == ScrollDirection.Down &&
                    scrollPosition + this.Height < contentHeight ) ||
                    ( scrollDirection == ScrollDirection.Up && scrollPosition > 0 ) )
                    timer.Enabled = true;
                else
                {
                    if( OnScrollStateChanged != null )
                        OnScrollStateChanged( this, EventArgs.Empty );

                    resetScrollingSmoothly( 5000 );
                }
            }
        }

        protected override void OnMouseClick( MouseEventArgs e )
        {
            base.OnMouseClick( e );


            // The first link or linked image under the pointer, taking the scroll into account, is
            // reported; tokens are tested in layout order.
            if( OnLinkClick != null )
            {
                foreach( TokenInfo token in tokens )
                    if( e.X >= token.X && e.X <= token.X + token.Width &&
                        e.Y + scrollPosition > token.Y && e.Y + scrollPosition <= token.Y + token.Height &&
                        ( token.TokenType == TokenType.Link || token.TokenType == TokenType.LinkImage ) )
                    {
                        OnLinkClick( this, token.Link );
                        break;
                    }
            }
            // A click also toggles scrolling: it stops a running scroll, or starts one when the
            // content is taller than the control or an upward scroll was left partway.
            if( isScrolling )
                stopScrolling();
            else
            {
                if( ContentHeight() > this.Height || ( scrollPosition > 0 && scrollDirection == ScrollDirection.Up ) )
                    startScrolling();
            }
        }

        /// <summary>
        /// Stops any scroll and shows the top of the content.
        /// </summary>
        private void resetScrolling()
        {
            if( isScrolling )
                stopScrolling();
            scrollPosition = 0;
            this.Invalidate();
        }

        protected override void OnMouseMove( MouseEventArgs e )
        {
            base.OnMouseMove( e );
            bool hoversLink = false;
            bool invalidate = false;
            // Nothing changes unless Hovering is enabled.
            if( hovering )
            {
                foreach( TokenInfo token in tokens )
                    if( e.X >= token.X && e.X <= token.X + token.Width &&
                        e.Y + scrollPosition > token.Y && e.Y + scrollPosition <= token.Y + token.Height &&
                        ( token.TokenType == TokenType.Link || token.TokenType == TokenType.LinkImage ) )
                    {
                        // Every token sharing the hovered link's ID becomes highlighted, so a link
                        // split over several tokens or lines lights up as a whole; all other
                        // tokens are reset.
                        foreach( TokenInfo t in tokens )
                        {
                            if( t.ID == token.ID )
                            {
                                hoversLink = true;
                                if( t.State != 1 )
                                {
                                    t.State = 1;
                                    this.Cursor = Cursors.Hand;
                                    invalidate = true;
                                }
                            }
                            else
                            {
                                if( t.State != 0 )
                                {
                                    t.State = 0;
                                    invalidate = false;
                                }
                            }
                        }
                        break;
                    }
                // With the pointer over no link, all highlights are cleared and the cursor goes
                // back to the default.
                if( !hoversLink )
                {
                    foreach( TokenInfo t in tokens )
                        if( t.State != 0 )
                        {
                            t.State = 0;
                            invalidate = true;
                        }
                    if( this.Cursor != Cursors.Default )
                        this.Cursor = Cursors.Default;
                }
                if( invalidate )
                    this.Invalidate();
            }
        }

        protected override void OnMouseEnter( EventArgs e )
        {
            base.OnMouseEnter( e );
            // Entering and leaving the control both reset the cursor, so a hand set by the last
            // hover never outlives it.
            this.Cursor = Cursors.Default;
        }

        protected override void OnMouseLeave( EventArgs e )
        {
            base.OnMouseLeave( e );
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Accepts only the lowercase names listed and returns null for any other name. Each call
        /// returns a new Icon object made from a system icon's handle, which callers dispose after
        /// use.
        /// </summary>
        private Icon GetSystemIcon( String value )
        {
            Icon icon = null;
            if( value == "application" )
                icon = Icon.FromHandle( SystemIcons.Application.Handle );
            else if( value == "asterisk" )
                icon = Icon.FromHandle( SystemIcons.Asterisk.Handle );
            else if( value == "error" )
                icon = Icon.FromHandle( SystemIcons.Error.Handle );
            else if( value == "exclamation" )
                icon = Icon.FromHandle( SystemIcons.Exclamation.Handle );
            else if( value == "hand" )
                icon = Icon.FromHandle( SystemIcons.Hand.Handle );
            else if( value == "information" )
                icon = Icon.FromHandle( SystemIcons.Information.Handle );
            else if( value == "question" )
                icon = Icon.FromHandle( SystemIcons.Question.Handle );
            else if( value == "warning" )
                icon = Icon.FromHandle( SystemIcons.Warning.Handle );
            else if( value == "winlogo" )
                icon = Icon.FromHandle( SystemIcons.WinLogo.Handle );
            return icon;
        }

        /// <summary>
        /// Raises the OnPaint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint( PaintEventArgs e )
        {
            // Lays out with the paint Graphics when no valid layout exists, then draws each token
            // moved up by scrollPosition. Any exception is written in red at the top left instead
            // of the content.
            try
            {
                if( tokens.Count == 0 || !tokenized )
                    CreateTokens( e );

                float shift = -scrollPosition;
                foreach( TokenInfo token in tokens )
                {
                    using( Brush fore = new SolidBrush( token.Color ) )
                    {
                        switch( token.TokenType )
                        {
                            case TokenType.Standard:
                                // Text is drawn with the same TextRenderer flags used for
                                // measuring, at rounded pixel positions.
                                TextRenderer.DrawText( e.Graphics, token.Token, token.Font, new Point( (int) Math.Round( token.X ), (int) Math.Round( token.Y + shift ) ),
                                 token.Color, TextFormatFlags.NoPadding );
                                break;
                            case TokenType.Space:
                                break;
                            case TokenType.Link:
                                if( token.State == 0 )
                                    TextRenderer.DrawText( e.Graphics, token.Token, token.Font, new Point( (int) Math.Round( token.X ), (int) Math.Round( token.Y + shift ) ),
                                token.Color, TextFormatFlags.NoPadding );
                                else
                                {
                                    // Hovered link text is drawn with a temporary underlined copy
                                    // of its font.
                                    using( Font f = new Font( token.Font, token.Font.Style | FontStyle.Underline ) )
                                    {
                                        TextRenderer.DrawText( e.Graphics, token.Token, f, new Point( (int) Math.Round( token.X ), (int) Math.Round( token.Y + shift ) ),
                                     token.Color, TextFormatFlags.NoPadding );
                                    }
                                }
                                break;
                            case TokenType.Image:
                                // An image token with an empty name draws its ImageList entry at
                                // natural size; an index within the list is drawn scaled to the
                                // laid-out size; otherwise a system icon, then a resource image,
                                // is tried by name.
                                if( token.Token == null || token.Token == string.Empty )
                                    e.Graphics.DrawImage( imageList.Images[ token.ImageIndex ], token.X, token.Y + shift );
                                else if( token.ImageIndex != -1 && imageList != null && imageList.Images.Count > token.ImageIndex )
                                {
                                    e.Graphics.DrawImage( imageList.Images[ token.ImageIndex ], token.X, token.Y + shift, token.Width, token.Height );
                                }
                                else
                                {
                                    Icon icon = GetSystemIcon( token.Token );
                                    if( icon != null )
                                    {
                                        e.Graphics.DrawIcon( icon, (int) token.X, (int) ( token.Y + shift ) );
                                        icon.Dispose();
                                    }
                                    else
                                    {
                                        Image image = getResourceImage( token.Token );
                                        if( image != null )
                                        {
                                            // Resource images are drawn 4 pixels right of the
                                            // token's X.
                                            e.Graphics.DrawImage( image, (int) token.X + 4, (int) ( token.Y + shift ), token.Width, token.Height );
                                            image.Dispose();
                                        }
                                    }
                                }
                                break;
                            case TokenType.LinkImage:
                                DrawLinkImage( e.Graphics, shift, token );
                                break;
                            case TokenType.Line:
                                // A rule is a single horizontal line at the token's Y, the middle
                                // of its band.
                                using( Pen pen = new Pen( fore ) )
                                    e.Graphics.DrawLine( pen, token.X, token.Y + shift, token.X + token.Width, token.Y + shift );
                                break;
                        }
                    }
                }
            }
            catch( Exception exc )
            {
                _errText = exc.Message;
                e.Graphics.DrawString( _errText, this.Font, Brushes.Red, new PointF( 0, 0 ) );
            }
        }

        /// <summary>
        /// Draws a one-pixel gray border just inside the client area.
        /// </summary>
        private void DrawFrame( Graphics graphics )
        {
            graphics.DrawRectangle( Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1 );
        }

        private void DrawLinkImage( Graphics graphics, float shift, TokenInfo token )
        {
            // Linked images without an ImageList index fall back to a system icon, then a resource
            // image, as in OnPaint, and get no hover tint.
            if( token.ImageIndex == -1 || imageList == null )
            {
                Icon icon = GetSystemIcon( token.Token );
                if( icon != null )
                {
                    graphics.DrawIcon( icon, (int) token.X, (int) ( token.Y + shift ) );
                    icon.Dispose();
                }
                else
                {
                    Image image = getResourceImage( token.Token );
                    if( image != null )
                    {
                        graphics.DrawImage( image, (int) token.X + 4, (int) ( token.Y + shift ), token.Width, token.Height );
                        image.Dispose();
                    }
                }
                return;
            }
            // When hovered and tinting is on, each pixel with any alpha gets ImageHoverPercent
            // percent of the hover colour added per channel, capped at 255, and becomes opaque. At
            // 50 percent, blue hover on (100,100,100) gives (100,100,228).
            if( token.State == 1 && imageHoverEnabled ) //umoznuj zesvetlovat?
            {
                Bitmap bmp = imageList.Images[ token.ImageIndex ] as Bitmap;
                for( int i = 0; i <= bmp.Width - 1; i++ )
                    for( int j = 0; j <= bmp.Height - 1; j++ )
                    {
                        Color c = bmp.GetPixel( i, j );
                        if(c.A > 0)
                        {
                            int r = Convert.ToInt32( Math.Min( imageHoverColor.R * ImageHoverPercent / (float)100 + c.R, 255f ) );   //adjust to color myself if the image is transparent					
                            int g = Convert.ToInt32( Math.Min( imageHoverColor.G * ImageHoverPercent / (float)100 + c.G, 255f ) );
                            int b = Convert.ToInt32( Math.Min( imageHoverColor.B * ImageHoverPercent / (float)100 + c.B, 255f ) );
                            bmp.SetPixel( i, j, Color.FromArgb( r, g, b ) );
                        }
                    }
                graphics.DrawImage( bmp, token.X, token.Y + shift );
                bmp.Dispose();
            }
            else
                graphics.DrawImage( imageList.Images[ token.ImageIndex ], token.X, token.Y + shift );
        }

        /// <summary>
        /// Draws a small bracket along the bottom of a space token: a line under its width with 2
        /// pixel ticks at both ends.
        /// </summary>
        private static void DrawSpace( Graphics graphics, Brush brush, float shiftY, TokenInfo token )
        {
            using( Pen pen = new Pen( brush ) )
            {
                graphics.DrawLine( pen, token.X, token.Y + shiftY + token.Height, token.X + token.Width, token.Y + shiftY + token.Height );
                graphics.DrawLine( pen, token.X, token.Y + shiftY + token.Height - 2, token.X, token.Y + shiftY + token.Height );
                graphics.DrawLine( pen, token.X + token.Width, token.Y + shiftY + token.Height - 2, token.X + token.Width, token.Y + shiftY + token.Height );
            }
        }

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnResize( EventArgs e )
        {
            // A new size changes wrapping, so the layout is dropped; ContentHeight then lays out
            // again at once, and a scrolled view returns to the top if everything now fits.
            clearTokens();
            this.Invalidate();
            if( scrollPosition > 0 && ContentHeight() <= this.Height )
                resetScrolling();
            base.OnResize( e );
        }

        /// <summary>
        /// The single place that clears the token list and marks the layout stale together.
        /// </summary>
        private void clearTokens()
        {
            tokens.Clear();
            tokenized = false;
        }

        /// <summary>
        /// Raises the TextAlignChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnTextAlignChanged( EventArgs e )
        {
            // Only the list is emptied; OnPaint treats an empty list as needing a new layout.
            tokens.Clear();
            this.Invalidate();
            base.OnTextAlignChanged( e );
        }


        #region Public properties
        /// <summary>
        /// Setting the list repaints; existing tokens are laid out again only when regions exist or
        /// existed.
        /// </summary>
        public ImageList ImageList
        {
            get { return imageList; }
            set
            {
                imageList = value;
                Invalidate( false );
            }
        }

        /// <summary>
        /// Looked up first by getResourceImage for "res:" images, with ".png" added to the name.
        /// </summary>
        public ResourceManager ResourceManager
        {
            get { return resourceManager; }
            set
            {
                resourceManager = value;
                Invalidate( false );
            }
        }

        /// <summary>
        /// Enables link hover highlighting and the hand cursor in OnMouseMove.
        /// </summary>
        public bool Hovering
        {
            get { return hovering; }
            set { hovering = value; }
        }

        public bool ImageHoverEnabled
        {
            get { return imageHoverEnabled; }
            set { imageHoverEnabled = value; }
        }

        public Color ImageHoverColor
        {
            get { return imageHoverColor; }
            set { imageHoverColor = value; }
        }

        public float ImageHoverPercent
        {
            get { return imageHoverPercent; }
            set { imageHoverPercent = value; }
        }

        /// <summary>
        /// When true, each layout resizes the control to the content height.
        /// </summary>
        public bool AutoHeight
        {
            get { return autoHeight; }
            set { autoHeight = value; }
        }

        /// <summary>
        /// Also the base that paragraph left margins are added to; changing it does not trigger a
        /// new layout.
        /// </summary>
        public int LeftIndent
        {
            get { return leftIndent; }
            set { leftIndent = value; }
        }
        #endregion

        /// <summary>
        /// True after a layout pass completes; cleared by clearTokens and left false by a failed
        /// pass.
        /// </summary>
        private bool tokenized = false;
        /// <summary>
        /// Message of the last exception from layout or painting.
        /// </summary>
        private String _errText = String.Empty;
        /// <summary>
        /// Returns the value set explicitly, or else the nearest ancestor that is a Form, or a
        /// UserControl other than InfoPanel; getResourceImage searches this control's assembly for
        /// embedded images.
        /// </summary>
        public Control Owner
        {
            get
            {
                if( _owner != null )
                    return _owner;
                return getOwnerControl( this );
            }
            set { _owner = value; }
        }

        /// <summary>
        /// Vrati nadrazeny kontrol, ktery je bud uzivatelske okno (kontejner)
        /// nebo samotny formular - tak je mozne mit text v uzivatelskych
        /// kontrolech
        /// </summary>
        /// <param name="control">Puvodni kontrol</param>
        /// <returns>Vraci kontejner nebo formular</returns>
        private static Control getOwnerControl( Control control )
        {
            // The search starts at the parent, so the control itself is never returned; null when
            // no such ancestor exists.
            if( control == null )
                return null;
            Control parent = control.Parent;
            while( parent != null && parent.GetType() != typeof( Object ) )
            {
                if( parent is UserControl && !( parent is InfoPanel ) || parent is Form )
                    return parent;
                parent = parent.Parent;
            }
            return null;
        }

        /// <summary>
        /// Tries the ResourceManager entry name + ".png" as a Bitmap first. Then, in the owner's
        /// assembly, it tries "&lt;owner namespace&gt;.Resources.&lt;name&gt;", and when the name
        /// has no extension also ".png" and ".bmp". For name "logo" and namespace "App.Views" that
        /// means "App.Views.Resources.logo", then ".png", then ".bmp". Any exception gives null,
        /// and the caller disposes the image.
        /// </summary>
        private Image getResourceImage( String name )
        {
            try
            {
                if( resourceManager != null )
                {
                    Object o = resourceManager.GetObject( name + ".png" );
                    Image img = o as Bitmap;
                    if( img != null )
                        return img;
                }
                if( Owner == null )
                    return null;
                Type ownerType = Owner.GetType();
                Assembly asm = ownerType.Assembly;
                string extension = Path.GetExtension( name );

                Stream bitmapStream = asm.GetManifestResourceStream( ownerType.Namespace + ".Resources." + name );
                if( bitmapStream == null && String.IsNullOrEmpty( extension ) )
                {
                    bitmapStream = asm.GetManifestResourceStream( ownerType.Namespace + ".Resources." + name + ".png" );
                    if( bitmapStream == null )
                        bitmapStream = asm.GetManifestResourceStream( ownerType.Namespace + ".Resources." + name + ".bmp" );
                }

                if( bitmapStream != null )
                {
                    return new Bitmap( bitmapStream );
                }
                return null;
            }
            catch( Exception )
            {
                return null;
            }
        }

        /// <summary>
        /// The explicit IDisposable implementation disposes the control as Dispose() does, then
        /// drops the token list and the font stack.
        /// </summary>
        void IDisposable.Dispose()
        {
            // Runs the normal control disposal, which reaches Dispose(true) above, before dropping
            // the font stack and the token list.
            Dispose();
            stackFont = null;
            if( tokens != null )
            {
                tokens.Clear();
                tokens = null;
            }
        }

        /// <summary>
        /// Used by the delayed return to the top; the direction must be set before starting because
        /// the tick handler reads it.
        /// </summary>
        internal void scrollUp()
        {
            scrollDirection = ScrollDirection.Up;
            startScrolling();
        }

        /// <summary>
        /// Sets the direction first for the same reason as scrollUp.
        /// </summary>
        internal void scrollDown()
        {
            scrollDirection = ScrollDirection.Down;
            startScrolling();
        }

        /// <summary>
        /// Direction for the next scroll ticks.
        /// </summary>
        public enum ScrollDirection
        {
            Up,
            Down
        }
    }
}
