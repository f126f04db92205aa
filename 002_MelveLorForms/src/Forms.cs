using System;
using System.Drawing;
using System.Windows.Forms;
using MelveLor.Commands;
namespace MelveLor.Forms {
    /// <summary>
    /// Richtungsangaben
    /// </summary>
    public enum Direction : int {
        Up = 0,
        Down = 1,
        Right = 2,
        Left = 3,
    }

    /// <summary>
    /// Format- Angaben für Zahlendarstellungen
    /// z.B. als Definition für Hexzahlen
    /// oder automatischer Anpassung von ganzzahligen Darstellungen an Float Darstellungen
    /// </summary>
    public enum Format : int {
        /// <summary>
        /// AutoFloat and Scientific come after the integer-oriented formats; values are explicit,
        /// so a new format belongs at the end to keep existing numbers stable.
        /// </summary>
        Number = 0,
        Binary = 1,
        Hex = 2,
        AutoFloat = 3,
        Scientific = 4,
    }

    /// <summary>
    /// Dispose is declared here rather than through IDisposable, so a using block cannot take an
    /// IInputPad directly.
    /// </summary>
    public interface IInputPad {
        void Show(Control editControl, TouchKeyboardPosition position);
        /// <summary>
        /// The second parameter has the same role as in Show; only the name differs.
        /// </summary>
        void ShowDialog(Control editControlint, TouchKeyboardPosition position);
        System.Drawing.Point Location{get;set;}
        /// <summary>
        /// ratio is a factor on the current size: 1.0 leaves it unchanged.
        /// </summary>
        void Scale(float ratio);
        void Dispose();
    }

    public delegate void CellChangedEventHandler(object sender, CellChangedEventArgs e);

    /// <summary>
    /// index is the position of the changed color in the collection.
    /// </summary>
    public delegate void ColorCollectionChangedHandler(object sender, int index);

    /// <summary>
    /// Modi für Datenspalten im VWDataGridView
    /// </summary>
    public enum ColumnTypes : int {
        /// <summary>
        /// Explicit values keep stored column types stable; a new type belongs after CheckBox = 6.
        /// </summary>
        Numerical = 0,
        Text = 1,
        Date = 2,
        Image = 3,
        VWItem = 4,
        LocalizedText = 5,
        CheckBox = 6,
    }

    /// <summary>
    /// Ausrichtung des Anzeigetextes bzw. der -Grafik
    /// (Bit-Werte, um in user design diese Angaben auch kombinieren zu können)
    /// </summary>
    public enum ContentAlign : int {
        /// <summary>
        /// Each value is a distinct power of two, so alignments can be OR-combined into a mask; the
        /// order here is not the numeric order, so read the number, not the position.
        /// </summary>
        BottomCenter = 512,
        BottomLeft = 256,
        BottomRight = 1024,
        MiddleCenter = 32,
        MiddleLeft = 16,
        MiddleRight = 64,
        TopCenter = 2,
        TopLeft = 1,
        TopRight = 4,
    }

    /// <summary>
    /// Typen für den DateTimeOut-Modus
    /// </summary>
    public enum DateTimeOutModes {
        /// <summary>
        /// Darstellung der Systemzeit
        /// </summary>
        SystemTime = 0,
        /// <summary>
        /// Darstellung eines übergebenen Zeitstempels
        /// </summary>
        Value
    }

    /// <summary>
    /// Definiert wo im VWDateTimeIn-Control der Eingabebutton positioniert ist
    /// </summary>
    public enum DateTimeInButtonPositions {
        /// <summary>
        /// Right is 0 and is therefore the default when no position is set.
        /// </summary>
        Right,
        Bottom
    }

    /// <summary>
    /// Definiert wie die einzelnen Controls im VWDateTimeIn-Control angeordnet sind
    /// </summary>
    public enum DateTimeInButtonStyle {
        /// <summary>
        /// Horizontal is 0 and is therefore the default layout.
        /// </summary>
        Horizontal,
        Vertical
    }

    public delegate void DateTimeInChangeEventHandler(object sender, DateTimeInChangeEventArgs e);
    public delegate void DateTimeInVerifyEditValueEventHandler(object sender, DateTimeInVerifyEditValueEventArgs e);

    /// <summary>
    /// Schließt ein Formular wenn ein anderes angezeigt wird
    /// </summary>
    public enum FormChangeModes {
        /// <summary>
        /// ShowNew = 0 is the default and leaves the active form as it is.
        /// </summary>
        ShowNew = 0,
        ShowNewCloseActive = 1,
        ShowNewHideActive = 2,
    }

    /// <summary>
    /// Enumeration for standard border presets
    /// </summary>
    public enum BorderStyle {
        /// <summary>
        /// Frame is not visible
        /// </summary>
        None = 0,
        /// <summary>
        /// Display black frame 1 pixel width
        /// </summary>
        Single = 1,
        /// <summary>
        /// Frame simulates the impression of lowered borders
        /// </summary>
        Lowered = 2,
        /// <summary>
        /// Frame simulates the impression of raised borders
        /// </summary>
        ButtonUp = 3,
        /// <summary>
        /// Frame simulates the impression of lowered borders
        /// </summary>
        ButtonDown = 4,
        /// <summary>
        /// Properties set by user directly
        /// </summary>
        UserDef = 5,
        /// <summary>
        /// single line
        /// </summary>
        UserDefSingle,
        /// <summary>
        /// Frame simulates the impression of raised border
        /// </summary>
        Raised,
        /// <summary>
        /// display only frame corners
        /// </summary>
        Frame,
        /// <summary>
        /// frame around content with label on top
        /// </summary>
        GroupBox
    }

    /// <summary>
    /// Unlike BorderStyle, UserDef here is 2 and UserDefSingle 3, so the two enums cannot be cast
    /// into each other by value.
    /// </summary>
    public enum ButtonBorderStyle {
        WindowsStandard = 0,

        Switch = 1,
        UserDef = 2,
        UserDefSingle = 3
    }

    public enum ButtonStyle {
        /// <summary>
        /// Flat is 0 and is therefore the default style.
        /// </summary>
        Flat = 0,
        Standard = 1,
        Graphical = 2
    }

    public enum CheckAlignment {
        /// <summary>
        /// Left is 0; Right takes 1 implicitly.
        /// </summary>
        Left = 0,
        Right
    }

    public enum CheckBoxStyles {
        /// <summary>
        /// Cross is 0; Check takes 1 implicitly.
        /// </summary>
        Cross = 0,
        Check
    }

    /// <summary>
    /// Zuweisung der Richtung in der Applikationen ablaufen sollen
    /// </summary>
    public enum ApplicationCommands {
        /// <summary>
        /// None = 0 means no command, and it is the value of an unset field.
        /// </summary>
        None = 0,
        /// <summary>
        /// Anzeigen/Einblenden (ShowForm)
        /// </summary>
        ShowForm = 1,
        /// <summary>
        /// Anzeigen/Einblenden mit Ausblenden des vorher angezeigten Formulares.
        /// (ChangeForm)
        /// </summary>
        ChangeForm = 2,
        /// <summary>
        /// Umschalten der Anzeigesprache der Applikation (ChangeLanguage)
        /// </summary>
        ChangeLanguage = 3,
        /// <summary>
        /// Beenden der Runtime Umgebung (ExitApplication)
        /// </summary>
        ExitApplication = 4,
        /// <summary>
        /// Anzeigen/Einblenden eines Child-Formulares (ShowChildForm)
        /// Name des anzuzeigenden Formulares wird an den Command als Parameter übergeben.
        /// </summary>
        ShowChildForm = 5,
    }

    /// <summary>
    /// CurrentState has only a getter; the state is changed by ResetState and by edits ended with
    /// StopOptionGroupEdit.
    /// </summary>
    public interface IOptionGroupMember {
        void ResetState();
        bool Editable { get; set; }
        bool CurrentState { get; }
        Control ParentForm { get;  }
        void StartOptionGroupEdit();
        /// <summary>
        /// transmitEditResult decides whether the edit from StartOptionGroupEdit is applied or
        /// discarded.
        /// </summary>
        void StopOptionGroupEdit(bool transmitEditResult);
    }

    /// <summary>
    /// GetSupportedEventAgents returns the agent types this provider accepts in Events.
    /// </summary>
    public interface IEventAgentProvider {
        Type[] GetSupportedEventAgents();

        string GetDefaultEvent();

        EventAgentCollection Events {
            get;set;
        }
    }

}
