/*
 * Holds the raw bytes of an SVG document and renders them to a bitmap with the Svg library,
 * optionally recoloured by FillColor and sized by ImageSize. Assigning the bytes renders the
 * document once to record its natural size. The designer uses that size as the reference for
 * serializing and resetting ImageSize. For runtime serialization only the bytes are written, under
 * the name Data.
 */
using ControlLibrary2015.SVG.DESIGN;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using Svg;

namespace ControlLibrary2015.SVG
{
    [Serializable]
    [Editor(typeof(UITypeEditor_SvgImage), typeof(UITypeEditor))]
    [TypeConverterAttribute(typeof(SvgImageConverter))]
    [ImmutableObject(true), DefaultValue(null)]
    public class SvgImage : System.Runtime.Serialization.ISerializable
    {
        private Image _originalImage;
        private byte[] _xmlByte;

        public SvgImage(byte[] xmlByte)
        {
            // A null array leaves the instance empty, and GetImage then returns null; the setter
            // cannot take null because it reads the rendered image's size.
            if (xmlByte == null) return;
            XmlByte = xmlByte;
        }   

        [Browsable(false)]
        [DefaultValue(null)]
        internal byte[] XmlByte
        {
            get { return _xmlByte; }
            set
            {
                _xmlByte = value;
                // On the first assignment ImageSize is still zero, so the document renders at its
                // own size and that size becomes ImageSize. Later assignments render at the
                // current ImageSize, which is then kept.
                _originalImage = GetImage();
                ImageSize = _originalImage.Size;
            }
        }

        /// <summary>
        /// Parses the bytes again on every call. A non-empty FillColor replaces the root fill, and
        /// ImageSize applies only when both of its sides are positive.
        /// </summary>
        public Image GetImage()
        {
            if (XmlByte == null) return null;
            SvgDocument document = SvgDocument.Open<SvgDocument>(new MemoryStream(XmlByte));
            if (FillColor != Color.Empty)
                document.Fill = new SvgColourServer(FillColor);
            if (this.ImageSize.Width > 0 && this.ImageSize.Height > 0)
                return document.Draw(this.ImageSize.Width, this.ImageSize.Height);
            return document.Draw();
        }

        [DefaultValue(typeof(Color), "")]
        public Color FillColor { get; set; }

        [Description("If not set the control ImageSize will be used, if exists!")]
        public Size ImageSize { get; set; }

        /// <summary>
        /// The designer writes ImageSize only when it differs from the rendered natural size;
        /// ResetImageSize restores that size.
        /// </summary>
        private bool ShouldSerializeImageSize()
        {
            return ImageSize != _originalImage.Size;
        }

        private Size DefaultImageSize()
        {
            return _originalImage.Size;
        }

        private void ResetImageSize()
        {
            ImageSize = _originalImage.Size;
        }

        protected SvgImage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext context)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                si.AddValue("Data", XmlByte, typeof(byte[]));
            }
        }
    }
}
