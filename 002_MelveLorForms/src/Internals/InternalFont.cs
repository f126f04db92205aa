using System;
using System.Drawing;

namespace MelveLor.Forms.Internals
{
    /// <summary>
    /// Internal Class that holds font information
    /// </summary>
    public class InternalFont {
        /// <summary>
        /// Event that gets raised if the Font gets changed
        /// </summary>
        public event EventHandler FontChanged;

        /// <summary>
        /// Font Name
        /// </summary>
        private string _Name = "";
        /// <summary>
        /// Font Size
        /// </summary>
        private float _Size = (float)10;

        /// <summary>
        /// Font style, bold, italic, regular
        /// </summary>
        private FontStyle _Style;

        /// <summary>
        /// Holds IsEmpty Information
        /// </summary>
        private bool _IsEmpty = true;
        /// <summary>
        /// Constructor
        /// </summary>
        public InternalFont() {
            _IsEmpty = true;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="emsize"></param>
        /// <param name="style"></param>
        public InternalFont(string name,float emsize,FontStyle style) {
            _Name = name;
            _Size = emsize;
            _Style = style;
            _IsEmpty = false;
            // No handler can be attached while the constructor runs, so this raise never reaches
            // anyone; the same holds in the Font constructor.
            if (FontChanged != null)
                FontChanged(this, new EventArgs());
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="font"></param>
        public InternalFont(Font font) {
            // A null font leaves the instance empty, so GetFont falls back to the default font.
            if (font == null)
                return;
            _Name = font.Name;
            _Size = font.Size;
            _Style = font.Style;
            _IsEmpty = false;
            if (FontChanged != null)
                FontChanged(this, new EventArgs());
        }

        /// <summary>
        /// Gets or sets the font name
        /// </summary>
        public string Name {
            get {
                return _Name;
            } 
            set {
                _Name = value;
                // Setting any single property marks the font as non-empty even if the other two
                // still hold their defaults (empty name, size 10, Regular).
                _IsEmpty = false;
                if (FontChanged != null)
                    FontChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the font size
        /// </summary>
        public float Size
        {
            get
            {
                return _Size;
            }
            set
            {
                _Size = value;
                _IsEmpty = false;
                if (FontChanged != null)
                    FontChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Gets or sets the font style
        /// </summary>
        public FontStyle Style
        {
            get
            {
                return _Style;
            }
            set
            {
                _Style = value;
                _IsEmpty = false;
                if (FontChanged != null)
                    FontChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Should seralize style needed for forms designer
        /// </summary>
        /// <returns></returns>
        private bool ShouldSerializeStyle() {
            return _Style != System.Drawing.FontStyle.Regular;
        }

        /// <summary>
        /// Gets the dotnet Font version
        /// </summary>
        /// <returns></returns>
        public Font GetFont() {
            // An empty instance never builds a Font from its own fields; it returns the shared
            // default instead of a new object.
            if (_IsEmpty)
                return CtrlPaint.DefaultFont;
            // A new Font is created on every call, so the caller owns it and is responsible for
            // disposing it.
            return new Font(_Name,_Size,_Style);
        }

        /// <summary>
        /// Gets if the font is empty
        /// </summary>
        public bool IsEmpty {
            get {
                return _IsEmpty;
            }
        }

        /// <summary>
        /// Override equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj) {
            InternalFont fnt = obj as InternalFont;
            if (fnt == null)
                return false;
            // Two empty instances with different stored names, sizes or styles still compare
            // unequal, because every field is compared regardless of emptiness.
            if (fnt._IsEmpty  != _IsEmpty)
                return false;
            if (fnt._Name != _Name)
                return false;
            if (fnt._Size != _Size)
                return false;
            if (fnt._Style != _Style)
                return false;
            return true;
        }
        /// <summary>
        /// The hash is based on reference identity and does not follow Equals, so equal instances
        /// can land in different hash buckets.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
