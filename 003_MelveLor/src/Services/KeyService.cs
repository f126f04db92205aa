using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MelveLor.Internals.Services;

namespace MelveLor.Services
{
	/// <summary>
	/// The keyservice encapsulates a key. It detects when key is pressed and when it is released.
	/// </summary>
	[TypeConverterAttribute(typeof(ExpandableObjectConverter))]
	public class KeyService : IKeyService, IDisposable
	{
		#region Make sure we are IDisposable
		// Finalizer
		~KeyService() { Dispose(false); }

		// Public implementation of Dispose pattern callable by consumers.
		public void Dispose() { Dispose(true); }

		/// <summary>
		/// Guards against a second Dispose or a finalizer run after Dispose, so the unsubscribe
		/// below runs at most once.
		/// </summary>
		private bool m_bDisposed = false;

		// If Disposing = true then we've been asked to dispose ourselves
		private void Dispose(bool bDisposing)
		{
			// The flag is set before unsubscribing, so a repeated or nested call returns at once.
			if(m_bDisposed) return;
			m_bDisposed = true;

			// A handler is attached exactly when the key code is above zero, because the KeyCode
			// setter keeps that rule. So this removes it only when it was added.
			if ( m_nKeyCode > 0)
			{
				// Unsubscribe from key items
				KeyServiceManagerContainer.Keys.OnKeyPress -= new OnKeyPressHandler(Keys_OnKeyPress);
				m_nKeyCode = 0;
			}


			// Only an explicit Dispose suppresses the finalizer. The finalizer path passes false
			// and has nothing to suppress.
			if (bDisposing) GC.SuppressFinalize(this);
		}

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern short VkKeyScan(char ch);
		#endregion

		#region Interface methods

		/// <summary>
		/// Zero means no key is assigned and no handler is attached to the key manager.
		/// </summary>
		private int m_nKeyCode = 0;

		/// <summary> 
		/// Get/ set the numeric code of the virtual key or the key combination
		/// </summary> 
		/// <value>Numeric code</value>
		/// <remarks>This numeric code value contains the virtual keycode as well as bits indicating 
		/// modifiers Ctrl, Alt and Shift. To generate it, use the function <see cref="BuildKeyCode"/>.
		/// To translate a numeric value into a virtual key code and modifiers, use the method TranslateKeyCode</remarks>
		/// <seealso cref="TranslateKeyCode">Function TranslateKeyCode</seealso>
		[DefaultValue(0), Description("Legt die Taste/ Tastenkombination fest")]
		public int KeyCode
		{
			get { return m_nKeyCode; }
			set
			{
				int nOldKeyCode = m_nKeyCode;
				// Negative values are clamped to 0, which counts as "no key" and detaches the
				// handler.
				m_nKeyCode = value >= 0 ? value : 0;

				// The handler is attached only on the change from 0 to a positive code. Moving
				// between two non-zero codes keeps the single existing subscription instead of
				// adding a second one.
				if (nOldKeyCode == 0 && m_nKeyCode > 0)
					KeyServiceManagerContainer.Keys.OnKeyPress += new OnKeyPressHandler(Keys_OnKeyPress);
				// The handler is detached only on the change from a positive code to 0, the mirror
				// of the attach above.
				if (nOldKeyCode > 0 && m_nKeyCode == 0)
					KeyServiceManagerContainer.Keys.OnKeyPress -= new OnKeyPressHandler(Keys_OnKeyPress);
			}
		}
	
	
	
		
		/// <summary>
		/// Create a numeric code for a virtual key and modifiers
		/// </summary>
		/// <param name="virtualKey">Virtual key code</param>
		/// <param name="shift">Shift modifier pressed or not</param>
		/// <param name="ctrl">Ctrl modifier pressed or not</param>
		/// <param name="alt">Alt modifier pressed or not</param>
		/// <returns>Numeric code</returns>
		public int BuildKeyCode(Keys virtualKey, bool shift, bool ctrl, bool alt)
		{
			try
			{
				// Modifier bits sit above the low byte: 0x100 Shift, 0x200 Ctrl, 0x400 Alt. For
				// example, Keys.A (0x41) with Shift and Ctrl gives 0x341.
				int nKeyCode = (int)virtualKey;
				if (shift) nKeyCode |= 0x100;
				if (ctrl) nKeyCode |= 0x200;
				if (alt) nKeyCode |= 0x400;
				return nKeyCode;
			}
			catch { return 0; }
		}

		/// <summary>
		/// Extract virtual key and modifieres from a numeric code.
		/// </summary>
		/// <param name="keyCode">Numeric key code</param>
		/// <param name="virtualKey">Virtual key</param>
		/// <param name="shift">Shift modifier</param>
		/// <param name="ctrl">Ctrl modifier</param>
		/// <param name="alt">Alt modifier</param>
		/// <seealso cref="BuildKeyCode">Function BuildKeyCode</seealso>
		/// <seealso cref="KeyCode"/>
		public void TranslateKeyCode(int keyCode,
										out Keys virtualKey,
										out bool shift,
										out bool ctrl,
										out bool alt)
		{
			// These defaults are what the caller gets if the extraction below throws.
			virtualKey = Keys.A;
			shift = false;
			ctrl = false;
			alt = false;

			try
			{
				int nVirtualKey = keyCode & 0xFF;
				virtualKey = (Keys)nVirtualKey;
				// Each modifier is read from its own bit. For example, 0x341 gives shift = true,
				// ctrl = true, alt = false.
				shift = ((keyCode & 0x100) != 0);
				ctrl = ((keyCode & 0x200) != 0);
				alt = ((keyCode & 0x400) != 0);
			}
			catch (Exception e) 
			{
				Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Services.Exception", e,
					"KeyService.TranslateKeyCode", e.Message);
			}
		}

		/// <summary>
		/// Returns the keycode derived from control mnemomic
		/// </summary>
		/// <param name="text">Control text</param>
		/// <returns>Keycode of virtual key</returns>
		public int GetMnemonicKeyCode(string text)
		{
			if (String.IsNullOrEmpty(text)) return 0;
			// Only the first '&' is used. A '&' in the last position has no following character,
			// so 0 is returned.
			int mP = text.IndexOf('&');
			if (mP < 0 || mP >= text.Length - 1) return 0;
			// The text is lowered before the character is taken, so VkKeyScan receives the
			// lowercase letter.
			string mS1 = text.ToLower();
			char ch = mS1[mP + 1];

			// The Alt bit is always added, so the mnemonic matches an Alt combination. For
			// example, "&Save" gives the scan of 's' plus 0x400.
			int nKeyCode = VkKeyScan(ch) | 0x400;
			return nKeyCode;
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when key is pressed
		/// </summary>
		[Browsable(false)]
		public event KeyEventHandler KeyDown;

		/// <summary>
		/// Emits an event when key is pressed
		/// </summary>
		/// <param name="nKeyCode">Numeric code, calculated from virtual key</param>
		/// <seealso cref="BuildKeyCode"/>
		/// <seealso cref="TranslateKeyCode"/>
		void OnUnderlyingKeyDown(int nKeyCode)
		{
			try
			{
				// The event fires only when the incoming code equals the configured code exactly,
				// modifier bits included.
				if (m_nKeyCode == nKeyCode && KeyDown != null)
					KeyDown(this, new KeyEventArgs((Keys)nKeyCode));
			}
			catch (Exception e) 
			{
				Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Services.Exception", e,
					"KeyService.OnKeyDown", e.Message);
			}
		}
		
		/// <summary>
		/// Occurs when key is released
		/// </summary>
		[Browsable(false)]
		public event KeyEventHandler KeyUp;
		/// <summary>
		/// Generates an Event, when key is released
		/// </summary>
		/// <param name="nKeyCode">Numeric code, calculated from virtual key</param>
		/// <seealso cref="BuildKeyCode"/>
		/// <seealso cref="TranslateKeyCode"/>
		void OnUnderlyingKeyUp(int nKeyCode)
		{
			try
			{
				if (m_nKeyCode == nKeyCode && KeyUp != null)
					KeyUp(this, new KeyEventArgs((Keys)nKeyCode));
			}
			catch (Exception e) 
			{
				Tools.EventLog.ExceptionLog(EventSource.Recipe, EventCategory.Error, "Services.Exception", e,
					"KeyService.OnKeyUp", e.Message);
			}
		}

		void Keys_OnKeyPress(int nDown, int nCode)
		{
			// A positive nDown means pressed. Zero or a negative value is treated as released.
			if (nDown > 0) OnUnderlyingKeyDown(nCode);
			else OnUnderlyingKeyUp(nCode);
		}
		#endregion

		// https://msdn.microsoft.com/en-us/library/windows/desktop/ms646304(v=vs.85).aspx
		private const int HOTKEYF_SHIFT = 0x01, HOTKEYF_CONTROL = 0x02, HOTKEYF_ALT = 0x04;
	}
}
