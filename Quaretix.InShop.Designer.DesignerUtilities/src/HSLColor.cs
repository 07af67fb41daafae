using System;
using System.Drawing;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  /// <summary>
  /// Stores hue in degrees 0-360 and saturation and lightness in percent 0-100; the RGB fields are
  /// recomputed whenever a property setter runs.
  /// </summary>
  public class HSLColor
  {
    private double _h, _s, _l;
    //pridano jako public for speed 
    public int R, G, B;

    public double Hue {
      get { return _h; }
      set {
        _h = value;
        // Wraps only once, so a value like 725 stays above 360.
        if (_h < 0) _h += 360;
        if (_h > 360) _h -= 360;
        recalcRGB();
      }
    }

    public double Saturation {
      get { return _s; }
      set {
        _s = value;
        recalcRGB();
      }
    }

    public double Lightness {
      get { return _l; }
      set {
        _l = value;
        recalcRGB();
      }
    }

    public int A = 255;

    public HSLColor(Color rgb)
    {
      this.R = rgb.R;
      this.G = rgb.G;
      this.B = rgb.B;
      this.A = rgb.A;
      recalcHSL();
    }

    /// <summary>
    /// Copies HSL and derives RGB from it, so a colour whose RGB fields were set directly is copied
    /// by its HSL values.
    /// </summary>
    public HSLColor(HSLColor hsb)
    {
      this._h = hsb._h;
      this._s = hsb._s;
      this._l = hsb._l;
      recalcRGB();
      this.A = hsb.A;
    }

    public static Color adjustLightness(Color color, int level)
    {
      HSLColor hslIn = new HSLColor(color);
      // Scales lightness to 0-1; a positive level moves it that percent towards white, a negative
      // one towards black. E.g. 40 with level 50 gives 0.4 + 0.6*0.5 = 0.7.
      double valueIn = hslIn.Lightness / 100;

      double valueOut = valueIn;
      if (level > 0)
      {
        double diff = (1- valueIn) * level / 100;
        valueOut = valueIn + diff;
      }
      else
      {
        double diff = valueIn * level / 100;
        valueOut = valueIn + diff;
      }
      //pokud min nezmenil melo by se vratit to same
      hslIn.Lightness = valueOut * 100;
      return hslIn.RGB;
    }

    /// <summary>
    /// Uses the HSB model, not HSL, so the brightness value is mirrored around 50.
    /// </summary>
    public static Color invertBrightness(Color color)
    {
      HSBColor hsbIn = new HSBColor(color);
      double valueIn = hsbIn.Brightness;

      double valueOut = 100-valueIn;
      hsbIn.Brightness = valueOut;
      return hsbIn.RGB;
    }

    public override string ToString()
    {
      return "H:" + Math.Round(this._h) + ",S:" + Math.Round(this._s) + ",L:" + Math.Round(this._l);
    }

    public Color RGB
    {
      get
      {
        return Color.FromArgb(this.A, this.R, this.G, this.B);
      }
    }

    public bool isEquiv(HSLColor other)
    {
      // Exact comparison of doubles, so values that differ only by rounding are not equivalent.
      return other.Hue == this._h && other._s == this._s && other._l == this._l;
    }

    public bool isNearEquiv(HSLColor other)
    {
      return (int)other.Hue == (int)this._h && (int)other._s== (int)this._s && (int)other._l == (int)this._l;
    }

    /// <summary>
    /// Test if the other color is similar to this color as Hue property - range of deflection is in maxDif,
    /// where maxDif is between 0.0001 - 180 , degree on circle of hue in the HLS coorinate system is between (0-360)
    /// </summary>
    /// <param name="other"></param>
    /// <param name="maxDif"></param>
    /// <returns></returns>
    public bool isSimilarHue(HSLColor other, double maxDif)
    {
      bool result = other.Hue == this._h;
      double thisHue = this._h;
      double otherHue = other._h;
      // Handles the wrap at 0/360: with maxDif 10, hues 355 and 3 become -5 and 3, a difference of
      // 8.
      if ((otherHue > 360 - maxDif) && thisHue < maxDif)
      {
        otherHue = otherHue - 360;
      }
      else if ((thisHue > 360 - maxDif) && otherHue < maxDif)
      {
        thisHue = thisHue - 360;
      }

      double dif = Math.Abs(thisHue - otherHue);
      result = result || dif < maxDif;
      return result;
    }

    /// <summary>
    /// Builds upper-case hex digits, padded to at least two; negative numbers give an empty string
    /// before padding, which becomes "0".
    /// </summary>
    public static string IntToHex(int number) {
      string result = "";
      // loop: count first remainder, divide number by 16
      //   next loop: count 2. remainder, divide number by 16 etc.
      if (number == 0) return "00";
      for (int remainder = number; remainder > 0; remainder = remainder / 16)
      {
        // remainder is between 0 - 0xF ( 0 - 15)
        byte rem = (byte)(remainder % 16);
        if (rem < 10) 
          {
            rem += 48; // 0 = 48 ascii ..., 9 =57 ascii )
          }
        else
            {
                rem = (byte) (rem+65-10); //Ascii 10 = A,...,F = 70 ascii
                //dalsi cislice zacatku cislem - pridavam zleva
        }
        char argb = System.Convert.ToChar(rem);
          result = argb + result;
      }
      if (result.Length<=1) result ="0" + result;
        return result;
    }

    /// <summary>
    /// Standard HSL helper: t is the hue fraction shifted by a third per channel and wrapped into
    /// 0-1.
    /// </summary>
    private float hue2rgb(float p, float q, float t) {
      if (t < 0) t += 1;
      if (t > 1) t -= 1;
      if (t < 0.166666666666666667f) return p + (q - p) * 6 * t;
      if (t < 0.5f) return q;
      if (t < 0.666666666666666667f) return p + (q - p) * (0.666666666666666667f - t) * 6;
      return p;
    }

    /// <summary>
    /// Recaulaculates RGB values from current HSL values
    /// </summary>

    private void recalcRGB() {
      // The names are swapped: hh holds saturation and ss lightness, both as 0-1.
      float hh = (float) this._s / 100;
      float ss = (float) this._l / 100;
      float hh1 = (float)_h / 360;
    //value _h  between 0-360, hh1 between 0-1
      if (hh == 0) {
        this.R = (int) Math.Round(ss * 255);
        this.G = (int) Math.Round(ss * 255);
        this.B = (int) Math.Round(ss * 255);
      } else {
        // t2 is the upper and t1 the lower channel value; lightness 0.5 with saturation 1 gives t2
        // 1 and t1 0, a pure hue.
        float t2 =  ss < 0.5f ? ss * (1 + hh)  : ss + hh - ss * hh;
        float t1 = 2 * ss - t2;
        float rr = hue2rgb(t1, t2, hh1 + 0.333333333333333f);
        float gg = hue2rgb(t1, t2, hh1);
        float bb = hue2rgb(t1, t2, hh1 - 0.333333333333333f);
                this.R = (int)Math.Round(rr * 255);
        this.G = (int)Math.Round(gg * 255);
        this.B = (int)Math.Round(bb * 255);
      }
      //mozna by to pridelavalo moc casu, kontroluji, zda pokud se nejak zaokrouhli back ve vyse tazenem vypoctu nevrazi < 0/ > 255)
      if (this.R > 255) this.R = 255;
      if (this.G > 255) this.G = 255;
      if (this.B > 255) this.B = 255;
      if (this.R < 0) this.R = 0;
      if (this.G < 0) this.G = 0;
      if (this.B < 0) this.B = 0;
    }

    public double GrayLevel
    {
      get { return getGrayLevel(); }
    }

    //Vracim procenta cernosti
    private double getGrayLevel()
    {
      //Pouzivaji se nasycennost a jas
      // procento nasyc
      double sat = 100 - this._s;
      // procento jasu
      double light = 100 - this._l;

      // The larger of missing saturation and missing lightness, in percent; white with saturation
      // 0 gives 100.
      return Math.Max(sat,light);
    }

    //Funkce - nevidel jsem nekde v nejake knihovne
    private int min(int a, int b) { if (a > b) return b; else return a; }
    private float min(float a, float b) { if (a > b) return b; else return a; }
    private int max(int a, int b) { if (b > a) return b; else return a; }
    private float max(float a, float b) { if (b > a) return b; else return a; }
    private int min(int a, int b, int c) { return min(a, min(b, c)); }
    private float min(float a, float b, float c) { return min(a, min(b, c)); }
    private int max(int a, int b, int c) { return max(a, max(b, c)); }
    private float max(float a, float b, float c) { return max(a, max(b, c)); }

    /// <summary>
    /// recalculates HSL value from RGP values
    /// </summary>

    private void recalcHSL() {
     
      float rr = (float)this.R / 255;
      float gg = (float)this.G / 255;
      float bb = (float)this.B / 255;
      //Min between RGB
      float minc = min(rr, gg, bb); // Get the min of the given RGB values
        //Max betweeb RGB
      float maxc = max(rr, gg, bb); // Get the max of the given RGB values
      //chromatickej stred
      float d = maxc - minc; // Get the chrominance value(basically the distance from gray measured against luminance; this is NOT hue)
      //prumer means od Min, max Jasu
      float light = Avg(minc, maxc); // Get the luminance value

      bool gt0 = !(d == 0);
      if (!gt0) {
        this._h = 0.0;
        this._s = 0.0;
      }
      else
      {

       // saturation = chroma relative to the largest chroma the lightness allows
        this._s = d / (light < 0.5f ? maxc + minc : 2 - maxc - minc) * 100;

        // hue
        // Each channel's distance from max as a fraction of chroma; the difference of two of them
        // gives the hue offset within the sector.
        float rc = ((maxc - rr) / 6 + d / 2) / d;
        float gc = ((maxc - gg) / 6 + d / 2) / d;
        float bc = ((maxc - bb) / 6 + d / 2) / d;

        // Red as max puts hue near 0, green near 120, blue near 240 degrees.
        if (rr == maxc) this._h = (bc - gc) * 360;
        else
        {
          if (gg == maxc) this._h = (0.33333333333333333 + rc - bc) * 360;
          else
          {
            if (bb == maxc) this._h = (0.66666666666666666   + gc - rc) * 360;
          }
        }
        if (this._h < 0) this._h += 360;
        if (this._h > 360) this._h -= 360;
      }
      this._l = light * 100;
    }

    internal float Avg(float c1, float c2) {
      return (c1 + c2) / 2;
    }

    internal double Avg(double c1, double c2) {
      return (c1 + c2) / 2;
    }

    /// <summary>
    /// Test zda barva je prechod hlavni barvy c1 a c2 a zda pri prechodu nedochazi k velkym odchylkam inu,
    /// neboli patri to k sobe
    /// </summary>
    /// <param name="c1"></param>
    /// <param name="c2"></param>
    /// <returns></returns>
    internal bool isGradientOf(HSLColor c1, HSLColor c2) {
      // This colour counts as a gradient step when each channel lies equally far along the c1-c2
      // line, within 10 percent relative spread, and inside c1-c2 on every channel.
      double epsilon = 0.1;
      double dR = (c2.R - c1.R) / 1000.0;
      double dG = (c2.G - c1.G) / 1000.0;
      double dB = (c2.B - c1.B) / 1000.0;
      //Jestlize hlavni barva ma R o 90 vyssi nez G, potom by to v prechodu mela mit (pri skalarnim prechodu) take o 90 vyssi, proste 
      //se razdilnost zachova a o tuto zachovanost se opiram
      double dRr = 0;
      // A channel equal in c1 and c2 gives position 0, which then disagrees with the other
      // channels unless they are 0 too.
      if (dR != 0) dRr = ((double)R - c1.R) / dR;
      double dGg = 0;
      if (dG != 0) dGg = ((double)G - c1.G) / dG;
      double dBb = 0;
      if (dB != 0) dBb = ((double)B - c1.B) / dB;

      // If both positions are 0 the ratio is NaN, and NaN < epsilon is false, so the test fails.
      double dABS_R = Math.Abs((dRr - dGg) / Avg(dRr, dGg));
      double dABS_G = Math.Abs((dRr - dBb) / Avg(dRr, dBb));
      double dABS_B = Math.Abs((dGg - dBb) / Avg(dGg, dBb));
      bool result = dABS_R < epsilon && dABS_G < epsilon && dABS_B < epsilon;
      result = result && (R <= Math.Max(c1.R, c2.R)) && (R >= Math.Min(c1.R, c2.R));
      result = result && (G <= Math.Max(c1.G, c2.G)) && (G >= Math.Min(c1.G, c2.G));
      result = result && (B <= Math.Max(c1.B, c2.B)) && (B >= Math.Min(c1.B, c2.B));
      return result;

      
    }

    internal bool changeHueByMainColor(HSLColor oldMainColor, HSLColor newMainColor, double hueTolerance, double shiftFactor, bool changeLightness, bool changeSaturation)
    {
      double oldMainColorHue = oldMainColor.Hue;
      double newMainColorHue = newMainColor.Hue;
      double diffMainColorHue = newMainColorHue - oldMainColorHue;

      //konstanta faktoru zmeny sytosti a jasu subbarvy, pokud je nove nastavena sytost a jez
      //At' se to promita do novych barev subbarvy
      double faktorLightness = 1;
      double faktorSaturation = 1;
      if (oldMainColor.Lightness != 0)
          faktorLightness = newMainColor.Lightness / oldMainColor.Lightness;
      if (oldMainColor.Saturation !=0)
        faktorSaturation = newMainColor.Saturation / oldMainColor.Saturation;
      //provedu zmene u teto, behem promene hlavni barvi co se tyce subbarevnosti webu
      //zmenena barva je skalarni, tj. podobne barvy jsou zmeneny podobne tezko
      if (isSimilarHue(oldMainColor, hueTolerance))
      {
        double dif = Hue - oldMainColor.Hue;
        // Keeps this colour's hue offset from the main colour; the setter wraps the sum.
        Hue = newMainColor.Hue + dif;
        if (changeLightness)
        {
          //fcttanhGradLightness - tg(GrayLevel)
          double tanhGradLightness = 1;
          // Above 70 percent gray the lightness factor is damped by ((100-gray)/30)^2, reaching no
          // change at 100 percent gray.
          if (GrayLevel > 70)
          {
            tanhGradLightness = ((100 - GrayLevel) / 30);
            tanhGradLightness *= tanhGradLightness;
            faktorLightness = 1 + tanhGradLightness * (faktorLightness - 1);
          }
          this.Lightness = Lightness *faktorLightness;
        } 
        if (changeSaturation)
        {
          this.Saturation = Saturation * faktorSaturation;        
        }
        return true;
      }
      else {
        return false;
      }
    }

    internal bool isGradientOf(HSLColor mainColor, HSLColor[] nextMainColors, out HSLColor secondColor)
    {
      HSLColor[] colors = nextMainColors;
      foreach (HSLColor c in colors)
      {
        if (isGradientOf(mainColor, c))
        {
          secondColor = c;
          return true;
        }
      }
      secondColor = null;
      return false;
    }

    internal bool isGradientOf(HSLColor mainColor, HSLColor[] nextMainColors, out HSLColor firstColor, out HSLColor secondColor)
    {
      firstColor = mainColor;
      foreach (HSLColor c in nextMainColors)
      {
        if (isGradientOf(mainColor, c))
        {
          firstColor = mainColor;
          secondColor = c;
          return true;
        }
        //test moznosti jine barvy...v pripade ze by byla barva saturace a jasu vetsi nebo mensi nez usuduje
        //muze nastat, ze by testy prechodu neodpovidali predpokladu, ze barva by mela byt tmavsi
        //bez moznosti urceni prechodu - a proto se hleda varianta barvy
        if (isGradientOfVariant(mainColor, c, out firstColor))
        {
          secondColor = c;
          return true;
        }
      }
      secondColor = null;
      return false;
    }
    /// <summary>
    /// Funkce hleda barvu ktera by mohla byt A barvou pro predane barvy B v pripade spatny odhadu co je prechodem
    /// na zkratku zkousi ptualne vsechny kombinace saturace a jasu a zda jsou z tohoto pohledu prechodem.
    /// </summary>
    /// <param name="mainColor1"></param>
    /// <param name="mainColor2"></param>
    /// <param name="firstColor"></param>
    /// <returns></returns>
    internal bool isGradientOfVariant(HSLColor mainColor1, HSLColor mainColor2, out HSLColor firstColor)
    {
      HSLColor newColor = new HSLColor(mainColor1);
      //trocha chytrosti...objev dalsi style od 3-99procent
      for (double brightness = 3; brightness < 100; brightness += 3)
        for (double saturation = 3; saturation < 100; saturation += 3)
        {
          newColor.Lightness =brightness;
          newColor.Saturation =saturation;
          if (isGradientOf(newColor,mainColor2))
          {
              // newColor is returned as is, so the found variant is the loop's current values.
              firstColor = newColor;
              return true;
          }
        }
      firstColor = null;
      return false;
    }

    internal bool changeMainGradientColor(HSLColor oldMainColor, HSLColor secondMainColor, HSLColor newMainColor, double hueTolerance)
    {
      //u tohoto algoritmu kterej prechazel testem isGradientOf
      HSLColor oldBackColor = oldMainColor;
      HSLColor newBackColor = secondMainColor;
      HSLColor newColor = newMainColor;

      //puvodni barva
      double oldH = this._h;
      double oldS = this._s;
      double oldL = this._l;

      //prechod puvodniho stavu
      double oldChangeR = (newBackColor.R - oldBackColor.R) / 1000.0;
      double oldChangeG = (newBackColor.G - oldBackColor.G) / 1000.0;
      double oldChangeB = (newBackColor.B - oldBackColor.B) / 1000.0;

      double newChangeR = (newBackColor.R - newColor.R) / 1000.0;
      double newChangeG = (newBackColor.G - newColor.G) / 1000.0;
      double newChangeB = (newBackColor.B - newColor.B) / 1000.0;

      //prechod puvodniho stavu
      double thisQR = 0;
      // A channel with no change keeps position 0 and lands on the new main colour's channel.
      if (oldChangeR != 0) thisQR = ((double)R - oldBackColor.R) / oldChangeR;
      double thisQG = 0;
      if (oldChangeG != 0) thisQG = ((double)G - oldBackColor.G) / oldChangeG;
      double thisQB = 0;
      if (oldChangeB != 0) thisQB = ((double)B - oldBackColor.B) / oldChangeB;
      //prumerna zmena v prechodu predchazajiciho, pro urceni kde by se
      //mela v prechodu aktualni barva nachazet
      double thisPQ = (thisQR + thisQG + thisQB) / 3.0;

      //vypocitani nove aktualni barvy skalarne podle bodu prumerne testovanych barev
      //newChange R-G ryze jako je v novem prechodu
      double newAR = newColor.R + (thisQR * newChangeR);
      double newAG = newColor.G + (thisQG * newChangeG);
      double newAB = newColor.B + (thisQB * newChangeB);
      //ted to jen zmenim:
      this.R = (int)newAR;
      this.G = (int)newAG;
      this.B = (int)newAB;
      recalcHSL();

      return true;
    }
    
  }

}
