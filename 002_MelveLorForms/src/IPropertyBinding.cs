using System;

namespace MelveLor.Forms
{
    /// <summary>
    /// <para>Interface für die Property-Bindung bei der Sprachumschaltung</para>
    /// <para>Declaration for the property binding in language switching</para>
    /// </summary>
    /// <exclude/>
    public interface IPropertyBinding : IDisposable
    {
        /// <summary>
        /// <para>Eigenschaft mit Sprachinformationen</para>
        /// <para>Property with language information</para>
        /// </summary>
        string PropertyName
        {
            // Names the property on the bound component whose text changes with the language.
            get;
            set;
        }

        /// <summary>
        /// <para>Aktueller Wert (wenn Variable eine Eigenschaft eines Projektschlüssels)</para>
        /// <para>Current Value (when Variable is a Property of Key)</para>
        /// </summary>
        object Value
        {
            get;
            set;
        }

        /// <summary>
        /// Initialize and UnInitialize take the component the binding acts on; calls should come in
        /// matching pairs.
        /// </summary>
        void Initialize(object component);

        void UnInitialize(object component);

        /// <summary>
        /// <para>Ereignis, das auftritt wenn sich eine Eigenschaft geändert hat</para>
        /// <para>Event, the emerges if a properties has changed</para>
        /// </summary>
        event PropertyBindingChangedHandler PropertyBindingChanged;

        /// <summary>
        /// Detach and Attach suspend and resume the binding without disposing it; Dispose comes
        /// from IDisposable.
        /// </summary>
        void Detach();

        void Attach();
    }
}
