/*
 * Holds the string names used for XML elements in the alarm, recipe and trend configuration and
 * file formats, plus the file extensions of alarm data files. Several constants share one value,
 * so reading code must know which system and nesting level it is in to tell nodes apart.
 */
using System;

namespace MelveLor.Internals.Const
{
	internal class XMLConst
	{
		/// <summary>
		/// Every member is a constant, so no instance is needed to use them.
		/// </summary>
		public XMLConst()
		{
		}

		//Umwandlung der absoluten Pfade in Projektdateien
		public const string XMLPROJECTDIR = @"#ProjectDir#";

		// Systemkennung für alle Tag-basierten Systeme
		public const string XMLALARMSYSTEM = "AlarmSystem";
		/// <summary>
		/// The trend system is stored under the element name "ArchiveSystem", not a name containing
		/// "Trend".
		/// </summary>
		public const string XMLRECIPESYSTEM = "RecipeSystem";
		public const string XMLTRENDSYSTEM = "ArchiveSystem";

		// Globale Einstellungen
		public const string XMLALARMCONFIG = "Settings";	
		/// <summary>
		/// All three systems use the same "Settings" element name for their global configuration.
		/// </summary>
		public const string XMLRECIPECONFIG = "Settings";
		public const string XMLTRENDCONFIG = "Settings";

		//Sammlungen von Klassen, Gruppen, SubGruppen, Bedingungen

		//Alarmsystem ...
		public const string XMLCLASSES		= "Classes";
		public const string XMLCLASS		= "Class";
		public const string XMLGROUPS		= "Groups";
		public const string XMLGROUP		= "Group";
		public const string XMLALARMS		= "Alarms";
		public const string XMLALARM		= "Alarm";

		public const string XMLALARMTYPES	= "Types";
		public const string XMLALARMTYPE	= "Type";

		public const string XMLVALUEALARMS	= "ValueAlarms";
		
		public const string XMLALARMVALUES	= "Values";
		public const string XMLALARMVALUE	= "Value";

		public const string XMLALARMBITS	= "Bits";
		public const string XMLALARMBIT		= "Bit";

		public const string XMLBITBLOCKALARMS	= "BitBlockAlarms";

		public const string XMLALARMARCHIVE_HEADLINE   = "MelveLorAlarmarchive";
		/// <summary>
		/// Same value as XMLALARMS; the archive file and the alarm configuration both use "Alarms".
		/// </summary>
		public const string XMLALARMARCHIVE_ALARMS     = "Alarms";
		public const string XMLALARMARCHIVE_INFO       = "Info";


		//Rezeptsystem ...
		public const string XMLRECIPES		= "Recipes";
		public const string XMLRECIPE		= "Recipe";
		public const string XMLSUBRECIPES	= "SubRecipes";
		public const string XMLSUBRECIPE	= "SubRecipe";

		public const string XMLRECIPEITEMS	= "Items";
		public const string XMLRECIPEITEM	= "Item";

		public const string XMLRECIPEFILE_HEADLINE   = "MelveLorRecipefile";
		/// <summary>
		/// Same value as XMLALARMVALUES, so "Values" appears in both alarm and recipe data.
		/// </summary>
		public const string XMLRECIPEFILE_VALUES     = "Values";
		public const string XMLRECIPEFILE_VALUE      = "Value";
		public const string XMLRECIPEFILE_NOTES      = "Notes";
		public const string XMLRECIPEFILE_NOTE       = "Note";
		public const string XMLRECIPEFILE_CHANGES    = "Changes";
		public const string XMLRECIPEFILE_CHANGE     = "Change";
		/// <summary>
		/// Same value as XMLSUBRECIPES.
		/// </summary>
		public const string XMLRECIPEFILE_SUBRECIPES = "SubRecipes";

		//Trendsystem ...
		public const string XMLARCHIVES		= "Archives";
		public const string XMLARCHIVE		= "Archive";
		public const string XMLTRENDS		= "Trends";
		public const string XMLTREND		= "Trend";
	}
	
	/// <summary>
	/// File extensions and a fixed name used for alarm data files.
	/// </summary>
	internal class AlarmConst
	{
		public const string ALARM_FILE_EXT = ".VXA";
		public const string ALARM_BIN_EXT = ".VBA";
		public const string ALARM_IDX_EXT = ".VIA";
		public const string ALARM_RINGBUFFER = "__DATA";
	}	
}
