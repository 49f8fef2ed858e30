/*
 * Gathers the translator's shared constants: title parts, culture and interface language codes,
 * settings names with defaults, trace markers, punctuation, file type tags and icon names. Only
 * APPL_PATH and SAP_KWT_PATH are computed, at type initialization, from the executing assembly's
 * location and the local application data folder.
 */
using System;
using System.IO;
using System.Reflection;

namespace Kwt {
	/// <summary>Constants for KW Translator.</summary>
	internal static class KwtConst {
		// Application

		public const string APPL_NAME = "SAP Knowledge Warehouse Translator";

		/// <summary>
		/// Ends in a dot because APPL_TITLE appends APPL_VERSION directly, giving 7.6.007 after the
		/// name and a space.
		/// </summary>
		public const string APPL_RELEASE = "7.6.";

		public const string APPL_VERSION = "007";

		// Culture Info Name

		public const string CULTURE_INFO_NAME_GERMAN = "de-DE";

		/// <summary>
		/// Neutral English culture, unlike the region-specific German and Japanese names.
		/// </summary>
		public const string CULTURE_INFO_NAME_ENGLISH = "en";

		public const string CULTURE_INFO_NAME_JAPANESE = "ja-JP";

		// Language

		public const string INTERFACE_LANG_GERMAN = "de";

		public const string INTERFACE_LANG_ENGLISH = "en";

		public const string INTERFACE_LANG_JAPANESE = "ja";

		// General Settings

		public const string DEFAULT_USER_ID = "SAP SE";

		/// <summary>
		/// Text form of the same 5000 held as an int in DEFAULT_REFRESH_TIMER_INTERVAL_INT.
		/// </summary>
		public const string DEFAULT_TIMER_INTERVAL = "5000";

		public const int DEFAULT_REFRESH_TIMER_INTERVAL_INT = 5000;

		/// <summary>
		/// Four roles pairing source or destination with current or previous.
		/// </summary>
		public enum Role {
			DST_CURR, SRC_CURR, SRC_PREV, DST_PREV
		}
		/// <summary>
		/// Name strings for the general settings; each value matches its constant's name in mixed
		/// case.
		/// </summary>
		public const string SESSION_NUMBER = "SessionNumber";

		public const string USER_ID = "UserID";

		public const string TIMER_INTERVAL = "TimerInterval";

		public const string INTERFACE_LANGUAGE = "InterfaceLanguage";

		// KW Translator

		public const string LAST_FILE1 = "LastFile1";

		public const string LAST_FILE2 = "LastFile2";

		public const string LAST_FILE3 = "LastFile3";

		public const string LAST_FILE4 = "LastFile4";

		// Tracing

		public const string TRACE_FILE = "TraceFile";

		public const string TRACE = "Trace";

		// General Constants

		public const string APPL_TITLE = APPL_NAME + " " + APPL_RELEASE + APPL_VERSION;

		/// <summary>
		/// Used as a custom numeric format, it pads to eight digits, so 1234 becomes 00001234.
		/// </summary>
		public const string FILESIZE_PATTERN = "00000000";

		/// <summary>
		/// Passed with LEFT to trace.Path to mark method entry and exit.
		/// </summary>
		public const string ENTERED = "->";

		public const string LEFT = "<-";

		public const string DOT = ".";

		public const string SPACE = " ";

		public const string ASTERISK = "*";

		public const string APOSTROPHE = "'";

		public const string SLASH = "/";

		public const string BACK_SLASH = "\\";

		public const string LEFT_SQUARE_BRACKET = "[";

		public const string RIGHT_SQUARE_BRACKET = "]";

		public const string RIGHT_PARENTHESIS = ")";

		public const string NUMBER_SIGN = "#";

		public const string EQUALS_SIGN = "=";

		public const string QUOTATION_MARK = "\"";

		public const string DIGIT_ZERO = "0";

		public const string DIGIT_ONE = "1";

		public const string HYPHEN_MINUS = "-";

		public const string SEMICOLON = ";";

			/// <summary>
			/// Must stay above APPL_PATH because static initializers run in textual order, so
			/// APPL_PATH would otherwise read it before assignment.
			/// </summary>
			private static readonly string PATH = Assembly.GetExecutingAssembly().Location;

		public const string NEW_LINE = "\n";

		/// <summary>
		/// Carriage return plus line feed, whereas NEW_LINE is a bare line feed.
		/// </summary>
		public const string LINE_BREAK = "\r\n";

		// KWT Working Directory

		public static readonly string APPL_PATH = Path.GetDirectoryName(PATH);

		// KW Translator Directory
		
			public static string SAP_KWT_PATH = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SAP\KWTranslator";

		// File Types

		public const string DESCRIPTION = "DESCRIPTION";
		public const string HTML = "HTML";
		public const string HTM = "HTM";

		/// <summary>
		/// Formats here come as a plain tag and an _HTML tag, such as DOC and DOC_HTML.
		/// </summary>
		public const string DOC_HTML = "DOC_HTML";
		public const string DOC = "DOC";

		public const string PPT_HTML = "PPT_HTML";
		public const string PPT = "PPT";
		public const string PPT_GRAPH = "PPT_GRAPH";

		public const string VSD_HTML = "VSD_HTML";
		public const string VSD = "VSD";

		public const string THTM = "THTM";
		public const string JS = "JS";
		public const string CSS = "CSS";
		public const string XML = "XML";
		public const string PRIM = "PRIM";
		public const string BAK = "BAK";

		public const string MSG_TR_000008 = " -> ";

		/// <summary>
		/// Wildcard pattern for any name and extension.
		/// </summary>
		public const string WILDCARD_ANY = "*.*";

		//------------------ Icons --------------------------------

		public const string ICON_OPENED = "OPENED";

		public const string ICON_COMPLETED = "COMPLETED";

		public const string ICON_INPROGRESS = "INPROGRESS";

		public const string ICON_TOBETRANSLATED = "TOBETRANSLATED";

		public const string ICON_TRANSLATE = "TRANSLATE";

		public const string ICON_PRIMARY = "PRIMARY";

		public const string ICON_INVISIBLE = "INVISIBLE";




	}
}
