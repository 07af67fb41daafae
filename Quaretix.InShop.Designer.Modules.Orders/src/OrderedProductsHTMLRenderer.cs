/*
 * Builds one HTML page of nested tables listing ordered products, with header rows, product rows,
 * component groups, components and property rows, each styled by CSS classes that the page's own
 * style sheet defines. BeginRender creates the shared StringBuilder. On its first call for an
 * instance it also writes gradient PNGs and icon GIFs into the designer temp folder and builds the
 * head and style markup, which is cached in a field and reused on later calls. The Add methods
 * then append table rows to that builder in call order. EndRender closes the document, stores the
 * text for InnerHTML and drops the builder. A render therefore has to run BeginRender, then any
 * Add calls, then EndRender. The Add methods also share the firstItem flag and the columnCount
 * colspan between them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Quaretix.InShop.Designer.Modules.Orders
{
    /// <summary>
    /// Holds its builder, caches and flags per instance, so one instance renders one document at a
    /// time. The Add methods write straight into the field sb and do not check it themselves.
    /// </summary>
    public class OrderedProductsHTMLRenderer
    {
        #region Fields and Properties

        #region Colors

        /// <summary>
        /// Header cells fade vertically from headerColor at the top to headerGradientColor at the
        /// bottom. Both are baked into a PNG whose name carries their hex values.
        /// </summary>
        System.Drawing.Color headerColor = System.Drawing.SystemColors.ControlLightLight;
        System.Drawing.Color headerGradientColor = System.Drawing.SystemColors.ControlLight;
        System.Drawing.Color headerFontColor = System.Drawing.SystemColors.ControlText;
        /// <summary>
        /// ControlPaint.LightLight lightens ControlLight further, so product rows start lighter
        /// than the system ControlLight. They then fade horizontally toward productGradientColor.
        /// </summary>
        System.Drawing.Color productColor = System.Windows.Forms.ControlPaint.LightLight(System.Drawing.SystemColors.ControlLight);
        System.Drawing.Color productGradientColor = System.Drawing.SystemColors.ControlLightLight;
        System.Drawing.Color productFontColor = System.Drawing.SystemColors.ControlText;
        /// <summary>
        /// Used only in the a:hover rule of the style sheet, so it colours every hovered link on
        /// the page, both product and component links.
        /// </summary>
        System.Drawing.Color productHoverFontColor = System.Windows.Forms.ControlPaint.Light(System.Drawing.SystemColors.Highlight);
        /// <summary>
        /// The three-argument FromArgb takes red, green and blue, with alpha fixed at 255.
        /// </summary>
        System.Drawing.Color componentGroupColor = System.Drawing.Color.FromArgb(255, 245, 245);
        System.Drawing.Color componentGroupGradientColor = System.Drawing.SystemColors.Window;
        System.Drawing.Color componentGroupFontColor = System.Drawing.Color.Maroon;
        /// <summary>
        /// Component cells have no gradient image, so componentColor and componentFontColor alone
        /// set their look.
        /// </summary>
        System.Drawing.Color componentFontColor = System.Drawing.SystemColors.ControlText;
        System.Drawing.Color componentColor = System.Drawing.SystemColors.Window;
        System.Drawing.Color propertyFontColor = System.Drawing.Color.Navy;
        /// <summary>
        /// Three-argument FromArgb again (red, green, blue, opaque). It becomes the background of
        /// the property_table_cell class.
        /// </summary>
        System.Drawing.Color propertyColor = System.Drawing.Color.FromArgb(255, 255, 250);
        System.Drawing.Color propertyValueFontColor = System.Drawing.Color.Blue;
        System.Drawing.Color propertyValueColor = System.Drawing.SystemColors.Window;
        /// <summary>
        /// Used for every 1 px cell border in the style sheet, so the grid lines of all row kinds
        /// share this colour.
        /// </summary>
        System.Drawing.Color gridLinesColor = System.Drawing.SystemColors.ControlLight;

        #endregion

        /// <summary>
        /// Heights are in pixels. headerHeight and productHeight size both the gradient bitmaps and
        /// the CSS height of their cells, so the image exactly fills a cell of that height.
        /// </summary>
        int headerHeight = 22;
        int productHeight = 22;
        /// <summary>
        /// Appears only in the CSS heights of the component-group cells. The group gradient bitmap
        /// is sized from componentHeight.
        /// </summary>
        int componentGroupHeight = 22;
        int componentHeight = 22;
        /// <summary>
        /// Starts at 8, the fixed columns of a row, and is reset to 8 plus the dynamic value count
        /// each time AddDynamicProductParameters runs. AddProperty uses it as the colspan of its
        /// single cell.
        /// </summary>
        int columnCount = 8; // rozsah ktery definuje sloupce počítajíc název produktu nebo název projektu,počet kusů a ostatní ktere nemaji žadne obrazky nad nimi

        #region file names
        
        /// <summary>
        /// Empty until PrepareGradientImages fills them with temp-folder paths. While a name is
        /// empty, the row builders leave out the matching img element.
        /// </summary>
        string productIconFileName = string.Empty;
        string componentGroupIconFileName = string.Empty;
        string componentIconFileName = string.Empty;
        string propertyIconFileName = string.Empty;

        #endregion

        /// <summary>
        /// Cached head and style markup. An empty string means it has not been built yet, and
        /// BeginRender builds it once and appends the cached copy afterwards.
        /// </summary>
        string header = string.Empty;
        /// <summary>
        /// Set after the first PrepareGradientImages call made through BeginRender, so that
        /// BeginRender writes the images only once per instance.
        /// </summary>
        bool iconsPrepared = false;
        /// <summary>
        /// Backing field for Script. Its value is placed before the encoded catalogue number in
        /// every product and component link href.
        /// </summary>
        string _Script = string.Empty;

        #endregion

        #region Private Functions

        /// <summary>
        /// Vrátí hexadecimalní zápis barvy ve formě RRGGBB
        /// </summary>
        /// <param name="c">Konkrétní barva</param>
        private string ColorToHexaColor(System.Drawing.Color c)
        {
            // Takes the colour channels as two upper-case hex digits each and drops alpha. For
            // example R=255, G=245, B=245 gives "FFF5F5". The CSS rules add the leading '#'
            // themselves.
            return c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        /// <summary>
        /// Vrátí text zakódovaný pro vložení do HTML
        /// </summary>
        /// <param name="value">Text k zakódování</param>
        private static string HtmlText(string value)
        {
            // WebUtility.HtmlEncode turns characters such as <, >, &, and double quotes into
            // entities. For example "A&B" becomes "A&amp;B", which keeps user text from breaking
            // the markup or an href attribute.
            return System.Net.WebUtility.HtmlEncode(value);
        }

        #endregion

        #region Public Functions/Properties

        /// <summary>
        /// Prefix for link targets. For example, Script "x:" with catalogue number "12" gives href
        /// "x:12". The catalogue number is HTML-encoded, but the prefix is inserted as it is.
        /// </summary>
        public string Script
        {
            get { return _Script; }
            set { _Script = value; }
        }

        /// <summary>
        /// Absolute path of the header gradient PNG. It is set by PrepareGradientImages and read by
        /// CreateHeader in the url() of the header cell classes.
        /// </summary>
        string headerGradientFileName;

        /// <summary>
        /// Path of the horizontal product gradient PNG, referenced by the left_product_table_cell
        /// rule.
        /// </summary>
        string productGradientFileName;

        /// <summary>
        /// Path of the component-group gradient PNG, referenced by the
        /// left_component_group_table_cell_with_gradient rule.
        /// </summary>
        string componentGroupGradientFileName;

        /// <summary>
        /// Prepares image files for headers,prducts,component groups,components,status products arrangment in table row and their properties.
        /// </summary>
        public void PrepareGradientImages()
        {
            // Locks on the instance, so concurrent calls on the same renderer run one after
            // another. This keeps one call from checking for a file while another is still writing
            // it.
            lock (this)
            {
                System.Drawing.Rectangle r;

                #region Headers

                // One pixel wide and headerHeight tall. The CSS repeats it along x, so a single
                // column of pixels is enough for any cell width.
                r = new System.Drawing.Rectangle(0, 0, 1, headerHeight);
                // The name encodes both colours and the size, so changed colours or heights give a
                // new file instead of reusing a stale one. For example, colours FFFFFF and F0F0F0
                // at 1x22 give "__$inshop_header_FFFFFF.F0F0F0.1.22.png".
                this.headerGradientFileName = System.IO.Path.Combine(
                    InstanceInfo.Infrastructure.DesignerPaths.Temp,
                    string.Format("__$inshop_header_{0}.{1}.{2}.{3}.png",
                        ColorToHexaColor(this.headerColor),
                        ColorToHexaColor(this.headerGradientColor),
                        r.Width, r.Height
                    )
                );
                // An existing file with the same name is reused as it is. Because the name fixes
                // colours and size, its content already matches.
                if (!System.IO.File.Exists(this.headerGradientFileName))
                {
                    // The bitmap, graphics and brush are all disposed by the using blocks. A
                    // 24-bit format is enough because the gradients are opaque.
                    using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(r.Width, r.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    using (System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(r,
                        this.headerColor, this.headerGradientColor, 90))
                    {
                        g.FillRectangle(lgb, r);
                        // The temp directory may not exist yet, and Bitmap.Save needs the folder
                        // to be there before it writes.
                        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(headerGradientFileName))) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(headerGradientFileName));
                        bmp.Save(this.headerGradientFileName);
                    }
                }

                #endregion

                #region Products

                // 150 px wide, with an angle of 0 so the colour changes left to right. The CSS
                // repeats it along y, and past 150 px the cell shows its background-color, which
                // is the gradient's end colour.
                r = new System.Drawing.Rectangle(0, 0, 150, productHeight);
                this.productGradientFileName = System.IO.Path.Combine(
                    InstanceInfo.Infrastructure.DesignerPaths.Temp,
                    string.Format("__$inshop_product_{0}.{1}.{2}.{3}.png",
                        ColorToHexaColor(this.productColor),
                        ColorToHexaColor(this.productGradientColor),
                        r.Width, r.Height
                    )
                );
                if (!System.IO.File.Exists(this.productGradientFileName))
                {
                    using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(r.Width, r.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    using (System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(r,
                        this.productColor, this.productGradientColor, 0f))
                    {
                        g.FillRectangle(lgb, r);
                        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(productGradientFileName))) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(productGradientFileName));
                        bmp.Save(this.productGradientFileName);
                    }
                }

                #endregion

                #region Component groups

                // 350 px wide and componentHeight tall, and it fades horizontally like the product
                // gradient. Group rows take their CSS height from componentGroupHeight.
                r = new System.Drawing.Rectangle(0, 0, 350, componentHeight);
                this.componentGroupGradientFileName = System.IO.Path.Combine(
                    InstanceInfo.Infrastructure.DesignerPaths.Temp,
                    string.Format("__$inshop_component_group_{0}.{1}.{2}.{3}.png",
                        ColorToHexaColor(this.componentGroupColor),
                        ColorToHexaColor(this.componentGroupGradientColor),
                        r.Width, r.Height
                    )
                );

                if (!System.IO.File.Exists(this.componentGroupGradientFileName))
                {
                    using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(r.Width, r.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                    using (System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(r,
                        this.componentGroupColor, this.componentGroupGradientColor, 0f))
                    {
                        g.FillRectangle(lgb, r);
                        if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(componentGroupGradientFileName))) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(componentGroupGradientFileName));
                        bmp.Save(this.componentGroupGradientFileName);
                    }
                }

                #endregion

                #region products and componetns icons

                // Product rows and component rows share one icon file, so both names point at the
                // same GIF.
                productIconFileName = componentIconFileName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "__$inshop_icon_product.gif");
                // FileMode.CreateNew in SaveImageFromResourceToFile throws if the file already
                // exists, so this existence check must come before it.
                if (!System.IO.File.Exists(productIconFileName))
                {
                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(productIconFileName))) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(productIconFileName));
                    // The manifest resource name is the assembly's default namespace plus folder
                    // and file, joined with dots. Renaming the resource folder or file changes it.
                    SaveImageFromResourceToFile(@"Quaretix.InShop.Designer.Modules.Orders.Resources.OrderedProductsHTMLRendererResources.product.gif", productIconFileName);
                }

                #endregion

                #region properties icon

                // The property icon is written once to its own fixed name. Unlike the gradients,
                // the name has no colour part.
                propertyIconFileName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "__$inshop_icon_property.gif");
                if (!System.IO.File.Exists(propertyIconFileName))
                {
                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(propertyIconFileName))) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(propertyIconFileName));
                    SaveImageFromResourceToFile(@"Quaretix.InShop.Designer.Modules.Orders.Resources.OrderedProductsHTMLRendererResources.property.gif", propertyIconFileName);
                }

                #endregion

                #region component groups icon

                // Used only in AddComponentGroup. If it stayed empty, the row would show a
                // non-breaking space instead of the image.
                componentGroupIconFileName = System.IO.Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "__$inshop_icon_componentgroup.gif");
                if (!System.IO.File.Exists(componentGroupIconFileName))
                {
                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(componentGroupIconFileName))) System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(componentGroupIconFileName));
                    SaveImageFromResourceToFile(@"Quaretix.InShop.Designer.Modules.Orders.Resources.OrderedProductsHTMLRendererResources.component_group.gif", componentGroupIconFileName);
                }

                #endregion
            }
        }

        /// <summary>
        /// Uloží obrázek z resources do souboru na disku
        /// </summary>
        /// <param name="resourceName">Název v resources byu,první tečka je oddělovač adresáře</param>
        /// <param name="fileName">cesta kam se uloží</param>
        private void SaveImageFromResourceToFile(string resourceName, string fileName)
        {
            // Reads the resource from the assembly of the runtime type. GetManifestResourceStream
            // returns null for an unknown name, and reading Length would then throw.
            System.Reflection.Assembly a = this.GetType().Assembly;
            using (System.IO.Stream s = a.GetManifestResourceStream(resourceName))
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.CreateNew))
            {
                // Buffers the whole resource in memory and writes it in one call. The length is
                // cast to int, which is ample for small icon GIFs.
                byte[] b = new byte[s.Length];
                s.Read(b, 0, (int)s.Length);
                fs.Write(b, 0, b.Length);
            }
        }

        /// <summary>
        /// Create the Head section of Html string and prepare styles in accordance with Header Gradient Images
        /// </summary>
        private void CreateHeader()
        {
            // The style sheet is written into the active builder, so BeginRender must have created
            // it.
            if (sb == null) throw new Exception("You must call BeginRender() method first!");

            // Declares UTF-8 so that localized captions and texts such as "bodů" display
            // correctly.
            sb.AppendLine("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\" /><style type=\"text/css\">");
            sb.AppendLine("html,body {");
            sb.AppendLine("margin: 5px; background-color: #" + ColorToHexaColor(System.Drawing.SystemColors.Window) + ";}");
            sb.AppendLine("tml, body, p, div, a, h1, h2, table {");
            string unit;
            // Maps the system default font's unit to a CSS unit. Pixel gives px, Inch gives in,
            // Millimeter gives mm, and Point or any other unit falls back to pt.
            switch (System.Drawing.SystemFonts.DefaultFont.Unit)
            {
                case System.Drawing.GraphicsUnit.Pixel: 
                    unit = "px"; 
                    break;
                case System.Drawing.GraphicsUnit.Point: 
                default: 
                    unit = "pt"; 
                    break;
                case System.Drawing.GraphicsUnit.Inch : 
                    unit = "in"; 
                    break;
                case System.Drawing.GraphicsUnit.Millimeter : 
                    unit = "mm"; 
                    break;
            }

            // Formats the size with en-US so the decimal separator is a period. For example, 8.25
            // points gives "font-size: 8.25pt", where a comma culture would write "8,25" and break
            // the CSS value.
            sb.AppendLine("font-family: Tahoma !important; font-size: " + System.Drawing.SystemFonts.DefaultFont.Size.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US")) + unit + ";}");
            sb.AppendLine("table {");
            sb.AppendLine("width: 100%;}");
            sb.AppendLine("a {");
            // Links use the plain product text colour and no underline. Only the hover rule below
            // changes their colour.
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", 
                this.productFontColor.R, 
                this.productFontColor.G, 
                this.productFontColor.B));
            sb.AppendLine("text-decoration: none;}");
            sb.AppendLine("a:hover {");
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", 
                this.productHoverFontColor.R, 
                this.productHoverFontColor.G, 
                this.productHoverFontColor.B));
            sb.AppendLine("text-decoration: none;}");

            // left top header cell - column headers above left column of position rows
            sb.AppendLine(".left_top_header_table_cell {");
            // Only the top header variants draw a top border, because they form the first line of
            // the table.
            sb.AppendLine("border-top: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // right top header cell - column headers above right column of postion rows
            sb.AppendLine(".right_top_header_table_cell {");
            sb.AppendLine("border-top: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // top header cell - column headers in the middle of postion rows
            sb.AppendLine(".top_header_table_cell {");
            sb.AppendLine("border-top: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // The left header cells add a left border, and the right ones add a right border.
            // Together with the bottom borders, this closes the grid at its edges.
            sb.AppendLine(".left_header_table_cell, .left_top_header_table_cell {");
            // The url is an absolute local file path from the temp folder, so the HTML only shows
            // its gradients where those files can be read.
            sb.AppendLine(string.Format("background-image: url(\"{0}\");", this.headerGradientFileName));
            // Pinned to the bottom and repeated along x. If a cell grows taller than headerHeight,
            // the background-color shows above the image.
            sb.AppendLine("background-position:bottom;");
            sb.AppendLine("background-repeat:repeat-x;");
            sb.AppendLine("font-weight: bold;");
            sb.AppendLine(string.Format("height: {0}px;", this.headerHeight));
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.headerColor.R, this.headerColor.G, this.headerColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.headerFontColor.R, this.headerFontColor.G, this.headerFontColor.B));
            sb.AppendLine("text-align:center;");
            sb.AppendLine("padding-left:3px;");
            sb.AppendLine("padding-right:3px;");
            sb.AppendLine("border-left: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".right_header_table_cell, .right_top_header_table_cell {");
            sb.AppendLine(string.Format("background-image: url(\"{0}\");", this.headerGradientFileName));
            sb.AppendLine("background-position:bottom;");
            sb.AppendLine("background-repeat:repeat-x;");
            sb.AppendLine(string.Format("height: {0}px;", this.headerHeight));
            sb.AppendLine("font-weight: bold;");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.headerColor.R, this.headerColor.G, this.headerColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.headerFontColor.R, this.headerFontColor.G, this.headerFontColor.B));
            sb.AppendLine("text-align:center;");
            sb.AppendLine("padding-left:3px;");
            sb.AppendLine("padding-right:3px;");
            sb.AppendLine("border-right: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".header_table_cell, .top_header_table_cell {");
            sb.AppendLine(string.Format("background-image: url(\"{0}\");", this.headerGradientFileName));
            sb.AppendLine("background-position:bottom;");
            sb.AppendLine("background-repeat:repeat-x;");
            sb.AppendLine("padding-left:3px;");
            sb.AppendLine("padding-right:3px;");
            sb.AppendLine(string.Format("height: {0}px;", this.headerHeight));
            sb.AppendLine("font-weight: bold;");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.headerColor.R, this.headerColor.G, this.headerColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.headerFontColor.R, this.headerFontColor.G, this.headerFontColor.B));
            sb.AppendLine("text-align:center;");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // Position rows defintion
            // left product cell with product name and catalogue number
            sb.AppendLine(".left_product_table_cell {");
            sb.AppendLine("font-weight: bold;");
            // The background colour equals the gradient's end colour. This way a cell wider than
            // the 150 px image continues in that colour with no visible seam.
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.productGradientColor.R, this.productGradientColor.G, this.productGradientColor.B));
            // Repeated along y. Rows taller than productHeight stack copies of the same horizontal
            // gradient.
            sb.AppendLine(string.Format("background-image: url(\"{0}\");", this.productGradientFileName));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.productFontColor.R, this.productFontColor.G, this.productFontColor.B));
            sb.AppendLine("background-repeat:repeat-y;");
            sb.AppendLine("vertical-align:middle;");
            sb.AppendLine("text-align:left;");
            sb.AppendLine(string.Format("height: {0}px;", this.productHeight));
            sb.AppendLine("border-left: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // right product cell (usually hold the total price with VAT)
            sb.AppendLine(".right_product_table_cell {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.productGradientColor.R, this.productGradientColor.G, this.productGradientColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.productFontColor.R, this.productFontColor.G, this.productFontColor.B));
            sb.AppendLine("text-align:right;");
            sb.AppendLine(string.Format("height: {0}px;", this.productHeight));
            sb.AppendLine("border-right: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // middle product table cell
            sb.AppendLine(".product_table_cell_left_aligned {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.productGradientColor.R, this.productGradientColor.G, this.productGradientColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.productFontColor.R, this.productFontColor.G, this.productFontColor.B));
            sb.AppendLine("text-align:left;");
            sb.AppendLine(string.Format("height: {0}px;", this.productHeight));
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".product_table_cell_right_aligned {");
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.productFontColor.R, this.productFontColor.G, this.productFontColor.B));
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.productGradientColor.R, this.productGradientColor.G, this.productGradientColor.B));
            sb.AppendLine(string.Format("height: {0}px;", this.productHeight));
            sb.AppendLine("text-align:right;");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // Used for the single cell that replaces the three price columns of a product bought
            // for points.
            sb.AppendLine(".product_table_cell_center_aligned {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.productGradientColor.R, this.productGradientColor.G, this.productGradientColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.productFontColor.R, this.productFontColor.G, this.productFontColor.B));
            sb.AppendLine("text-align: center;");
            sb.AppendLine(string.Format("height: {0}px;", this.productHeight));
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // left component group with group name
            sb.AppendLine(".left_component_group_table_cell_with_gradient {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentGroupGradientColor.R, this.componentGroupGradientColor.G, this.componentGroupGradientColor.B));
            sb.AppendLine(string.Format("background-image: url(\"{0}\");", this.componentGroupGradientFileName));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.componentGroupFontColor.R, this.componentGroupFontColor.G, this.componentGroupFontColor.B));
            sb.AppendLine("background-repeat:repeat-y;");
            sb.AppendLine(string.Format("height: {0}px;", this.componentGroupHeight));
            sb.AppendLine("text-align:left;");
            sb.AppendLine("border-left: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // Has no gradient image. It is the blank cell that AddComponentGroup spans across the
            // remaining columns.
            sb.AppendLine(".right_component_group_table_cell {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentGroupGradientColor.R, this.componentGroupGradientColor.G, this.componentGroupGradientColor.B));
            sb.AppendLine(string.Format("height: {0}px;", this.componentGroupHeight));
            sb.AppendLine("text-align:right;");
            sb.AppendLine("border-right: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            // Component cells use one flat colour. These classes differ only in alignment and in
            // which outer border they draw.
            sb.AppendLine(".left_component_table_cell {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentColor.R, this.componentColor.G, this.componentColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.componentFontColor.R, this.componentFontColor.G, this.componentFontColor.B));
            sb.AppendLine("text-align:left;");
            sb.AppendLine(string.Format("height: {0}px;", this.componentHeight));
            sb.AppendLine("border-left: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".right_component_table_cell {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentColor.R, this.componentColor.G, this.componentColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.componentFontColor.R, this.componentFontColor.G, this.componentFontColor.B));
            sb.AppendLine("text-align:right;");
            sb.AppendLine(string.Format("height: {0}px;", this.componentHeight));
            sb.AppendLine("border-right: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".component_table_cell {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentColor.R, this.componentColor.G, this.componentColor.B));
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.componentFontColor.R, this.componentFontColor.G, this.componentFontColor.B));
            sb.AppendLine(string.Format("height: {0}px;", this.componentHeight));
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".component_table_cell_left_aligned {");
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.componentFontColor.R, this.componentFontColor.G, this.componentFontColor.B));
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentColor.R, this.componentColor.G, this.componentColor.B));
            sb.AppendLine("text-align:left;");
            sb.AppendLine(string.Format("height: {0}px;", this.componentHeight));
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".component_table_cell_right_aligned {");
            sb.AppendLine(string.Format("color: RGB({0},{1},{2});", this.componentFontColor.R, this.componentFontColor.G, this.componentFontColor.B));
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.componentColor.R, this.componentColor.G, this.componentColor.B));
            sb.AppendLine("text-align:right;");
            sb.AppendLine(string.Format("height: {0}px;", this.componentHeight));
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            
            // properties defintions
            sb.AppendLine(".property_table_cell {");
            sb.AppendLine(string.Format("background-color: RGB({0},{1},{2});", this.propertyColor.R, this.propertyColor.G, this.propertyColor.B));
            sb.AppendLine("text-align:left;");
            // Sets the row height from componentHeight, so changing ComponentHeight also changes
            // property rows.
            sb.AppendLine(string.Format("height: {0}px;", this.componentHeight));
            sb.AppendLine("border-left: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-right: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";");
            sb.AppendLine("border-bottom: 1px solid #" + ColorToHexaColor(gridLinesColor) + ";}");
            sb.AppendLine(".property_table_name {");
            sb.AppendLine("color: #" + ColorToHexaColor(propertyFontColor) + ";}");
            // Values are bold and padded 5 px away from the name column.
            sb.AppendLine(".property_table_value {");
            sb.AppendLine("font-weight: bold;");
            sb.AppendLine("color: #" + ColorToHexaColor(propertyValueFontColor) + ";");
            sb.AppendLine("padding-left: 5px;}");

            // Fixes the icon column at 20 px so that icons line up across rows.
            sb.AppendLine(".table_image {");
            sb.AppendLine("text-align:center;");
            sb.AppendLine("width: 20px;}");

            // Closes the head and opens the body and the outer table. Every row appended later
            // belongs to this table until CreateFooter closes it.
            sb.AppendLine("</style></head><body>");
            sb.AppendLine("<table border=\"0\" cellpadding=\"1\" cellspacing=\"0\" width=\"100%\">");
            // Resets the flag, so the next AddHeader emits the top header row.
            firstItem = true;
        }

        /// <summary>
        /// Zakončí html dokument
        /// </summary>
        private void CreateFooter()
        {
            // Throws when called without an active builder, for example after EndRender.
            if (sb == null) throw new Exception("You must call BeginRender() method first!");

            // Closes the outer table, the body and the html element that CreateHeader opened.
            sb.AppendLine("</table></body></html>");
        }

        /// <summary>
        /// The active output. It is null before BeginRender and after EndRender, and every append
        /// helper writes to it.
        /// </summary>
        StringBuilder sb;

        /// <summary>
        /// Call this method at the beginning of rendering process.
        /// </summary>
        public void BeginRender()
        {
            // Create the string builder for an output
            sb = new StringBuilder();

            // Prepare graphics files for the first time
            if (!this.iconsPrepared)
            {
                // Runs once per instance. Colour or height changes made later therefore do not
                // redraw the gradient files.
                this.PrepareGradientImages();
                this.iconsPrepared = true;
            }

            // Crate a header only in the case we don't have it in cache(and it isn't empty);otherwise we load it from cache.
            if (header == string.Empty)
            {
                // The builder is still empty here, so sb.ToString() captures exactly the head
                // markup for the cache.
                this.CreateHeader();
                // From now on the style sheet is frozen for this instance. Colours and heights set
                // through the properties afterwards do not reach the CSS.
                header = sb.ToString();
            }
            else
            {
                // Reuses the cached head text without rebuilding it.
                sb.Append(header);
            }
            // Set a firstItem flag
            firstItem = true;
        }

        /// <summary>
        /// Set by EndRender and returned by InnerHTML. It stays null until the first EndRender.
        /// </summary>
        string innerHTML;
        /// <summary>
        /// Call this method at the end of rendering process.
        /// </summary>
        public void EndRender()
        {
            // Guards against EndRender being called twice or without BeginRender.
            if (sb == null) throw new Exception("You must call BeginRender() method first!");

            // Appends the closing tags, takes a snapshot of the text, and clears the builder. Any
            // Add call after this has no builder to write to.
            this.CreateFooter();
            this.innerHTML = sb.ToString();
            sb = null;
        }

        /// <summary>
        /// Returns the rendered Html document
        /// </summary>
        public string InnerHTML
        {
            // Returns the snapshot from the most recent EndRender, not the document still in
            // progress.
            get
            {
                return innerHTML;
            }
        }

        /// <summary>
        /// True after BeginRender. The first AddHeader uses the top-header classes, which carry a
        /// top border, and clears it, so later headers use the plain header classes.
        /// </summary>
        bool firstItem;

        /// <summary>
        /// Prida hlavicku do dokumentu
        /// </summary>
        /// <param name="productName">Název produktu</param>
        /// <param name="catalogueNumber">Katalogové číslo</param>
        /// <param name="pieces">Počet kusů</param>
        /// <param name="piecePrice">Cena za kus</param>
        /// <param name="piecePriceVAT">Cena za kus s dph</param>
        /// <param name="vatRate">dph</param>
        /// <param name="totalPrice">Celková cena</param>
        /// <param name="totalPriceVAT">Celková cena s dph</param>
        /// <param name="dynamicParamtersToShow">Dynamické parametry</param>
        /// <param name="dynamicHeaderParameters">Lokalizace nazvu panelu pozice. 
        /// Sloupec se zobrazí jen pokud máme v dynamicParamtersToShow prvek, jinak se nezobrazí</param>
        public void AddHeader(string productName, string catalogueNumber, string pieces, string piecePrice, string piecePriceVAT, string vatRate, string totalPrice,
            string totalPriceVAT, List<DynamicParametersEnum> dynamicParamtersToShow, List<string> dynamicHeaderParameters)
        {
            // Writes eight fixed caption cells. An empty caption becomes &nbsp; so the cell still
            // keeps its height and borders, and a null caption appends nothing.
            CreateTRElement();
            // prvni radek - radek hlavicky viz. css .top_header_table_cell a variaty left a right
            if (firstItem)
            {
                CreateTDElement("left_top_header_table_cell", 0, 0);
                sb.Append(productName != string.Empty ? productName : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("top_header_table_cell", 0, 0);
                sb.Append(catalogueNumber != string.Empty ? catalogueNumber : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("top_header_table_cell", 0, 0);
                sb.Append(pieces != string.Empty ? pieces : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("top_header_table_cell", 0, 0);
                sb.Append(piecePrice != string.Empty ? piecePrice : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("top_header_table_cell", 0, 0);
                sb.Append(piecePriceVAT != string.Empty ? piecePriceVAT : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("top_header_table_cell", 0, 0);
                sb.Append(vatRate != string.Empty ? vatRate : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("top_header_table_cell", 0, 0);
                sb.Append(totalPrice != string.Empty ? totalPrice : "&nbsp;");
                CreateEndTDElement();
                // When both dynamic lists are given, the VAT total is a middle cell, and the right
                // border moves to the last dynamic caption. Otherwise the VAT total closes the
                // row.
                if (dynamicParamtersToShow != null && dynamicHeaderParameters != null)
                    CreateTDElement("top_header_table_cell", 0, 0);
                else
                    CreateTDElement("right_top_header_table_cell", 0, 0);
                sb.Append(totalPriceVAT != string.Empty ? totalPriceVAT : "&nbsp;");
                CreateEndTDElement();
                if (dynamicParamtersToShow != null && dynamicHeaderParameters != null)
                    AddDynamicParameters(ref sb, dynamicParamtersToShow, dynamicHeaderParameters);
                // Clears the flag, so every later AddHeader takes the else branch.
                firstItem = false;
            }
            // radek pozic header - viz .header_table_cell a left nebo right
            else
            {
                // Repeated header rows use the classes without a top border and always have
                // exactly eight cells, with no dynamic columns.
                CreateTDElement("left_header_table_cell", 0, 0);
                sb.Append(productName != string.Empty ? productName : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("header_table_cell", 0, 0);
                sb.Append(catalogueNumber != string.Empty ? catalogueNumber : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("header_table_cell", 0, 0);
                sb.Append(pieces != string.Empty ? pieces : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("header_table_cell", 0, 0);
                sb.Append(piecePrice != string.Empty ? piecePrice : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("header_table_cell", 0, 0);
                sb.Append(piecePriceVAT != string.Empty ? piecePriceVAT : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("header_table_cell", 0, 0);
                sb.Append(vatRate != string.Empty ? vatRate : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("header_table_cell", 0, 0);
                sb.Append(totalPrice != string.Empty ? totalPrice : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("right_header_table_cell", 0, 0);
                sb.Append(totalPriceVAT != string.Empty ? totalPriceVAT : "&nbsp;");
                CreateEndTDElement();
            }
            CreateEndTRElement();
        }

        /// <summary>
        /// The ref parameter aliases the field sb. Its own appends and the ones made by
        /// CreateTDElement through the field therefore land in the same builder.
        /// </summary>
        private void AddDynamicParameters(ref StringBuilder sb, List<DynamicParametersEnum> dynamicParamtersToShow, List<string> dynamicHeaderParameters)
        {
            try
            {
                for (int i = 0; i < dynamicHeaderParameters.Count; i++)
                {
                    string sParameter = dynamicHeaderParameters[i];
                    // Only the final caption gets right_top_header_table_cell, which closes the
                    // grid with a right border. For example, three captions give two top_header
                    // cells and one right one.
                    if (i == dynamicHeaderParameters.Count - 1) CreateTDElement("right_top_header_table_cell", 0, 0); else CreateTDElement("top_header_table_cell", 0, 0);
                    sb.Append(sParameter != string.Empty ? sParameter : "&nbsp;");
                    CreateEndTDElement();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. Cells written before the failure stay in
                // the output and the header row still closes.
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Looks up "OrderedProductsHtmlRenderer." + key through the language manager. For example,
        /// the key "BuyedForPoints" looks up "OrderedProductsHtmlRenderer.BuyedForPoints" and falls
        /// back to "Za body" when there is no manager or the text is null or empty.
        /// </summary>
        private string getText(string key, string defValue)
        {
            string s = string.Empty;
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                s = InstanceInfo.Infrastructure.LanguageManager.GetString("OrderedProductsHtmlRenderer." + key);
            }
            if (string.IsNullOrEmpty(s)) return defValue; else return s;
        }

        /// <summary>
        /// Prida produkt do dokumentu
        /// </summary>
        /// <param name="productID">ID produktu</param>
        /// <param name="productName">Nazev produktu</param>
        /// <param name="catalogueNumber">Katcislo</param>
        /// <param name="pieces">Počet ks</param>
        /// <param name="piecePrice">Cena za kus</param>
        /// <param name="piecePriceVAT">Cena s dph za kus</param>
        /// <param name="vatRate">Dph</param>
        /// <param name="totalPrice">cena celkem</param>
        /// <param name="totalPriceVAT">Cena celkemk s dph</param>
        /// <param name="dynamicParamtersToShow">Dynamke parametry</param>
        /// <param name="dynamicParameters">Hodnoty dynamickych parametru</param>
        public void AddProduct(int productID, string productName, string catalogueNumber, string pieces, string piecePrice, string piecePriceVAT, string vatRate, string totalPrice,
            string totalPriceVAT, bool BuyedForPoints, double PriceInPoints, List<DynamicParametersEnum> dynamicParamtersToShow, List<string> dynamicParameters)
        {
            // A product row has eight cells, plus one per dynamic value. Its name cell holds an
            // optional icon and a link whose href is Script plus the encoded catalogue number.
            CreateTRElement();
            CreateTDElement("left_product_table_cell", 0, 0);
            // CreateImageElementInTable opens a nested table with the icon cell and leaves a
            // content cell open. The matching close at the end of this cell must be called under
            // the same condition.
            if (productIconFileName != string.Empty) CreateImageElementInTable(productIconFileName);
            sb.Append("<B>");
            CreateAHrefElement(Script + HtmlText(catalogueNumber));
            // Only the product name is the link text. The catalogue number shows again in the next
            // cell.
            sb.Append(productName != string.Empty ? HtmlText(productName) : "&nbsp;");
            CreateEndAHrefElement();
            sb.Append("</B>");
            if (productIconFileName != string.Empty) CreateEndImageElementInTable();
            CreateEndTDElement();
            CreateTDElement("product_table_cell_left_aligned", 0, 0);
            sb.Append(catalogueNumber != string.Empty ? HtmlText(catalogueNumber) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("product_table_cell_right_aligned", 0, 0);
            sb.Append(pieces != string.Empty ? HtmlText(pieces) : "&nbsp;");
            CreateEndTDElement();

            // For ordinary purchases, three separate cells show the unit price, the unit price
            // with VAT and the VAT rate.
            if (!BuyedForPoints)
            {

                CreateTDElement("product_table_cell_right_aligned", 0, 0);
                sb.Append(piecePrice != string.Empty ? HtmlText(piecePrice) : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("product_table_cell_right_aligned", 0, 0);
                sb.Append(piecePriceVAT != string.Empty ? HtmlText(piecePriceVAT) : "&nbsp;");
                CreateEndTDElement();
                CreateTDElement("product_table_cell_right_aligned", 0, 0);
                sb.Append(vatRate != string.Empty ? HtmlText(vatRate) : "&nbsp;");
                CreateEndTDElement();
            }
            else
            {
                // A product bought for points gets a single caption cell spanning 3 columns. This
                // keeps the row at the same eight-column width as the header.
                CreateTDElement("product_table_cell_center_aligned", 3, 0);
                sb.Append("<strong>" +
                    getText("BuyedForPoints", "Za body") + "</strong>");
                CreateEndTDElement();
            }
            CreateTDElement("product_table_cell_right_aligned", 0, 0);
            // The total without VAT is blank for points purchases, since the points price goes in
            // the next cell.
            sb.Append((totalPrice != string.Empty && !BuyedForPoints) ? HtmlText(totalPrice) : "&nbsp;");
            CreateEndTDElement();
            // The same rule as in the header decides which cell carries the right border.
            if (dynamicParamtersToShow != null && dynamicParameters != null)
                CreateTDElement("product_table_cell_right_aligned", 0, 0);
            else CreateTDElement("right_product_table_cell", 0, 0);
            if (!BuyedForPoints)
                sb.Append(totalPriceVAT != string.Empty ? HtmlText(totalPriceVAT) : "&nbsp;");
            else
            {
                // A localized format that contains "{0" is used as a composite format. Anything
                // else is treated as a custom numeric format for double.ToString. For example,
                // 1234.5 with the default "# ##0.# bodů" gives "1 234,5 bodů" in a culture whose
                // decimal separator is a comma.
                string pointsFormat = getText("PriceInPointsFormat", "# ##0.# bodů");
                sb.Append(pointsFormat.Contains("{0") ? string.Format(pointsFormat, PriceInPoints) : PriceInPoints.ToString(pointsFormat));
            }

            CreateEndTDElement();
            // Dynamic values are added only when both lists are non-null, matching the header's
            // condition. This way the value cells line up with the caption cells.
            if (dynamicParamtersToShow != null && dynamicParameters != null)
                AddDynamicProductParameters(ref sb, dynamicParamtersToShow, dynamicParameters);
            CreateEndTRElement();
        }

        /// <summary>
        /// Each value is HTML-encoded, and only the last one gets the right-border class.
        /// </summary>
        private void AddDynamicProductParameters(ref StringBuilder sb, List<DynamicParametersEnum> dynamicParamtersToShow, List<string> dynamicHeaderParameters)
        {
            try
            {
                for (int i = 0; i < dynamicHeaderParameters.Count; i++)
                {
                    string sParameter = dynamicHeaderParameters[i];
                    if (i == dynamicHeaderParameters.Count - 1) CreateTDElement("right_product_table_cell", 0, 0); else CreateTDElement("product_table_cell_right_aligned", 0, 0);
                    sb.Append(sParameter != string.Empty ? HtmlText(sParameter) : "&nbsp;");
                    CreateEndTDElement();
                }
                // Widens the colspan that later property rows use. For example, three values give
                // columnCount 11. It is only updated when a product with dynamic values is
                // rendered.
                columnCount = 8 + dynamicHeaderParameters.Count;
            }
            catch (Exception ex)
            {
                // Logged and swallowed like the header variant. If the loop fails, columnCount
                // keeps its previous value.
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Prida  skupinu komponent do dokumentu
        /// </summary>
        /// <param name="productName">Nazev skupiny komponent</param>
        public void AddComponentGroup(string productName)
        {
            // Produces a two-cell row. A left cell holds a nested table with a 20 px indent, the
            // group icon and the name. A right cell spans 7 columns, so the row covers 8 columns
            // regardless of columnCount.
            CreateTRElement();
            CreateTDElement("left_component_group_table_cell_with_gradient", 0, 0);
            CreateTableElement();
            sb.Append("<tr><td width=\"20px\">&nbsp;</td><td width=\"20px\">");
            if (componentGroupIconFileName != string.Empty) CreateImageElement(componentGroupIconFileName);
            else sb.Append("&nbsp;");
            // The name's colour is written inline from componentGroupFontColor on every call. This
            // is the one colour setting that still applies after the style sheet has been cached.
            sb.Append("</td><td><div style=\"color:#" + ColorToHexaColor(componentGroupFontColor) + "\">" + (productName != string.Empty ? HtmlText(productName) : "&nbsp;") + "</div>");
            sb.Append("</td></tr>");
            CreateEndTableElement();
            CreateEndTDElement();
            CreateTDElement("right_component_group_table_cell", 7, 0);
            sb.Append("&nbsp;");
            CreateEndTDElement();
            CreateEndTRElement();
        }

        /// <summary>
        /// Prida tabulkový řadek s komponentou v dokumentu
        /// </summary>
        /// <param name="productID">ID produktu</param>
        /// <param name="productName">Nazev produktu</param>
        /// <param name="catalogueNumber">Katalogové číslo</param>
        /// <param name="pieces">Počet kusů</param>
        /// <param name="piecePrice">Cena za kus</param>
        /// <param name="piecePriceVAT">Cena za kus včetně DPH</param>
        /// <param name="vatRate">DPH</param>
        /// <param name="totalPrice">Celkem za komponentu</param>
        /// <param name="totalPriceVAT">Celkem včetně DPH</param>
        public void AddComponent(int productID, string productName, string catalogueNumber, string pieces, string piecePrice, string piecePriceVAT, string vatRate, string totalPrice, string totalPriceVAT)
        {
            // Components are indented by two 20 px spacer cells, one more than a group, so they
            // sit beneath their group. The row then has the same eight columns as a product row
            // without dynamic values.
            CreateTRElement();
            CreateTDElement("left_component_table_cell", 0, 0);
            CreateTableElement();
            sb.Append("<tr><td width=\"20px\">&nbsp;</td><td width=\"20px\">&nbsp;</td><td width=\"20px\">");
            // Uses the shared product/component icon. Without one, a non-breaking space keeps the
            // 20 px icon column in place.
            if (componentIconFileName != string.Empty) CreateImageElement(componentIconFileName);
            else sb.Append("&nbsp;");
            sb.Append("</td><td>");
            // Links the same way as a product, using Script plus the encoded catalogue number.
            CreateAHrefElement(Script + HtmlText(catalogueNumber));
            sb.Append(productName != string.Empty ? HtmlText(productName) : "&nbsp;");
            CreateEndAHrefElement();
            sb.Append("</td></tr>");
            CreateEndTableElement();
            CreateEndTDElement();
            CreateTDElement("component_table_cell_left_aligned", 0, 0);
            sb.Append(catalogueNumber != string.Empty ? HtmlText(catalogueNumber) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("component_table_cell_right_aligned", 0, 0);
            sb.Append(pieces != string.Empty ? HtmlText(pieces) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("component_table_cell_right_aligned", 0, 0);
            sb.Append(piecePrice != string.Empty ? HtmlText(piecePrice) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("component_table_cell_right_aligned", 0, 0);
            sb.Append(piecePriceVAT != string.Empty ? HtmlText(piecePriceVAT) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("component_table_cell_right_aligned", 0, 0);
            sb.Append(vatRate != string.Empty ? HtmlText(vatRate) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("component_table_cell_right_aligned", 0, 0);
            sb.Append(totalPrice != string.Empty ? HtmlText(totalPrice) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("right_component_table_cell", 0, 0);
            sb.Append(totalPriceVAT != string.Empty ? HtmlText(totalPriceVAT) : "&nbsp;");
            CreateEndTDElement();
            CreateEndTRElement();
        }

        /// <summary>
        /// Prida tabulkovy řadek do dokumentu s hodnotami vlastnosti.
        /// </summary>
        /// <param name="propertyName">Nazev vlastnosti</param>
        /// <param name="propertyValue">Hodnota vlastnosti</param>
        /// <param name="componentProperty">Komponent v dokumentu?</param>
        public void AddProperty(string propertyName, string propertyValue, bool componentProperty)
        {
            // The whole property row is one cell spanning columnCount columns, with a nested table
            // for the indent, the icon, the name and the value.
            CreateTRElement();
            CreateTDElement("property_table_cell", columnCount, 0);
            CreateTableElement();
            sb.Append("<tr><td width=\"20px\">&nbsp;</td><td width=\"20px\">");
            // For component properties, extra 20 px cells are placed ahead of the icon, so these
            // properties sit further right than product properties.
            if (componentProperty)
            {
                sb.Append("<td width=\"20px\">&nbsp;</td><td width=\"20px\">");
            }
            if (propertyIconFileName != string.Empty) CreateImageElement(propertyIconFileName);
            sb.Append("</td>");
            // The name column is fixed at 100 px through the tdwidth argument, so the values line
            // up across property rows.
            CreateTDElement("property_table_name", 0, 100);
            sb.Append(propertyName != string.Empty ? HtmlText(propertyName) : "&nbsp;");
            CreateEndTDElement();
            CreateTDElement("property_table_value", 0, 0);
            sb.Append(propertyValue != string.Empty ? HtmlText(propertyValue) : "&nbsp;");
            CreateEndTDElement();
            // Closes in reverse order: first the nested row and table, then the outer cell and
            // row.
            CreateEndTRElement();
            CreateEndTableElement();
            CreateEndTDElement();
            CreateEndTRElement();
        }

        #region protected functions

        /// <summary>
        /// Creates Td element as HTML string and appenf it to the target string
        /// </summary>
        /// <param name="cssElementName">CSS Class</param>
        /// <param name="span">Column span</param>
        /// <param name="tdwidth">Cell width</param>
        private void CreateTDElement(string cssElementName, int span, int tdwidth)
        {
            // Adds a width attribute only when tdwidth is positive and a colspan only when span is
            // positive. For example, ("x", 3, 0) gives <td  class="x" colspan="3">, and ("x", 0,
            // 100) gives <td width="100px" class="x">.
            sb.Append("<td " + (tdwidth > 0 ? string.Format("width=\"{0}px\"", tdwidth) : string.Empty) + " class=\"" + cssElementName + "\"");
            if (span > 0) sb.Append(" colspan=\"" + span.ToString() + "\">"); else sb.Append(">");
        }

        /// <summary>
        /// Appends the "</td>" substring to the result string
        /// </summary>
        private void CreateEndTDElement()
        {
            sb.Append("</td>");
        }

        /// <summary>
        /// Appends the "<tr>" substring to the result string
        /// </summary>
        private void CreateTRElement()
        {
            sb.Append("<tr>");
        }

        /// <summary>
        /// Appends the "</tr>" substring to the result tring
        /// </summary>
        private void CreateEndTRElement()
        {
            sb.Append("</tr>");
        }

        /// <summary>
        /// Appends the html href string
        /// </summary>
        /// <param name="value">The part of the href's value</param>
        private void CreateAHrefElement(string value)
        {
            // The value goes into the attribute as given. Callers pass Script followed by an
            // HTML-encoded catalogue number, so quotes in that number arrive as entities.
            sb.Append("<a href=\"" + value + "\">");
        }

        /// <summary>
        /// Appends the "</a>" substring to the result string
        /// </summary>
        private void CreateEndAHrefElement()
        {
            sb.Append("</a>");
        }

        /// <summary>
        /// Appends an html image to the target string
        /// </summary>
        /// <param name="fn">Image file name location</param>
        private void CreateImageElement(string fn)
        {
            // fn is a local file path from the temp folder, used directly as the image source.
            sb.Append("<img src=\"" + fn + "\"/>");
        }

        /// <summary>
        /// Appends an html image to the target string
        /// </summary>
        /// <param name="fn">Image file name location</param>
        private void CreateImageElementInTable(string fn)
        {
            // Opens a nested table, its row, a 20 px image cell and an open content cell.
            // CreateEndImageElementInTable must follow to close these three elements.
            sb.Append("<table border=\"0\" cellpadding = \"0\" cellspacing=\"0\" width=\"100%\"><tr>");
            CreateTDElement("table_image", 0, 20);
            CreateImageElement(fn);
            sb.Append("</td><td>");
        }

        /// <summary>
        /// Creates a table mark in the html fomat
        /// </summary>
        private void CreateTableElement()
        {
            sb.Append("<table border=\"0\" cellpadding = \"0\" cellspacing=\"0\" width=\"100%\">");
        }

        /// <summary>
        /// Creates a table ending tag mark in the html format
        /// </summary>
        private void CreateEndTableElement()
        {
            sb.Append("</table>");
        }

        /// <summary>
        /// Appends the "</td></tr></table>" string
        /// </summary>
        private void CreateEndImageElementInTable()
        {
            // Closes the content cell, the row and the nested table opened by
            // CreateImageElementInTable.
            sb.Append("</td></tr></table>");
        }
        #endregion

        #region Properties

        /// <summary>
        /// Like every colour and height property here, the setter only stores the value. The
        /// gradient files and the cached style sheet are built at the first BeginRender, so changes
        /// take effect only if made before that call.
        /// </summary>
        public System.Drawing.Color HeaderColor
        {
            get { return this.headerColor; }
            set
            {
                if (this.headerColor != value) this.headerColor = value;
            }
        }

        public System.Drawing.Color HeaderGradientColor
        {
            get { return this.headerGradientColor; }
            set
            {
                if (this.headerGradientColor != value) this.headerGradientColor = value;
            }
        }

        public System.Drawing.Color HeaderFontColor
        {
            get { return this.headerFontColor; }
            set
            {
                if (this.headerFontColor != value) this.headerFontColor = value;
            }
        }

        public System.Drawing.Color ProductColor
        {
            get { return this.productColor; }
            set
            {
                if (this.productColor != value) this.productColor = value;
            }
        }

        public System.Drawing.Color ProductGradientColor
        {
            get { return this.productGradientColor; }
            set
            {
                if (this.productGradientColor != value) this.productGradientColor = value;
            }
        }

        public System.Drawing.Color ProductFontColor
        {
            get { return this.productFontColor; }
            set
            {
                if (this.productFontColor != value) this.productFontColor = value;
            }
        }

        public System.Drawing.Color ProductHoverFontColor
        {
            get { return this.productHoverFontColor; }
            set
            {
                if (this.productHoverFontColor != value) this.productHoverFontColor = value;
            }
        }

        public System.Drawing.Color ComponentGroupColor
        {
            get { return this.componentGroupColor; }
            set
            {
                if (this.componentGroupColor != value) this.componentGroupColor = value;
            }
        }

        public System.Drawing.Color ComponentGroupGradientColor
        {
            get { return this.componentGroupGradientColor; }
            set
            {
                if (this.componentGroupGradientColor != value) this.componentGroupGradientColor = value;
            }
        }

        public System.Drawing.Color ComponentGroupFontColor
        {
            get { return this.componentGroupFontColor; }
            set
            {
                if (this.componentGroupFontColor != value) this.componentGroupFontColor = value;
            }
        }

        /// <summary>
        /// Sets the text colour of the component cell classes, which is fixed once the style sheet
        /// is cached.
        /// </summary>
        public System.Drawing.Color ComponentFontColor
        {
            get { return this.componentFontColor; }
            set
            {
                if (this.componentFontColor != value) this.componentFontColor = value;
            }
        }

        public System.Drawing.Color ComponentColor
        {
            get { return this.componentColor; }
            set
            {
                if (this.componentColor != value) this.componentColor = value;
            }
        }

        public System.Drawing.Color PropertyFontColor
        {
            get { return this.propertyFontColor; }
            set
            {
                if (this.propertyFontColor != value) this.propertyFontColor = value;
            }
        }

        public System.Drawing.Color PropertyColor
        {
            get { return this.propertyColor; }
            set
            {
                if (this.propertyColor != value) this.propertyColor = value;
            }
        }

        public System.Drawing.Color PropertyValueFontColor
        {
            get { return this.propertyValueFontColor; }
            set
            {
                if (this.propertyValueFontColor != value) this.propertyValueFontColor = value;
            }
        }

        /// <summary>
        /// Stores the value for the property value column. Property value cells get their look from
        /// the property_table_value and property_table_cell rules.
        /// </summary>
        public System.Drawing.Color PropertyValueColor
        {
            get { return this.propertyValueColor; }
            set
            {
                if (this.propertyValueColor != value) this.propertyValueColor = value;
            }
        }

        public System.Drawing.Color GridLinesColor
        {
            get { return this.gridLinesColor; }
            set
            {
                if (this.gridLinesColor != value) this.gridLinesColor = value;
            }
        }

        /// <summary>
        /// Sets both the header bitmap height (part of its file name) and the CSS height of header
        /// cells, provided it is set before the first BeginRender.
        /// </summary>
        public int HeaderHeight
        {
            get { return this.headerHeight; }
            set
            {
                if (this.headerHeight != value) this.headerHeight = value;
            }
        }

        /// <summary>
        /// Sets the product gradient bitmap height and the product cell heights in the CSS.
        /// </summary>
        public int ProductHeight
        {
            get { return this.productHeight; }
            set
            {
                if (this.productHeight != value) this.productHeight = value;
            }
        }

        /// <summary>
        /// Used only for the CSS height of component-group cells. It has no effect on any bitmap.
        /// </summary>
        public int ComponentGroupHeight
        {
            get { return this.componentGroupHeight; }
            set
            {
                if (this.componentGroupHeight != value) this.componentGroupHeight = value;
            }
        }

        /// <summary>
        /// Sets component and property row heights in the CSS and the height of the component-group
        /// gradient bitmap.
        /// </summary>
        public int ComponentHeight
        {
            get { return this.componentHeight; }
            set
            {
                if (this.componentHeight != value) this.componentHeight = value;
            }
        }
        #endregion
        #endregion
    }
}
