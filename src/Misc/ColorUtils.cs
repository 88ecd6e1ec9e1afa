/*
 * Turns hex strings such as "#FF8800" or "0x112233CC" into a Unity Color: six digits give opaque
 * RGB and eight add alpha.
 */
using UnityEngine;
using System;
using System.Globalization;

namespace Misc
{
	public class ColorUtils
	{
		public static Color ColorFromHex(string value)
		{
			if (value.StartsWith("#"))
			{
				value = value.Substring(1);
			}

			if (value.StartsWith("0x"))
			{
				value = value.Substring(2);
			}

			if (value.Length != 6 && value.Length != 8)
			{
				throw new Exception(string.Format("{0} is not a valid color string.", value));
			}
		
			// Non-hex characters make byte.Parse throw.
			byte r = byte.Parse(value.Substring(0,2),NumberStyles.HexNumber);
			byte g = byte.Parse(value.Substring(2,2),NumberStyles.HexNumber);
			byte b = byte.Parse(value.Substring(4,2),NumberStyles.HexNumber);
			byte a = 255;

			if (value.Length == 8)
			{
				a = byte.Parse(value.Substring(6,2),NumberStyles.HexNumber);
			}

			// Each byte is scaled into 0..1, e.g. 0x80 = 128 gives about 0.502.
			return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
		}
	}
}
