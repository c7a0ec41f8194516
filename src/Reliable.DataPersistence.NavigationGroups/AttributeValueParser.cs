/*
 * Turns an animation attribute's stored text into a typed value chosen by its DataType, compared
 * case-insensitively. "bool" and "number" are converted, and every other type, known or unknown,
 * returns the text as it is.
 */
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AttributeValueParser
	{
		public object ParseAttributeValue(NavigationGroupAnimationAttribute attribute)
		{
			// Null DataType or Value becomes empty, so a missing type falls to default and returns
			// the value string.
			string dataType = attribute.DataType?.ToLower() ?? string.Empty;
			string valueString = attribute.Value ?? string.Empty;
			
			switch (dataType)
			{
				case "bool": return valueString.ToLower() == "true";
				case "number":
					// Unparsable text gives 0, so "abc" yields 0.0f; float.TryParse uses the
					// current culture.
					if (!TryParseNumber(valueString, out float number))
					{
						number = 0.0f;
					}
					return number;

				case "color":
				case "file":
				case "multi-line":
				case "multi-state":
				case "string":
				default: return valueString;
			}
		}

		private bool TryParseNumber(string valueString, out float number)
		{
			return float.TryParse(valueString, out number);
		}
	}
}
