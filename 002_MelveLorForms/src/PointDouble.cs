namespace MelveLor.Forms
{
	/// <summary>
	/// Diese Struktur stellt analog zu Size ein Punkt mit Gleitkommazahlen dar
	/// </summary>
	internal struct PointDouble
	{
        private double _X;
        private double _Y;

		/// <summary>
		/// Mutable value type: changing X or Y on a copy held in a collection or returned from a
		/// property does not affect the stored value.
		/// </summary>
		public PointDouble(double x, double y) 
		{
            _X = x;
            _Y = y;
		}

        /// <summary>
        /// X-Anteil
        /// </summary>
		public double X 
		{
			get { return _X; }
			set { _X = value; }

		}

        /// <summary>
        /// Y-Anteil
        /// </summary>
        public double Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        public override string ToString()
        {
            // Formats each part with the current culture, so the decimal separator may be a comma,
            // which is why parts are split by "; ".
            return "(" + _X + "; " + _Y + ")";
        }
	}
}
