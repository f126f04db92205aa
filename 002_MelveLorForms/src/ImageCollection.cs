using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections;

namespace MelveLor.Forms
{
	/// <summary>
	/// Die ImageCollection bietet ein Auflistungsklasse für Bilder.
	/// </summary>
	[Editor("MelveLor.Forms.Design.ImageCollectionEditor, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c", typeof(System.Drawing.Design.UITypeEditor))]
	public class ImageCollection : CollectionBase
	{
		private ImageCollectionChangedHandler onCollectionChanged;

		/// <summary>
		/// Dieses Ereignis tritt ein, wenn sich der Inhalt der Auflistung verändert.
		/// </summary>
		public event ImageCollectionChangedHandler CollectionChanged
		{
			// Synchronized makes subscribing and unsubscribing lock on this instance, so
			// concurrent callers don't lose handlers when the delegate is combined.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { onCollectionChanged += value; } 
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { onCollectionChanged -= value; }
		}

		/// <summary>
		/// Dieser Konstruktor erstellt eine neue ImageCollection Instanz.
		/// </summary>
		public ImageCollection()
		{
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Dieser Methode fügt ein Bild in die Auflistung ein.
		/// </summary>
		/// <param name="image">Das einzufügende Bild.</param>
		public virtual void Add(Image image)
		{
			// Adding through List, not InnerList, runs the CollectionBase hooks, which raise
			// CollectionChanged with the new position.
			this.List.Add(image);
		}

		/// <summary>
		/// Mit dieser Methode fügt man mehrere Bilder in die Auflistung ein.
		/// </summary>
		/// <param name="images">Die einzufügenden Bilder.</param>
		public void AddRange(Image[] images)
		{
			// Each image goes through Add, so listeners get one notification per image. A null
			// array throws before anything is added. If an Add fails partway, the earlier images
			// stay in the list.
			foreach (Image i in images) {Add(i);}
		}

		/// <summary>
		/// Diese Eigenschaft ruft die Kollektion mit einem angegebenen Wert ab, oder legt sie fest.
		/// </summary>
		/// <param name="index">Der Index.</param>
		public virtual Image this[int index]
		{
			// Out-of-range indexes throw ArgumentOutOfRangeException. A null entry comes back as
			// null.
			get { return(Image)this.List[index]; }
			// Replacing a value raises OnSetComplete, not a remove followed by an insert, so
			// listeners get a single notification.
			set { this.List[index] = value; }
		}

		/// <summary>
		/// Wird nach dem Einfügen eines Objekts in eine Instanz von System.Collections.CollectionBase ausgeführt.
		/// </summary>
		/// <param name="index">Der nullbasierten Index des Elements, das eingefügt wurde.</param>
		/// <param name="value">Das Objekt, das eingefügt wurde.</param>
		protected override void OnInsertComplete(int index, object value)
		{
			if (onCollectionChanged != null) {
				onCollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Wird nach dem Entfernen eines Objekts aus einer Instanz von System.Collections.CollectionBase ausgeführt.
		/// </summary>
		/// <param name="index">Der nullbasierten Index der entfernten Elements.</param>
		/// <param name="value">Das Objekt, das entfernt wurde.</param>
		protected override void OnRemoveComplete(int index, object value)
		{
			if (onCollectionChanged != null) {
				// The index is the position the image held before it was removed. Clear goes
				// through OnClearComplete, which is not overridden, so clearing the list raises no
				// notification.
				onCollectionChanged(this, index);
			}
		}

		/// <summary>
		/// Wird nach dem Festlegen eines Werts für eine Instanz von System.Collections.CollectionBase ausgeführt.
		/// </summary>
		/// <param name="index">Der nullbasierte Index, an dem einValue festgelegt wurde.</param>
		/// <param name="oldValue">Der alte Wert für index.</param>
		/// <param name="newValue">Der neue Wert für index.</param>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			if (onCollectionChanged != null) {
				onCollectionChanged(this, index);
			}
		}
	}
}
