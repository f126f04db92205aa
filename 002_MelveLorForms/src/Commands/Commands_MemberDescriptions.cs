/*
 * Holds German description texts for the process-variable commands, one internal class per
 * command, with a ClassDescription that repeats the command's summary and one constant per command
 * parameter. Many parameters accept either a fixed value or the name of a process variable whose
 * value is used instead, and each text says which. Several texts contain \n escapes, which become
 * real line breaks wherever the text is shown, and \' inside these ordinary strings is simply an
 * apostrophe.
 */
using System;

namespace MelveLor.Forms.Commands {
    //
    // Summary:
    //     Ändert ein Bit in der angegebenen Prozessvariablen
    internal class ChangeBit_MemberDescriptions {
        /// <summary>
        /// ChangeBit takes a value of 0 or 1 for the bit at BitNumber, whereas SetBit and ResetBit
        /// below each fix that value. For example, value 1 at bit 3 turns 0 into 8.
        /// </summary>
        public const string ClassDescription = "Ändert ein Bit in der angegebenen Prozessvariablen";
        public const string AvoidCache = "";
        public const string BitNumber = "Bitnummer";
        public const string Name = "Name der Prozessvariablen";
        public const string Value = "0 oder 1";
    }

    //
    // Summary:
    //     Dekrementiert den Wert der angegebenen Prozessvariablen
    internal class Decrement_MemberDescriptions {
        public const string ClassDescription = "Dekrementiert den Wert der angegebenen Prozessvariablen";
        public const string AvoidCache = "";
        /// <summary>
        /// With DecrementFocusedValue set to true, Name is described as having no effect. The
        /// variable of the control that holds input focus is decremented instead, which lets one
        /// button serve several input fields on a form.
        /// </summary>
        public const string DecrementFocusedValue = "False: Die in \"Name\" angegebene Variable wird dekrementiert.\nTrue: Die in Name angegebene Variable hat keine Funktion. Stattdessen wird die Variable im Steuerelementes dekrementiert, das aktuell den Eingabefokus hat. Mit dieser Funktion lässt sich eine Maske mit mehreren Eingabesteuerelementen bauen, die über eine Schaltfläche dekrementiert werden";
        public const string Name = "Name der Prozessvariablen, deren Wert dekrementiert werden soll";
        /// <summary>
        /// Value may be a constant or a variable name. Per the text, with Name at 10 and Value at
        /// 3, the variable becomes 7.
        /// </summary>
        public const string Value = "Fester Wert oder Name einer Prozessvariablen, deren Wert von der zu dekrementierenden Variable subtrahiert wird";
    }

    //
    // Summary:
    //     Beenden der Visualisierungsapplikation
    internal class ExitApplication_MemberDescriptions {
        public const string ClassDescription = "Beenden der Visualisierungsapplikation";
        /// <summary>
        /// ForceShutdown and Reboot are described as applying only to Mode
        /// ExitApplicationAndWindows; with plain ExitApplication, only the visualization ends.
        /// </summary>
        public const string ForceShutdown = "für Mode = 'ExitApplicationAndWindows'\nTrue: Der Rechner wird heruntergefahren, auch wenn weitere laufende Applikationen sich nicht ordnungsgemäß terminieren lassen\nFalse: Andere Programm können das Herunterfahren des Rechners verhindern";
        public const string Mode = "ExitApplication: Nur die Visualisierung wird beendet\nExitApplicationAndWindows: Der Rechner wird heruntergefahren";
        public const string Reboot = "für Mode = 'ExitApplicationAndWindows'\nTrue: Der Rechner wird nach dem Herunterfahren neu gestartet. \nFalse: Der Rechner wird nach dem Herunterfahren nicht neu gestartet";
    }

    //
    // Summary:
    //     Liest den Datums-Uhrzeitwert aus einer Prozessvariablen
    internal class GetDateTime_MemberDescriptions {
        /// <summary>
        /// GetDateTime reads one date/time variable and splits it into separate target variables
        /// for year, month, day, hour, minute and second. SetDateTime further below goes the other
        /// way and builds one value from those six fields.
        /// </summary>
        public const string ClassDescription = "Liest den Datums-Uhrzeitwert aus einer Prozessvariablen";
        public const string AvoidCache = "";
        public const string DateTime = "Name der zu lesenden Prozessvariablen";
        public const string Day = "Name einer Prozessvariablen, in die der Tag übertragen wird";
        public const string Hour = "Name einer Prozessvariablen, in die die Stunde übertragen wird";
        public const string Minute = "Name einer Prozessvariablen, in die die Minute übertragen wird";
        public const string Month = "Name einer Prozessvariablen, in die der Monat übertragen wird";
        public const string Second = "Name einer Prozessvariablen, in die die Sekunde übertragen wird";
        public const string Year = "Name einer Prozessvariablen, in die das Jahr übertragen wird";
    }

    //
    // Summary:
    //     Versteckt den Mauszeiger. Diese Funktion kann verwendet werden, wenn der Mauszeiger
    //     in einer Touchscreen-Anwendung störend wirkt
    internal class HideMouseCursor_MemberDescriptions {
        public const string ClassDescription = "Versteckt den Mauszeiger. Diese Funktion kann verwendet werden, wenn der Mauszeiger in einer Touchscreen-Anwendung störend wirkt";
    }

    //
    // Summary:
    //     Inkrementiert (erhöht) den Wert der angegebenen Prozessvariablen
    internal class Increment_MemberDescriptions {
        public const string ClassDescription = "Inkrementiert (erhöht) den Wert der angegebenen Prozessvariablen";
        public const string AvoidCache = "";
        /// <summary>
        /// Mirrors DecrementFocusedValue: when true, the focused control's variable is incremented
        /// and Name has no effect.
        /// </summary>
        public const string IncrementFocusedValue = "False: Die in \"Name\" angegebene Variable wird inkrementiert\nTrue: Die in Name angegebene Variable hat keine Funktion. Stattdessen wird die Variable im Steuerelementes inkrementiert, das aktuell den Eingabefokus hat. Mit dieser Funktion lässt sich eine Maske mit mehreren Eingabesteuerelementen bauen, die über eine Schaltfläche inkrementiert werden";
        public const string Name = "Name der Prozessvariablen, deren Wert inkrementiert werden soll";
        /// <summary>
        /// For example, with Name at 10 and Value naming a variable that holds 4, the result is 14.
        /// </summary>
        public const string Value = "Fester Wert oder Name einer Prozessvariablen, deren Wert auf die zu inkrementierende Variable addiert wird";
    }

    //
    // Summary:
    //     Schreibt ein selbst definiertes Protokollereignis in die Protokolldatenbanken
    internal class Log_MemberDescriptions {
        public const string ClassDescription = "Schreibt ein selbst definiertes Protokollereignis in die Protokolldatenbanken";
        /// <summary>
        /// Category and Event are names that together pick the logged event. LogText, a free text
        /// parameter and a free numeric parameter are stored with it.
        /// </summary>
        public const string Category = "Name der Kategorie, die das zu schreibende Ereignis beinhaltet";
        public const string Event = "Name des Ereignisses, das in die Protokolldatei geschrieben werden soll";
        public const string LogText = "Text für das Ereignis";
        public const string Param1 = "Frei wählbarer textueller Parameter, der zum Ereignis abgespeichert wird";
        public const string Param2 = "Frei wählbarer numerischer Parameter, der zum Ereignis abgespeichert wird";
    }

    //
    // Summary:
    //     Maskiert aus einer Prozessvariable eine Gruppe von Bits in eine andere Prozessvariable.
    //     Das Ergebnis beginnt immer ab Bit 0 in der Zielvariablen
    internal class MaskValue_MemberDescriptions {
        /// <summary>
        /// Worked case per the text: Value 180 (binary 10110100) with BitNumber 2 and Range 3
        /// selects bits 2 to 4, which read 101, so MaskedValue receives 5, starting at bit 0.
        /// </summary>
        public const string ClassDescription = "Maskiert aus einer Prozessvariable eine Gruppe von Bits in eine andere Prozessvariable. Das Ergebnis beginnt immer ab Bit 0 in der Zielvariablen";
        public const string AvoidCache = "";
        /// <summary>
        /// BitNumber and Range may each be a constant or the name of a variable, so the selected
        /// bit group can be chosen at runtime.
        /// </summary>
        public const string BitNumber = "Legt das unterste Bit der zu maskierenden Bitgruppe fest  (fester Wert oder Name einer Prozessvariablen)";
        public const string MaskedValue = "Name der Prozessvariablen, in die das Ergebnis der Operation geschrieben wird.";
        public const string Range = "Legt die Größe der Bitgruppe fest (fester Wert oder Name einer Prozessvariablen)";
        public const string Value = "Name der Prozessvariablen, aus der die Bitgruppe ausmaskiert wird";
    }

    //
    // Summary:
    //     Löst den Ausdruck des aktuellen Bildschirminhaltes auf dem Standarddrucker aus
    internal class PrintScreen_MemberDescriptions {
        public const string ClassDescription = "Löst den Ausdruck des aktuellen Bildschirminhaltes auf dem Standarddrucker aus";
        public const string CaptionText = "";
        public const string CaptionTimeStamp = "";
        public const string CaptionVisible = "";
        public const string PrintingFailed = "";
        public const string PrintingSucceeded = "";
    }

    //
    // Summary:
    //     Setzt ein Bit in einer Prozessvariablen auf den Wert "0"
    internal class ResetBit_MemberDescriptions {
        public const string ClassDescription = "Setzt ein Bit in einer Prozessvariablen auf den Wert \"0\"";
        public const string AvoidCache = "";
        /// <summary>
        /// BitNumber counts from 0, so 3 addresses the bit worth 8, and ResetBit at 3 on 15 gives
        /// 7. If BitNumber holds a variable name, that variable's value is the index.
        /// </summary>
        public const string BitNumber = "0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. \'BitNumber\' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest";
        public const string Name = "Name der Prozessvariablen, in der ein einzelnes Bit zu manipulieren ist";
    }

    //
    // Summary:
    //     Rechnet den Wert einer Prozessvariablen anhand einer Geradengleichung um. Das
    //     Ergebnis wird auf eine andere Prozessvariable geschrieben
    internal class ScaleLinear_MemberDescriptions {
        /// <summary>
        /// Per the text, the line is Y = a·X + b, so with a at 2, b at 3 and X at 5, Y receives 13.
        /// </summary>
        public const string ClassDescription = "Rechnet den Wert einer Prozessvariablen anhand einer Geradengleichung um. Das Ergebnis wird auf eine andere Prozessvariable geschrieben";
        /// <summary>
        /// a and b carry the lowercase names of the slope and offset parameters, and each may be a
        /// number or a variable name.
        /// </summary>
        public const string a = "Wert für die Geradensteigung. \nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden";
        public const string AvoidCache = "";
        public const string b = "Wert für den Geradenoffset.\nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden";
        public const string X = "Name der Prozessvariablen, deren Wert umgerechnet werden soll\n";
        public const string Y = "Name der Prozessvariablen, auf die der umgerechnete Wert geschrieben werden soll.\n";
    }

    //
    // Summary:
    //     Führt die über "ScaleLinear" beschriebene Umrechnung anhand einer Geradengleichung
    //     rückwärts aus
    internal class ScaleReverseLinear_MemberDescriptions {
        /// <summary>
        /// Reverse of ScaleLinear: X and Y swap roles, so Y is read and X is written, giving X = (Y
        /// − b) / a. Y at 13 with a at 2 and b at 3 gives back X = 5, and a slope of 0 has no
        /// reverse.
        /// </summary>
        public const string ClassDescription = "Führt die über \'ScaleLinear\' beschriebene Umrechnung anhand einer Geradengleichung rückwärts aus";
        public const string a = "Wert für die Geradensteigung. \nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden";
        public const string AvoidCache = "";
        public const string b = "Wert für den Geradenoffset.\nEs kann entweder ein numerischer Wert oder der Name einer Prozessvariablen angegeben werden";
        public const string X = "Name der Prozessvariablen, auf die der umgerechnete Wert geschrieben werden soll";
        public const string Y = "Name der Prozessvariablen, deren Wert umgerechnet werden soll";
    }

    //
    // Summary:
    //     Setzt ein Bit in einer Prozessvariablen auf den Wert "1"
    internal class SetBit_MemberDescriptions {
        public const string ClassDescription = "Setzt ein Bit in einer Prozessvariablen auf den Wert \"1\"";
        public const string AvoidCache = "";
        /// <summary>
        /// Same BitNumber text as ResetBit; SetBit at 3 on 0 gives 8.
        /// </summary>
        public const string BitNumber = "0-indizierter Index des zu manipulierenden Bits in der über \"Name\" angegeben Prozessvariable. \'BitNumber\' kann auch der Name einer Prozessvariablen sein. Deren Wert legt dann den Index des zu manipulierenden Bits fest";
        public const string Name = "Name der Prozessvariablen, in der ein einzelnes Bit zu manipulieren ist";
    }

    //
    // Summary:
    //     Setzt den Wert einer Prozessvariablen mit einem Datums-/Uhrzeitwert
    internal class SetDateTime_MemberDescriptions {
        /// <summary>
        /// Each field may be a constant or a variable name, so fixed and live parts can be mixed,
        /// for example a constant year with the hour taken from a variable.
        /// </summary>
        public const string ClassDescription = "Setzt den Wert einer Prozessvariablen mit einem Datums-/Uhrzeitwert";
        public const string AvoidCache = "";
        public const string DateTime = "Name der zu setzenden Prozessvariablen";
        public const string Day = "Angabe des Tages (Konstant oder Name einer Prozessvariablen)";
        public const string Hour = "Angabe der Stunde (Konstant oder Name einer Prozessvariablen)";
        public const string Minute = "Angabe der  Minute (Konstant oder Name einer Prozessvariablen)";
        public const string Month = "Angabe des Monats (Konstant oder Name einer Prozessvariablen)";
        public const string Second = "Angabe der Sekunde (Konstant oder Name einer Prozessvariablen)";
        public const string Year = "Angabe des Jahres (Konstant oder Name einer Prozessvariablen)";
    }
}
