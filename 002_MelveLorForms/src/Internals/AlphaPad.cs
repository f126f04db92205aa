/*
 * Implements an on-screen touch keyboard that edits a value for another control by forwarding each
 * key press as a keystroke to an embedded NumEdit. Show or ShowDialog records the target control
 * and calls InitializeInputBehavior, which copies the target's item binding, limits, password
 * character and caption into the NumEdit; CalcLocation then places the window. Character keys keep
 * their localized characters in Tag. The Shift, Shift-lock, AltGr and Ctrl toggles share one
 * character index that decides which of those characters is sent. Return or Escape in the NumEdit
 * ends the session, and losing activation hides or cancels the window and runs ClearSettings, so
 * each Show starts from a reset state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MelveLor.DataAccess;
using MelveLor.LanguageSwitching;

using MelveLor.Internals.DataAccess;
using MelveLor.Internals;

namespace MelveLor.Forms.Internals
{
	/// <summary>
	/// Form implementing IInputPad; at most one of Shift, Shift-lock, AltGr and Ctrl is active at a
	/// time, because enabling any one of them through its Handle method first switches the other
	/// three off.
	/// </summary>
	internal class AlphaPad : System.Windows.Forms.Form, IInputPad
	{
		/// <summary>
		/// Selects which entry of a key's Tag array is sent: 0 is the plain character, 1 the
		/// shifted one (Shift or Shift-lock), 2 the AltGr one; Ctrl leaves it at 0.
		/// </summary>
		int m_nCharIndex = 0;
		bool  m_bShift = false;
		bool  m_bShiftLock = false;
		bool  m_bAltGr = false;
		bool  m_bCtrl = false;
		/// <summary>
		/// Target control of the current session; set by Show/ShowDialog and cleared by
		/// ClearSettings, and null in between.
		/// </summary>
		Control m_Control = null;
		/// <summary>
		/// Chooses how the session ends: a modeless pad hides itself, a modal one sets DialogResult
		/// so ShowDialog returns.
		/// </summary>
		bool m_bModal = false;
		/// <summary>
		/// Localized fallback window title, used when the target supplies no label or item text.
		/// </summary>
		string m_strCaption = "";
		/// <summary>
		/// Raises LanguageChange, which reloads every key caption through OnLanguageChange.
		/// </summary>
		Localization m_Localization = new Localization();
		private MelveLor.Forms.CommandButton cmdDel;
		private MelveLor.Forms.CommandButton cmdEsc;
		private MelveLor.Forms.Internals.NumEdit numEdit;
		private MelveLor.Forms.CommandButton cmd10;
		private MelveLor.Forms.CommandButton cmd00;
		private MelveLor.Forms.CommandButton cmd01;
		private MelveLor.Forms.CommandButton cmd02;
		private MelveLor.Forms.CommandButton cmd03;
		private MelveLor.Forms.CommandButton cmd04;
		private MelveLor.Forms.CommandButton cmd05;
		private MelveLor.Forms.CommandButton cmd06;
		private MelveLor.Forms.CommandButton cmd07;
		private MelveLor.Forms.CommandButton cmd08;
		private MelveLor.Forms.CommandButton cmd09;
		private MelveLor.Forms.CommandButton cmd010;
		private MelveLor.Forms.CommandButton cmd011;
		private MelveLor.Forms.CommandButton cmd012;
		private MelveLor.Forms.CommandButton cmd111;
		private MelveLor.Forms.CommandButton cmd19;
		private MelveLor.Forms.CommandButton cmd18;
		private MelveLor.Forms.CommandButton cmd17;
		private MelveLor.Forms.CommandButton cmd16;
		private MelveLor.Forms.CommandButton cmd15;
		private MelveLor.Forms.CommandButton cmd14;
		private MelveLor.Forms.CommandButton cmd13;
		private MelveLor.Forms.CommandButton cmd12;
		private MelveLor.Forms.CommandButton cmd11;
		private MelveLor.Forms.CommandButton cmd211;
		private MelveLor.Forms.CommandButton cmd210;
		private MelveLor.Forms.CommandButton cmd29;
		private MelveLor.Forms.CommandButton cmd28;
		private MelveLor.Forms.CommandButton cmd27;
		private MelveLor.Forms.CommandButton cmd26;
		private MelveLor.Forms.CommandButton cmd25;
		private MelveLor.Forms.CommandButton cmd24;
		private MelveLor.Forms.CommandButton cmd23;
		private MelveLor.Forms.CommandButton cmd22;
		private MelveLor.Forms.CommandButton cmd21;
		private MelveLor.Forms.CommandButton cmd20;
		private MelveLor.Forms.CommandButton cmd310;
		private MelveLor.Forms.CommandButton cmd39;
		private MelveLor.Forms.CommandButton cmd38;
		private MelveLor.Forms.CommandButton cmd37;
		private MelveLor.Forms.CommandButton cmd36;
		private MelveLor.Forms.CommandButton cmd35;
		private MelveLor.Forms.CommandButton cmd34;
		private MelveLor.Forms.CommandButton cmd33;
		private MelveLor.Forms.CommandButton cmd32;
		private MelveLor.Forms.CommandButton cmd31;
		private MelveLor.Forms.CommandButton cmd30;
		private MelveLor.Forms.CommandButton cmdSpace;
		private MelveLor.Forms.CommandButton cmd110;
		private MelveLor.Forms.CommandButton cmdShiftLock;
		private MelveLor.Forms.CommandButton cmdShiftLeft;
		private MelveLor.Forms.CommandButton cmdShiftRight;
		private MelveLor.Forms.CommandButton cmdAltGr;
		private MelveLor.Forms.CommandButton cmdBackSpace;
		private MelveLor.Forms.CommandButton cmdTab;
		private MelveLor.Forms.CommandButton cmdLeft;
		private MelveLor.Forms.CommandButton cmdRight;
		private MelveLor.Forms.CommandButton cmdUp;
		private MelveLor.Forms.CommandButton cmdDown;
		private MelveLor.Forms.CommandButton cmdEnter;
		private MelveLor.Forms.CommandButton cmdCtrlRight;
		private MelveLor.Forms.CommandButton cmdCtrlLeft;
		private MelveLor.Forms.CommandButton cmdHome;
		private MelveLor.Forms.CommandButton cmdEnd;
		/// <summary>
		/// Background box for single-line password entry; InitializeInputBehavior shows it only
		/// when a password character is set and otherwise lays the NumEdit over its area.
		/// </summary>
		private Label lbInputBack;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Wires the character keys to the shared OnAlphaKeyClick handler here, while the special
		/// keys receive their own handlers inside InitializeComponent.
		/// </summary>
		public AlphaPad()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Fixes the client size and keeps the pad above the form it edits for, since the pad
			// must stay visible while input goes to the NumEdit.
			this.ClientSize = new System.Drawing.Size(604, 244);
			this.TopMost = true;

			// Runs with no target yet, so the NumEdit starts as an unlinked string item with an
			// empty value.
			InitializeInputBehavior();
			m_Localization.LanguageChange += new LanguageChangeHandler(OnLanguageChange);
			// KeyDown on the NumEdit is where Return and Escape finish the session, whether they
			// come from the physical keyboard or from the pad's own keys.
			numEdit.KeyDown += new KeyEventHandler(numEdit_KeyDown);
			numEdit.EditStateChange += new EditStateChangeHandler(OnNumEdit_EditStateChange);

			// Must run before a key can be pressed, because OnAlphaKeyClick reads the character
			// arrays that this call stores in each key's Tag.
			LoadKeyTexts();
			cmd00.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd01.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd02.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd03.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd04.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd05.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd06.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd07.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd08.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd09.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd010.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd011.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd012.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd10.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd11.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd12.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd13.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd14.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd15.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd16.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd17.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd18.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd19.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd110.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd111.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd20.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd21.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd22.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd23.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd24.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd25.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd26.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd27.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd28.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd29.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd210.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd211.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd30.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd31.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd32.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd33.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd34.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd35.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd36.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd37.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd38.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd39.Click += new System.EventHandler(this.OnAlphaKeyClick);
			cmd310.Click += new System.EventHandler(this.OnAlphaKeyClick);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when called from Dispose; the localization
			// object is disposed in both paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			m_Localization.Dispose();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AlphaPad));
			this.cmd00 = new MelveLor.Forms.CommandButton();
			this.cmd01 = new MelveLor.Forms.CommandButton();
			this.cmd02 = new MelveLor.Forms.CommandButton();
			this.cmd03 = new MelveLor.Forms.CommandButton();
			this.cmd04 = new MelveLor.Forms.CommandButton();
			this.cmd05 = new MelveLor.Forms.CommandButton();
			this.cmd06 = new MelveLor.Forms.CommandButton();
			this.cmd07 = new MelveLor.Forms.CommandButton();
			this.cmd08 = new MelveLor.Forms.CommandButton();
			this.cmd09 = new MelveLor.Forms.CommandButton();
			this.cmd010 = new MelveLor.Forms.CommandButton();
			this.cmd011 = new MelveLor.Forms.CommandButton();
			this.cmd012 = new MelveLor.Forms.CommandButton();
			this.cmd111 = new MelveLor.Forms.CommandButton();
			this.cmd110 = new MelveLor.Forms.CommandButton();
			this.cmd19 = new MelveLor.Forms.CommandButton();
			this.cmd18 = new MelveLor.Forms.CommandButton();
			this.cmd17 = new MelveLor.Forms.CommandButton();
			this.cmd16 = new MelveLor.Forms.CommandButton();
			this.cmd15 = new MelveLor.Forms.CommandButton();
			this.cmd14 = new MelveLor.Forms.CommandButton();
			this.cmd13 = new MelveLor.Forms.CommandButton();
			this.cmd12 = new MelveLor.Forms.CommandButton();
			this.cmd11 = new MelveLor.Forms.CommandButton();
			this.cmd10 = new MelveLor.Forms.CommandButton();
			this.cmdBackSpace = new MelveLor.Forms.CommandButton();
			this.cmdTab = new MelveLor.Forms.CommandButton();
			this.cmdEnter = new MelveLor.Forms.CommandButton();
			this.cmdShiftLock = new MelveLor.Forms.CommandButton();
			this.cmd211 = new MelveLor.Forms.CommandButton();
			this.cmd210 = new MelveLor.Forms.CommandButton();
			this.cmd29 = new MelveLor.Forms.CommandButton();
			this.cmd28 = new MelveLor.Forms.CommandButton();
			this.cmd27 = new MelveLor.Forms.CommandButton();
			this.cmd26 = new MelveLor.Forms.CommandButton();
			this.cmd25 = new MelveLor.Forms.CommandButton();
			this.cmd24 = new MelveLor.Forms.CommandButton();
			this.cmd23 = new MelveLor.Forms.CommandButton();
			this.cmd22 = new MelveLor.Forms.CommandButton();
			this.cmd21 = new MelveLor.Forms.CommandButton();
			this.cmd20 = new MelveLor.Forms.CommandButton();
			this.cmd310 = new MelveLor.Forms.CommandButton();
			this.cmd39 = new MelveLor.Forms.CommandButton();
			this.cmd38 = new MelveLor.Forms.CommandButton();
			this.cmd37 = new MelveLor.Forms.CommandButton();
			this.cmd36 = new MelveLor.Forms.CommandButton();
			this.cmd35 = new MelveLor.Forms.CommandButton();
			this.cmd34 = new MelveLor.Forms.CommandButton();
			this.cmd33 = new MelveLor.Forms.CommandButton();
			this.cmd32 = new MelveLor.Forms.CommandButton();
			this.cmd31 = new MelveLor.Forms.CommandButton();
			this.cmd30 = new MelveLor.Forms.CommandButton();
			this.cmdShiftLeft = new MelveLor.Forms.CommandButton();
			this.cmdShiftRight = new MelveLor.Forms.CommandButton();
			this.cmdCtrlRight = new MelveLor.Forms.CommandButton();
			this.cmdCtrlLeft = new MelveLor.Forms.CommandButton();
			this.cmdAltGr = new MelveLor.Forms.CommandButton();
			this.cmdSpace = new MelveLor.Forms.CommandButton();
			this.cmdLeft = new MelveLor.Forms.CommandButton();
			this.cmdRight = new MelveLor.Forms.CommandButton();
			this.cmdUp = new MelveLor.Forms.CommandButton();
			this.cmdDel = new MelveLor.Forms.CommandButton();
			this.cmdEsc = new MelveLor.Forms.CommandButton();
			this.cmdDown = new MelveLor.Forms.CommandButton();
			this.numEdit = new MelveLor.Forms.Internals.NumEdit();
			this.cmdHome = new MelveLor.Forms.CommandButton();
			this.cmdEnd = new MelveLor.Forms.CommandButton();
			this.lbInputBack = new MelveLor.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.cmd00)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd01)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd02)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd03)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd04)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd05)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd06)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd07)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd08)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd09)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd010)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd011)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd012)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd111)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd110)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd19)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd15)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdBackSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdTab)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdShiftLock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd211)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd210)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd29)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd28)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd27)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd26)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd25)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd24)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd23)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd22)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd20)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd310)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd39)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd38)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd37)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd36)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd35)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd34)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd33)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd32)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd31)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd30)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdShiftLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdShiftRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCtrlRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCtrlLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdAltGr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdSpace)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdUp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdDel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdHome)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).BeginInit();
			this.SuspendLayout();
			// 
			// cmd00
			// 
			this.cmd00.BackColor = System.Drawing.SystemColors.Window;
			this.cmd00.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd00.Blink.FinalBlinkState = false;
			this.cmd00.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd00.Command.Param = "";
			this.cmd00.FocusOnClick = false;
			this.cmd00.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd00.Location = new System.Drawing.Point(2, 42);
			this.cmd00.Name = "cmd00";
			this.cmd00.Size = new System.Drawing.Size(40, 40);
			this.cmd00.TabIndex = 14;
			this.cmd00.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd01
			// 
			this.cmd01.BackColor = System.Drawing.SystemColors.Window;
			this.cmd01.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd01.Blink.FinalBlinkState = false;
			this.cmd01.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd01.Command.Param = "";
			this.cmd01.FocusOnClick = false;
			this.cmd01.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd01.Location = new System.Drawing.Point(42, 42);
			this.cmd01.Name = "cmd01";
			this.cmd01.Size = new System.Drawing.Size(40, 40);
			this.cmd01.TabIndex = 15;
			this.cmd01.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd02
			// 
			this.cmd02.BackColor = System.Drawing.SystemColors.Window;
			this.cmd02.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd02.Blink.FinalBlinkState = false;
			this.cmd02.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd02.Command.Param = "";
			this.cmd02.FocusOnClick = false;
			this.cmd02.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd02.Location = new System.Drawing.Point(82, 42);
			this.cmd02.Name = "cmd02";
			this.cmd02.Size = new System.Drawing.Size(40, 40);
			this.cmd02.TabIndex = 17;
			this.cmd02.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd03
			// 
			this.cmd03.BackColor = System.Drawing.SystemColors.Window;
			this.cmd03.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd03.Blink.FinalBlinkState = false;
			this.cmd03.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd03.Command.Param = "";
			this.cmd03.FocusOnClick = false;
			this.cmd03.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd03.Location = new System.Drawing.Point(122, 42);
			this.cmd03.Name = "cmd03";
			this.cmd03.Size = new System.Drawing.Size(40, 40);
			this.cmd03.TabIndex = 18;
			this.cmd03.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd04
			// 
			this.cmd04.BackColor = System.Drawing.SystemColors.Window;
			this.cmd04.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd04.Blink.FinalBlinkState = false;
			this.cmd04.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd04.Command.Param = "";
			this.cmd04.FocusOnClick = false;
			this.cmd04.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd04.Location = new System.Drawing.Point(162, 42);
			this.cmd04.Name = "cmd04";
			this.cmd04.Size = new System.Drawing.Size(40, 40);
			this.cmd04.TabIndex = 19;
			this.cmd04.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd05
			// 
			this.cmd05.BackColor = System.Drawing.SystemColors.Window;
			this.cmd05.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd05.Blink.FinalBlinkState = false;
			this.cmd05.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd05.Command.Param = "";
			this.cmd05.FocusOnClick = false;
			this.cmd05.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd05.Location = new System.Drawing.Point(202, 42);
			this.cmd05.Name = "cmd05";
			this.cmd05.Size = new System.Drawing.Size(40, 40);
			this.cmd05.TabIndex = 20;
			this.cmd05.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd06
			// 
			this.cmd06.BackColor = System.Drawing.SystemColors.Window;
			this.cmd06.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd06.Blink.FinalBlinkState = false;
			this.cmd06.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd06.Command.Param = "";
			this.cmd06.FocusOnClick = false;
			this.cmd06.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd06.Location = new System.Drawing.Point(242, 42);
			this.cmd06.Name = "cmd06";
			this.cmd06.Size = new System.Drawing.Size(40, 40);
			this.cmd06.TabIndex = 21;
			this.cmd06.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd07
			// 
			this.cmd07.BackColor = System.Drawing.SystemColors.Window;
			this.cmd07.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd07.Blink.FinalBlinkState = false;
			this.cmd07.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd07.Command.Param = "";
			this.cmd07.FocusOnClick = false;
			this.cmd07.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd07.Location = new System.Drawing.Point(282, 42);
			this.cmd07.Name = "cmd07";
			this.cmd07.Size = new System.Drawing.Size(40, 40);
			this.cmd07.TabIndex = 22;
			this.cmd07.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd08
			// 
			this.cmd08.BackColor = System.Drawing.SystemColors.Window;
			this.cmd08.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd08.Blink.FinalBlinkState = false;
			this.cmd08.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd08.Command.Param = "";
			this.cmd08.FocusOnClick = false;
			this.cmd08.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd08.Location = new System.Drawing.Point(322, 42);
			this.cmd08.Name = "cmd08";
			this.cmd08.Size = new System.Drawing.Size(40, 40);
			this.cmd08.TabIndex = 23;
			this.cmd08.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd09
			// 
			this.cmd09.BackColor = System.Drawing.SystemColors.Window;
			this.cmd09.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd09.Blink.FinalBlinkState = false;
			this.cmd09.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd09.Command.Param = "";
			this.cmd09.FocusOnClick = false;
			this.cmd09.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd09.Location = new System.Drawing.Point(362, 42);
			this.cmd09.Name = "cmd09";
			this.cmd09.Size = new System.Drawing.Size(40, 40);
			this.cmd09.TabIndex = 24;
			this.cmd09.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd010
			// 
			this.cmd010.BackColor = System.Drawing.SystemColors.Window;
			this.cmd010.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd010.Blink.FinalBlinkState = false;
			this.cmd010.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd010.Command.Param = "";
			this.cmd010.FocusOnClick = false;
			this.cmd010.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd010.Location = new System.Drawing.Point(402, 42);
			this.cmd010.Name = "cmd010";
			this.cmd010.Size = new System.Drawing.Size(40, 40);
			this.cmd010.TabIndex = 25;
			this.cmd010.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd011
			// 
			this.cmd011.BackColor = System.Drawing.SystemColors.Window;
			this.cmd011.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd011.Blink.FinalBlinkState = false;
			this.cmd011.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd011.Command.Param = "";
			this.cmd011.FocusOnClick = false;
			this.cmd011.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd011.Location = new System.Drawing.Point(442, 42);
			this.cmd011.Name = "cmd011";
			this.cmd011.Size = new System.Drawing.Size(40, 40);
			this.cmd011.TabIndex = 26;
			this.cmd011.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd012
			// 
			this.cmd012.BackColor = System.Drawing.SystemColors.Window;
			this.cmd012.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd012.Blink.FinalBlinkState = false;
			this.cmd012.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd012.Command.Param = "";
			this.cmd012.FocusOnClick = false;
			this.cmd012.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd012.Location = new System.Drawing.Point(482, 42);
			this.cmd012.Name = "cmd012";
			this.cmd012.Size = new System.Drawing.Size(40, 40);
			this.cmd012.TabIndex = 27;
			this.cmd012.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd111
			// 
			this.cmd111.BackColor = System.Drawing.SystemColors.Window;
			this.cmd111.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd111.Blink.FinalBlinkState = false;
			this.cmd111.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd111.Command.Param = "";
			this.cmd111.FocusOnClick = false;
			this.cmd111.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd111.Location = new System.Drawing.Point(502, 82);
			this.cmd111.Name = "cmd111";
			this.cmd111.Size = new System.Drawing.Size(40, 40);
			this.cmd111.TabIndex = 39;
			this.cmd111.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd110
			// 
			this.cmd110.BackColor = System.Drawing.SystemColors.Window;
			this.cmd110.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd110.Blink.FinalBlinkState = false;
			this.cmd110.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd110.Command.Param = "";
			this.cmd110.FocusOnClick = false;
			this.cmd110.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd110.Location = new System.Drawing.Point(462, 82);
			this.cmd110.Name = "cmd110";
			this.cmd110.Size = new System.Drawing.Size(40, 40);
			this.cmd110.TabIndex = 38;
			this.cmd110.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd19
			// 
			this.cmd19.BackColor = System.Drawing.SystemColors.Window;
			this.cmd19.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd19.Blink.FinalBlinkState = false;
			this.cmd19.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd19.Command.Param = "";
			this.cmd19.FocusOnClick = false;
			this.cmd19.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd19.Location = new System.Drawing.Point(422, 82);
			this.cmd19.Name = "cmd19";
			this.cmd19.Size = new System.Drawing.Size(40, 40);
			this.cmd19.TabIndex = 37;
			this.cmd19.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd18
			// 
			this.cmd18.BackColor = System.Drawing.SystemColors.Window;
			this.cmd18.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd18.Blink.FinalBlinkState = false;
			this.cmd18.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd18.Command.Param = "";
			this.cmd18.FocusOnClick = false;
			this.cmd18.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd18.Location = new System.Drawing.Point(382, 82);
			this.cmd18.Name = "cmd18";
			this.cmd18.Size = new System.Drawing.Size(40, 40);
			this.cmd18.TabIndex = 36;
			this.cmd18.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd17
			// 
			this.cmd17.BackColor = System.Drawing.SystemColors.Window;
			this.cmd17.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd17.Blink.FinalBlinkState = false;
			this.cmd17.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd17.Command.Param = "";
			this.cmd17.FocusOnClick = false;
			this.cmd17.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd17.Location = new System.Drawing.Point(342, 82);
			this.cmd17.Name = "cmd17";
			this.cmd17.Size = new System.Drawing.Size(40, 40);
			this.cmd17.TabIndex = 35;
			this.cmd17.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd16
			// 
			this.cmd16.BackColor = System.Drawing.SystemColors.Window;
			this.cmd16.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd16.Blink.FinalBlinkState = false;
			this.cmd16.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd16.Command.Param = "";
			this.cmd16.FocusOnClick = false;
			this.cmd16.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd16.Location = new System.Drawing.Point(302, 82);
			this.cmd16.Name = "cmd16";
			this.cmd16.Size = new System.Drawing.Size(40, 40);
			this.cmd16.TabIndex = 34;
			this.cmd16.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd15
			// 
			this.cmd15.BackColor = System.Drawing.SystemColors.Window;
			this.cmd15.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd15.Blink.FinalBlinkState = false;
			this.cmd15.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd15.Command.Param = "";
			this.cmd15.FocusOnClick = false;
			this.cmd15.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd15.Location = new System.Drawing.Point(262, 82);
			this.cmd15.Name = "cmd15";
			this.cmd15.Size = new System.Drawing.Size(40, 40);
			this.cmd15.TabIndex = 33;
			this.cmd15.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd14
			// 
			this.cmd14.BackColor = System.Drawing.SystemColors.Window;
			this.cmd14.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd14.Blink.FinalBlinkState = false;
			this.cmd14.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd14.Command.Param = "";
			this.cmd14.FocusOnClick = false;
			this.cmd14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd14.Location = new System.Drawing.Point(222, 82);
			this.cmd14.Name = "cmd14";
			this.cmd14.Size = new System.Drawing.Size(40, 40);
			this.cmd14.TabIndex = 32;
			this.cmd14.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd13
			// 
			this.cmd13.BackColor = System.Drawing.SystemColors.Window;
			this.cmd13.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd13.Blink.FinalBlinkState = false;
			this.cmd13.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd13.Command.Param = "";
			this.cmd13.FocusOnClick = false;
			this.cmd13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd13.Location = new System.Drawing.Point(182, 82);
			this.cmd13.Name = "cmd13";
			this.cmd13.Size = new System.Drawing.Size(40, 40);
			this.cmd13.TabIndex = 31;
			this.cmd13.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd12
			// 
			this.cmd12.BackColor = System.Drawing.SystemColors.Window;
			this.cmd12.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd12.Blink.FinalBlinkState = false;
			this.cmd12.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd12.Command.Param = "";
			this.cmd12.FocusOnClick = false;
			this.cmd12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd12.Location = new System.Drawing.Point(142, 82);
			this.cmd12.Name = "cmd12";
			this.cmd12.Size = new System.Drawing.Size(40, 40);
			this.cmd12.TabIndex = 30;
			this.cmd12.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd11
			// 
			this.cmd11.BackColor = System.Drawing.SystemColors.Window;
			this.cmd11.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd11.Blink.FinalBlinkState = false;
			this.cmd11.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd11.Command.Param = "";
			this.cmd11.FocusOnClick = false;
			this.cmd11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd11.Location = new System.Drawing.Point(102, 82);
			this.cmd11.Name = "cmd11";
			this.cmd11.Size = new System.Drawing.Size(40, 40);
			this.cmd11.TabIndex = 29;
			this.cmd11.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd10
			// 
			this.cmd10.BackColor = System.Drawing.SystemColors.Window;
			this.cmd10.EventOnKeyRepeat = true;
			this.cmd10.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd10.Blink.FinalBlinkState = false;
			this.cmd10.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd10.Command.Param = "";
			this.cmd10.FocusOnClick = false;
			this.cmd10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd10.Location = new System.Drawing.Point(62, 82);
			this.cmd10.Name = "cmd10";
			this.cmd10.Size = new System.Drawing.Size(40, 40);
			this.cmd10.TabIndex = 28;
			this.cmd10.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmdBackSpace
			// 
			this.cmdBackSpace.BackColor = System.Drawing.SystemColors.Control;
			this.cmdBackSpace.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdBackSpace.Blink.FinalBlinkState = false;
			this.cmdBackSpace.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdBackSpace.Command.Param = "";
			this.cmdBackSpace.FocusOnClick = false;
			this.cmdBackSpace.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdBackSpace.Image = ((System.Drawing.Image)(resources.GetObject("cmdBackSpace.Image")));
			this.cmdBackSpace.Location = new System.Drawing.Point(522, 42);
			this.cmdBackSpace.Name = "cmdBackSpace";
			this.cmdBackSpace.Size = new System.Drawing.Size(80, 40);
			this.cmdBackSpace.TabIndex = 41;
			this.cmdBackSpace.Click += new System.EventHandler(this.cmdBackSpace_Click);
			// 
			// cmdTab
			// 
			this.cmdTab.BackColor = System.Drawing.SystemColors.Control;
			this.cmdTab.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdTab.Blink.FinalBlinkState = false;
			this.cmdTab.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdTab.Command.Param = "";
			this.cmdTab.FocusOnClick = false;
			this.cmdTab.Font = new System.Drawing.Font("Symbol", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdTab.LocalizedText.Text = "|¬\\n®|";
			this.cmdTab.Location = new System.Drawing.Point(2, 82);
			this.cmdTab.Name = "cmdTab";
			this.cmdTab.Size = new System.Drawing.Size(60, 40);
			this.cmdTab.TabIndex = 42;
			this.cmdTab.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.cmdTab.Click += new System.EventHandler(this.cmdTab_Click);
			// 
			// cmdEnter
			// 
			this.cmdEnter.BackColor = System.Drawing.SystemColors.Control;
			this.cmdEnter.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdEnter.Blink.FinalBlinkState = false;
			this.cmdEnter.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdEnter.Command.Param = "";
			this.cmdEnter.FocusOnClick = false;
			this.cmdEnter.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdEnter.Image = ((System.Drawing.Image)(resources.GetObject("cmdEnter.Image")));
			this.cmdEnter.Location = new System.Drawing.Point(542, 82);
			this.cmdEnter.Name = "cmdEnter";
			this.cmdEnter.Size = new System.Drawing.Size(60, 80);
			this.cmdEnter.TabIndex = 43;
			this.cmdEnter.Click += new System.EventHandler(this.cmdEnter_Click);
			// 
			// cmdShiftLock
			// 
			this.cmdShiftLock.BackColor = System.Drawing.SystemColors.Control;
			this.cmdShiftLock.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdShiftLock.Blink.FinalBlinkState = false;
			this.cmdShiftLock.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdShiftLock.Command.Param = "";
			this.cmdShiftLock.FocusOnClick = false;
			this.cmdShiftLock.Font = new System.Drawing.Font("Wingdings", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdShiftLock.LocalizedText.Text = "ò";
			this.cmdShiftLock.Location = new System.Drawing.Point(2, 122);
			this.cmdShiftLock.Name = "cmdShiftLock";
			this.cmdShiftLock.Size = new System.Drawing.Size(80, 40);
			this.cmdShiftLock.TabIndex = 44;
			this.cmdShiftLock.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.cmdShiftLock.Click += new System.EventHandler(this.cmdShiftLock_Click);
			// 
			// cmd211
			// 
			this.cmd211.BackColor = System.Drawing.SystemColors.Window;
			this.cmd211.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd211.Blink.FinalBlinkState = false;
			this.cmd211.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd211.Command.Param = "";
			this.cmd211.FocusOnClick = false;
			this.cmd211.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd211.Location = new System.Drawing.Point(522, 122);
			this.cmd211.Name = "cmd211";
			this.cmd211.Size = new System.Drawing.Size(40, 40);
			this.cmd211.TabIndex = 56;
			this.cmd211.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd210
			// 
			this.cmd210.BackColor = System.Drawing.SystemColors.Window;
			this.cmd210.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd210.Blink.FinalBlinkState = false;
			this.cmd210.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd210.Command.Param = "";
			this.cmd210.FocusOnClick = false;
			this.cmd210.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd210.Location = new System.Drawing.Point(482, 122);
			this.cmd210.Name = "cmd210";
			this.cmd210.Size = new System.Drawing.Size(40, 40);
			this.cmd210.TabIndex = 55;
			this.cmd210.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd29
			// 
			this.cmd29.BackColor = System.Drawing.SystemColors.Window;
			this.cmd29.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd29.Blink.FinalBlinkState = false;
			this.cmd29.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd29.Command.Param = "";
			this.cmd29.FocusOnClick = false;
			this.cmd29.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd29.Location = new System.Drawing.Point(442, 122);
			this.cmd29.Name = "cmd29";
			this.cmd29.Size = new System.Drawing.Size(40, 40);
			this.cmd29.TabIndex = 54;
			this.cmd29.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd28
			// 
			this.cmd28.BackColor = System.Drawing.SystemColors.Window;
			this.cmd28.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd28.Blink.FinalBlinkState = false;
			this.cmd28.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd28.Command.Param = "";
			this.cmd28.FocusOnClick = false;
			this.cmd28.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd28.Location = new System.Drawing.Point(402, 122);
			this.cmd28.Name = "cmd28";
			this.cmd28.Size = new System.Drawing.Size(40, 40);
			this.cmd28.TabIndex = 53;
			this.cmd28.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd27
			// 
			this.cmd27.BackColor = System.Drawing.SystemColors.Window;
			this.cmd27.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd27.Blink.FinalBlinkState = false;
			this.cmd27.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd27.Command.Param = "";
			this.cmd27.FocusOnClick = false;
			this.cmd27.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd27.Location = new System.Drawing.Point(362, 122);
			this.cmd27.Name = "cmd27";
			this.cmd27.Size = new System.Drawing.Size(40, 40);
			this.cmd27.TabIndex = 52;
			this.cmd27.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd26
			// 
			this.cmd26.BackColor = System.Drawing.SystemColors.Window;
			this.cmd26.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd26.Blink.FinalBlinkState = false;
			this.cmd26.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd26.Command.Param = "";
			this.cmd26.FocusOnClick = false;
			this.cmd26.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd26.Location = new System.Drawing.Point(322, 122);
			this.cmd26.Name = "cmd26";
			this.cmd26.Size = new System.Drawing.Size(40, 40);
			this.cmd26.TabIndex = 51;
			this.cmd26.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd25
			// 
			this.cmd25.BackColor = System.Drawing.SystemColors.Window;
			this.cmd25.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd25.Blink.FinalBlinkState = false;
			this.cmd25.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd25.Command.Param = "";
			this.cmd25.FocusOnClick = false;
			this.cmd25.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd25.Location = new System.Drawing.Point(282, 122);
			this.cmd25.Name = "cmd25";
			this.cmd25.Size = new System.Drawing.Size(40, 40);
			this.cmd25.TabIndex = 50;
			this.cmd25.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd24
			// 
			this.cmd24.BackColor = System.Drawing.SystemColors.Window;
			this.cmd24.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd24.Blink.FinalBlinkState = false;
			this.cmd24.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd24.Command.Param = "";
			this.cmd24.FocusOnClick = false;
			this.cmd24.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd24.Location = new System.Drawing.Point(242, 122);
			this.cmd24.Name = "cmd24";
			this.cmd24.Size = new System.Drawing.Size(40, 40);
			this.cmd24.TabIndex = 49;
			this.cmd24.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd23
			// 
			this.cmd23.BackColor = System.Drawing.SystemColors.Window;
			this.cmd23.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd23.Blink.FinalBlinkState = false;
			this.cmd23.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd23.Command.Param = "";
			this.cmd23.FocusOnClick = false;
			this.cmd23.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd23.Location = new System.Drawing.Point(202, 122);
			this.cmd23.Name = "cmd23";
			this.cmd23.Size = new System.Drawing.Size(40, 40);
			this.cmd23.TabIndex = 48;
			this.cmd23.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd22
			// 
			this.cmd22.BackColor = System.Drawing.SystemColors.Window;
			this.cmd22.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd22.Blink.FinalBlinkState = false;
			this.cmd22.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd22.Command.Param = "";
			this.cmd22.FocusOnClick = false;
			this.cmd22.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd22.Location = new System.Drawing.Point(162, 122);
			this.cmd22.Name = "cmd22";
			this.cmd22.Size = new System.Drawing.Size(40, 40);
			this.cmd22.TabIndex = 47;
			this.cmd22.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd21
			// 
			this.cmd21.BackColor = System.Drawing.SystemColors.Window;
			this.cmd21.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd21.Blink.FinalBlinkState = false;
			this.cmd21.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd21.Command.Param = "";
			this.cmd21.FocusOnClick = false;
			this.cmd21.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd21.Location = new System.Drawing.Point(122, 122);
			this.cmd21.Name = "cmd21";
			this.cmd21.Size = new System.Drawing.Size(40, 40);
			this.cmd21.TabIndex = 46;
			this.cmd21.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd20
			// 
			this.cmd20.BackColor = System.Drawing.SystemColors.Window;
			this.cmd20.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd20.Blink.FinalBlinkState = false;
			this.cmd20.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd20.Command.Param = "";
			this.cmd20.FocusOnClick = false;
			this.cmd20.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd20.Location = new System.Drawing.Point(82, 122);
			this.cmd20.Name = "cmd20";
			this.cmd20.Size = new System.Drawing.Size(40, 40);
			this.cmd20.TabIndex = 45;
			this.cmd20.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd310
			// 
			this.cmd310.BackColor = System.Drawing.SystemColors.Window;
			this.cmd310.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd310.Blink.FinalBlinkState = false;
			this.cmd310.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd310.Command.Param = "";
			this.cmd310.FocusOnClick = false;
			this.cmd310.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd310.Location = new System.Drawing.Point(462, 162);
			this.cmd310.Name = "cmd310";
			this.cmd310.Size = new System.Drawing.Size(40, 40);
			this.cmd310.TabIndex = 67;
			this.cmd310.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd39
			// 
			this.cmd39.BackColor = System.Drawing.SystemColors.Window;
			this.cmd39.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd39.Blink.FinalBlinkState = false;
			this.cmd39.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd39.Command.Param = "";
			this.cmd39.FocusOnClick = false;
			this.cmd39.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd39.Location = new System.Drawing.Point(422, 162);
			this.cmd39.Name = "cmd39";
			this.cmd39.Size = new System.Drawing.Size(40, 40);
			this.cmd39.TabIndex = 66;
			this.cmd39.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd38
			// 
			this.cmd38.BackColor = System.Drawing.SystemColors.Window;
			this.cmd38.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd38.Blink.FinalBlinkState = false;
			this.cmd38.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd38.Command.Param = "";
			this.cmd38.FocusOnClick = false;
			this.cmd38.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd38.Location = new System.Drawing.Point(382, 162);
			this.cmd38.Name = "cmd38";
			this.cmd38.Size = new System.Drawing.Size(40, 40);
			this.cmd38.TabIndex = 65;
			this.cmd38.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd37
			// 
			this.cmd37.BackColor = System.Drawing.SystemColors.Window;
			this.cmd37.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd37.Blink.FinalBlinkState = false;
			this.cmd37.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd37.Command.Param = "";
			this.cmd37.FocusOnClick = false;
			this.cmd37.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd37.Location = new System.Drawing.Point(342, 162);
			this.cmd37.Name = "cmd37";
			this.cmd37.Size = new System.Drawing.Size(40, 40);
			this.cmd37.TabIndex = 64;
			this.cmd37.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd36
			// 
			this.cmd36.BackColor = System.Drawing.SystemColors.Window;
			this.cmd36.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd36.Blink.FinalBlinkState = false;
			this.cmd36.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd36.Command.Param = "";
			this.cmd36.FocusOnClick = false;
			this.cmd36.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd36.Location = new System.Drawing.Point(302, 162);
			this.cmd36.Name = "cmd36";
			this.cmd36.Size = new System.Drawing.Size(40, 40);
			this.cmd36.TabIndex = 63;
			this.cmd36.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd35
			// 
			this.cmd35.BackColor = System.Drawing.SystemColors.Window;
			this.cmd35.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd35.Blink.FinalBlinkState = false;
			this.cmd35.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd35.Command.Param = "";
			this.cmd35.FocusOnClick = false;
			this.cmd35.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd35.Location = new System.Drawing.Point(262, 162);
			this.cmd35.Name = "cmd35";
			this.cmd35.Size = new System.Drawing.Size(40, 40);
			this.cmd35.TabIndex = 62;
			this.cmd35.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd34
			// 
			this.cmd34.BackColor = System.Drawing.SystemColors.Window;
			this.cmd34.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd34.Blink.FinalBlinkState = false;
			this.cmd34.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd34.Command.Param = "";
			this.cmd34.FocusOnClick = false;
			this.cmd34.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd34.Location = new System.Drawing.Point(222, 162);
			this.cmd34.Name = "cmd34";
			this.cmd34.Size = new System.Drawing.Size(40, 40);
			this.cmd34.TabIndex = 61;
			this.cmd34.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd33
			// 
			this.cmd33.BackColor = System.Drawing.SystemColors.Window;
			this.cmd33.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd33.Blink.FinalBlinkState = false;
			this.cmd33.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd33.Command.Param = "";
			this.cmd33.FocusOnClick = false;
			this.cmd33.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd33.Location = new System.Drawing.Point(182, 162);
			this.cmd33.Name = "cmd33";
			this.cmd33.Size = new System.Drawing.Size(40, 40);
			this.cmd33.TabIndex = 60;
			this.cmd33.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd32
			// 
			this.cmd32.BackColor = System.Drawing.SystemColors.Window;
			this.cmd32.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd32.Blink.FinalBlinkState = false;
			this.cmd32.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd32.Command.Param = "";
			this.cmd32.FocusOnClick = false;
			this.cmd32.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd32.Location = new System.Drawing.Point(142, 162);
			this.cmd32.Name = "cmd32";
			this.cmd32.Size = new System.Drawing.Size(40, 40);
			this.cmd32.TabIndex = 59;
			this.cmd32.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd31
			// 
			this.cmd31.BackColor = System.Drawing.SystemColors.Window;
			this.cmd31.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd31.Blink.FinalBlinkState = false;
			this.cmd31.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd31.Command.Param = "";
			this.cmd31.FocusOnClick = false;
			this.cmd31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd31.Location = new System.Drawing.Point(102, 162);
			this.cmd31.Name = "cmd31";
			this.cmd31.Size = new System.Drawing.Size(40, 40);
			this.cmd31.TabIndex = 58;
			this.cmd31.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmd30
			// 
			this.cmd30.BackColor = System.Drawing.SystemColors.Window;
			this.cmd30.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmd30.Blink.FinalBlinkState = false;
			this.cmd30.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmd30.Command.Param = "";
			this.cmd30.FocusOnClick = false;
			this.cmd30.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmd30.Location = new System.Drawing.Point(62, 162);
			this.cmd30.Name = "cmd30";
			this.cmd30.Size = new System.Drawing.Size(40, 40);
			this.cmd30.TabIndex = 57;
			this.cmd30.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			// 
			// cmdShiftLeft
			// 
			this.cmdShiftLeft.BackColor = System.Drawing.SystemColors.Control;
			this.cmdShiftLeft.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdShiftLeft.Blink.FinalBlinkState = false;
			this.cmdShiftLeft.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdShiftLeft.Command.Param = "";
			this.cmdShiftLeft.FocusOnClick = false;
			this.cmdShiftLeft.Font = new System.Drawing.Font("Wingdings", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdShiftLeft.LocalizedText.Text = "ñ";
			this.cmdShiftLeft.Location = new System.Drawing.Point(2, 162);
			this.cmdShiftLeft.Name = "cmdShiftLeft";
			this.cmdShiftLeft.Size = new System.Drawing.Size(60, 40);
			this.cmdShiftLeft.TabIndex = 69;
			this.cmdShiftLeft.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.cmdShiftLeft.Click += new System.EventHandler(this.cmdShiftLeft_Click);
			// 
			// cmdShiftRight
			// 
			this.cmdShiftRight.BackColor = System.Drawing.SystemColors.Control;
			this.cmdShiftRight.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdShiftRight.Blink.FinalBlinkState = false;
			this.cmdShiftRight.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdShiftRight.Command.Param = "";
			this.cmdShiftRight.FocusOnClick = false;
			this.cmdShiftRight.Font = new System.Drawing.Font("Wingdings", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(2)));
			this.cmdShiftRight.LocalizedText.Text = "ñ";
			this.cmdShiftRight.Location = new System.Drawing.Point(502, 162);
			this.cmdShiftRight.Name = "cmdShiftRight";
			this.cmdShiftRight.Size = new System.Drawing.Size(100, 40);
			this.cmdShiftRight.TabIndex = 70;
			this.cmdShiftRight.TextAlign = MelveLor.Forms.ContentAlign.MiddleLeft;
			this.cmdShiftRight.Click += new System.EventHandler(this.cmdShiftRight_Click);
			// 
			// cmdCtrlRight
			// 
			this.cmdCtrlRight.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCtrlRight.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdCtrlRight.Blink.FinalBlinkState = false;
			this.cmdCtrlRight.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdCtrlRight.Command.Param = "";
			this.cmdCtrlRight.FocusOnClick = false;
			this.cmdCtrlRight.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCtrlRight.LocalizedText.Text = "Strg";
			this.cmdCtrlRight.Location = new System.Drawing.Point(542, 202);
			this.cmdCtrlRight.Name = "cmdCtrlRight";
			this.cmdCtrlRight.Size = new System.Drawing.Size(60, 40);
			this.cmdCtrlRight.TabIndex = 71;
			this.cmdCtrlRight.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			this.cmdCtrlRight.Click += new System.EventHandler(this.cmdCtrlRight_Click);
			// 
			// cmdCtrlLeft
			// 
			this.cmdCtrlLeft.BackColor = System.Drawing.SystemColors.Control;
			this.cmdCtrlLeft.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdCtrlLeft.Blink.FinalBlinkState = false;
			this.cmdCtrlLeft.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdCtrlLeft.Command.Param = "";
			this.cmdCtrlLeft.FocusOnClick = false;
			this.cmdCtrlLeft.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdCtrlLeft.LocalizedText.Text = "Strg";
			this.cmdCtrlLeft.Location = new System.Drawing.Point(2, 202);
			this.cmdCtrlLeft.Name = "cmdCtrlLeft";
			this.cmdCtrlLeft.Size = new System.Drawing.Size(80, 40);
			this.cmdCtrlLeft.TabIndex = 73;
			this.cmdCtrlLeft.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			this.cmdCtrlLeft.Click += new System.EventHandler(this.cmdCtrlLeft_Click);
			// 
			// cmdAltGr
			// 
			this.cmdAltGr.BackColor = System.Drawing.SystemColors.Control;
			this.cmdAltGr.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdAltGr.Blink.FinalBlinkState = false;
			this.cmdAltGr.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdAltGr.Command.Param = "";
			this.cmdAltGr.FocusOnClick = false;
			this.cmdAltGr.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdAltGr.LocalizedText.Text = "Alt Gr";
			this.cmdAltGr.Location = new System.Drawing.Point(482, 202);
			this.cmdAltGr.Name = "cmdAltGr";
			this.cmdAltGr.Size = new System.Drawing.Size(60, 40);
			this.cmdAltGr.TabIndex = 77;
			this.cmdAltGr.TextAlign = MelveLor.Forms.ContentAlign.TopLeft;
			this.cmdAltGr.Click += new System.EventHandler(this.cmdAltGr_Click);
			// 
			// cmdSpace
			// 
			this.cmdSpace.BackColor = System.Drawing.SystemColors.Window;
			this.cmdSpace.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdSpace.Blink.FinalBlinkState = false;
			this.cmdSpace.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdSpace.Command.Param = "";
			this.cmdSpace.FocusOnClick = false;
			this.cmdSpace.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
			this.cmdSpace.Location = new System.Drawing.Point(82, 202);
			this.cmdSpace.Name = "cmdSpace";
			this.cmdSpace.Size = new System.Drawing.Size(399, 40);
			this.cmdSpace.TabIndex = 78;
			this.cmdSpace.Click += new System.EventHandler(this.cmdSpace_Click);
			// 
			// cmdLeft
			// 
			this.cmdLeft.BackColor = System.Drawing.SystemColors.Control;
			this.cmdLeft.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdLeft.Blink.FinalBlinkState = false;
			this.cmdLeft.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdLeft.Command.Param = "";
			this.cmdLeft.FocusOnClick = false;
			this.cmdLeft.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdLeft.Image = ((System.Drawing.Image)(resources.GetObject("cmdLeft.Image")));
			this.cmdLeft.Location = new System.Drawing.Point(442, 2);
			this.cmdLeft.Name = "cmdLeft";
			this.cmdLeft.Size = new System.Drawing.Size(40, 40);
			this.cmdLeft.TabIndex = 79;
			this.cmdLeft.Click += new System.EventHandler(this.cmdLeft_Click);
			// 
			// cmdRight
			// 
			this.cmdRight.BackColor = System.Drawing.SystemColors.Control;
			this.cmdRight.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdRight.Blink.FinalBlinkState = false;
			this.cmdRight.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdRight.Command.Param = "";
			this.cmdRight.FocusOnClick = false;
			this.cmdRight.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdRight.Image = ((System.Drawing.Image)(resources.GetObject("cmdRight.Image")));
			this.cmdRight.Location = new System.Drawing.Point(482, 2);
			this.cmdRight.Name = "cmdRight";
			this.cmdRight.Size = new System.Drawing.Size(40, 40);
			this.cmdRight.TabIndex = 80;
			this.cmdRight.Click += new System.EventHandler(this.cmdRight_Click);
			// 
			// cmdUp
			// 
			this.cmdUp.BackColor = System.Drawing.SystemColors.Control;
			this.cmdUp.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdUp.Blink.FinalBlinkState = false;
			this.cmdUp.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdUp.Command.Param = "";
			this.cmdUp.FocusOnClick = false;
			this.cmdUp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdUp.Image = ((System.Drawing.Image)(resources.GetObject("cmdUp.Image")));
			this.cmdUp.Location = new System.Drawing.Point(522, 2);
			this.cmdUp.Name = "cmdUp";
			this.cmdUp.Size = new System.Drawing.Size(40, 40);
			this.cmdUp.TabIndex = 81;
			this.cmdUp.Click += new System.EventHandler(this.cmdUp_Click);
			// 
			// cmdDel
			// 
			this.cmdDel.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDel.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdDel.Blink.FinalBlinkState = false;
			this.cmdDel.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdDel.Command.Param = "";
			this.cmdDel.FocusOnClick = false;
			this.cmdDel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdDel.LocalizedText.Text = "Entf";
			this.cmdDel.Location = new System.Drawing.Point(402, 2);
			this.cmdDel.Name = "cmdDel";
			this.cmdDel.Size = new System.Drawing.Size(40, 40);
			this.cmdDel.TabIndex = 82;
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			// 
			// cmdEsc
			// 
			this.cmdEsc.BackColor = System.Drawing.SystemColors.Control;
			this.cmdEsc.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdEsc.Blink.FinalBlinkState = false;
			this.cmdEsc.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdEsc.Command.Param = "";
			this.cmdEsc.FocusOnClick = false;
			this.cmdEsc.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdEsc.LocalizedText.Text = "Esc";
			this.cmdEsc.Location = new System.Drawing.Point(2, 2);
			this.cmdEsc.Name = "cmdEsc";
			this.cmdEsc.Size = new System.Drawing.Size(40, 40);
			this.cmdEsc.TabIndex = 83;
			this.cmdEsc.Click += new System.EventHandler(this.cmdEsc_Click);
			// 
			// cmdDown
			// 
			this.cmdDown.BackColor = System.Drawing.SystemColors.Control;
			this.cmdDown.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdDown.Blink.FinalBlinkState = false;
			this.cmdDown.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdDown.Command.Param = "";
			this.cmdDown.FocusOnClick = false;
			this.cmdDown.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdDown.Image = ((System.Drawing.Image)(resources.GetObject("cmdDown.Image")));
			this.cmdDown.Location = new System.Drawing.Point(562, 2);
			this.cmdDown.Name = "cmdDown";
			this.cmdDown.Size = new System.Drawing.Size(40, 40);
			this.cmdDown.TabIndex = 84;
			this.cmdDown.Click += new System.EventHandler(this.cmdDown_Click);
			// 
			// numEdit
			// 
			this.numEdit.AcceptsReturn = true;
			this.numEdit.AcceptsTab = true;
			this.numEdit.BackColor = System.Drawing.SystemColors.Window;
			this.numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.numEdit.FocusNext = false;
			this.numEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.numEdit.Format = MelveLor.Forms.Format.Number;
			this.numEdit.LimitCheck = MelveLor.Forms.LimitCheckMode.None;
			this.numEdit.Location = new System.Drawing.Point(44, 14);
			this.numEdit.Name = "numEdit";
			this.numEdit.RestoreOnLostFocus = true;
			this.numEdit.Size = new System.Drawing.Size(275, 15);
			this.numEdit.TabIndex = 0;
			this.numEdit.Text = "numedit";
			this.numEdit.UseItemLimits = false;
			// 
			// cmdHome
			// 
			this.cmdHome.BackColor = System.Drawing.SystemColors.Control;
			this.cmdHome.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdHome.Blink.FinalBlinkState = false;
			this.cmdHome.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdHome.Command.Param = "";
			this.cmdHome.FocusOnClick = false;
			this.cmdHome.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdHome.LocalizedText.Text = "Pos1";
			this.cmdHome.Location = new System.Drawing.Point(322, 2);
			this.cmdHome.Name = "cmdHome";
			this.cmdHome.Size = new System.Drawing.Size(40, 40);
			this.cmdHome.TabIndex = 85;
			this.cmdHome.Click += new System.EventHandler(this.cmdHome_Click);
			// 
			// cmdEnd
			// 
			this.cmdEnd.BackColor = System.Drawing.SystemColors.Control;
			this.cmdEnd.Blink.BlinkColor = System.Drawing.Color.Red;
			this.cmdEnd.Blink.FinalBlinkState = false;
			this.cmdEnd.Command.Command = MelveLor.Forms.ApplicationCommands.None;
			this.cmdEnd.Command.Param = "";
			this.cmdEnd.FocusOnClick = false;
			this.cmdEnd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmdEnd.LocalizedText.Text = "End";
			this.cmdEnd.Location = new System.Drawing.Point(362, 2);
			this.cmdEnd.Name = "cmdEnd";
			this.cmdEnd.Size = new System.Drawing.Size(40, 40);
			this.cmdEnd.TabIndex = 86;
			this.cmdEnd.Click += new System.EventHandler(this.cmdEnd_Click);
			// 
			// lbInputBack
			// 
			this.lbInputBack.BackColor = System.Drawing.SystemColors.Window;
			this.lbInputBack.Blink.BlinkColor = System.Drawing.Color.Red;
			this.lbInputBack.Location = new System.Drawing.Point(42, 2);
			this.lbInputBack.Name = "lbInputBack";
			this.lbInputBack.Size = new System.Drawing.Size(279, 40);
			this.lbInputBack.VWItem.Offset = ((long)(0));
			this.lbInputBack.VWItem.Range = ((long)(1));
			// 
			// AlphaPad
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(604, 244);
			this.ControlBox = false;
			this.Controls.Add(this.numEdit);
			this.Controls.Add(this.cmdEnd);
			this.Controls.Add(this.cmdHome);
			this.Controls.Add(this.cmdDown);
			this.Controls.Add(this.cmdEsc);
			this.Controls.Add(this.cmdDel);
			this.Controls.Add(this.cmdUp);
			this.Controls.Add(this.cmdRight);
			this.Controls.Add(this.cmdLeft);
			this.Controls.Add(this.cmdSpace);
			this.Controls.Add(this.cmdAltGr);
			this.Controls.Add(this.cmdCtrlLeft);
			this.Controls.Add(this.cmdCtrlRight);
			this.Controls.Add(this.cmdShiftRight);
			this.Controls.Add(this.cmdShiftLeft);
			this.Controls.Add(this.cmd310);
			this.Controls.Add(this.cmd39);
			this.Controls.Add(this.cmd38);
			this.Controls.Add(this.cmd37);
			this.Controls.Add(this.cmd36);
			this.Controls.Add(this.cmd35);
			this.Controls.Add(this.cmd34);
			this.Controls.Add(this.cmd33);
			this.Controls.Add(this.cmd32);
			this.Controls.Add(this.cmd31);
			this.Controls.Add(this.cmd30);
			this.Controls.Add(this.cmd211);
			this.Controls.Add(this.cmd210);
			this.Controls.Add(this.cmd29);
			this.Controls.Add(this.cmd28);
			this.Controls.Add(this.cmd27);
			this.Controls.Add(this.cmd26);
			this.Controls.Add(this.cmd25);
			this.Controls.Add(this.cmd24);
			this.Controls.Add(this.cmd23);
			this.Controls.Add(this.cmd22);
			this.Controls.Add(this.cmd21);
			this.Controls.Add(this.cmd20);
			this.Controls.Add(this.cmdShiftLock);
			this.Controls.Add(this.cmdEnter);
			this.Controls.Add(this.cmdTab);
			this.Controls.Add(this.cmdBackSpace);
			this.Controls.Add(this.cmd111);
			this.Controls.Add(this.cmd110);
			this.Controls.Add(this.cmd19);
			this.Controls.Add(this.cmd18);
			this.Controls.Add(this.cmd17);
			this.Controls.Add(this.cmd16);
			this.Controls.Add(this.cmd15);
			this.Controls.Add(this.cmd14);
			this.Controls.Add(this.cmd13);
			this.Controls.Add(this.cmd12);
			this.Controls.Add(this.cmd11);
			this.Controls.Add(this.cmd10);
			this.Controls.Add(this.cmd012);
			this.Controls.Add(this.cmd011);
			this.Controls.Add(this.cmd010);
			this.Controls.Add(this.cmd09);
			this.Controls.Add(this.cmd08);
			this.Controls.Add(this.cmd07);
			this.Controls.Add(this.cmd06);
			this.Controls.Add(this.cmd05);
			this.Controls.Add(this.cmd04);
			this.Controls.Add(this.cmd03);
			this.Controls.Add(this.cmd02);
			this.Controls.Add(this.cmd01);
			this.Controls.Add(this.cmd00);
			this.Controls.Add(this.lbInputBack);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AlphaPad";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			((System.ComponentModel.ISupportInitialize)(this.cmd00)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd01)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd02)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd03)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd04)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd05)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd06)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd07)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd08)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd09)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd010)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd011)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd012)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd111)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd110)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd19)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd15)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdBackSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdTab)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdEnter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdShiftLock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd211)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd210)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd29)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd28)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd27)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd26)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd25)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd24)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd23)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd22)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd20)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd310)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd39)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd38)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd37)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd36)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd35)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd34)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd33)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd32)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd31)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmd30)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdShiftLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdShiftRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCtrlRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdCtrlLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdAltGr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdSpace)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdUp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdDel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdEsc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdHome)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmdEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lbInputBack)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the pad without blocking; the target must be set before InitializeInputBehavior,
		/// which reads it, and the size must be final before CalcLocation, which uses Width and
		/// Height.
		/// </summary>
		public void Show(Control editControl, TouchKeyboardPosition position)
		{
			this.m_bModal = false;
			this.m_Control = editControl;
			InitializeInputBehavior();
			this.Location = CalcLocation(position, editControl);
			base.Show();
		}
		/// <summary>
		/// Same preparation as Show, but blocks until the session sets DialogResult on Return,
		/// Escape or deactivation.
		/// </summary>
		public void ShowDialog(Control editControl, TouchKeyboardPosition position)
		{
			this.m_bModal = true;
			this.m_Control = editControl;
			InitializeInputBehavior();
			this.Location = CalcLocation(position, editControl);
			base.ShowDialog();
		}
		#region Load localized Texts
		/// <summary>
		/// Each translated string becomes a char array in the key's Tag (plain, shifted, optional
		/// AltGr character), and the visible caption is built from it. Letter keys use
		/// FormatAlphaCaption and the number and punctuation keys use FormatNonAlphaCaption. The
		/// special keys get plain translated labels, and the fallback title is reloaded as well.
		/// </summary>
		private void LoadKeyTexts()
		{
			// Load localized key texts
			cmd00.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key00").ToCharArray();
			cmd00.Text = FormatNonAlphaCaption((char[])cmd00.Tag);
			cmd01.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key01").ToCharArray();
			cmd01.Text = FormatNonAlphaCaption((char[])cmd01.Tag);
			cmd02.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key02").ToCharArray();
			cmd02.Text = FormatNonAlphaCaption((char[])cmd02.Tag);
			cmd03.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key03").ToCharArray();
			cmd03.Text = FormatNonAlphaCaption((char[])cmd03.Tag);
			cmd04.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key04").ToCharArray();
			cmd04.Text = FormatNonAlphaCaption((char[])cmd04.Tag);
			cmd05.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key05").ToCharArray();
			cmd05.Text = FormatNonAlphaCaption((char[])cmd05.Tag);
			cmd06.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key06").ToCharArray();
			cmd06.Text = FormatNonAlphaCaption((char[])cmd06.Tag);
			cmd07.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key07").ToCharArray();
			cmd07.Text = FormatNonAlphaCaption((char[])cmd07.Tag);
			cmd08.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key08").ToCharArray();
			cmd08.Text = FormatNonAlphaCaption((char[])cmd08.Tag);
			cmd09.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key09").ToCharArray();
			cmd09.Text = FormatNonAlphaCaption((char[])cmd09.Tag);
			cmd010.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key010").ToCharArray();
			cmd010.Text = FormatNonAlphaCaption((char[])cmd010.Tag);
			cmd011.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key011").ToCharArray();
			cmd011.Text = FormatNonAlphaCaption((char[])cmd011.Tag);
			cmd012.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key012").ToCharArray();
			cmd012.Text = FormatNonAlphaCaption((char[])cmd012.Tag);
			cmd10.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key10").ToCharArray();
			cmd10.Text = FormatAlphaCaption((char[])cmd10.Tag);
			cmd11.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key11").ToCharArray();
			cmd11.Text = FormatAlphaCaption((char[])cmd11.Tag);
			cmd12.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key12").ToCharArray();
			cmd12.Text = FormatAlphaCaption((char[])cmd12.Tag);
			cmd13.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key13").ToCharArray();
			cmd13.Text = FormatAlphaCaption((char[])cmd13.Tag);
			cmd14.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key14").ToCharArray();
			cmd14.Text = FormatAlphaCaption((char[])cmd14.Tag);
			cmd15.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key15").ToCharArray();
			cmd15.Text = FormatAlphaCaption((char[])cmd15.Tag);
			cmd16.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key16").ToCharArray();
			cmd16.Text = FormatAlphaCaption((char[])cmd16.Tag);
			cmd17.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key17").ToCharArray();
			cmd17.Text = FormatAlphaCaption((char[])cmd17.Tag);
			cmd18.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key18").ToCharArray();
			cmd18.Text = FormatAlphaCaption((char[])cmd18.Tag);
			cmd19.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key19").ToCharArray();
			cmd19.Text = FormatAlphaCaption((char[])cmd19.Tag);
			cmd110.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key110").ToCharArray();
			cmd110.Text = FormatNonAlphaCaption((char[])cmd110.Tag);
			cmd111.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key111").ToCharArray();
			cmd111.Text = FormatNonAlphaCaption((char[])cmd111.Tag);
			cmd20.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key20").ToCharArray();
			cmd20.Text = FormatAlphaCaption((char[])cmd20.Tag);
			cmd21.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key21").ToCharArray();
			cmd21.Text = FormatAlphaCaption((char[])cmd21.Tag);
			cmd22.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key22").ToCharArray();
			cmd22.Text = FormatAlphaCaption((char[])cmd22.Tag);
			cmd23.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key23").ToCharArray();
			cmd23.Text = FormatAlphaCaption((char[])cmd23.Tag);
			cmd24.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key24").ToCharArray();
			cmd24.Text = FormatAlphaCaption((char[])cmd24.Tag);
			cmd25.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key25").ToCharArray();
			cmd25.Text = FormatAlphaCaption((char[])cmd25.Tag);
			cmd26.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key26").ToCharArray();
			cmd26.Text = FormatAlphaCaption((char[])cmd26.Tag);
			cmd27.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key27").ToCharArray();
			cmd27.Text = FormatAlphaCaption((char[])cmd27.Tag);
			cmd28.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key28").ToCharArray();
			cmd28.Text = FormatAlphaCaption((char[])cmd28.Tag);
			cmd29.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key29").ToCharArray();
			cmd29.Text = FormatNonAlphaCaption((char[])cmd29.Tag);
			cmd210.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key210").ToCharArray();
			cmd210.Text = FormatNonAlphaCaption((char[])cmd210.Tag);
			cmd211.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key211").ToCharArray();
			cmd211.Text = FormatNonAlphaCaption((char[])cmd211.Tag);
			cmd30.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key30").ToCharArray();
			cmd30.Text = FormatNonAlphaCaption((char[])cmd30.Tag);
			cmd31.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key31").ToCharArray();
			cmd31.Text = FormatAlphaCaption((char[])cmd31.Tag);
			cmd32.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key32").ToCharArray();
			cmd32.Text = FormatAlphaCaption((char[])cmd32.Tag);
			cmd33.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key33").ToCharArray();
			cmd33.Text = FormatAlphaCaption((char[])cmd33.Tag);
			cmd34.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key34").ToCharArray();
			cmd34.Text = FormatAlphaCaption((char[])cmd34.Tag);
			cmd35.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key35").ToCharArray();
			cmd35.Text = FormatAlphaCaption((char[])cmd35.Tag);
			cmd36.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key36").ToCharArray();
			cmd36.Text = FormatAlphaCaption((char[])cmd36.Tag);
			cmd37.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key37").ToCharArray();
			cmd37.Text = FormatAlphaCaption((char[])cmd37.Tag);
			cmd38.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key38").ToCharArray();
			cmd38.Text = FormatNonAlphaCaption((char[])cmd38.Tag);
			cmd39.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key39").ToCharArray();
			cmd39.Text = FormatNonAlphaCaption((char[])cmd39.Tag);
			cmd310.Tag = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.key310").ToCharArray();
			cmd310.Text = FormatNonAlphaCaption((char[])cmd310.Tag);
			cmdEsc.Text = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.keyEsc");
			cmdCtrlLeft.Text = cmdCtrlRight.Text = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.keyCtrl");
			cmdDel.Text = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.keyDel");
			cmdHome.Text = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.keyHome");
			cmdEnd.Text = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.keyEnd");
			cmdAltGr.Text = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.keyAltGr");
			m_strCaption = Localization.GetText(TextTypes.TranslatedText,"@Dialogs.TouchKeyboards.AlphaPad.Captions.Caption");
		}

		/// <summary>
		/// Letter-key caption: shows only the shifted character, plus the AltGr character offset on
		/// a second line. For example, "aA" gives "A" and "aA@" gives "A\n   @". Arrays shorter
		/// than two characters give an empty caption.
		/// </summary>
		private String FormatAlphaCaption(char[] chars)
		{
			if(chars==null) return "";
			if(chars.Length<2) return "";
			if(chars.Length==2) return String.Format("{0}",chars[1]);
			else return String.Format("{0}\n   {1}",chars[1],chars[2]);
		}
		/// <summary>
		/// Non-letter caption: shifted character on top, plain character below, and the AltGr
		/// character to the right if present. For example, "1!" gives "!\n1" and "2\"²" gives
		/// "\"\n2   ²". Null or single-character arrays give an empty caption.
		/// </summary>
		private String FormatNonAlphaCaption(char[] chars)
		{
			if(chars==null) return "";
			if(chars.Length<2) return "";
			if(chars.Length==2) return String.Format("{0}\n{1}",chars[1],chars[0]);
			else return String.Format("{0}\n{1}   {2}",chars[1],chars[0],chars[2]);
		}
		/// <summary>
		/// Rebuilds captions and Tag arrays when the language switches, so the characters sent
		/// always match the current layout.
		/// </summary>
		private void OnLanguageChange(object sender, MelveLor.LanguageSwitching.LanguageChangeEventArgs e)
		{
			LoadKeyTexts();
		}
		#endregion

		/// <summary>
		/// Sends the Tag character at the current modifier index. If the key has no character at
		/// that index, for example a two-character key while AltGr selects index 2, nothing is
		/// sent. Afterwards Shift, AltGr and Ctrl are released so they act for a single key.
		/// Shift-lock survives because HandleShift returns early while it is set.
		/// </summary>
		private void OnAlphaKeyClick(object sender, System.EventArgs e)
		{
			char[]  chars =  sender as Control == null ? null : (char[])(sender as Control).Tag;
			if(chars!=null && chars.Length>m_nCharIndex) numEdit.SendKey(chars[m_nCharIndex]);
			HandleShift(false); HandleAltGr(false); HandleCtrl(false);
		}
		/// <summary>
		/// Space also consumes any one-shot modifier, like a character key.
		/// </summary>
		private void cmdSpace_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Space);
			HandleShift(false); HandleAltGr(false); HandleCtrl(false);
		}
		/// <summary>
		/// With Shift-lock on, the toggle is ignored by HandleShift and the following call releases
		/// the lock, so pressing Shift unlocks and leaves the index at 0. Otherwise it toggles
		/// Shift, and the unlock call does nothing.
		/// </summary>
		private void cmdShiftLeft_Click(object sender, System.EventArgs e)
		{
			HandleShift(!m_bShift);		HandleShiftLock(false);
		}
		private void cmdShiftRight_Click(object sender, System.EventArgs e)
		{
			HandleShift(!m_bShift);		HandleShiftLock(false);
		}
		/// <summary>
		/// Only engages the lock; a second press changes nothing because HandleShiftLock returns
		/// when the state is unchanged. Releasing the lock is done through either Shift key.
		/// </summary>
		private void cmdShiftLock_Click(object sender, System.EventArgs e)
		{
			HandleShiftLock(true);

		}
		/// <summary>
		/// Ctrl does not change the character index; it only changes what the Enter key sends.
		/// </summary>
		private void cmdCtrlLeft_Click(object sender, System.EventArgs e)
		{
			HandleCtrl(!m_bCtrl);
		}
		private void cmdCtrlRight_Click(object sender, System.EventArgs e)
		{
			HandleCtrl(!m_bCtrl);
		}
		private void cmdAltGr_Click(object sender, System.EventArgs e)
		{
			HandleAltGr(!m_bAltGr);
		}
		/// <summary>
		/// Editing and navigation keys reset every modifier, including Shift-lock, through
		/// ResetControlKeys.
		/// </summary>
		private void cmdBackSpace_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Back);
			ResetControlKeys();
		}
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Delete);
			ResetControlKeys();
		}
		private void cmdLeft_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Left);
			ResetControlKeys();
		}
		private void cmdRight_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Right);
			ResetControlKeys();		
		}
		private void cmdUp_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Up);
			ResetControlKeys();
		}
		private void cmdDown_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Down);
			ResetControlKeys();
		}
		private void cmdTab_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Tab);
			ResetControlKeys();
		}
		/// <summary>
		/// Escape leaves the modifiers untouched because numEdit_KeyDown ends the session on it
		/// anyway.
		/// </summary>
		private void cmdEsc_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Escape);
		}
		private void cmdHome_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.Home);
		}
		private void cmdEnd_Click(object sender, System.EventArgs e)
		{
			numEdit.SendKey(System.Windows.Forms.Keys.End);			
		}
		/// <summary>
		/// With Ctrl active, the combined flags equal Keys.Return with the Control modifier, so the
		/// NumEdit receives Ctrl+Return. That is not equal to Keys.Return, and m_bCtrl is still
		/// true at that point, so numEdit_KeyDown does not treat it as the commit key. Ctrl is
		/// released afterwards.
		/// </summary>
		private void cmdEnter_Click(object sender, System.EventArgs e)
		{
			if(m_bCtrl)
			{
				numEdit.SendKey(System.Windows.Forms.Keys.LButton | 
					System.Windows.Forms.Keys.MButton | 
					System.Windows.Forms.Keys.Back |
					System.Windows.Forms.Keys.Control );
				HandleCtrl(false); 
			}
			else
			{
				numEdit.SendKey(System.Windows.Forms.Keys.Return);
			}
		}
		/// <summary>
		/// No-op while Shift-lock is set or when the state is unchanged; this is what keeps the
		/// lock through the per-key resets in OnAlphaKeyClick. Engaging Shift clears AltGr and Ctrl
		/// first, then sets index 1 and highlights both Shift keys.
		/// </summary>
		private void HandleShift(bool bShift)
		{
			if(m_bShiftLock || m_bShift == bShift) return;
			if(bShift==true){HandleAltGr(false); HandleCtrl(false);}
			m_bShift = bShift;
			if(m_bShift)
			{
				m_nCharIndex = 1;
				cmdShiftLeft.BackColor = cmdShiftRight.BackColor = System.Drawing.SystemColors.ActiveCaption;
				cmdShiftLeft.ForeColor = cmdShiftRight.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			}
			else
			{
				m_nCharIndex = 0;
				cmdShiftLeft.BackColor = cmdShiftRight.BackColor = System.Drawing.SystemColors.Control;
				cmdShiftLeft.ForeColor = cmdShiftRight.ForeColor = System.Drawing.SystemColors.ControlText;
			}
		}
		/// <summary>
		/// Engaging the lock clears Shift, AltGr and Ctrl before setting index 1. The clearing must
		/// come first because HandleShift would return early once m_bShiftLock is true. Releasing
		/// the lock sets the index back to 0.
		/// </summary>
		private void HandleShiftLock(bool bLock)
		{
			if(m_bShiftLock == bLock) return;
			if(bLock==true){HandleShift(false);		HandleAltGr(false);		HandleCtrl(false);	}
			m_bShiftLock = bLock;
			if(m_bShiftLock)
			{
				m_nCharIndex = 1;
				cmdShiftLock.BackColor = System.Drawing.SystemColors.ActiveCaption;
				cmdShiftLock.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			}
			else
			{
				m_nCharIndex = 0;
				cmdShiftLock.BackColor = System.Drawing.SystemColors.Control;
				cmdShiftLock.ForeColor = System.Drawing.SystemColors.ControlText;
			}		
		}
		/// <summary>
		/// Engaging AltGr clears the shift states and Ctrl so that index 2 is not overwritten by
		/// them; releasing it returns the index to 0.
		/// </summary>
		private void HandleAltGr(bool bAltGr)
		{
			if(m_bAltGr == bAltGr) return;
			if(bAltGr==true){HandleShift(false);	HandleShiftLock(false);		HandleCtrl(false);}
			m_bAltGr = bAltGr;
			if(m_bAltGr)
			{
				m_nCharIndex = 2;
				cmdAltGr.BackColor = System.Drawing.SystemColors.ActiveCaption;
				cmdAltGr.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			}
			else
			{
				m_nCharIndex = 0;
				cmdAltGr.BackColor = System.Drawing.SystemColors.Control;
				cmdAltGr.ForeColor = System.Drawing.SystemColors.ControlText;
			}		
		
		}
		/// <summary>
		/// Both Ctrl keys are highlighted together since they share one state; the index is 0 in
		/// both branches.
		/// </summary>
		private void HandleCtrl(bool bCtrl)
		{
			if(m_bCtrl == bCtrl) return;
			if(bCtrl==true){HandleShift(false);	HandleShiftLock(false);		HandleAltGr(false);}
			m_bCtrl = bCtrl;
			if(m_bCtrl)
			{
				m_nCharIndex = 0;
				cmdCtrlLeft.BackColor = System.Drawing.SystemColors.ActiveCaption;
				cmdCtrlLeft.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
				cmdCtrlRight.BackColor = System.Drawing.SystemColors.ActiveCaption;
				cmdCtrlRight.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			}
			else
			{
				m_nCharIndex = 0;
				cmdCtrlLeft.BackColor = System.Drawing.SystemColors.Control;
				cmdCtrlLeft.ForeColor = System.Drawing.SystemColors.ControlText;
				cmdCtrlRight.BackColor = System.Drawing.SystemColors.Control;
				cmdCtrlRight.ForeColor = System.Drawing.SystemColors.ControlText;
			}		
		}
		/// <summary>
		/// Return without Ctrl commits: the NumEdit value is written to the target's Text and a
		/// VarIn target finishes editing with acceptance. Escape finishes a VarIn target's edit
		/// without acceptance. Both then hide a modeless pad or set DialogResult on a modal one.
		/// </summary>
		private void numEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyData == Keys.Return && !m_bCtrl) // Control-Return ist Return im Unicode-Editor
			{
				if(m_Control!=null)
				{
					m_Control.Text = numEdit.VWItem.Value.ToString();
					if(m_Control is VarIn) (m_Control as VarIn).StopEdit(true);
				}
				if(this.m_bModal ==false) Hide();
				else DialogResult = DialogResult.Cancel;
			}
			if(e.KeyData == Keys.Escape)
			{
				if(m_Control!=null && m_Control is VarIn) (m_Control as VarIn).StopEdit(false);
				if(this.m_bModal ==false) Hide();
				else DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Copies the target's configuration into the NumEdit and resets the modifiers. A VarIn
		/// target shares its item name and recipe flag. Items whose name contains "__UNLINKED" have
		/// no backing variable, so their editable value is copied directly. Other controls are
		/// edited as an unlinked string seeded from their Text, and a TextBox also passes its
		/// password character. Finally, the layout is chosen by whether a password character is
		/// set.
		/// </summary>
		private void InitializeInputBehavior()
		{
			ResetControlKeys();
			if(m_Control!=null && m_Control is VarIn)
			{
				VarIn var = m_Control as VarIn;
				this.numEdit.VWItem.Name = var.VWItem.Name;
				this.numEdit.VWItem.RecipeMember = var.VWItem.RecipeMember;
				// Applies only to unlinked items; linked items keep the value the NumEdit obtains
				// through the shared item name.
				if(this.numEdit.VWItem.Name.IndexOf("__UNLINKED")>-1)
				{
					this.numEdit.VWItem.Value = var.VWItem.EditableValue;
				}

				// Any limit check on the target becomes OnInput checking on the pad, with the
				// target's bounds copied.
				if(var.LimitCheck!=LimitCheckMode.None)
				{
					this.numEdit.UseItemLimits = var.UseItemLimits;
					this.numEdit.LimitCheck = LimitCheckMode.OnInput;
					this.numEdit.LimitMax.Value  = var.LimitMax.Value;
					this.numEdit.LimitMin.Value = var.LimitMin.Value;
				}
				else
					this.numEdit.LimitCheck = LimitCheckMode.None;
				string text = "";
				if (var.Label.Text.DisplayText!="")
					text = var.Label.Text.DisplayText;
				else
					text = this.numEdit.VWItem.Text;
				// Title priority: label display text, then item text, then the localized fallback
				// caption.
				this.Text = text != null && text.Length > 0 ? text : m_strCaption;
				this.numEdit.PasswordChar		=  var.PasswordChar; 
				this.numEdit.CharacterFilter	=  var.CharacterFilter;

				// Subscribed on every VarIn session and removed in ClearSettings before m_Control
				// is cleared, so each session holds one subscription.
				numEdit.VWItem.Change += new ChangeHandler(numEdit_Change);
			}
			else
			{
				numEdit.VWItem.Name = "__UNLINKED_BSTR";
				if(m_Control != null)
				{
					numEdit.VWItem.Value = m_Control.Text;
					if(m_Control is System.Windows.Forms.TextBox) 
							numEdit.PasswordChar = (m_Control as System.Windows.Forms.TextBox).PasswordChar;
				}
				else numEdit.VWItem.Value = "";
				numEdit.VWItem.RecipeMember = false;
				this.Text = m_strCaption;
			}

			// Set situation adaptive input indicators
			if(numEdit.PasswordChar != '\0')
			{
				// Password entry is single line; the 2-pixel inset and centering place it inside
				// the box. For example, with the box at (42,2) and size 279x40 and an edit height
				// of 15, the result is width 275, left 44, and top 2+(40-15)/2 = 14.
				if(m_Control != null) numEdit.Font = m_Control.Font;
				numEdit.BorderStyle = System.Windows.Forms.BorderStyle.None;
				lbInputBack.Visible = true;
				numEdit.Multiline = false;

				numEdit.Width = lbInputBack.Width - 4;
				numEdit.Left = lbInputBack.Left + 2;
				numEdit.Top = lbInputBack.Top + (lbInputBack.Height - numEdit.Height ) / 2;
			}
			else
			{
				// Without a password, the NumEdit becomes a multiline editor that takes over the
				// box's bounds and hides it.
				numEdit.Font = lbInputBack.Font;
				numEdit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				lbInputBack.Visible = false;
				numEdit.Multiline = true;

				numEdit.Size = lbInputBack.Size;
				numEdit.Location = lbInputBack.Location;
			}

			ClientSize = ClientSize; // Redraw

			// Focus goes to the NumEdit so physical keyboard input and the KeyDown handling reach
			// it.
			numEdit.Focus();
		}

		/// <summary>
		/// Only value-property and stop-edit changes are forwarded to a VarIn target; other change
		/// sources are ignored.
		/// </summary>
		private void numEdit_Change(object sender, ChangeEventArgs e)
		{
			if(e.Source == ChangeSources.ValueProperty || e.Source == ChangeSources.StopEdit)
			{
				if(m_Control!=null && m_Control is VarIn)
				{
					VarIn var = m_Control as VarIn;
					var.OnChangedByEditingFromTouchkeyboard(sender,e);
				}
			}
		}

		/// <summary>
		/// Returns a screen position for the pad. For AtControl the pad goes under the control if
		/// it fits above the screen bottom, otherwise above it, and is shifted left to keep its
		/// right edge on screen. For example, with the control at Y 600 and 30 high, a pad 270 high
		/// and a screen bottom of 768: 600+30+270 = 900 exceeds 768, so the pad is placed at Y 330.
		/// </summary>
		private Point CalcLocation(TouchKeyboardPosition position, Control editControl)
		{
			Screen ws = Screen.FromControl(editControl);
			// Calculate Position depending on chosen Position constant
			switch(position)
			{
				case TouchKeyboardPosition.AtControl:
				{
					Point loc = new Point(0,0);
					Control ctl = editControl.Parent;
					Point pos = ctl.PointToScreen(editControl.Location);
					// The control's left edge is clamped to the working area before it is used as
					// the pad's left edge.
					if(pos.X<ws.WorkingArea.X) // inside parent but more left
						pos.X = ws.WorkingArea.X+2;
					if(pos.X + this.Width < ws.Bounds.Right)loc.X = pos.X;
					else loc.X = ws.     Bounds.Right - this.Width;

					if(pos.Y + editControl.Height + this.Height < ws.Bounds.Bottom)
						loc.Y =pos.Y + editControl.Height;
					else loc.Y = pos.Y - this.Height;
					return loc;
				}
				// Centers on the control's form, then clamps the result to the top-left origin and
				// to the screen's right and bottom edges.
				case TouchKeyboardPosition.CenterParent:
				{
					Control ctl2 = editControl.FindForm();
					Point loc = new Point(
						ctl2.Left + (ctl2.Width-this.Width)/2,
						ctl2.Top  + (ctl2.Height-this.Height)/2);
					if(loc.X<0)loc.X = 0;
					if(loc.X+Width> ws.Bounds.Right)loc.X = ws.Bounds.Right - this.Width;
					if(loc.Y<0)loc.Y= 0;
					if(loc.Y+Height > ws.Bounds.Bottom)loc.Y = ws.Bounds.Bottom - this.Height;
					return loc;
				}
				// Centered from the screen's width and height alone.
				case TouchKeyboardPosition.CenterScreen:
				{
					return new Point(
						(ws.Bounds.Width -this.Width)/2,
						(ws.Bounds.Height -this.Height)/2
						);
				}
				// Manual and any unknown value keep the location already set, for example through
				// IInputPad.Location.
				case TouchKeyboardPosition.Manual:
				default:
				{
					return this.Location;
				}
			}
		}

		/// <summary>
		/// Ends a session. Editing is stopped without acceptance, the NumEdit's binding, limits
		/// (back to 0..100), filter and password character are reset, and the modifiers are
		/// released. The Change handler is removed while m_Control still identifies a VarIn, so the
		/// m_Control assignment must stay last.
		/// </summary>
		private void ClearSettings()
		{
			if(numEdit.IsEditing())	numEdit.StopEdit(false);
			numEdit.VWItem.Name = "";
			numEdit.VWItem.RecipeMember = false;
			numEdit.LimitCheck = LimitCheckMode.None;
			numEdit.UseItemLimits = false;
			numEdit.LimitMax.Value = 100;
			numEdit.LimitMin.Value = 0;
			numEdit.CharacterFilter = CharacterFilterModes.None;
			numEdit.PasswordChar = '\0';
			if(m_Control!=null && m_Control is VarIn)
				numEdit.VWItem.Change -= new ChangeHandler(numEdit_Change);

			ResetControlKeys();
			m_Control  = null;
		}

		private void ResetControlKeys()
		{
			HandleShift(false);
			HandleShiftLock(false);
			HandleAltGr(false);
			HandleCtrl(false);
		}

		/// <summary>
		/// Returns a copy of the font with its size multiplied by the ratio, keeping family, style,
		/// unit and character set. For example, 9.75 at ratio 1.5 gives 14.625.
		/// </summary>
		private Font ScaleFont( Font font, float ratio)
		{
			float fnew = (float)(font.Size*ratio);
			Font fontNew = new Font(font.FontFamily, fnew, font.Style, font.Unit,font.GdiCharSet,font.GdiVerticalFont);
			if(fontNew!=null) return fontNew;
			return font;
		}
		/// <summary>
		/// Losing activation ends the session: a visible modeless pad hides, otherwise DialogResult
		/// is set to Cancel, and ClearSettings then detaches the target.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate (e);
			if(m_bModal==false && Visible)
				Hide();
			else
				DialogResult = DialogResult.Cancel;
			ClearSettings();
		}

		/// <summary>
		/// Child fonts are scaled by the horizontal factor only, so captions grow with the key
		/// width.
		/// </summary>
		protected override  void ScaleCore(float dx, float dy)
		{
			base.ScaleCore (dx, dy);
			foreach(Control control in Controls)
				control.Font = ScaleFont(control.Font,dx);
		}

		/// <summary>
		/// When the pad's editor enters editing, the VarIn target's item is put into editing too,
		/// unless it already is.
		/// </summary>
		private void OnNumEdit_EditStateChange(object sender, EditStateChangeEventArgs e)
		{
			if(m_Control!=null && m_Control is VarIn)
			{
				VarIn var = m_Control as VarIn;
				if(numEdit.IsEditing() && var.VWItem.EditState != EditStates.Editing)
					var.VWItem.StartEdit();
			}
		}

		#region IInputPad Member

		/// <summary>
		/// Explicit IInputPad members forward to the form's own Location and Scale.
		/// </summary>
		Point IInputPad.Location
		{
			get { return Location; }
			set { Location = value; }
		}


		void IInputPad.Scale(float a)
		{
			Scale(a);
		}
		#endregion
	}
}
