/*
 * Holds the file-related settings of a recipe: its name, its description, a normalized flag and
 * two confirmation switches. Each property pairs a private value field with a private EventHandler
 * field that is exposed through an explicit event accessor. Each setter stores the value and then
 * raises the matching Changed event, with this object as sender and EventArgs.Empty. Only FileName
 * compares the old and new value first; the other setters notify on every assignment, even one
 * that leaves the value unchanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace MelveLor.Forms.Recipe
{
  /// <summary>
  /// ExpandableObjectConverter lets a property grid show these sub-properties inline, under the
  /// property that holds this object.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class RecipeFileProperties
  {
    /// <summary>
    /// Each handler field stays null until something subscribes, which is why every setter checks
    /// it for null before invoking it.
    /// </summary>
    private EventHandler _fileNameChanged;
    private EventHandler _fileDescriptionChanged;
    /// <summary>
    /// These initial values match the DefaultValue attributes below, which the designer uses to
    /// decide whether a value differs from the default, so change both together.
    /// </summary>
    private string _fileName = "";
    private string _fileDescription = "";
    private bool _normalized = false;
    private EventHandler _normalizedChanged;
    private bool _confirmOverwrite = true;
    private EventHandler _confirmOverwriteChanged;
    private bool _confirmDelete = true;
    private EventHandler _confirmDeleteChanged;

    public RecipeFileProperties()
    {
    }

    [Description("Wird ausgelöst, wenn sich der Wert der Eigenschaft 'FileName' ändert")]
    public event EventHandler FileNameChanged
    {
      add
      {
        this._fileNameChanged += value;
      }
      remove
      {
        this._fileNameChanged -= value;
      }
    }

    [Description("Legt den Rezeptdateinamen fest")]
    [DefaultValue("")]
    public string FileName
    {
      get
      {
        return this._fileName;
      }
      set
      {
        // string.Equals on two strings compares ordinally and case-sensitively and counts null as
        // equal to null, so renaming "a.rcp" to "A.rcp" still raises FileNameChanged, while
        // assigning the same name again raises nothing.
        if (string.Equals(this._fileName, value))
          return;
        this._fileName = value;
        if (this._fileNameChanged == null)
          return;
        this._fileNameChanged((object) this, EventArgs.Empty);
      }
    }

    [Description("Wird ausgelöst, wenn sich der Wert der Eigenschaft 'FileDescription' ändert")]
    public event EventHandler FileDescriptionChanged
    {
      add
      {
        this._fileDescriptionChanged += value;
      }
      remove
      {
        this._fileDescriptionChanged -= value;
      }
    }

    [Description("Legt einen beschreibenden Text für die Rezeptdatei fest")]
    [DefaultValue("")]
    public string FileDescription
    {
      get
      {
        return this._fileDescription;
      }
      set
      {
        // Unlike FileName, there is no equality check here, so assigning identical text still
        // raises FileDescriptionChanged.
        this._fileDescription = value;
        if (this._fileDescriptionChanged == null)
          return;
        this._fileDescriptionChanged((object) this, EventArgs.Empty);
      }
    }

    [Description("Wird ausgelöst, wenn sich der Wert der Eigenschaft 'Normalized' ändert")]
    public event EventHandler NormalizedChanged
    {
      add
      {
        this._normalizedChanged += value;
      }
      remove
      {
        this._normalizedChanged -= value;
      }
    }

    [DefaultValue(false)]
    [Description("Legt fest, ob die Werte absolut oder relativ interpretiert werden")]
    public bool Normalized
    {
      get
      {
        return this._normalized;
      }
      set
      {
        // The class only stores this flag and announces its change; how absolute or relative
        // values are applied is left to the subscribers.
        this._normalized = value;
        if (this._normalizedChanged == null)
          return;
        this._normalizedChanged((object) this, EventArgs.Empty);
      }
    }

    [Description("Wird ausgelöst, wenn sich der Wert der Eigenschaft 'ConfirmOverwrite' ändert")]
    public event EventHandler ConfirmOverwriteChanged
    {
      add
      {
        this._confirmOverwriteChanged += value;
      }
      remove
      {
        this._confirmOverwriteChanged -= value;
      }
    }

    [DefaultValue(true)]
    [Description("Legt fest, ob vor dem Überschreiben einer Rezeptdatei eine Benutzerbestätigung erfolgen soll\n")]
    public bool ConfirmOverwrite
    {
      get
      {
        return this._confirmOverwrite;
      }
      set
      {
        this._confirmOverwrite = value;
        if (this._confirmOverwriteChanged == null)
          return;
        this._confirmOverwriteChanged((object) this, EventArgs.Empty);
      }
    }

    [Description("Wird ausgelöst, wenn sich der Wert der Eigenschaft 'ConfirmDelete' ändert")]
    public event EventHandler ConfirmDeleteChanged
    {
      add
      {
        this._confirmDeleteChanged += value;
      }
      remove
      {
        this._confirmDeleteChanged -= value;
      }
    }

    [Description("Legt fest, ob vor dem Löschen einer Rezeptdatei eine Benutzerbestätigung erfolgen soll")]
    [DefaultValue(true)]
    public bool ConfirmDelete
    {
      get
      {
        return this._confirmDelete;
      }
      set
      {
        this._confirmDelete = value;
        if (this._confirmDeleteChanged == null)
          return;
        this._confirmDeleteChanged((object) this, EventArgs.Empty);
      }
    }
  }
}
