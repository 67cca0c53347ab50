/*
 * Wraps raw SVG bytes as a designer-editable value and renders them to a bitmap with the Svg
 * library. Assigning XmlByte, from any constructor, parses and draws the document at once. That
 * image is kept as the size baseline, and its size is copied into ImageSize. FillColor and
 * ImageSize then steer later GetImage calls. GetObjectData and the protected constructor carry
 * XmlByte, FillColor and ImageSize through ISerializable. The ShouldSerialize and Reset methods
 * keep the designer from persisting a size that equals the rendered one.
 */
using Svg;
using ControlLibrary2015.SVG.DESIGN;
using ControlLibrary2015.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ControlLibrary2015;

namespace ControlLibrary2015.SVG
{
    /// <summary>
    /// ImmutableObject makes the property grid show the sub-properties as read-only, so changes go
    /// through the editor and converter named here.
    /// </summary>
    [Serializable()]
    [Editor(typeof(UITypeEditor_SvgImageOld), typeof(UITypeEditor))]
    [TypeConverter(typeof(SvgImageOldConverter))]
    [ImmutableObject(true)]
    [DefaultValue(null)]
    //Localize properties in language dependencies designer files and classes
    [Localizable(true)]
    public class SvgImageOld : ISerializable
    {
        /// <summary>
        /// Image drawn at the last XmlByte assignment, using the FillColor and ImageSize current at
        /// that moment. Its size is the baseline that the ImageSize serialize, default and reset
        /// methods use. It is null until XmlByte is set.
        /// </summary>
        private Image _originalImage;
        private byte[] _xmlByte;

        public SvgImageOld() { }

        /// <summary>
        /// Read errors, such as a missing file, are logged rather than thrown. So is any exception
        /// raised while the XmlByte setter renders.
        /// </summary>
        public SvgImageOld(string filePath)
        {
            try
            {
                this.XmlByte = File.ReadAllBytes(filePath);
            }
            catch (Exception ex)
            {
                DEBUG.Log(Functions.GetFullErrorMessage(ex, true));
            }
        }

        /// <summary>
        /// A null stream leaves the instance empty. Otherwise the stream's whole contents become
        /// the SVG bytes, whatever its position. Failures appear in a message box instead of the
        /// log.
        /// </summary>
        public SvgImageOld(MemoryStream stream)
        {
            try
            {
                if (stream == null)
                    return;
                this.XmlByte = stream.ToArray();
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Functions.GetFullErrorMessage(ex, true), "SvgImage(MemoryStream stream)");
            }
        }

        /// <summary>
        /// This constructor has no try/catch, so an exception raised while the setter renders
        /// reaches the caller. A null array leaves every property at its default.
        /// </summary>
        public SvgImageOld(byte[] xmlByte)
        {
            if (xmlByte == null)
                return;
            this.XmlByte = xmlByte;
        }

        public SvgImageOld(byte[] xmlByte, Color fillColor, Size imageSize)
        {
            if (xmlByte == null)
                return;
            // XmlByte must be set first because its setter overwrites ImageSize with the rendered
            // size; assigning imageSize afterwards lets the caller's size win. The first render
            // sees an empty fill and a 0x0 size, so it draws at the document's natural size.
            this.XmlByte = xmlByte;
            this.FillColor = fillColor;
            this.ImageSize = imageSize;
        }

        //Deserialization constructor
        protected SvgImageOld(SerializationInfo info, StreamingContext context)
        {
            try
            {
                // Same order as the three-argument constructor: restoring XmlByte resets
                // ImageSize, so the stored ImageSize is read last to override it.
                this.XmlByte = (byte[])info.GetValue("XmlByte", typeof(byte[]));
                this.FillColor = (Color)info.GetValue("FillColor", typeof(Color));
                this.ImageSize = (Size)info.GetValue("ImageSize", typeof(Size));
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Functions.GetFullErrorMessage(ex, true), "protected SvgImage(SerializationInfo info, StreamingContext context)");
            }
        }

        [Browsable(false), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal byte[] XmlByte
        {
            get
            {
                return _xmlByte;
            }
            set
            {
                _xmlByte = value;
                // Re-renders on every assignment. On a fresh instance ImageSize is 0x0, so a 24x24
                // document is drawn at 24x24 and ImageSize becomes 24x24. On a later assignment
                // the previous ImageSize and FillColor are used instead.
                _originalImage = this.GetImage();
                this.ImageSize = _originalImage.Size;
            }
        }

        /// <summary>
        /// Creeaza un Image pe baza XmlByte, iar daca asignam fillColor atunci ne creeaza un Image Svg
        /// </summary> 
        public Image GetImage()
        {
            if (this.XmlByte == null)
            {
                DEBUG.Log("XmlByte este null!");
                return null;
            }
            try
            {
                //Se ruleaza aici deoarece nu tine minte datele!
                SvgDocument svgDocument = SvgDocument.Open<SvgDocument>(new MemoryStream(this.XmlByte));
                // Color.Empty means no override, so the SVG keeps its own fill.
                if (this.FillColor != Color.Empty)
                    svgDocument.Fill = new SvgColourServer(this.FillColor);
                // Both dimensions must be positive to force a size. 32x32 draws at 32x32, while
                // 0x0 or 32x0 falls back to the document's own dimensions.
                if (this.ImageSize.Width > 0 && this.ImageSize.Height > 0)
                    return svgDocument.Draw(this.ImageSize.Width, this.ImageSize.Height);
                else
                    return svgDocument.Draw();
            }
            catch (Exception ex)
            {
                // Parse or draw failures return null rather than throwing.
                DEBUG.Log(Functions.GetFullErrorMessage(ex, true));
                return null;
            }
        }

        [DefaultValue(typeof(Color), "")]
        public Color FillColor { get; set; }

        /// <summary>
        /// A designer hook found by naming convention: FillColor is written to generated code only
        /// when a colour other than Color.Empty is set.
        /// </summary>
        private bool ShouldSerializeFillColor()
        {
            DEBUG.Log("ShouldSerializeFillColor: " + (this.FillColor != Color.Empty).ToString());
            return this.FillColor != Color.Empty;
        }

        private Color DefaultFillColor()
        {
            return Color.Empty;
        }

        [Description("If not set the control ImageSize will be used, if exists!")]
        public Size ImageSize { get; set; }

        /// <summary>
        /// ImageSize is persisted only when it differs from the size of the image rendered at the
        /// last XmlByte assignment.
        /// </summary>
        private bool ShouldSerializeImageSize()
        {
            DEBUG.Log("ShouldSerializeImageSize: " + (this.ImageSize != _originalImage.Size).ToString());
            return this.ImageSize != _originalImage.Size;
        }

        private Size DefaultImageSize()
        {
            return _originalImage.Size;
        }

        /// <summary>
        /// A designer reset restores that rendered size, not 0x0.
        /// </summary>
        private void ResetImageSize()
        {
            this.ImageSize = _originalImage.Size;
        }

        /// <summary>
        /// Key names and types must match those read by the protected constructor. Errors are shown
        /// in a message box and may leave info partly filled.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            try
            {
                using (var ms = new MemoryStream())
                {
                    //Trebuie sa punem si un string, aici bine ca ar putea fi null, da daca dai un get el in runtime
                    // cauta cheia si daca nu gaseste nimic crapa!
                    info.AddValue("XmlByte", this.XmlByte, typeof(byte[]));
                    info.AddValue("FillColor", this.FillColor, typeof(Color));
                    info.AddValue("ImageSize", this.ImageSize, typeof(Size));
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(Functions.GetFullErrorMessage(ex, true), "SvgImage.GetObjectData");
            }
        }
        /// <summary>
        /// This is the text the property grid shows, for example {Width=24, Height=24}.
        /// </summary>
        public override string ToString()
        {
            return this.ImageSize.ToString();
        }
    }
}
