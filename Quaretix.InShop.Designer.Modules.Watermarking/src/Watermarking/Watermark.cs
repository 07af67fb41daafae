/*
 * Draws a text and/or logo watermark onto a 32-bit ARGB copy of a bitmap. SetOptions stores a
 * clone of the settings and the domain name, and Logo is set separately. GetImage then draws the
 * logo before the text, so the text lies on top and its background sampling already includes the
 * logo. Both parts are positioned by placement, which turns an object about its centre and moves
 * it to a corner, the centre or the right edge, inside a margin. Colour adjustment, transparency,
 * shadow, outline and emboss all follow the stored WatermarkSetting, and nothing is cached between
 * calls.
 */
namespace Quaretix.InShop.Modules.Watermarking
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;

    /// <summary>
    /// Vykreslí vodoznak (text a logo) podle nastavení do kopie obrázku.
    /// </summary>
    public class Watermark
    {
        /// <summary>
        /// Starts as a default setting so GetImage has one before SetOptions is called. SetOptions
        /// replaces it with a clone, so later edits to the caller's object have no effect.
        /// </summary>
        private WatermarkSetting _setting = new WatermarkSetting();
        private string _domainName = string.Empty;
        /// <summary>
        /// Holds the caller's reference and is never disposed here. drawLogo draws a scaled copy,
        /// so inverting or embossing never changes this image.
        /// </summary>
        private Image _logo;

        /// <summary>Logo vkládané do obrázku (když nastavení používá logo)</summary>
        public Image Logo
        {
            get { return _logo; }
            set { _logo = value; }
        }

        /// <summary>
        /// Nastaví parametry vodoznaku; doména je text vodoznaku, když se má použít název domény.
        /// </summary>
        public void SetOptions(WatermarkSetting setting, string domainName)
        {
            // A null setting throws here. A null domain name becomes empty, which later suppresses
            // domain-name text.
            _setting = setting.Clone();
            _domainName = domainName ?? string.Empty;
        }

        /// <summary>
        /// Vrátí nový obrázek s vodoznakem; původní obrázek se nemění.
        /// </summary>
        public Image GetImage(Bitmap image)
        {
            // The caller owns the returned bitmap and must dispose it.
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            {
                // Drawing with an explicit size keeps the copy pixel for pixel. Without it, GDI+
                // scales by the source resolution when it differs from the target's.
                g.DrawImage(image, 0, 0, image.Width, image.Height);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                // The logo is drawn only when it is both enabled and assigned.
                if (_setting.UseLogo && _logo != null)
                    drawLogo(g, result);

                // With UseDomainNameAsText the setting's own Text is ignored. An empty chosen text
                // skips drawing even when UseText is on.
                string text = _setting.UseDomainNameAsText ? _domainName : _setting.Text;
                if (_setting.UseText && !string.IsNullOrEmpty(text))
                    drawText(g, result, text);
            }
            return result;
        }

        #region Text

        /// <summary>
        /// Builds the text as a GraphicsPath in pixels and places it. It then draws the shadow,
        /// then the fill or emboss, then the outline, so each later layer covers the earlier one.
        /// </summary>
        private void drawText(Graphics g, Bitmap image, string text)
        {
            FontStyle style = FontStyle.Regular;
            if (_setting.Bold) style |= FontStyle.Bold;
            if (_setting.Italic) style |= FontStyle.Italic;

            FontFamily family;
            // An uninstalled font name makes the FontFamily constructor throw ArgumentException,
            // and the generic sans-serif family is used instead.
            try
            {
                family = new FontFamily(_setting.FontFamily);
            }
            catch (ArgumentException)
            {
                // písmo v systému není
                family = FontFamily.GenericSansSerif;
            }
            // If the family lacks the requested bold/italic combination, Regular is used instead.
            if (!family.IsStyleAvailable(style))
                style = FontStyle.Regular;

            using (family)
            using (GraphicsPath path = new GraphicsPath())
            {
                // Bottom-to-top text is always turned -90 degrees and ignores TextRotation. Its
                // auto size is measured against the image height.
                bool vertical = _setting.TextPosition == PositionEnum.PositionBottomTop;
                float emSize;
                if (_setting.TextAutoSize)
                {
                    // velikost písma tak, aby text zabral danou část šířky (u svislého textu výšky) obrázku
                    using (GraphicsPath probe = new GraphicsPath())
                    {
                        // The text is measured at 100 units and scaled linearly. For an
                        // 800-pixel-wide image with TextWidthRel 50 the target is 400, and a probe
                        // width of 250 gives an em size of 160. The floor of 1 avoids dividing by
                        // zero for text with no visible glyphs.
                        probe.AddString(text, family, (int)style, 100f, PointF.Empty, StringFormat.GenericTypographic);
                        float probeWidth = Math.Max(1f, probe.GetBounds().Width);
                        float length = (vertical ? image.Height : image.Width) * _setting.TextWidthRel / 100f;
                        emSize = 100f * length / probeWidth;
                    }
                }
                else
                    emSize = _setting.TextSize * g.DpiY / 72f;
                // A fixed TextSize is in points and converted to pixels, so 12 points at 96 dpi
                // gives 16. Either size is floored at 1 so tiny images or percentages still yield
                // a valid path.
                if (emSize < 1f) emSize = 1f;

                path.AddString(text, family, (int)style, emSize, PointF.Empty, StringFormat.GenericTypographic);
                // The path is built at the origin, and its actual glyph bounds, not a layout box,
                // go to placement, so centring and margins follow the visible text. A positive
                // TextRotation is negated.
                using (Matrix m = placement(path.GetBounds(), vertical ? -90 : -_setting.TextRotation, _setting.TextPosition, image.Size))
                    path.Transform(m);

                // Clipping to the image keeps averageLuminance inside the bitmap. Text wholly
                // outside the image gives an empty rectangle and a neutral 128.
                Rectangle bounds = Rectangle.Intersect(Rectangle.Round(path.GetBounds()), new Rectangle(Point.Empty, image.Size));
                Color textColor = _setting.TextColor;
                if (_setting.AdjustColorToBackground)
                    textColor = contrastColor(textColor, averageLuminance(image, bounds));
                // Computed before the effect choice because the outline falls back to this alpha.
                int textAlpha = alpha(_setting.TextTransparency);

                if (_setting.DropShadow)
                {
                    // The offset grows with strength: an em size of 50 and a strength value of 0
                    // give 2 pixels, with a minimum of 1. Shadow alpha is a third of the shadow
                    // colour's alpha per step, reaching the full alpha at value 2.
                    int offset = Math.Max(1, (int)Math.Round(emSize * 0.04f * (1 + (int)_setting.DropShadowStrength)));
                    int shadowAlpha = _setting.ShadowColor.A * (1 + (int)_setting.DropShadowStrength) / 3;
                    // A shifted clone is filled so the original path stays in place for the fill
                    // and outline drawn after it.
                    using (GraphicsPath shadow = (GraphicsPath)path.Clone())
                    using (Matrix shift = new Matrix())
                    using (Brush brush = new SolidBrush(Color.FromArgb(shadowAlpha, _setting.ShadowColor)))
                    {
                        shift.Translate(offset, offset);
                        shadow.Transform(shift);
                        g.FillPath(brush, shadow);
                    }
                }

                // Emboss replaces the colour fill, so TextColor and colour adjustment do not show
                // then. Its depth scales with em size at 3 percent per step.
                if (_setting.TextEffect == Effect.EffectEmboss)
                    drawEmboss(g, path, Math.Max(1, (int)Math.Round(emSize * 0.03f * (1 + (int)_setting.TextEmbossStrength))));
                else
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(textAlpha, textColor)))
                        g.FillPath(brush, path);
                }

                if (_setting.TextOutlineEnabled)
                {
                    // The outline strength's integer value indexes these five fractions of the em
                    // size, so it must lie between 0 and 4. For example, index 2 at em size 40
                    // gives a 2-pixel pen.
                    float[] widths = { 0.015f, 0.03f, 0.05f, 0.08f, 0.12f };
                    float width = Math.Max(1f, emSize * widths[(int)_setting.TextOutlineStrength]);
                    int outlineAlpha;
                    switch (_setting.TextOutlineTransparency)
                    {
                        case OutlineTransparency.VeryTransparent: outlineAlpha = 64; break;
                        case OutlineTransparency.SlightlyTransparent: outlineAlpha = 160; break;
                        case OutlineTransparency.Opaque: outlineAlpha = 255; break;
                        // Any other transparency value reuses the text's own alpha.
                        default: outlineAlpha = textAlpha; break;
                    }
                    using (Pen pen = new Pen(Color.FromArgb(outlineAlpha, _setting.TextOutlineColor), width))
                    {
                        // Round joins keep thick pens from forming spikes at sharp glyph corners.
                        pen.LineJoin = LineJoin.Round;
                        g.DrawPath(pen, path);
                    }
                }
            }
        }

        /// <summary>
        /// Reliéf: světlý okraj vlevo nahoře a tmavý vpravo dole, plocha textu zůstane obrázkem.
        /// </summary>
        private static void drawEmboss(Graphics g, GraphicsPath path, int depth)
        {
            // Regions are built from clones and then shifted, one up-left and one down-right by
            // depth. Excluding the unshifted path leaves only thin edges outside the glyphs.
            using (GraphicsPath light = (GraphicsPath)path.Clone())
            using (GraphicsPath dark = (GraphicsPath)path.Clone())
            using (Matrix up = new Matrix())
            using (Matrix down = new Matrix())
            using (Region lightRegion = new Region(light))
            using (Region darkRegion = new Region(dark))
            {
                up.Translate(-depth, -depth);
                down.Translate(depth, depth);
                lightRegion.Transform(up);
                darkRegion.Transform(down);
                lightRegion.Exclude(path);
                darkRegion.Exclude(path);
                // Highlight and shade both use alpha 170, so the image still shows through them.
                using (Brush brush = new SolidBrush(Color.FromArgb(170, 255, 255, 255)))
                    g.FillRegion(brush, lightRegion);
                using (Brush brush = new SolidBrush(Color.FromArgb(170, 0, 0, 0)))
                    g.FillRegion(brush, darkRegion);
            }
        }

        #endregion

        #region Logo

        private void drawLogo(Graphics g, Bitmap image)
        {
            int width, height;
            // Auto size takes a percentage of the image width. LogoWidth -1 keeps the logo's own
            // width, and any other value is a pixel width floored at 1.
            if (_setting.LogoAutoSize)
                width = Math.Max(1, image.Width * _setting.LogoWidthRel / 100);
            else if (_setting.LogoWidth == -1)
                width = _logo.Width;
            else
                width = Math.Max(1, _setting.LogoWidth);
            // Height keeps the aspect ratio: a 400x100 logo at width 120 becomes 30 high.
            height = Math.Max(1, (int)Math.Round((double)_logo.Height * width / _logo.Width));

            // invert and emboss modify this scaled copy, and it is disposed when drawing ends.
            using (Bitmap logo = new Bitmap(_logo, width, height))
            {
                Bitmap source = logo;
                bool vertical = _setting.LogoPosition == PositionEnum.PositionBottomTop;
                Matrix m = placement(new RectangleF(0, 0, width, height), vertical ? -90 : -_setting.LogoRotation, _setting.LogoPosition, image.Size);
                try
                {
                    // The transformed corners give the rotated logo's axis-aligned footprint,
                    // which is used only to sample the background brightness.
                    PointF[] corners = { new PointF(0, 0), new PointF(width, 0), new PointF(0, height), new PointF(width, height) };
                    m.TransformPoints(corners);
                    RectangleF area = RectangleF.FromLTRB(Math.Min(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[2].X, corners[3].X)),
                        Math.Min(Math.Min(corners[0].Y, corners[1].Y), Math.Min(corners[2].Y, corners[3].Y)),
                        Math.Max(Math.Max(corners[0].X, corners[1].X), Math.Max(corners[2].X, corners[3].X)),
                        Math.Max(Math.Max(corners[0].Y, corners[1].Y), Math.Max(corners[2].Y, corners[3].Y)));
                    Rectangle bounds = Rectangle.Intersect(Rectangle.Round(area), new Rectangle(Point.Empty, image.Size));

                    // The logo is inverted only when its own weighted brightness and the
                    // background's lie on the same side of 128 and are closer than 96.
                    if (_setting.AdjustLogoColorToBackground && contrastNeeded(averageLuminance(logo, new Rectangle(0, 0, width, height)), averageLuminance(image, bounds)))
                        invert(logo);

                    if (_setting.LogoEffect == Effect.EffectEmboss)
                        source = emboss(logo, 1 + (int)_setting.LogoEmbossStrength);

                    ColorMatrix cm = new ColorMatrix();
                    if (_setting.LogoEffect == Effect.EffectTransparency)
                        cm.Matrix33 = alpha(_setting.LogoTransparency) / 255f;
                    using (ImageAttributes attributes = new ImageAttributes())
                    {
                        attributes.SetColorMatrix(cm);
                        // Save and Restore keep the logo transform from carrying over to the text
                        // drawn afterwards.
                        GraphicsState state = g.Save();
                        g.MultiplyTransform(m);
                        g.DrawImage(source, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel, attributes);
                        g.Restore(state);
                    }
                }
                finally
                {
                    m.Dispose();
                    // Only a separate embossed bitmap is disposed here, because the scaled copy
                    // belongs to its using block.
                    if (source != logo) source.Dispose();
                }
            }
        }

        /// <summary>
        /// Reliéf loga: rozdíl jasu sousedních pixelů po úhlopříčce, světlé a tmavé hrany, rovné plochy průhledné.
        /// </summary>
        private static Bitmap emboss(Bitmap logo, int depth)
        {
            // Each output pixel compares the weighted brightness depth pixels up-left and
            // down-right, clamped at the borders. Lighter up-left gives white and darker gives
            // black, while flat areas get alpha 0. At depth 1 the factor is 1.0, so a difference
            // of 100 gives alpha 100, capped at 255.
            Bitmap result = new Bitmap(logo.Width, logo.Height, PixelFormat.Format32bppArgb);
            for (int y = 0; y < logo.Height; y++)
                for (int x = 0; x < logo.Width; x++)
                {
                    double before = weightedLuminance(logo.GetPixel(Math.Max(0, x - depth), Math.Max(0, y - depth)));
                    double after = weightedLuminance(logo.GetPixel(Math.Min(logo.Width - 1, x + depth), Math.Min(logo.Height - 1, y + depth)));
                    double difference = before - after;
                    int a = (int)Math.Min(255, Math.Abs(difference) * (0.7 + 0.3 * depth));
                    result.SetPixel(x, y, difference >= 0 ? Color.FromArgb(a, 255, 255, 255) : Color.FromArgb(a, 0, 0, 0));
                }
            return result;
        }

        /// <summary>Jas pixelu násobený jeho neprůhledností (průhledné pozadí loga je tmavé)</summary>
        private static double weightedLuminance(Color c)
        {
            // A fully transparent pixel counts as 127.5 whatever its colour, and an opaque one as
            // its plain luminance.
            return luminance(c) * c.A / 255.0 + (255 - c.A) * 0.5;
        }

        /// <summary>
        /// Works in place pixel by pixel and keeps each pixel's alpha.
        /// </summary>
        private static void invert(Bitmap bitmap)
        {
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    bitmap.SetPixel(x, y, Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B));
                }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Transformace, která objekt s danými hranicemi otočí (stupně proti směru hodinových ručiček jsou záporné úhly
        /// GDI+) kolem jeho středu a umístí na obrázek s okrajem.
        /// </summary>
        private static Matrix placement(RectangleF bounds, float angle, PositionEnum position, Size imageSize)
        {
            // Operations are appended, so a point is first moved to put the object's centre at the
            // origin, then rotated, then moved to its target centre.
            Matrix m = new Matrix();
            m.Translate(-(bounds.Left + bounds.Width / 2), -(bounds.Top + bounds.Height / 2), MatrixOrder.Append);
            m.Rotate(angle, MatrixOrder.Append);

            PointF[] corners = { new PointF(bounds.Left, bounds.Top), new PointF(bounds.Right, bounds.Top), new PointF(bounds.Left, bounds.Bottom), new PointF(bounds.Right, bounds.Bottom) };
            m.TransformPoints(corners);
            float halfWidth = 0, halfHeight = 0;
            // The largest absolute corner coordinates after rotation are the rotated object's
            // half-extents, so the margins hold at any angle.
            foreach (PointF p in corners)
            {
                halfWidth = Math.Max(halfWidth, Math.Abs(p.X));
                halfHeight = Math.Max(halfHeight, Math.Abs(p.Y));
            }

            // The margin is a fortieth of the shorter image side, at least 2. On an 800x600 image
            // it is 15, so an unrotated 200x50 object at bottom right is centred at 685, 560.
            float margin = Math.Max(2f, Math.Min(imageSize.Width, imageSize.Height) / 40f);
            float left = margin + halfWidth, right = imageSize.Width - margin - halfWidth;
            float top = margin + halfHeight, bottom = imageSize.Height - margin - halfHeight;
            float x, y;
            switch (position)
            {
                case PositionEnum.PositionTopLeft: x = left; y = top; break;
                case PositionEnum.PositionTopRight: x = right; y = top; break;
                case PositionEnum.PositionBottomLeft: x = left; y = bottom; break;
                case PositionEnum.PositionBottomRight: x = right; y = bottom; break;
                // Bottom-to-top sits at the right margin, centred vertically, and unlisted
                // positions centre the object on the image.
                case PositionEnum.PositionBottomTop: x = right; y = imageSize.Height / 2f; break;
                default: x = imageSize.Width / 2f; y = imageSize.Height / 2f; break;
            }
            m.Translate(x, y, MatrixOrder.Append);
            return m;
        }

        /// <summary>Průhlednost v procentech na složku alfa</summary>
        private static int alpha(int transparency)
        {
            // Transparency is clamped to 0..100 and inverted: 0 gives 255, 100 gives 0 and 25
            // gives 191.
            return (int)Math.Round(255.0 * (100 - Math.Min(100, Math.Max(0, transparency))) / 100.0);
        }

        private static double luminance(Color c)
        {
            // Rec. 601 weights, on a 0..255 scale.
            return 0.299 * c.R + 0.587 * c.G + 0.114 * c.B;
        }

        private static double averageLuminance(Bitmap image, Rectangle area)
        {
            // An empty area, such as one placed wholly outside the image, reports a neutral 128.
            if (area.Width <= 0 || area.Height <= 0)
                return 128;
            double sum = 0;
            int count = 0;
            // The step limits sampling to about 64 points along the longer side: a 320x100 area
            // uses step 5, giving 64 by 20 samples.
            int step = Math.Max(1, Math.Max(area.Width, area.Height) / 64);
            for (int y = area.Top; y < area.Bottom; y += step)
                for (int x = area.Left; x < area.Right; x += step)
                {
                    sum += weightedLuminance(image.GetPixel(x, y));
                    count++;
                }
            return count == 0 ? 128 : sum / count;
        }

        /// <summary>Obě plochy jsou na stejné straně jasové škály a málo se liší</summary>
        private static bool contrastNeeded(double foreground, double background)
        {
            // For example, 200 against 150 needs contrast, but 200 against 90 does not.
            return (foreground >= 128) == (background >= 128) && Math.Abs(foreground - background) < 96;
        }

        /// <summary>
        /// Barva textu upravená k jasu pozadí: na světlém pozadí se světlá barva ztmaví, na tmavém tmavá zesvětlí.
        /// </summary>
        private static Color contrastColor(Color color, double background)
        {
            if (!contrastNeeded(luminance(color), background))
                return color;
            // On a light background each channel is cut to 30 percent, so 200 becomes 60. On a
            // dark one the distance to white is cut to 30 percent, so 40 becomes 191. Alpha is
            // kept in both cases.
            if (background >= 128)
                return Color.FromArgb(color.A, color.R * 3 / 10, color.G * 3 / 10, color.B * 3 / 10);
            return Color.FromArgb(color.A, 255 - (255 - color.R) * 3 / 10, 255 - (255 - color.G) * 3 / 10, 255 - (255 - color.B) * 3 / 10);
        }

        #endregion
    }
}
