/*
 * Holds a border style for each edge of a print element plus a shared default, shown as an
 * expandable property in the designer. Each setter raises PropertyChanged only when the value
 * actually changes. Each Visible getter replaces an edge set to Default with the shared default
 * and reports whether the result is anything other than None.
 */
namespace MelveLor.Forms.Printing
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BorderStyle
    {
        /// <summary>
        /// Not assigned in the constructor, so it starts at the zero value of BorderStyles.
        /// </summary>
        private BorderStyles _default;
        private BorderStyles _left;
        private BorderStyles _top;
        private BorderStyles _right;
        private BorderStyles _bottom;

        /// <summary>
        /// Raised through OnPropertyChanged with the name of the changed property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All four edges start as Default, so they follow the Default property until set
        /// individually.
        /// </summary>
        public BorderStyle()
        {
            this._left = BorderStyles.Default;
            this._top = BorderStyles.Default;
            this._right = BorderStyles.Default;
            this._bottom = BorderStyles.Default;
        }

        /// <summary>
        /// Legt einen Rahmenstil als Vorgabe für die vier Kanten des Steuerelementes fest
        /// </summary>
        [DefaultValue(BorderStyles.None)]
        [Description("Legt einen Rahmenstil als Vorgabe für die vier Kanten des Steuerelementes fest")]
        [ParenthesizePropertyName(true)]
        public BorderStyles Default
        {
            get
            {
                return this._default;
            }
            set
            {
                // Default cannot hold Default itself; that value is stored as None, so an edge
                // that falls back to it always resolves to a concrete style.
                if (this._default != value)
                {
                    if (value == BorderStyles.Default)
                    {
                        value = BorderStyles.None;
                    }
                    this._default = value;
                    this.OnPropertyChanged("Default");
                }
            }
        }

        /// <summary>
        /// Legt den Stil der linken Rahmenlinie fest
        /// </summary>
        [DefaultValue(BorderStyles.Default)]
        [Description("Legt den Stil der linken Rahmenlinie fest")]
        public BorderStyles Left
        {
            get
            {
                return this._left;
            }
            set
            {
                // The equality check keeps repeated assignments of the same style from raising
                // PropertyChanged.
                if (this._left != value)
                {
                    this._left = value;
                    this.OnPropertyChanged("Left");
                }
            }
        }

        [Browsable(false)]
        [Description("for internal use")]
        public bool LeftVisible
        {
            get
            {
                // For example, _left Default with _default None gives false; _left Default with
                // _default any other style gives true; an explicit left style other than None
                // gives true regardless of the default.
                BorderStyles flag = this._left;
                if (flag == BorderStyles.Default)
                {
                    flag = this._default;
                }
                return flag != BorderStyles.None;
            }
        }

        /// <summary>
        /// Legt den Stil der oberen Rahmenlinie fest
        /// </summary>
        [DefaultValue(BorderStyles.Default)]
        [Description("Legt den Stil der oberen Rahmenlinie fest\n")]
        public BorderStyles Top
        {
            get
            {
                return this._top;
            }
            set
            {
                if (this._top != value)
                {
                    this._top = value;
                    this.OnPropertyChanged("Top");
                }
            }
        }

        [Description("for internal use")]
        [Browsable(false)]
        public bool TopVisible
        {
            get
            {
                // Same fallback as LeftVisible, applied to the top edge.
                BorderStyles flag = this._top;
                if (flag == BorderStyles.Default)
                {
                    flag = this._default;
                }
                return flag != BorderStyles.None;
            }
        }

        /// <summary>
        /// Legt den Stil der rechten Rahmenlinie fest
        /// </summary>
        [DefaultValue(BorderStyles.Default)]
        [Description("Legt den Stil der rechten Rahmenlinie fest")]
        public BorderStyles Right
        {
            get
            {
                return this._right;
            }
            set
            {
                if (this._right != value)
                {
                    this._right = value;
                    this.OnPropertyChanged("Right");
                }
            }
        }

        [Description("for internal use")]
        [Browsable(false)]
        public bool RightVisible
        {
            get
            {
                // Same fallback as LeftVisible, applied to the right edge.
                BorderStyles flag = this._right;
                if (flag == BorderStyles.Default)
                {
                    flag = this._default;
                }
                return flag != BorderStyles.None;
            }
        }

        /// <summary>
        /// Legt den Stil der unteren Rahmenlinie fest
        /// </summary>
        [Description("Legt den Stil der unteren Rahmenlinie fest")]
        [DefaultValue(BorderStyles.Default)]
        public BorderStyles Bottom
        {
            get
            {
                return this._bottom;
            }
            set
            {
                if (this._bottom != value)
                {
                    this._bottom = value;
                    this.OnPropertyChanged("Bottom");
                }
            }
        }

        [Browsable(false)]
        [Description("for internal use")]
        public bool BottomVisible
        {
            get
            {
                // Same fallback as LeftVisible, applied to the bottom edge.
                BorderStyles flag = this._bottom;
                if (flag == BorderStyles.Default)
                {
                    flag = this._default;
                }
                return flag != BorderStyles.None;
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot lead to invoking null.
            PropertyChangedEventHandler changedEventHandler = this.PropertyChanged;
            if (changedEventHandler == null)
            {
                return;
            }
            changedEventHandler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
