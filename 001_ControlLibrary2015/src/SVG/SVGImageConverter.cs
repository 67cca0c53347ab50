using ControlLibrary2015.DESIGN;

namespace ControlLibrary2015.SVG {
  /// <summary>
  /// A class responsible for converting a <see cref="SVGImage" /> type between designer and generated code.
  /// </summary>
  public class SVGImageConverter : GenericTypeConverter<SVGImage> {
  }
}
