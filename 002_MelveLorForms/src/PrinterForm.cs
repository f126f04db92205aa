/*
 * Keeps a static registry of named print forms, read from a configuration XML section, and creates
 * or disposes their instances on request. ReadGuiConfiguration walks the section's child elements
 * until the closing PrinterForms tag and registers each entry whose file exists under the project
 * path. Load and Unload look up a name in that registry, hand the work to its ProjectPrinterForm
 * wrapper, and write an event log entry for unknown names. Each wrapper builds its instance lazily
 * from the content file and builds a new one once the old one is disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using MelveLor.Forms.Printing;

namespace MelveLor.Forms
{
    internal class ProjectPrinterForm
    {
        private Type _type = null;
        private PrinterForm _instance = null;
        private string _formContentFile = "";
        private string _name = "";

        public ProjectPrinterForm(string name, string contentFile)
        {
            this._name = name;
            this._formContentFile = contentFile;
            this._type = typeof(PrinterForm);
        }

        internal PrinterForm Load()
        {
            // The null test must come first, because IsDisposed reads _instance without checking
            // it.
            if (this._instance == null || this.IsDisposed)
            {
                this.CreateInstance();
            }
            return this._instance;
        }

        /// <summary>
        /// Returns true only when an instance existed. Clearing the field makes the next Load build
        /// a fresh form from the file.
        /// </summary>
        internal bool UnLoad()
        {
            if (this._instance != null)
            {
                this._instance.Dispose();
                this._instance = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Precondition: _instance must be non-null, so callers test it first.
        /// </summary>
        internal bool IsDisposed
        {
            get
            {
                return this._instance.IsDisposed;
            }
        }

        private void CreateInstance()
        {
            if (this._instance == null || this.IsDisposed)
            {
                Internals.SFCLoader loader = new MelveLor.Forms.Internals.SFCLoader();
                // Any loader exception is discarded and _instance keeps its previous value. Load
                // can therefore return null when the file cannot be loaded.
                try
                {
                    this._instance = (PrinterForm)loader.Load(this._formContentFile);
                }
                catch (Exception)
                {
                }
                if (this._instance != null)
                {
                    this._instance.Name = this._name;
                }
            }
        }
    }
    /// <summary>
    /// Klasse die Information über alle vordefinerten RaldeRen.NET-Druckausgaben aus der aktiven Anwendung enthält.
    /// </summary>
    /// <remarks>Die Klasse stellt Funktionen bereit, um Druckausgaben anzuzeigen und zu drucken.</remarks>
    public class PrinterForms
    {
        private static Dictionary<string, ProjectPrinterForm> _forms = new Dictionary<string, ProjectPrinterForm>();

        internal static void ReadGuiConfiguration(System.Xml.XmlTextReader reader)
        {
            // An empty element has no children and no end tag. Reading on would move into the
            // sibling elements of the section.
            if (reader.IsEmptyElement)
            {
                return;
            }

            List<string> formsToLoadOnStartup = new List<string>();

            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        string strName = reader.GetAttribute("name");
                        string strLoadOnStartup = reader.GetAttribute("loadOnStartup");
                        bool bLoadOnStartup = false;
                        // bool.Parse accepts only "true" or "false", ignoring case. A missing
                        // attribute or any other text throws, which leaves the flag at false.
                        try
                        {
                            bLoadOnStartup = bool.Parse(strLoadOnStartup);
                        }
                        catch
                        {
                        }

                        string strContentFile = System.IO.Path.Combine(MelveLor.Forms.Internals.SystemInfo.ProjectPath, 
                                                                        reader.GetAttribute("file"));
                        // Entries whose file is missing are skipped and never registered, so Load
                        // later reports them as unknown.
                        if (System.IO.File.Exists(strContentFile))
                        {
                            // A repeated name replaces the earlier entry. The last matching
                            // element in the section wins.
                            if (_forms.ContainsKey(strName))
                            {
                                _forms.Remove(strName);
                            }

                            _forms.Add(strName, new ProjectPrinterForm(strName, strContentFile));

                            if (bLoadOnStartup)
                            {
                                formsToLoadOnStartup.Add(strName);
                            }
                        }
                        break;
                    case System.Xml.XmlNodeType.EndElement:
                        // Returning here leaves the reader on the section's end tag for the
                        // calling parser. Any other end tag is stepped over.
                        if (reader.LocalName == "PrinterForms")
                        {
                            return;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Lädt das Druckformular mit dem übergegeben Name und gibt den Status des Ladevorgangs zurück.
        /// </summary>
        /// <param name="name">Name des Druckformulare.</param>
        /// <returns>Instanze des geladenen Druckformular bei Erfolg; ansonten NULL.</returns>
        public static PrinterForm Load(string name)
        {
            ProjectPrinterForm frm = null;

            // Lookup uses the dictionary's default comparer, so names are case-sensitive.
            if (_forms.ContainsKey(name))
            {
                frm = _forms[name];
            }

            if (frm != null)
            {
                return frm.Load();
            }

            MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ProjectPrinterForm, MelveLor.EventCategory.More,
                                            string.Format("Function PrinterForms.Load failed. Error: PrinterForm \"{0}\" is unknnown.", name));
            return null;
        }

        /// <summary>
        /// Schließt das geladen Druckformular mit dem übergebenen Namen und gibt den Status des Schließvorganges zurück.
        /// </summary>
        /// <param name="name">Name des Druckformulars.</param>
        /// <returns>WAHR, wenn das Schließen erfolgreich ist; ansonsten FALSCH.</returns>
        public static bool Unload(string name)
        {
            ProjectPrinterForm frm = null;

            if (_forms.ContainsKey(name))
            {
                frm = _forms[name];
            }

            if (frm != null)
            {
                // A registered form that is not currently loaded returns false and writes no log
                // entry. Only unknown names are logged.
                if (frm.UnLoad()) 
                {
                    return true;
                }
            }
            else
            {
                MelveLor.Tools.EventLog.Log(MelveLor.EventSource.ProjectPrinterForm, MelveLor.EventCategory.More,
                                                    string.Format("Function PrinterForms.Unload failed. Error: PrinterForm \"{0}\" is unknnown.", name));
            }
            return false;
        }
    }
}
