/*
 * Holds four integer margin sides that expand in a property grid. Every setter stores the value
 * and then raises PropertyChanged with the matching Properties member followed by ViewChanged,
 * even when the value is unchanged; both events are internal, so only code in the same assembly
 * can subscribe.
 */
using System;
using System.ComponentModel;

namespace MelveLor.Forms
{
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class Margin
	{

#region "Events"
		internal delegate void PropertyChangedChangedHandler(object sender, Properties p);

		internal event EventHandler ViewChanged;
		internal event PropertyChangedChangedHandler PropertyChanged;

		void FireViewChanged()
		{
			if ((ViewChanged != null))
			{
				this.ViewChanged(this, new EventArgs());
			}
		}

		void FirePropertyChanged(Properties p)
		{
			if ((this.PropertyChanged != null))
			{
							this.PropertyChanged(this, p);
			}
		}
		#endregion

#region "Constructors"
        public Margin()
        {
        }
#endregion

		#region "Member-Variables"
		private int bottom;
		private int left;
		private int right;
		private int top;
		#endregion

#region "Public Properties"

        /// <summary>
        /// Identifies which side changed in PropertyChanged, with one member per margin property.
        /// </summary>
        public enum Properties
        {
            Bottom,
            Left,
            Right,
            Top
        }

		/// <summary>
		/// Zero matches the field's initial value, so the designer omits sides left at zero.
		/// </summary>
		[DefaultValue(0)]
		public int Bottom
		{
			get { return this.bottom; }
			set
			{
								this.bottom = value;
								this.FirePropertyChanged(Properties.Bottom);
								this.FireViewChanged();
			}
		}

		[DefaultValue(0)]
		public int Left
		{
			get { return this.left; }
			set
			{
								this.left = value;
								this.FirePropertyChanged(Properties.Left);
								this.FireViewChanged();
			}
		}

		[DefaultValue(0)]
		public int Right
		{
			get { return this.right; }
			set
			{
								this.right = value;
								this.FirePropertyChanged(Properties.Right);
								this.FireViewChanged();
			}
		}

		[DefaultValue(0)]
		public int Top
		{
			get { return this.top; }
			set
			{
								this.top = value;
								this.FirePropertyChanged(Properties.Top);
								this.FireViewChanged();
			}
		}
    #endregion
	}
}
