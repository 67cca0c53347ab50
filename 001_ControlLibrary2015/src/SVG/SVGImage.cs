/*
 * Holds an SVG image for property grids and designers. The SVG markup comes either from raw bytes
 * or from a manifest resource name, is parsed with the Svg library and is rendered to a cached
 * Image. SVGPath, FillColor and ImageSize are the editable settings. Changing any of them drops
 * the cached bytes or image and raises PropertyChanged through Repaint, so a host can redraw.
 * GetImage renders lazily from XmlByte, which loads the resource on first use. Rendering also
 * records the view box size, and ImageSize falls back to it when no size was set.
 */
using ControlLibrary2015.Common;
using ControlLibrary2015.Common.DeepClone;
using ControlLibrary2015.DESIGN;
using ControlLibrary2015.DTEEX;
using ControlLibrary2015.SVG.DESIGN;
using EnvDTE;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ControlLibrary2015.SVG
{
    /// <summary>
    /// Exposed in the designer through a generic type converter and a custom UI type editor;
    /// equality is by value over ImageSize, FillColor and SVGPath.
    /// </summary>
    [TypeConverter(typeof(GenericTypeConverter<SVGImage>)), Editor(typeof(UITypeEditor_SVGImage), typeof(UITypeEditor))]
    public class SVGImage
    {
        /// <summary>
        /// Caches the SVG markup; null means not yet loaded, and the XmlByte getter tries loading
        /// again while it stays null.
        /// </summary>
        byte[] _xmlByte = null;
        /// <summary>
        /// The rendered image at ImageSize; it is cleared whenever a setting changes and rebuilt by
        /// GetImage.
        /// </summary>
        Image _image = null;

        [IgnoreClone] internal bool UsedForDefaultValues { get; set; } = false;

        /// <summary>
        /// Raised by Repaint after SVGPath, FillColor or ImageSize is set.
        /// </summary>
        internal event EventHandler PropertyChanged;
        public SVGImage()
        {
        }

        /// <summary>
        /// Loads the markup straight from a file; any read failure is logged and leaves the
        /// instance without markup. Setting XmlByte renders at once.
        /// </summary>
        public SVGImage(string filePath)
        {
            try
            {
                this.XmlByte = File.ReadAllBytes(filePath); ;
            }
            catch (Exception ex)
            {
                DEBUG.Log(ex.GetFullErrorMessage());
            }
        }

        /// <summary>
        /// Clears the cached image so the next GetImage re-renders, then notifies listeners with
        /// this instance as sender.
        /// </summary>
        private void Repaint()
        {
            _image = null;
            this.OnPropertyChanged(this, new EventArgs());
        }

        internal virtual void OnPropertyChanged(object sender, EventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(sender, e);
        }

        [Browsable(false), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal byte[] XmlByte
        {
            get
            {
                try
                {
                    // Loading runs only while nothing is cached; a missing resource returns null
                    // without caching, so the next read tries again.
                    if (_xmlByte == null && !SVGPath.IsNullOrEmpty())
                    {
                        // SVGPath is a manifest resource name: what stands before ".Resources.SVG."
                        // names the assembly and project (else the first dot segment), and the
                        // second to last segment names the file. For "My.Lib.Resources.SVG.icon.svg"
                        // that gives "My.Lib" and "icon".
                        string[] path = this.SVGPath.Split('.');
                        int resources = this.SVGPath.IndexOf(".Resources.SVG.");
                        string assemblyName = resources > 0 ? this.SVGPath.Substring(0, resources) : path[0];
                        // In the designer the .svg file is read from the project folder on disk,
                        // found through the running Visual Studio instance by the project file
                        // named after assemblyName; any failure there falls back to the embedded
                        // resource.
                        if (Functions.DesignMode)
                        {
                            try
                            {
                                _xmlByte = File.ReadAllBytes(Path.Combine(System.IO.Path.GetDirectoryName(global::ControlLibrary2015.DTEEX.EnvDteExtensions.GetProject(global::ControlLibrary2015.DTEEX.EnvDteExtensions.GetCurrentDTE(), $"{assemblyName}.csproj").FileName), $"Resources\\SVG\\{path[path.Count() - 2]}.svg"));
                            }
                            catch
                            {
                                Assembly a = Assembly.Load(assemblyName);
                                Stream stream = a.GetManifestResourceStream(this.SVGPath);
                                if (stream == null)
                                    return null;
                                _xmlByte = new byte[stream.Length];
                                stream.Read(_xmlByte, 0, Convert.ToInt32(stream.Length));
                                stream.Close();
                            }
                        }
                        else
                        {
                            Assembly a = Assembly.Load(assemblyName);
                            Stream stream = a.GetManifestResourceStream(this.SVGPath);
                            if (stream == null)
                                return null;
                            _xmlByte = new byte[stream.Length];
                            stream.Read(_xmlByte, 0, Convert.ToInt32(stream.Length));
                            stream.Close();
                        }
                    }
                    return _xmlByte;
                }
                catch (Exception ex)
                {
                    // Any failure, such as an assembly that cannot be loaded, is logged and read
                    // as no markup.
                    DEBUG.Log(ex.GetFullErrorMessage());
                    return null;
                }
            }
            set
            {
                _xmlByte = value;
                // Rendering here fills _defaultImageSize from the document's view box and caches
                // the image if none is cached yet.
                this.GetImage();
            }
        }
        /// <summary>
        /// When width and height are both above zero, a fresh image is drawn at that size and is
        /// not cached. Otherwise the cached image is returned, or built at ImageSize when absent. A
        /// fillColor that is given and not empty wins over FillColor.
        /// </summary>
        public Image GetImage(int width = 0, int height = 0, Color? fillColor = null)
        {
            try
            {
                if (XmlByte == null)
                {
                    // With no markup the recorded view box size is reset, so ImageSize falls back
                    // to zero.
                    _defaultImageSize = new Size() { Width = 0, Height = 0 };
                    return null;
                }
                if (_image == null || (width > 0 && height > 0))
                {
                    using (Stream stream = new MemoryStream(XmlByte))
                    {
                        Svg.SvgDocument svgDocument = Svg.SvgDocument.Open<Svg.SvgDocument>(stream);
                        if (fillColor.HasValue && fillColor.Value != Color.Empty)
                            svgDocument.Fill = new Svg.SvgColourServer((Color)fillColor);
                        else if (FillColor != Color.Empty)
                            svgDocument.Fill = new Svg.SvgColourServer(FillColor);

                        // Must come before the ImageSize read below, since ImageSize fills its
                        // zero parts from this size; view box values are truncated, so 24.7 by
                        // 24.7 gives 24 by 24.
                        _defaultImageSize = new Size() { Width = (int)svgDocument.ViewBox.Width, Height = (int)svgDocument.ViewBox.Height };

                        if (width > 0 && height > 0)
                        {
                            return svgDocument.Draw(width, height);
                        }
                        // When ImageSize is still zero in either part, as with an empty view box,
                        // the document is drawn at its own size.
                        if (ImageSize.Width > 0 && ImageSize.Height > 0)
                            _image = svgDocument.Draw(ImageSize.Width, ImageSize.Height);
                        else
                            _image = svgDocument.Draw();
                    }
                }
                return _image;
                
            }
            catch (Exception ex)
            {
                DEBUG.Log(ex.GetFullErrorMessage());
                return null;
            }
        }

        public string SVGName
        {
            get
            {
                if (SVGPath.IsNullOrEmpty())
                    return null;
                // Takes the file name without extension, then its last dot segment, so
                // "My.Lib.Resources.SVG.icon.svg" yields "icon".
                return Path.GetFileNameWithoutExtension(this.SVGPath).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Last();
            }
        }

        private string _svgPath = null;
        [AmbientValue(null), Editor(typeof(UITypeEditor_SVGImage), typeof(UITypeEditor)), TypeConverter(typeof(ReadOnlyConverter))]
        public string SVGPath
        {
            get
            {
                return _svgPath;
            }
            set
            {
                // A new path drops both caches, so the markup is reloaded from the new resource on
                // next use.
                _svgPath = value;
                _xmlByte = null;
                _image = null;

                this.Repaint();
            }
        }

        /// <summary>
        /// Follows the designer ShouldSerialize naming pattern, so only a non-empty path is written
        /// to designer code.
        /// </summary>
        private bool ShouldSerializeSVGPath()
        {
            return !SVGPath.IsNullOrEmpty();
        }

        private string DefaultSVGPath
        {
            get
            {
                return null;
            }
        }

        private Color _fillColor = Color.Empty;
        [AmbientValue(typeof(Color), "Empty")]
        public Color FillColor
        {
            get
            {
                // An empty colour is replaced by a copy of DefaultFillColor and kept, so setting
                // Color.Empty later reverts to the default on the next read.
                if (_fillColor == Color.Empty)
                    _fillColor = Functions.Copy(DefaultFillColor);
                return _fillColor;
            }
            set
            {
                // Repaint clears the cached image, so the new fill is used on the next render.
                _fillColor = value;
                this.Repaint();
            }
        }

        /// <summary>
        /// Writes the colour to designer code only when it differs from DefaultFillColor.
        /// </summary>
        private bool ShouldSerializeFillColor()
        {
            return FillColor != DefaultFillColor;
        }

        /// <summary>
        /// Being virtual, this default can be overridden by derived types; FillColor copies it
        /// whenever no colour is set.
        /// </summary>
        private Color _defaultFillColor = Color.Empty;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        internal virtual Color DefaultFillColor 
        {
            get
            {
                return _defaultFillColor;
            }
            set
            {
                _defaultFillColor = value;
            }
        }

        /// <summary>
        /// The truncated view box size of the last render, or zero with no markup; GetImage updates
        /// it.
        /// </summary>
        internal Size _defaultImageSize = new Size() { Width = 0, Height = 0 };
        private Size _imageSize = new Size() { Width = 0, Height = 0 };

        /// <summary>
        /// If not set the control ImageSize will be used, if exists!
        /// </summary>
        [Description("If not set the control ImageSize will be used, if exists!")]
        public Size ImageSize 
        {
            get
            {
                // Each zero part is filled from DefaultImageSize and stored, so the fallback
                // sticks once a render has set it: with _imageSize at 0 by 32 and a 24 by 24 view
                // box, the result is 24 by 32.
                if (_imageSize.Width == 0)
                    _imageSize.Width = this.DefaultImageSize().Width;
                if (_imageSize.Height == 0)
                    _imageSize.Height = this.DefaultImageSize().Height;

                return _imageSize;
            }
            set
            {
                // Zero parts set here fall back to the view box size on the next read.
                _imageSize = value;
                _image = null;
                this.Repaint();
            }
        }

        /// <summary>
        /// Serialized only when it differs from the view box size.
        /// </summary>
        private bool ShouldSerializeImageSize()
        {
            return ImageSize != DefaultImageSize();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        internal Size DefaultImageSize()
        {
            return _defaultImageSize;
        }

        /// <summary>
        /// Designer Reset pattern: restores the size to a copy of the view box size.
        /// </summary>
        private void ResetImageSize()
        {
            this.ImageSize = Functions.Copy(DefaultImageSize());
        }

        /// <summary>
        /// Drops only the cached image, without raising PropertyChanged.
        /// </summary>
        internal void Reset()
        {
            _image = null;
        }

        public override string ToString()
        {
            // Shows the second to last dot segment of the path, which is the file name without its
            // extension for a resource name such as "My.Lib.Resources.SVG.icon.svg".
            if (SVGPath.IsNullOrEmpty())
                return "(none)";
            string[] path = this.SVGPath.Split('.');
            return path[path.Count() - 2];
        }

        #region "IEquatable"
        public override bool Equals(object obj)
        {
            return Equals(obj as SVGImage);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Value equality over the three settings. Markup bytes are not compared, and reading
        /// ImageSize and FillColor here can store their fallbacks.
        /// </summary>
        public bool Equals(SVGImage other)
        {
            if ((object)other == null) return false;
            if (object.ReferenceEquals(this, other)) return true;

            return other.ImageSize == ImageSize
                && other.FillColor == FillColor
                && other.SVGPath == SVGPath;
        }

        /// <summary>
        /// The casts to object in the null checks keep them from calling this operator again.
        /// </summary>
        public static bool operator ==(SVGImage svgImage1, SVGImage svgImage2)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(svgImage1, svgImage2)) return true;

            // If one is null, but not both, return false.
            if ((object)svgImage1 == null || (object)svgImage2 == null) return false;

            return svgImage1.Equals(svgImage2);
        }

        public static bool operator !=(SVGImage svgImage1, SVGImage svgImage2)
        {
            return !(svgImage1 == svgImage2);
        }
        #endregion
    }
}
