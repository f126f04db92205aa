/*
 * Names the part of the program that logged an event. Each value is its own single bit, so several
 * sources can be combined in one value and tested with a bitwise AND. For example, Alarm | Recipe
 * gives 0x180.
 */
using System;

namespace MelveLor
{
	/// <summary>
	/// Source of a logged event.
	/// </summary>
	[Flags]
	public enum EventSource
	{
		DataAccess			= 0x0001,
		UserManagement		= 0x0002,
		System				= 0x0004,
		Connection			= 0x0008,
		Project				= 0x0010,
		LanguageSwitching	= 0x0020,
		Trend				= 0x0040,
		Alarm				= 0x0080,
		Recipe				= 0x0100,
		Redundancy			= 0x0200,
		Logging				= 0x0400,
		Forms				= 0x0800,
		Drivers				= 0x1000,
		Application			= 0x2000,
		MelveLor			= 0x4000,
		CsScriptEngine		= 0x8000,
		Client				= 0x10000,
		FormManagement		= 0x20000,
		ApplicationFramework	= 0x40000,
		Warning				= 0x80000,
		Condition			= 0x100000,
		WinClient			= 0x200000,
		ProjectPrinterForm	= 0x400000,
		UserManagementNet	= 0x800000,
		Unknown				= 0x1000000,
	}
}
