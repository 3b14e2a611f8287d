/*
 * Loads a localized string table from a Unity Resources text asset and answers lookups by key,
 * with {name} placeholders filled in by the GetStringWithParams overloads. Load picks the most
 * specific file available for a Locale, falling back from language_COUNTRY to language to English.
 * Each line's first quoted token becomes the key, and the span between the third and last quote
 * becomes the value, with backslash escapes converted. Table and current locale are static, so one
 * language is active at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace galrerel
{
	public class Language
	{
		private static Dictionary<String, String> languageItems = new Dictionary<String, String>();
		private static Locale currentLocale;

		/// <summary>
		/// Loading the same Locale object again does nothing; Locale has no equality override, so a
		/// separate instance with equal codes reloads the table.
		/// </summary>
		public static void Load(String languagePath, Locale locale = null)
		{
			if (locale == null)
			{
				locale = Locale.Default;
			}

			if (locale == currentLocale)
			{
				return;
			}

			// The locale is recorded and the table cleared before any file is found, so if no file
			// exists the table stays empty and Get returns keys unchanged.
			currentLocale = locale;

			languageItems.Clear();

			// load string map

		    String fileName = languagePath + "/" + locale.LanguageCode + "_" + locale.CountryCode;
		    TextAsset textFile = Resources.Load<TextAsset>(fileName);

			if (textFile == null)
			{
				fileName = languagePath + "/" + locale.LanguageCode;
				textFile = Resources.Load<TextAsset>(fileName);
			}

			if (textFile == null)
			{
				fileName = languagePath + "/" + Locale.ENGLISH.LanguageCode;
				textFile = (TextAsset) Resources.Load(fileName, typeof(TextAsset));
			}

			if (textFile == null)
			{
				DebugTORDALOR.Log("no languages found");
				return;
			}

			String[] lines = textFile.text.Split('\n');
			foreach (String line in lines)
			{
				// Example: the line "title" = "Say \"hi\"" gives id title and raw value Say
				// \"hi\", which ConvertEscapes turns into Say "hi". A line with "=" but no quotes
				// ends with valueIndexEnd at -1 and is skipped.
				if (!line.Contains("="))
				{
					continue;
				}
				int idIndexStart   = line.IndexOf('"', 0) + 1;
				int idIndexEnd     = line.IndexOf('"', idIndexStart);
				int valueIndexStart = line.IndexOf('"', idIndexEnd + 1) + 1;
				int valueIndexEnd   = line.LastIndexOf('"');
				if (valueIndexEnd < valueIndexStart)
				{
					continue;
				}

				String id = line.Substring(idIndexStart, idIndexEnd - idIndexStart);
				String value = ConvertEscapes(line.Substring(valueIndexStart, valueIndexEnd - valueIndexStart));
				// Later lines with the same id overwrite earlier ones.
				languageItems[id] = value;
			}
		}

		/// <summary>
		/// A missing key comes back as the key itself, never as null.
		/// </summary>
		public static String Get(String key)
		{
			String value;
			if (languageItems.TryGetValue(key, out value))
			{
				return value;
			}
			return key;
		}


		/// <summary>
		/// ckey[0] is the key and the rest are name/value pairs; for example ("score", "points",
		/// "5") replaces every {points} with 5. An unpaired last element is ignored.
		/// </summary>
		public static String GetStringWithParams(params String[] ckey)
		{
			String newString = Get (ckey [0]);
			for (int i = 1; i < ckey.Length - 1; i += 2)
			{
				ReplaceParams (ckey [i], ckey [i + 1], ref newString);
			}

			return newString;
		}

		public static String GetStringWithParams(String key, Dictionary<String, String> paramMap)
		{
			String newString = Get (key);
			foreach(KeyValuePair<String, String> param in paramMap)
			{
				ReplaceParams(param.Key, param.Value, ref newString);
			}

			return newString;
		}

	    private static void ReplaceParams(String paramName, String paramValue, ref String newString)
		{
			paramName = "{" + paramName + "}";

			newString  = newString.Replace(paramName, paramValue); 
		}

		private static String ConvertEscapes(String str)
		{
			String convertedString = string.Empty;
			char[] charArray = str.ToCharArray();
			for (int i = 0; i < charArray.Length; i++)
			{
				char convChar = charArray[i];
				if (convChar == '\\' && i < charArray.Length - 1)
				{
					i++;
					switch (charArray[i])
					{
						case '\\' : convChar = '\\'; break;
						case 'n' : convChar = '\n'; break;
						case 't' : convChar = '\t'; break;
						case 'u' : 
							String code = str.Substring(i + 1, 4);
							uint unicodeChar = Convert.ToUInt32(code, 16);
							convertedString += Convert.ToChar(unicodeChar);
							i += 4;
							continue;
						default: convChar = charArray[i]; break;
					}
				}
				convertedString += convChar; 
			}
			return convertedString;
		}
	}

	public class Locale
	{
		private static Locale defaultLocale = null;

		/// <summary>
		/// ENGLISH has an empty country code; Load uses only its language code, as the last
		/// fallback.
		/// </summary>
		public static readonly Locale ENGLISH = new Locale("en", string.Empty);
		public static readonly Locale US = new Locale("en", "US");

		public Locale(String language, String country)
		{
			LanguageCode = language;
			CountryCode = country;
		}

		public String LanguageCode { get; private set; }
		public String CountryCode { get; private set; }

		/// <summary>
		/// Computed once and cached. A language string of at least five characters is split by
		/// position, so "en_US" gives en and US with the separator ignored; shorter strings give
		/// Locale.US.
		/// </summary>
		public static Locale Default {
			get
			{
				if (defaultLocale == null)
				{
					String languageString = Platform.Instance.GetLanguage();
					if (languageString.Length >= 5)
					{
						String language = languageString.Substring(0, 2);
						String country = languageString.Substring(3, 2);
						defaultLocale = new Locale(language, country);
					}
					else
					{
						defaultLocale = Locale.US;
					}
				}
				return defaultLocale;
			}
		}


	}
}
