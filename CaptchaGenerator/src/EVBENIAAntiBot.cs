/*
 * Draws CAPTCHA images. It picks random text and renders it onto a Width by Height bitmap with a
 * hatched background, translucent ellipses and per-character random fonts, colors, sizes and
 * rotations, then hands the bitmap out through Result. The text's characters come from the shared
 * cryptographic generator, while layout and decoration use the per-instance System.Random.
 * DrawNumbers, GenerateText or DrawText must run before Result is read; DrawText fits a Verdana
 * size with getAdjustedFont, then paints with drawTextOnBitmapNew. Encrypt and Decrypt carry text
 * inside a Forms authentication ticket string with a 30-minute lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public class EVBENIAAntiBot
{
    private const int default_width = 135;
    private const int default_height = 35;
    private const string _validChars = "2345678ABCDEFGHJKLMNPQRSTUVWXYZabcdefghjkmnoprstuvwxyz";
    /// <summary>
    /// isProblematicSmallChar and isProblematicUpperChar test membership here; matching characters
    /// get a fixed font size instead of a random one.
    /// </summary>
    private static char[] _problematicSmallChars = new char[] { 'c', 'j', 'k', 'o', 'p', 's', 'u', 'v', 'w', 'x', 'y', 'z' };
    private static char[] _problematicUpperChars = new char[] { 'C', 'J', 'K', 'O', 'P',  'S', 'U', 'V', 'W', 'X', 'Y', 'Z' };
    /// <summary>
    /// Static and shared by all instances; only getSecureRandom reads it, so only the text's
    /// characters come from it.
    /// </summary>
    private static readonly RandomNumberGenerator secureRnd = RandomNumberGenerator.Create();
    private bool _onlyLowerCase = false;
    private bool _onlyUpperCase = false;
    public int Width;
    public int Height;


    /// <summary>
    /// If both OnlyLowerCase and OnlyUpperCase are set, getRandomChar applies lowercase, because it
    /// checks that flag first.
    /// </summary>
    public bool OnlyLowerCase
    {
        get { return _onlyLowerCase; }
        set { _onlyLowerCase = value; }
    }

    public bool OnlyUpperCase
    {
        get { return _onlyUpperCase; }
        set { _onlyUpperCase = value; }
    }

    /// <summary>
    /// InitBitmap creates this once and keeps it; each later DrawText paints over the same bitmap.
    /// </summary>
    protected Bitmap result = null;
    /// <summary>
    /// Public and not readonly, so changing it alters the session key that the session-backed
    /// handler builds.
    /// </summary>
    public static string SESSION_CAPTCHA = "CAPTCHA";

    int[] aBackgroundNoiseColor = { 150, 150, 150 };
    int[] aTextColor = { 0, 0, 0 };
    /// <summary>
    /// Each entry is divided by 30 and multiplied by the fitted size: for a fitted size of 27,
    /// entry 23 gives 20.7. Random picks use rnd.Next(Length - 1), which gives indices 0 to 3, so
    /// 30 is used only for letters in _problematicUpperChars.
    /// </summary>
    float[] aFontEmSizes = { 23f, 24f, 26f, 28f, 30f };
    string[] aFontNames = { "Comic Sans MS", "Arial", "Times New Roman", "Georgia", "Verdana", "Geneva" };
    FontStyle[] aFontStyles = { FontStyle.Bold, FontStyle.Italic, FontStyle.Bold | FontStyle.Italic, FontStyle.Regular };
    HatchStyle[] aHatchStyles = {HatchStyle.BackwardDiagonal, HatchStyle.Cross, HatchStyle.DashedDownwardDiagonal,
      HatchStyle.DashedHorizontal, HatchStyle.DashedUpwardDiagonal, HatchStyle.DashedVertical, HatchStyle.DiagonalBrick,
      HatchStyle.DiagonalCross, HatchStyle.Divot, HatchStyle.DottedDiamond, HatchStyle.DottedGrid, HatchStyle.ForwardDiagonal,
      HatchStyle.Horizontal, HatchStyle.HorizontalBrick, HatchStyle.LargeCheckerBoard, HatchStyle.LargeConfetti, HatchStyle.LargeGrid,
      HatchStyle.LightDownwardDiagonal, HatchStyle.LightHorizontal, HatchStyle.LightUpwardDiagonal, HatchStyle.LightVertical, HatchStyle.Max,
      HatchStyle.Min, HatchStyle.NarrowHorizontal, HatchStyle.NarrowVertical, HatchStyle.OutlinedDiamond, HatchStyle.Plaid, HatchStyle.Shingle,
      HatchStyle.SmallCheckerBoard, HatchStyle.SmallConfetti, HatchStyle.SmallGrid, HatchStyle.SolidDiamond, HatchStyle.Sphere, HatchStyle.Trellis,
      HatchStyle.Vertical, HatchStyle.Wave, HatchStyle.Weave, HatchStyle.WideDownwardDiagonal, HatchStyle.WideUpwardDiagonal, HatchStyle.ZigZag };


    /// <summary>
    /// Uses the 135 by 35 default size; the bitmap itself is not created until InitBitmap runs.
    /// </summary>
    public EVBENIAAntiBot()
    {
        Width = default_width;
        Height = default_height;
        rnd = new Random();
    }

    /// <summary>
    /// Width and height are not checked here; non-positive values surface when InitBitmap
    /// constructs the Bitmap, which throws ArgumentException.
    /// </summary>
    public EVBENIAAntiBot(int width, int height)
    {
        Width = width;
        Height = height;
        rnd = new Random();
    }

    /// <summary>
    /// Only the first call allocates; changing Width or Height afterwards does not resize an
    /// existing bitmap.
    /// </summary>
    protected void InitBitmap()
    {
        if (result == null)
            result = new Bitmap(Width, Height);
    }



    /// <summary>
    /// Shifts each coordinate by a uniform offset in [-eps, eps); with eps 2, an X of 10 becomes a
    /// value from 8 up to 12.
    /// </summary>
    public PointF Noise(PointF p, double eps)
    {
        p.X = Convert.ToSingle(rnd.NextDouble() * eps * 2 - eps) + p.X;
        p.Y = Convert.ToSingle(rnd.NextDouble() * eps * 2 - eps) + p.Y;
        return p;
    }

    /// <summary>
    /// Y is updated first, so both lines use the original X; when X equals size times pi/2, the
    /// sine is 1 and both coordinates move by amp.
    /// </summary>
    public PointF Wave(PointF p, double amp, double size)
    {
        p.Y = Convert.ToSingle(Math.Sin((p.X) / size) * amp) + p.Y;
        p.X = Convert.ToSingle(Math.Sin((p.X) / size) * amp) + p.X;
        return p;
    }

    /// <summary>
    /// Every mode, including unknown values, falls through to RandomWarpOldStyle; the returned path
    /// is new and the caller disposes it.
    /// </summary>
    public GraphicsPath RandomWarp(GraphicsPath path, WarpStyleEnum mode)
    {
        switch (mode)
        {
            case WarpStyleEnum.oldstyle:
            default:
                return RandomWarpOldStyle(path);
        }
    }

    public enum WarpStyleEnum
    {
        oldstyle
    }

    public GraphicsPath RandomWarpOldStyle(GraphicsPath path)
    {
        //prepare a distortion band
        int num_points = 10;
        PointF[] band_points = new PointF[num_points * 2];
        for (int i = 0; i < num_points; i++)
        {
            band_points[i].X = i * (Width / num_points);
            band_points[i].Y = Height / 2;
        }
        for (int i = num_points; i < num_points * 2; i++)
        {
            band_points[i].X = (i - num_points) * (Width / num_points);
            band_points[i].Y = Height / 2 + 2;
        }

        path.AddLines(band_points);

        double amp = Height * 0.05;
        // Integer division applies: with Height 35, phase lies in [0, 11), and with Width 135,
        // wavesize lies in [16, 49). Wave later receives phase as its amplitude.
        double phase = rnd.NextDouble() * (Height / 3);

        double wavesize = rnd.NextDouble() * (Width / 4) + Width / 8;
        double denominator = Height / 3;

        //copy of the path (as it has only one band for start) :
        PointF[] points = new PointF[path.PointCount];
        byte[] types = new byte[path.PointCount];

        // points and types are sized from the source path but filled by path2's count, so the
        // rotated copy must not hold more points than the source.
        using (GraphicsPath path2 = new GraphicsPath())
        {

            using (GraphicsPathIterator iter = new GraphicsPathIterator(path))
            {

                for (int i = 0; i < iter.SubpathCount; ++i)
                {
                    using (GraphicsPath sub_path = new GraphicsPath())
                    {
                        bool isClosed;
                        iter.NextSubpath(sub_path, out isClosed);
                        using (Matrix sub_path_matrix = new Matrix())
                        {
                            // Each subpath is rotated by a random angle in [-15, 15) degrees about
                            // its own first point and then shifted about i pixels left, so later
                            // figures drift further.
                            sub_path_matrix.RotateAt(Convert.ToSingle(rnd.NextDouble() * 30 - 15),
                                                        sub_path.PathPoints[0]
                                                         );
                            sub_path_matrix.Translate(-1 * i, 0);

                            sub_path.Transform(sub_path_matrix);
                        }
                        path2.AddPath(sub_path, true);
                    }
                }
            }


            for (int i = 0; i < path2.PointCount; i++)
            {
                // Bends every point by the sine of its X, with phase as amplitude and wavesize as
                // divisor; path types are copied unchanged, so curve segments and figure starts
                // survive.
                points[i] = Wave(path2.PathPoints[i], phase, wavesize);
                types[i] = path2.PathTypes[i];
            }

            GraphicsPath path_warp_output = new GraphicsPath(points, types); ;
            return path_warp_output;

        }
    }

    /// <summary>
    /// Example: len 5 might give "04821"; leading zeros stay because the result is a string, and
    /// the same text is drawn and returned.
    /// </summary>
    public string DrawNumbers(int len)
    {
        string abText = GetRandomNumber(len);
        DrawText(abText);
        return abText;
    }

    /// <summary>
    /// Each digit is 0 to 9 from getSecureRandom(10); a len of 0 or less returns an empty string.
    /// </summary>
    public string GetRandomNumber(int len)
    {
        string abText = "";
        for (int i = 0; i < len; i++)
        {
            int r = getSecureRandom(10);
            abText += r.ToString();
        }

        return abText;
    }

    public string GenerateText(int len)
    {
        string abText = GetRandomText(len);
        DrawText(abText);
        return abText;
    }

    /// <summary>
    /// Keeps each character to at most two occurrences by redrawing until a character seen fewer
    /// than twice comes up; after "aa", another 'a' is rejected. len must not exceed twice the
    /// number of distinct characters getRandomChar can return (108 with no case flag), or the loop
    /// never ends.
    /// </summary>
    public string GetRandomText(int len)
    {
        Dictionary<char, int> dictRes = new Dictionary<char, int>();

        string abText = "";
        for (int i = 0; i < len; i++)
        {
            char l = '\0';
            bool bSucces = false;
            while (!bSucces)
            {
                l = getRandomChar();
                if (!dictRes.ContainsKey(l)) { bSucces = true; continue; }
                if (dictRes[l] < 2) bSucces = true;    
            }
            
            abText += l;

            if (!dictRes.ContainsKey(l))
                dictRes.Add(l, 1);
            else
                dictRes[l]++;
        }

        return abText;
    }

    /// <summary>
    /// Picks an index into _validChars and then applies the case flag; case conversion can map two
    /// set members to one character, such as 'A' and 'a'.
    /// </summary>
    private char getRandomChar()
    {
        int rindex = getSecureRandom(_validChars.Length);
        char letter = _validChars[rindex];
        if (_onlyLowerCase)
            letter = letter.ToString().ToLower()[0];
        else if (_onlyUpperCase)
            letter = letter.ToString().ToUpper()[0];
        return letter;
    }

    /// <summary>
    /// Reads four secure random bytes as an unsigned 32-bit value and reduces it modulo maxValue,
    /// giving 0 to maxValue - 1; maxValue 0 would throw DivideByZeroException.
    /// </summary>
    private int getSecureRandom(int maxValue)
    {
        byte[] buffer = new byte[4];
        secureRnd.GetBytes(buffer);
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
    }

    /// <summary>
    /// Creates the bitmap if needed, fits a Verdana pixel size to the text and repaints the whole
    /// bitmap, so a second call replaces the previous picture; only the fitted font's Size and the
    /// measured textSize are passed on.
    /// </summary>
    public void DrawText(string aText)
    {
        
        InitBitmap();
        Graphics graphics = Graphics.FromImage(result);

        Font myFont = getAdjustedFont(aText, graphics, out SizeF textSize);
        SizeF estSize = textSize;
        int oldWidth = Convert.ToInt32(estSize.Width);
        int  oldHeight = Convert.ToInt32(estSize.Height);
        drawTextOnBitmapNew(aText, graphics, myFont.Size, result.Width, result.Height, textSize);
        graphics.Dispose();

    }

    private void drawTextOnBitmap(string aText, Graphics graphics, Font font, int width, int height)
    {
        int x = Convert.ToInt32(Math.Abs(width - Width) * rnd.NextDouble());
        int y = Convert.ToInt32(Math.Abs(height - Height) * rnd.NextDouble());



        using (GraphicsPath path = new GraphicsPath(FillMode.Alternate))
        {
            path.AddString(aText, font.FontFamily, 0, font.Size, new Point(x, y), StringFormat.GenericDefault);
            font.Dispose();
            using (GraphicsPath wpath = RandomWarp(path, WarpStyleEnum.oldstyle))
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                var rect = new Rectangle(0, 0, Width, Height);
                using (Brush backgroundBrush = new LinearGradientBrush(rect, Color.White, Color.LightGray, 0F))
                {
                    graphics.FillRectangle(backgroundBrush, rect);
                }
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.FillPath(Brushes.Black, wpath);
            }
        }
    }

    /// <summary>
    /// Starts at Height pixels and rescales by the larger of the width and height overflow ratios.
    /// It stops when the change is under 0.1, the text fits, the rounded size repeats or 10 tries
    /// pass. Example in 135 by 35: size 35 measuring 175 by 40 gives ratios 1.30 and 1.14, so the
    /// next try is 27. The returned font is the last one measured, so it matches textSize; text
    /// that fits at once keeps the Height-sized font.
    /// </summary>
    private Font getAdjustedFont(string aText, Graphics g, out SizeF textSize)
    {
        int fontsize = Height;
        int fontcounter = 0;
        int oldFontsize = fontsize;
        Font font;

        do
        {
            oldFontsize = fontsize;
            font = new Font("Verdana", fontsize, GraphicsUnit.Pixel);
            fontcounter++;
            textSize = g.MeasureString(aText, font);
            float wXperc = textSize.Width / Width;
            float hXperc = textSize.Height / Height;
            float newFontSize = fontsize / Math.Max(wXperc, hXperc);
            if (Math.Abs(fontsize - newFontSize) < 0.1)
            {
                fontsize = (int)Math.Round(newFontSize);
                break;
            }
            fontsize = (int)Math.Round(newFontSize);
        } while ((textSize.Width > Width || textSize.Height > Height) && fontsize != oldFontsize && fontcounter < 10);

        return font;
    }

    private void drawTextOnBitmapNew(string aText, Graphics graphics, float maxFontSize, int width, int height, SizeF textSize)
    {
        // The hatch takes its foreground from 120 to 219 and its background from 220 to 254 per
        // channel, both opaque, so it hides anything drawn before.
        var rect = new RectangleF(0, 0, width, height);
        using (Brush backgroundBrush = 
            new HatchBrush(aHatchStyles[rnd.Next(aHatchStyles.Length - 1)], 
                getRndColor(120, 220),
                getRndColor(220, 255)))
        {
            graphics.FillRectangle(backgroundBrush, rect);
        }

        //Draw some ellipsis noise:
        for (int i = 0; i < 10; i++)
        {
            // Alpha 100 keeps the ten ellipses translucent; each is 10 to 29 px wide and 5 to 14
            // px tall at a random spot and may run past the bitmap's edge.
            var randomColor = Color.FromArgb(100, getRndColor(80, 200));
            using (Brush backgroundBrush = new SolidBrush(randomColor))
            {
                Point location = new Point(rnd.Next(0, width), rnd.Next(0, height));
                Size size = new Size(rnd.Next(10, 30), rnd.Next(5, 15));
                Rectangle rct = new Rectangle(location, size);
                graphics.FillEllipse(backgroundBrush, rct);
            }
        }

        int cntrLets = aText.Length;
        using (StringFormat stringFormat = new StringFormat())
        {
            stringFormat.Alignment = StringAlignment.Near;

            using (Matrix mtrxRotate = new Matrix())
            {
                    
                //Calculates Char base position:
                int baseX = (int)Math.Round((width - textSize.Width) / 2f * 0.7);

                int oldX = 0;
                float oldChrSz = 0;
                int nmbrOls = 0;
                for (int i = 0; i <= aText.Length - 1; i++)
                {
                    mtrxRotate.Reset();

                    // baseX centres the measured text and pulls it 30% toward the left: width 135
                    // and text width 120 give round(7.5 * 0.7) = 5. Steps are integer shares of
                    // 1.2 times the text width over length plus one: 144 / 6 = 24 for 5
                    // characters, giving 5, 29, 53, 77 and 101. Each is then kept at least 70% of
                    // the previous width past the previous X.
                    int xPlus =  
                        baseX + 
                        (int)(textSize.Width * 1.2) / (cntrLets + 1) 
                        * i;
                    if (xPlus < oldX + Math.Round(oldChrSz * 0.7f)) 
                        xPlus = (int)(oldX + Math.Round(oldChrSz * 0.7f));
                    // height / 2 is integer division: height 35 and text height 30 give 17 - 15 =
                    // 2.
                    int yPlus = (int)Math.Round((height / 2 - textSize.Height / 2f));
                    // The angle is -12 to 9 degrees around the character's start point; the matrix
                    // is reset each round and the graphics transform after each character, so
                    // rotations never add up.
                    float angleCompensation = (float)rnd.Next(-12, 10);
                    mtrxRotate.RotateAt(angleCompensation, new PointF(xPlus, yPlus));
                    graphics.Transform = mtrxRotate;

                    //Find random FontSize
                    float currFontSize = (
                            (aFontEmSizes[rnd.Next(aFontEmSizes.Length - 1)] / 30) * maxFontSize
                            );
                    string c = aText.Substring(i, 1);
                    // Lowercase letters in _problematicSmallChars get the 23/30 share and
                    // uppercase ones in _problematicUpperChars the 30/30 share, replacing the
                    // random pick.
                    if (isProblematicSmallChar(c[0])) currFontSize = (aFontEmSizes[0] / 30) * maxFontSize;
                    else if (isProblematicUpperChar(c[0])) currFontSize = (aFontEmSizes[aFontEmSizes.Length - 1] / 30) * maxFontSize;

                    // Vertical jitter runs from 0 to round(0.3 * yPlus): yPlus 2 gives 0 or 1 px.
                    double part = yPlus * 0.3;
                    float whereToDraw = (float)Math.Round(part * rnd.NextDouble()); //ret [0, part]

                    // Each channel is 50 to 149; the color's brightness feeds the outline rule
                    // below.
                    Color charColor = getRndColor(50, 150);
                    float charBrightness = charColor.GetBrightness(); 

                    using (Font f = new Font(aFontNames[rnd.Next(aFontNames.Length - 1)],
                                            currFontSize,
                                            aFontStyles[rnd.Next(aFontStyles.Length - 1)]))
                    {
                        // The measured width becomes oldChrSz, which the next character's spacing
                        // checks use.
                        float sz = graphics.MeasureString(c, f).Width;

                        //calculate positions
                        if (i == 0 && angleCompensation > 0)
                            xPlus = xPlus - (int)Math.Round(sz * 0.3f); //first char may go outside its borders
                        // A character placed more than 1.25 previous widths past the previous one
                        // is pulled back by a quarter of that width.
                        if (i > 0 &&
                            (xPlus > oldX + 1.25f * oldChrSz)
                            ) //letters should not overlap too much
                        {
                            xPlus = xPlus - (int)Math.Round(oldChrSz * 0.25f);
                        }
                        // A character is outlined instead of filled only on a 1-in-5 roll, when
                        // its brightness is at most 0.5 and no earlier character was outlined, so
                        // each image has at most one outlined character.
                        bool fill = rnd.Next(0, 5) == 0 && nmbrOls <= 0 && charBrightness <= 0.5f ? false : true;
                        
                        if(fill)
                            using (SolidBrush wordBrush = new SolidBrush(charColor))
                            {
                                graphics.DrawString(c,
                                                f,
                                                wordBrush,
                                                xPlus,
                                                yPlus + (int)Math.Round(whereToDraw)
                                            );
                            }
                        else
                        {
                            nmbrOls++;
                            // The Font size is in points, while AddString takes the size in world
                            // units, so multiplying by 96/72 converts points to pixels at 96 per
                            // inch; the pen width is 0.7 to 2.2.
                            currFontSize = currFontSize * 96 / 72;
                            float size = 0.7f + Convert.ToSingle(rnd.NextDouble()) * 1.5f;
                                using (GraphicsPath gp = new GraphicsPath())
                                    {                                
                                    gp.AddString(c, f.FontFamily, (int)f.Style, 
                                                 currFontSize, 
                                                 new Point(xPlus, yPlus + (int)Math.Round(whereToDraw)),
                                                 stringFormat);
                                    using (Pen pen = new Pen(charColor, size))
                                    {
                                           graphics.DrawPath(pen, gp);
                                    }
                                }



                        }

                        oldChrSz = sz;
                    }
                    graphics.ResetTransform();
                    // oldX takes the final adjusted X, so the next character's spacing rules
                    // measure from where this one was drawn.
                    oldX = xPlus;
                }
            }
        }

    }

    private bool isProblematicSmallChar(char letter)
    {
        int idx = Array.IndexOf(_problematicSmallChars, letter);
        return (idx != -1);
    }

    private bool isProblematicUpperChar(char letter)
    {
        int idx = Array.IndexOf(_problematicUpperChars, letter);
        return (idx != -1);
    }

    /// <summary>
    /// Random.Next excludes the upper bound, so getRndColor(50, 150) gives channels from 50 to 149;
    /// the colors are fully opaque.
    /// </summary>
    private Color getRndColor(int from, int to)
    {
        return Color.FromArgb(rnd.Next(from, to), rnd.Next(from, to), rnd.Next(from, to));
    }


    /// <summary>
    /// Per-instance System.Random for all layout and decoration choices, created in each
    /// constructor.
    /// </summary>
    private Random rnd;
    /// <summary>
    /// Returns the ticket's UserData when the string decrypts to a ticket that has not expired. A
    /// null ticket, an expired one, ArgumentException or FormatException all give null, which the
    /// handlers treat like a missing challenge; other exceptions reach the caller.
    /// </summary>
    public string Decrypt(string challenge)
    {
        try
        {
            // verify valid challenge
            FormsAuthenticationTicket formsAuthenticationTicket = FormsAuthentication.Decrypt(challenge);
            if (formsAuthenticationTicket != null && !formsAuthenticationTicket.Expired)
                return formsAuthenticationTicket.UserData;
        }
        catch (ArgumentException)
        {
            // invalid challenges are treated as invalid captcha attempts
        }
        catch (FormatException)
        {
            // Mono decodes the ticket as Base64 and reports a malformed challenge this way
        }
        return null;
    }

    /// <summary>
    /// Wraps content as the UserData of a non-persistent version-1 ticket named with the client
    /// address and expiring 30 minutes after issue. It reads HttpContext.Current, so it needs a
    /// live request; Decrypt returns the content until expiry.
    /// </summary>
    public string Encrypt(string content)
    {
        // store data in a forms authentication cookie (like viewstate calculation)
        FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, HttpContext.Current.Request.UserHostAddress, DateTime.Now, DateTime.Now.AddMinutes(30), false, content);
        return FormsAuthentication.Encrypt(ticket);
    }

    /// <summary>
    /// Null until a draw method has run InitBitmap; it returns the instance's own bitmap, so
    /// disposing it ends this instance's use.
    /// </summary>
    public Bitmap Result
    {
        get { return result; }
    }

}
