namespace MelveLor.Forms.Printing
{
    /// <summary>
    /// Kapselt die zu bedruckenden Bereiche der Druckseite
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class PageMargins
    {
        /// <summary>
        /// Raised only when a margin really changes; PageSettings forwards it as a "Margins"
        /// change.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Linker Rand
        /// </summary>
        private int _left = 80;

        /// <summary>
        /// Rechter Rand
        /// </summary>
        private int _right = 80;

        /// <summary>
        /// Oberer Rand
        /// </summary>
        private int _top = 80;

        /// <summary>
        /// Unterer Rand
        /// </summary>
        private int _bottom = 80;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public PageMargins()
        {
        }

        /// <summary>
        /// Gibt den linken Rand in 100stel Inchs an
        /// </summary>
        [System.ComponentModel.DefaultValue(80)]
        public int Left
        {
            get => _left;
            set
            {
                // Setting the same value again raises no event, so listeners do not recompute
                // sizes needlessly.
                if (value != _left)
                {
                    _left = value;
                    OnPropertyChanged("Left");
                }
            }
        }

        /// <summary>
        /// Gibt den rechten Rand in 100stel Inchs an
        /// </summary>
        [System.ComponentModel.DefaultValue(80)]
        public int Right
        {
            get => _right;
            set
            {
                if (value != _right)
                {
                    _right = value;
                    OnPropertyChanged("Right");
                }
            }
        }

        /// <summary>
        /// Gibt den oberen Rand in 100stel Inchs an
        /// </summary>
        [System.ComponentModel.DefaultValue(80)]
        public int Top
        {
            get => _top;
            set
            {
                if (value != _top)
                {
                    _top = value;
                    OnPropertyChanged("Top");
                }
            }
        }

        /// <summary>
        /// Gibt den unteren Rand in 100stel Inchs an
        /// </summary>
        [System.ComponentModel.DefaultValue(80)]
        public int Bottom
        {
            get => _bottom;
            set
            {
                if (value != _bottom)
                {
                    _bottom = value;
                    OnPropertyChanged("Bottom");
                }
            }
        }


        /// <summary>
        /// Raised with the property name as a plain string, so it must match the property exactly.
        /// </summary>
        protected virtual void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }
    }
}
