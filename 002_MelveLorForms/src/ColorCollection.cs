using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;

namespace MelveLor.Forms
{
	[Editor("MelveLor.Forms.Design.ColorCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(UITypeEditor))]
	[TypeConverterAttribute(typeof(ColorCollectionConverter))]
	public class ColorCollection : CollectionBase
	{
		/// <summary>
		/// Wird ausgelöst, nachdem eine Änderung in den Elementen der Auflistung vorgenommen wurde
		/// </summary>
		[Description("Wird ausgelöst, nachdem eine Änderung in den Elementen der Auflistung vorgenommen wurde")]
		public event ColorCollectionChangedHandler CollectionChanged;

		public ColorCollection()
		{
		}

		public ColorCollection(Color[] colors)
		{
			this.AddRange(colors);
		}

		/// <summary>
		/// Fügt einen neuen Farbwert am Ende der Farbendefinition hinzu.
		/// </summary>
		/// <param name="color">Der neue Farbwert.</param>
		public virtual void Add(Color color)
		{
			this.List.Add(color);
		}

		public void	AddRange(Color[] colors)
		{
			foreach (Color color in colors)
			{
				this.Add(color);
			}
		}

		/// <summary>
		/// Entfernt einen angegebenen Farbwert von der Farbendefinition.
		/// </summary>
		/// <param name="color">Der zu löschende Farbwert.</param>
		public virtual void Remove(Color color)
		{
			this.List.Remove(color);
		}
		/// <summary>
		/// Entfernt alle Vorkommen eines angegebenen Farbwertes von der Farbendefinition.
		/// </summary>
		/// <param name="color">Der zu löschende Farbwert.</param>
		public virtual void RemoveAll(Color color)
		{
			// Remove deletes only the first match; this loop repeats until IndexOf finds none,
			// removing every copy.
			int index = -1;
			while ((index = this.List.IndexOf(color)) != -1)
				this.List.RemoveAt(index);
		}

		/// <summary>
		/// Gets or sets color at zero based index.
		/// </summary>
		public virtual Color this[int index]
		{
			get
			{
				return (Color)this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}

		/// <summary>
		/// Insert, remove and set each report the affected index through CollectionChanged; Clear
		/// removes the colors one by one from the end, so each removal is reported.
		/// </summary>
		protected override void OnClear()
		{
			for (int i = this.List.Count - 1; i >= 0; i--)
				this.List.RemoveAt(i);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, index);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, index);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, index);
		}

		/// <summary>
		/// Converts the list to an array.
		/// </summary>
		public Color[] ToArray()
		{
			// Copying into an ArrayList allows a typed Color array to be built; an empty list
			// gives an empty array.
			ArrayList list = new ArrayList(this.List);
			return (Color[])list.ToArray(typeof(Color));
		}

		public override string ToString()
		{
			string strings = "";
			foreach (Color item in this.List)
			{
				// Each name is preceded by "; ", and the first two characters are cut afterwards,
				// so "Red; Blue" has no leading separator and an empty list gives an empty string.
				strings = strings + "; " + item.Name;
			}

			if (strings.Length > 0)
				strings = strings.Substring(2);

			return strings;
		}
	}

	/// <summary>
	/// Helperklasse zur Umwandlung der Farbauflistung.
	/// </summary>
	internal class ColorCollectionConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			if (destinationType == typeof(string))
				return true;

			return base.CanConvertTo(context, destinationType);                 
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// For designer code, the collection is written as a call to the constructor taking a
			// Color array; if that constructor cannot be found, conversion falls through to the
			// string and base cases.
			if (destinationType == typeof(InstanceDescriptor) && value is ColorCollection)
			{
				ColorCollection col = (ColorCollection)value;
				ConstructorInfo constructor = value.GetType().GetConstructor(new Type[] {typeof(Color[])});
				if (constructor != null)
					return new InstanceDescriptor(constructor, new object[] {col.ToArray()});
			}

			if (destinationType == typeof(string))
			{
				ColorConverter convert = new ColorConverter();
				ColorCollection col = (ColorCollection)value;
				string[] colors = new string[col.Count];
				for (int i = 0; i < col.Count; i++)
				{
					// The invariant culture keeps the text the same on every machine, so
					// ConvertFrom can read it back.
					colors[i] = convert.ConvertToString(context, CultureInfo.InvariantCulture, col[i]);
				}
				return String.Join("; ", colors);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Splitting on ';' matches the "; " separator from ConvertTo; the leading space in
				// each part is passed on to ColorConverter.
				if (((string)value).Trim().Length == 0)
					return new ColorCollection();
				string[] ss = ((string)value).Split(';');
				// Empty text is handled above and yields an empty collection.
				Color[] colors = new Color[ss.Length];
				ColorConverter convert = new ColorConverter();
				for (int i = 0; i < ss.Length; i++)
					colors[i] = (Color)convert.ConvertFromString(context, CultureInfo.InvariantCulture, ss[i]);
                
				return new ColorCollection(colors);
			}

			return base.ConvertFrom(context, culture, value);
		}
	}
}
