/*
 * Builds a combo box that lists the project's languages and switches the application language when
 * the user picks one. SetComboBox refills the items from LanguageManager.ProjectLanguages after
 * initialization and whenever the list pops up. Each item stores its LCID in Tag and selects the
 * entry of the current language. A selection or a typed language name writes
 * LanguageManager.CurrentLCID. A language change raised through the control's own Localization
 * instance moves the selection back in line with the current language.
 */
#region Using directives

using System;
using System.ComponentModel;
using MelveLor.DataAccess;
using MelveLor.Internals.DataAccess;
using MelveLor.LanguageSwitching;

#endregion

namespace MelveLor.Forms.LanguageSwitching
{
    /// <summary>
    /// Steuerelement, das die Umschaltung der Sprache erlaubt
    /// </summary>
    [Description("Steuerelement das die Umschaltung der Sprache über ein Kombinationsfeld erlaubt")]
    [Designer("MelveLor.Forms.LanguageSwitching.Design.LanguageComboBoxDesigner, MelveLor.Embedded.Design, Version=6.4.0.0, Culture=neutral, PublicKeyToken=3d70d0e64510241c")]
	public class LanguageComboBox : MelveLor.Forms.Internals.ComboBoxBase
    {
		#region Member variables

        /// <summary>
        /// Chooses which culture text SetComboBox shows for each language; by default the project's
        /// own language name.
        /// </summary>
        private LanguageModes _mode = LanguageModes.ProjectLanguageName;
        protected string _languageName = "";
		/// <summary>
		/// Private to this control; it is unsubscribed and disposed in Dispose.
		/// </summary>
		protected Localization _localization  = new Localization();
        #endregion

        #region Constructor

		/// <summary>
		/// Konstructor
		/// </summary>
		public LanguageComboBox()
			: base()
		{
		    // Keeps the selected item in step when the language is changed from elsewhere.
		    _localization.LanguageChange += new MelveLor.LanguageSwitching.LanguageChangeHandler(_localization_LanguageChange);
		}


		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// Unsubscribes and disposes the control's own Localization before base disposal, so no
			// handler reaches a disposed control.
			_localization.LanguageChange -= new MelveLor.LanguageSwitching.LanguageChangeHandler(_localization_LanguageChange);
			_localization.Dispose();
			base.Dispose (disposing);
		}

		#endregion

		#region Initialize
		protected override void OnBeginInit()
		{
			base.OnBeginInit ();
		}

		protected override void OnEndInit()
		{
			base.OnEndInit();
			
			// In the designer the list stays empty and editable; at run time the box is made
			// read-only and filled once.
			if(! DesignMode)
			{
				base.Editable = false;
        		SetComboBox();
			}
		}
		#endregion

        #region Methoden

        private void SetComboBox()
        {
            
            // Rebuilds from scratch, so repeated calls from OnPopup never duplicate entries.
            this.Items.Clear();
            int index = 0;
            foreach(ProjectLanguage language in LanguageManager.ProjectLanguages)
            {
                ListItem li = new ListItem();
                // The LCID is boxed as int; OnSelectedIndexChanged and the change handler cast Tag
                // back to int.
                li.Tag = language.LCID;
                try
                {
                    switch (_mode)
                    {
                        case LanguageModes.DisplayName:
                            li.Text = language.Culture.DisplayName;
                            break;
                        case LanguageModes.EnglishName:
                            li.Text = language.Culture.EnglishName;
                            break;
                        case LanguageModes.LCID:
                            li.Text = language.Culture.LCID.ToString();
                            break;
                        case LanguageModes.NativeName:
                            li.Text = language.Culture.NativeName;
                            break;
                        case LanguageModes.ParentNativeName:
                            li.Text = language.Culture.Parent.NativeName;
                            break;
                        case LanguageModes.ThreeLetterISOLanguageName:
                            li.Text = language.Culture.ThreeLetterISOLanguageName;
                            break;
                        case LanguageModes.ThreeLetterWindowsLanguageName:
                            li.Text = language.Culture.ThreeLetterWindowsLanguageName;
                            break;
                        case LanguageModes.TwoLetterISOLanguageName:
                            li.Text = language.Culture.TwoLetterISOLanguageName;
                            break;
                        case LanguageModes.ProjectLanguageName:
                            li.Text = language.Name;
                            break;
                        // Reached only for modes without their own case; unlike
                        // ProjectLanguageName it shows the LCID when the name is empty.
                        default:
                            li.Text = language.Name;
                            if (li.Text == "")
                                li.Text = language.LCID.ToString();
                            break;
                    }
                } 
                catch
                {
                    // Any failure while reading culture data falls back to the name, or the LCID
                    // when the name is empty. Example: Name "" and LCID 1031 give the text "1031".
                    li.Text = language.Name;
                    if (li.Text == "")
                        li.Text = language.LCID.ToString();
                }

                Items.Add(li);
                // Selects the entry of the current language; index counts the items added so far.
                if(language.LCID == LanguageManager.CurrentLanguage.LCID)
                {
                    SelectedIndex = index;
                }
                index++;
            } 
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Legt fest, welche Textausgabe in der Auswahlliste erfolgt
        /// </summary>
        [Description("Legt fest, welche Textausgabe in der Auswahlliste erfolgt")]
        public LanguageModes LanguageMode
        {
            get{ return _mode; }
            set{ _mode = value;}
        }


        #region hidden base properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Überschrieben, keine Funktion")]
        [Browsable(false)]
        public new bool UseTouchKeyboard
		{
			// Re-declared get-only and hidden, so this type offers no setter in the designer or
			// code; the base value is still used.
			get	{ return base.UseTouchKeyboard;}
		}

        [Description("Überschrieben, keine Funktion")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string TextGroup
		{
			get	{ return base.TextGroup;}
		}

        [Browsable(false)]
        [Description("Überschrieben, keine Funktion")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string TextPrefix
		{
			get	{ return base.TextPrefix;}
		}

        [Browsable(false)]
        [Description("Überschrieben, keine Funktion")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Überschrieben, keine Funktion")]
        [Browsable(false)]
        public new bool Editable
        {
            get { return base.Editable; }
            // Ignores the assigned value and always sets false, so the list stays selection-only.
            set { base.Editable = false; }
        }

        #endregion

        #endregion

        #region overridden methods

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // Only a text that exactly equals a project language's Name switches the language;
            // other texts, such as those of other display modes, change nothing.
            if (Text == MelveLor.LanguageSwitching.LanguageManager.CurrentLanguage.Name)
                return;
            foreach(ProjectLanguage language in MelveLor.LanguageSwitching.LanguageManager.ProjectLanguages)
            {
                if (language.Name == this.Text)
                {
                    MelveLor.LanguageSwitching.LanguageManager.CurrentLCID = language.LCID;
                    break;
                }
            }
        }

        protected override void OnSelectedIndexChanged()
        {
            base.OnSelectedIndexChanged();

            if (SelectedIndex > -1)
            {
                // Writes CurrentLCID only when it differs from the selected item's Tag.
                if (MelveLor.LanguageSwitching.LanguageManager.CurrentLCID != (int)this.Items[SelectedIndex].Tag)
                    MelveLor.LanguageSwitching.LanguageManager.CurrentLCID = (int)this.Items[SelectedIndex].Tag;
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Finds the item whose Tag equals the current LCID and selects it. If selecting raises
        /// OnSelectedIndexChanged, that method finds the LCIDs equal and writes nothing. If no item
        /// matches, the selection is left as it is.
        /// </summary>
        private void _localization_LanguageChange(object sender, LanguageChangeEventArgs e)
        {
            int i = -1;
            foreach(ListItem li in this.Items)
            {
                i++;
                if ((int)li.Tag == LanguageManager.CurrentLanguage.LCID)
                {
                    SelectedIndex = i;
                    break;
                }
            }
        }

        protected override void OnPopup()
        {
            // Refreshes the list each time it opens, so it shows the current project languages and
            // the current selection.
            SetComboBox();
        }

        #endregion

        public override Type[] GetSupportedEventAgents()
        {
            // Names InputControlEventAgent as the only supported event agent type.
            return new Type[] {typeof(InputControlEventAgent)};
        }

        public override string GetDefaultEvent()
        {
            return "Click";
        }
    }
}
