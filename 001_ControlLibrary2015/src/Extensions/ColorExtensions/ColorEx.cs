/*
 * Colour helpers that convert between RGB and HSV, measure luminance contrast and search for a
 * foreground colour readable on a given background. GetReadableColor picks a target ratio from how
 * many channels the two colours share. It then steps the foreground's HSV value up, or down after
 * reaching 1, until the ratio passes the target. Each result is cached in a static dictionary
 * keyed by background, then foreground. GetLighterColor separately blends a colour toward white.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ControlLibrary2015.Extensions.ColorExtensions {
  public static class ColorEx {
    /// <summary>
    /// Hue is in degrees within [0,360); Saturation and Value lie in [0,1], as RgbToHsv produces
    /// them.
    /// </summary>
    struct HSV {
      public float Hue { get; set; }
      public float Saturation { get; set; }
      public float Value { get; set; }
    }

    private static HSV RgbToHsv(Color color) {
      HSV hsv = default(HSV);

      float r = (float)color.R / 255f;
      float g = (float)color.G / 255f;
      float b = (float)color.B / 255f;

      float max = Max(r, g, b);
      float min = Min(r, g, b);
      float delta = max - min;

      // Greys (delta 0) keep hue 0; for example (255,0,0) gives max 1, delta 1, hue 0, saturation
      // 1, value 1.
      if (delta != 0f) {
        float rOffset = max;
        if (rOffset == r)
          hsv.Hue = 60f * (((g - b) / delta) % 6f);
        else if (rOffset == g)
          hsv.Hue = 60f * ((b - r) / delta + 2f);
        else
          hsv.Hue = 60f * ((r - g) / delta + 4f);
      }

      // The red branch can come out negative: (255,0,128) gives about -30, which wraps to 330.
      if (hsv.Hue < 0)
        hsv.Hue += 360f;

      hsv.Saturation = max == 0f ? 0f : delta / max;
      hsv.Value = max;

      return hsv;
    }

    private static Color HsvToRgb(HSV hsv) {
      float c = hsv.Value * hsv.Saturation;
      float x = c * (1 - Math.Abs((hsv.Hue / 60f) % 2 - 1));
      float m = hsv.Value - c;

      float r = 0, g = 0, b = 0;
      if (hsv.Hue < 60) {
        r = c;
        g = x;
        b = 0;
      }
      else if (hsv.Hue < 120) {
        r = x;
        g = c;
        b = 0;
      }
      else if (hsv.Hue < 180) {
        r = 0;
        g = c;
        b = x;
      }
      else if (hsv.Hue < 240) {
        r = 0;
        g = x;
        b = c;
      }
      else if (hsv.Hue < 300) {
        r = x;
        g = 0;
        b = c;
      }
      else {
        r = c;
        g = 0;
        b = x;
      }

      // Casting truncates rather than rounds, so a round trip can drop a channel by one;
      // three-argument FromArgb makes the result opaque.
      int ri = (int)((r + m) * 255);
      int gi = (int)((g + m) * 255);
      int bi = (int)((b + m) * 255);

      return Color.FromArgb(ri, gi, bi);
    }

    private static T Max<T>(params T[] values) where T : IComparable<T> {
      if (values == null || values.Length == 0) {
        throw new ArgumentException("At least one value must be provided.");
      }

      T max = values[0];
      for (int i = 1; i < values.Length; i++) {
        // The strict comparison keeps the first of several equal values.
        if (values[i].CompareTo(max) > 0) {
          max = values[i];
        }
      }

      return max;
    }

    private static T Min<T>(params T[] values) where T : System.IComparable<T> {
      if (values == null || values.Length == 0) {
        throw new ArgumentException("At least one value must be provided.");
      }

      T min = values[0];
      for (int i = 1; i < values.Length; i++) {
        if (values[i].CompareTo(min) < 0) {
          min = values[i];
        }
      }

      return min;
    }

    /// <summary>
    /// Cache shared by all calls for the life of the process; entries are only added, never
    /// removed.
    /// </summary>
    private static Dictionary<Color, Dictionary<Color, Color>> _readableColors = new();

    private static double GetLuminance(Color color) {
      double r = GetChannel(color.R);
      double g = GetChannel(color.G);
      double b = GetChannel(color.B);
      // Weights the linearised channels into relative luminance, from 0 for black to 1 for white.
      return (0.2126 * r) + (0.7152 * g) + (0.0722 * b);
    }

    private static double ContrastRatio(double lum1, double lum2) {
      double lighter = Math.Max(lum1, lum2);
      double darker = Math.Min(lum1, lum2);
      // The 0.05 offsets bound the ratio between 1 and 21; white against black gives 1.05 / 0.05 =
      // 21.
      double ratio = (lighter + 0.05) / (darker + 0.05);
      return ratio;
    }

    private static double GetChannel(double c) {
      c = c / 255d;
      if (c <= 0.03928) {
        return c / 12.92;
      }
      else {
        return Math.Pow((c + 0.055) / 1.055, 2.4);
      }
    }

    private static double GetContrastRatio(Color bgColor, Color fgColor) {
      double bgLum = GetLuminance(bgColor);
      double fgLum = GetLuminance(fgColor);

      return ContrastRatio(bgLum, fgLum);
    }

    /// <summary>
    /// Counts the R, G and B channels differing by less than 15, giving 0 to 3; alpha is ignored,
    /// and colours equal by Color.Equals return 4 instead.
    /// </summary>
    public static int GetSimilarities(Color c1, Color c2) {
      int similarities = 0;

      if (c1.Equals(c2)) {
        return 4;
      }

      if (Math.Abs(c1.R - c2.R) < 15) {
        similarities++;
      }

      if (Math.Abs(c1.G - c2.G) < 15) {
        similarities++;
      }

      if (Math.Abs(c1.B - c2.B) < 15) {
        similarities++;
      }

      return similarities;
    }

    private static float GetMinContrastRatio(Color c1, Color c2) {
      // More shared channels demand a higher target: 0 gives 1.5, 1 gives 2.0, 2 gives 2.5, 3
      // gives 3.0 and 4 gives 10.
      switch (GetSimilarities(c1, c2)) {
        case 1:
          //culoarea de fundal este una vesela
          return 2.0f;

        case 2:
          //culoarea de fundal este dificil de facut contrast
          return 2.5f;

        case 3:
          return 3.0f;

        case 4:
          return 10.0f;

        default:
          return 1.5f;
      }
    }

    //[ContrastRatio](https://www.w3.org/TR/WCAG21/#dfn-contrast-ratio) of at least 7:1
    //[ContrastRatio](https://www.w3.org/TR/WCAG21/#dfn-contrast-ratio) of at least 4.5:1 for small text (below 18 point or 14 point bold) and 3:1 for large text (18 point and above or 14 point and above bold)
    //[ContrastRatio](https://www.w3.org/TR/WCAG21/#dfn-contrast-ratio) of at least 3:1
    public static Color GetReadableColor(Color bgColor, Color fgColor) {
      if (_readableColors.ContainsKey(bgColor) && _readableColors[bgColor].ContainsKey(fgColor)) {
        return _readableColors[bgColor][fgColor];
      }

      HSV hsv = RgbToHsv(fgColor);
      float step = 0.01f;
      var contrastRatio = GetContrastRatio(bgColor, fgColor);
      var bestContrastColor = fgColor;
      var bestColor = fgColor;
      var bestContrastRatio = contrastRatio;

      float minContrast = GetMinContrastRatio(bgColor, fgColor);
      float prevHsvValue = hsv.Value;

      // The ratio must end strictly above the target, and if the original already passes, the loop
      // is skipped and fgColor is returned. Value otherwise rises by 0.01, and when the next step
      // would pass 1 it resets to its starting value and the step turns negative, so the search
      // darkens from there.
      while (contrastRatio <= minContrast) {
        if (hsv.Value + step > 1) {
          hsv.Value = prevHsvValue;
          step = -step;
        }

        hsv.Value += step;
        // Once value would fall below 0, the search stops without evaluating that step.
        if (hsv.Value < 0) {
          hsv.Value = 0;
          break;
        }

        bestContrastColor = HsvToRgb(hsv);
        contrastRatio = GetContrastRatio(bgColor, bestContrastColor);
        if (contrastRatio > bestContrastRatio) {
          bestContrastRatio = contrastRatio;
          bestColor = bestContrastColor;
        }
      }

      // If the target was never passed, the highest-scoring colour seen is returned; otherwise
      // this is the last colour computed, which passed it.
      if (bestContrastRatio < minContrast) {
        bestContrastColor = bestColor;
      }

      if (!_readableColors.ContainsKey(bgColor)) {
        _readableColors.Add(bgColor, new() { { fgColor, bestContrastColor } });
      }

      if (!_readableColors[bgColor].ContainsKey(fgColor)) {
        _readableColors[bgColor].Add(fgColor, bestContrastColor);
      }

      return bestContrastColor;
    }

    /// <summary>
    /// Moves each channel the given fraction toward 255 and keeps alpha; R 100 with factor 0.5
    /// gives 155 * 0.5 + 100 = 177.5, truncated to 177. A factor outside 0..1 can push a channel
    /// outside 0..255, which FromArgb rejects.
    /// </summary>
    public static Color GetLighterColor(Color color, float correctionFactor = 0.5f) {
      float red = (255 - color.R) * correctionFactor + color.R;
      float green = (255 - color.G) * correctionFactor + color.G;
      float blue = (255 - color.B) * correctionFactor + color.B;

      return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
    }
  }
}
