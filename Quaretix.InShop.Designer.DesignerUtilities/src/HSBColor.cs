/*
 * Represents a colour both as 0–255 RGB channels with alpha and as hue in degrees (0–360) with
 * saturation and brightness (0–100), and keeps the two forms in step. Each HSB setter calls
 * recalcRGB, while the Color constructor fills the channels and calls recalcHSB. Static helpers
 * build such a colour from a Color, change its brightness and return the result. The internal
 * methods compare colours by hue, or test whether a colour lies on the straight RGB line between
 * two end colours. They also re-map a colour when a palette's main colour is replaced, by shifting
 * its hue or by keeping its position along a gradient.
 */
using System;
using System.Linq;
using System.Drawing;


namespace Quaretix.InShop.Designer.DesignerUtilities
{
  public class HSBColor
  {
    private double _h;
    private double _s;
    private double _b;


    /// <summary>
    /// Writing these channels directly leaves the HSB fields unchanged; changeMainGradientColor
    /// calls recalcHSB after it writes them.
    /// </summary>
    public int R;
    public int G;
    public int B;


    public double Hue
    {
      set
      {
        // Only one turn is added or removed, so -30 becomes 330 and 400 becomes 40.
        _h = value;
        if (_h < 0) _h += 360;
        if (_h > 360) _h -= 360;
        recalcRGB();
      }
      get
      {
        return _h;
      }

    }

    public double Saturation
    {
      set
      {
        _s = value;
        recalcRGB();
      }
      get
      {
        return _s;
      }
    }

    public double Brightness
    {
      set
      {
        _b = value;
        recalcRGB();
      }
      get
      {
        return _b;
      }
    }

    public int A = 255;


    public HSBColor(Color rgb)
    {
      this.R = rgb.R;
      this.G = rgb.G;
      this.B = rgb.B;
      this.A = rgb.A;

      recalcHSB();
    }

    public HSBColor(HSBColor hsb)
    {
      // The HSB fields are copied and the channels rebuilt from them, so the copy never shares its
      // channel values with the source.
      this._h = hsb._h;
      this._s = hsb._s;
      this._b = hsb._b;
      recalcRGB();
      this.A = hsb.A;
    }

    public static Color adjustBrightness(Color color, int level)
    {
      HSBColor hsb = new HSBColor(color);
      // Brightness is scaled to 0–1. A positive level moves it that percentage of the way towards
      // 1 and a negative level that percentage towards 0. For example, with brightness 40 and
      // level 50, r = 0.6 * 50 / 100 = 0.3 and k = 0.7, giving 70; with level -50, r = -0.2,
      // giving 20.
      double br = hsb.Brightness / 100;
      double k = br;
      if (level > 0)
      {
        double r = ((1 - br) * level) / 100;
        k = br + r;
      }
      else
      {
        double r = ((br) * level) / 100;
        k = br + r;
      }

      hsb.Brightness = k * 100;
      return hsb.RGB;
    }
    public static Color invertBrightness(Color color)
    {
      HSBColor hsb = new HSBColor(color);
      // Brightness is mirrored around 50, so 30 becomes 70, while hue and saturation are kept.
      double oldb = 100 - hsb.Brightness;
      hsb.Brightness = oldb;
      return hsb.RGB;
    }

    public override string ToString()
    {
      return "H:" + Math.Round(_h) + ",S:" + Math.Round(_s) + ",B:" + Math.Round(_b);
    }

    public Color RGB {
      get
      {
        return Color.FromArgb(A,R, G, B);
      }
    }

    public bool isEquiv(HSBColor other)
    {
      // Exact comparison of the double values; even a tiny rounding difference makes two colours
      // unequal.
      return (other.Hue == this._h)&&(other._s == this._s)&&(other._b == this._b);
    }
    public bool isNearEquiv(HSBColor other)
    {
      // The values are truncated before comparing, so hues 10.2 and 10.9 match but 10.9 and 11.0
      // do not.
      return ((int)other.Hue == (int)this._h) && ((int)other._s == (int)this._s) && ((int)other._b == (int)this._b);
    }
    public bool isSimilarHue(HSBColor other, double maxDif)
    {
      bool ret = other.Hue == this._h ;
      double th = this._h;
      double ho = other._h;
      // Near the 0/360 seam, one hue is moved down by a full turn so the gap is measured across
      // the seam. For example, with this hue 355, other hue 3 and maxDif 10, th becomes -5 and the
      // difference is 8, so the hues count as similar.
      if ((ho > 360- maxDif)&&(th < maxDif))
      {
        ho -= 360;
      }
      else
      if ((th > 360 - maxDif) && (ho < maxDif))
      {
        th -= 360;
      }
      
      double dif = Math.Abs(th - ho);
      ret = ret || dif < maxDif;
     return ret;

    }

    /// <summary>
    /// Builds uppercase hex digits from the last digit forward and pads the result to at least two
    /// characters. For example, 10 gives "A", padded to "0A", and 255 gives "FF".
    /// </summary>
    public static string IntToHex(int number)
    {
      if (number == 0) return "00";
 
      string Hex = "";
      int decNumber = number;
 
      while (decNumber > 0)
      {
        byte Remainder = (byte)(decNumber % 16);
        decNumber = (decNumber / 16);
        if (Remainder < 10)
          Remainder += 48;       // Convert to ASCII character for 0-9
        else
          Remainder += 65 - 10;  // Convert to ASC char for A-F (hex digit > 9)
 
        char HexChar = Convert.ToChar(Remainder);
        Hex = HexChar + Hex;
      }
      if (Hex.Length <= 1) Hex = "0" + Hex;
      return Hex;
    }

    


    private void recalcRGB()
    {
          // All three values are scaled to 0–1. The hue is split into six 60-degree sectors (oc),
          // with f, g and w as the lowest, falling and rising channel values within that sector.
          float s = (float)_s / 100f;
          float b = (float)_b / 100f;
          float h = (float)_h / 360f;

          if (s == 0)
          {
              R = (int)Math.Round(b * 255.0);
              G = (int)Math.Round(b * 255.0);
              B = (int)Math.Round(b * 255.0);
          }

          else
          {
              float hh = h*6;
              // A hue of exactly 360 lands in sector 0, the same as 0.
              if (hh == 6) hh = 0;
              int oc = (int) hh;
              float f =  b * (1 - s);
              float g = ( b * (1 - s * (hh - oc)));
              float w = (float)(b * (1 - s * (1 - (hh - oc))));

              float r, gg, bb;
              // For example, with H 120, S 100 and B 100, hh is 2 and oc is 2 with no fraction, so
              // r = 0, gg = 1 and bb = 0, giving (0, 255, 0).
              if (oc == 0)
              {
                  r = b;
                  gg = w;
                  bb = f;
              }
              else
              if (oc == 1)
              {
                  r = g;
                  gg = b;
                  bb = f;
              }
              else
              if (oc == 2)
              {
                  r = f;
                  gg = b;
                  bb = w;
              }
              else
              if (oc == 3)
              {
                  r = f;
                  gg = g;
                  bb = b;
              }
              else
              if (oc == 4)
              {
                  r = w;
                  gg = f;
                  bb = b;
              }
              else
              {
                  r = b;
                  gg = f;
                  bb = g;
              }

              // Channels are rounded, so an RGB to HSB to RGB round trip gives the colour back.
              R = (int)Math.Round(r * 255);
              G = (int)Math.Round(gg * 255);
              B = (int)Math.Round(bb * 255);   
          }

        // The channels are clamped to 0–255, which keeps Color.FromArgb in range when saturation
        // or brightness has been set outside 0–100.
        if (R > 255) R = 255;
        if (G > 255) G = 255;
        if (B > 255) B = 255;

        if (R < 0) R = 0;
        if (G < 0) G = 0;
        if (B < 0) B = 0;

    }


    public double GrayLevel
    {
      get
      {
        return getGrayLevel();
      }
    }

    private double getGrayLevel()
    {
      // The result is the larger of the colour's unsaturation and darkness. For example, S 20 and
      // B 90 give max(80, 10) = 80; changeHueByMainColor treats values above 70 as near-gray.
      double s = 100 - this._s; 
      double b = 100 - this._b;
      return Math.Max(s, b);
    }


    private int min(int a, int b)
    {
        if (a > b) return b;
        else return a;
    }

    private float min(float a, float b)
    {
        if (a > b) return b;
        else return a;
    }

    private int max(int a, int b)
    {
        if (b > a) return b;
        else return a;
    }

    private float max(float a, float b)
    {
        if (b > a) return b;
        else return a;
    }

    /// <summary>
    /// The three-value forms nest the two-value ones; on ties, the first argument is returned.
    /// </summary>
    private int min(int a, int b, int c)
    {
        return min(a, min(b, c));
    }

    private float min(float a, float b, float c)
    {
        return min(a, min(b, c));
    }

    private int max(int a, int b, int c)
    {
        return max(a, max(b, c));
    }

    private float max(float a, float b, float c)
    {
        return max(a, max(b, c));
    }

    private void recalcHSB()
    {

      float r = (float)R / 255;       //RGB from 0 to 255
      float g = (float)G / 255;
      float b = (float)B / 255;

      float min = this.min(r, g, b);    //Min. value of RGB
      float max = this.max(r, g, b);    //Max. value of RGB
      float deltaMax =  max - min;
      // Brightness is the largest channel and saturation is the spread divided by that channel.
      // Grays have no spread and get hue 0.
      this._b = max * 100.0;

      if(deltaMax == 0)
      {
          this._h = 0;
          this._s = 0;
      }
      else
      {
          this._s = (deltaMax / max) * 100.0;

          float p = max;
          float dM = deltaMax;

          // Each term measures how far a channel falls below the maximum. The hue is taken
          // relative to the sector of the largest channel. For example, for pure red (1, 0, 0),
          // huw = hub = 0.667, so H = 0. For pure green (0, 1, 0), H = (1/3 + 0.667 - 0.667) * 360
          // = 120.
          float hue = ((p - r) / 6 + dM / 2) / dM;
          float huw = ((p - g) / 6 + dM / 2) / dM;
          float hub = ((p - b) / 6 + dM / 2) / dM;


          if (r == max) this._h = (hub - huw) * 360.0;
          else if (g == max) this._h = (0.3333333333333333 + hue - hub) * 360;
          else if (b == max) this._h = (0.6666666666666666 + huw - hue) * 360;
          

          if (this._h < 0) this._h += 360;
          if (this._h > 360) this._h -= 360;
      }

    }

    internal double Avg(double c1, double c2)
    {
      return (c1 + c2) / 2;
    }

	  internal bool isGradientOf(HSBColor c1, HSBColor c2)
	  {
		  // Each channel's step is divided by 1000, so rr, rg and rb become this colour's position
		  // along that channel in thousandths. For example, with c1 R 0, c2 R 200 and this R 100,
		  // r = 0.2 and rr = 500. Channels equal in both end colours are left out of the ratio
		  // checks.
		  double r = (c2.R - c1.R) / 1000.0;
		  double g = (c2.G - c1.G) / 1000.0;
		  double b = (c2.B - c1.B) / 1000.0;
          double rr = 0;
          if (r != 0) rr = (this.R - c1.R) / r;
          double rg = 0;
          if (g != 0) rg = (this.G - c1.G) / g;
		  double rb = 0;
		  if(b != 0) rb = (this.B - c1.B)/b;

          double rgr = (r == 0 || g == 0) ? 0 : Math.Abs((rr - rg) / Avg(rr, rg));
          double rbr = (r == 0 || b == 0) ? 0 : Math.Abs((rr - rb) / Avg(rr, rb));
          double gbr = (g == 0 || b == 0) ? 0 : Math.Abs((rg - rb) / Avg(rg, rb));

          // The positions of the channels that differ between the end colours must agree within
          // 10% of their average, and every channel must lie between the end colours.
          bool ret = rgr < 0.1 && rbr < 0.1 && gbr < 0.1;
          
          ret = ret && this.R <= Math.Max(c1.R, c2.R) && this.R >= Math.Min(c1.R, c2.R);
          ret = ret && this.G <= Math.Max(c1.G, c2.G) && this.G >= Math.Min(c1.G, c2.G);
          ret = ret && this.B <= Math.Max(c1.B, c2.B) && this.B >= Math.Min(c1.B, c2.B);

          return ret;

	  }

	  internal bool changeHueByMainColor(HSBColor oldMainColor, HSBColor newMainColor, double hueTolerance, double shiftFactor, bool changeBrightness, bool changeSaturation)
	  {
          double br = 1;
          double sr = 1;

          // Ratios of the new main colour's brightness and saturation to the old one's; they stay
          // 1 when the old value is zero.
          if (oldMainColor.Brightness != 0) br = newMainColor.Brightness / oldMainColor.Brightness;
          if (oldMainColor.Saturation != 0) sr = newMainColor.Saturation / oldMainColor.Saturation;

          if (this.isSimilarHue(oldMainColor, hueTolerance))
          {
              // The colour keeps its hue offset from the main colour, and the Hue setter wraps the
              // sum.
              double dif = this.Hue - oldMainColor.Hue;
              this.Hue = newMainColor.Hue + dif;

              if (changeBrightness)
              {
                  double f = 1;
                  if(this.GrayLevel > 70)
                  {
                      
                      // For near-gray colours the brightness change is damped by the square of the
                      // distance from full gray. For example, GrayLevel 85 gives f = 0.25, so a
                      // ratio of 2 becomes 1.25.
                      f = (100 - this.GrayLevel) / 30;
                      f *= f;
                      br = 1 + f * (br - 1);
                  }

                  this.Brightness *= br;
              }
              if (changeSaturation)
              {
                  this.Saturation *= sr;
              }
              return true;
          }
          else
              return false;
      }

    internal bool isGradientOf(HSBColor mainColor, HSBColor[] nextMainColors, out HSBColor secondColor)
    {
      // Returns the first candidate that forms a gradient with mainColor; an empty array gives
      // false and null.
      foreach (HSBColor nmc in nextMainColors)
      {
        if(this.isGradientOf(mainColor,nmc))
        {
          secondColor = nmc;
          return true;
        }
      }
      secondColor = null;
      return false;
    }


    internal bool isGradientOf(HSBColor mainColor, HSBColor[] nextMainColors, out HSBColor firstColor, out HSBColor secondColor)
    {
      
      // When nothing matches, firstColor is null if any variant search ran, or mainColor when the
      // array is empty.
      firstColor = mainColor;
      foreach (HSBColor nmc in nextMainColors)
      {
        if (this.isGradientOf(mainColor, nmc))
        {
          firstColor = mainColor;
          secondColor = nmc;
          return true;
        }


        if(this.isGradientOfVariant(mainColor,nmc,out firstColor))
        {
          secondColor = nmc;
          return true;
        }
      }
      secondColor = null;
      return false;
    }

    internal bool isGradientOfVariant(HSBColor mainColor1, HSBColor mainColor2, out HSBColor firstColor)
    {
      // Keeps mainColor1's hue and tries brightness and saturation from 3 to 99 in steps of 3,
      // brightness in the outer loop, which makes at most 33 × 33 checks. The first hit is
      // returned as the test object itself.
      HSBColor test = new HSBColor(mainColor1);
      for (double b = 3; b < 100; b += 3)
      {
        for (double s = 3; s < 100; s += 3)
        {
          test.Brightness = b;
          test.Saturation = s;
          if(this.isGradientOf(test, mainColor2))
          {
            firstColor = test;
            return true;
          }
        }
      }
      firstColor = null;
      return false;
    }

    internal bool changeMainGradientColor(HSBColor oldMainColor, HSBColor secondMainColor, HSBColor newMainColor, double hueTolerance)
    {
      HSBColor omc = oldMainColor;
      HSBColor smc = secondMainColor;
      HSBColor nmc = newMainColor;

      // This colour's thousandths position along the old-to-second line on each channel is applied
      // to the new-to-second line. For example, with old R 0, second R 200 and this R 100, rr =
      // 500; with new R 100, nr = 0.1 and Rc = 150. A channel that does not differ between the old
      // and second colours gets rr = 0 and so takes the new main colour's value.
      double r = (smc.R - omc.R) / 1000.0;
      double g = (smc.G - omc.G) / 1000.0;
      double b = (smc.B - omc.B) / 1000.0;

	  double nr = (smc.R - nmc.R) / 1000.0;
	  double ng = (smc.G - nmc.G) / 1000.0;
	  double nb = (smc.B - nmc.B) / 1000.0;

      double rr = 0;
      if (r != 0) rr = (this.R - omc.R) / r;
      double rg = 0;
      if (g != 0) rg = (this.G - omc.G) / g;
      double rb = 0;
      if (b != 0) rb = (this.B - omc.B) / b;


	  double Rc = newMainColor.R + rr * nr;
	  double Gc = newMainColor.G + rg * ng;
	  double Bc = newMainColor.B + rb * nb;

	  // The channel values are truncated toward zero, not rounded.
	  this.R = (int)Rc;
	  this.G = (int)Gc;
	  this.B = (int)Bc;


	  this.recalcHSB();

	


      return true;



    }


  }


  public enum SortMode { Ascending, Descending };
}
