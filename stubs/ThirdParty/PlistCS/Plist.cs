// Stand-in for the PlistCS plist reader (PlayerPrefsMigration reads the device prefs file); parsing is handed on to the NuGet package plist-cil.
using System.Collections.Generic;
using Claunia.PropertyList;

namespace PlistCS
{
	public static class Plist
	{
		// Dictionaries become Dictionary<string, object>, arrays List<object>; integers int (long when large), reals float.
		public static object readPlist(string path)
		{
			return Convert(PropertyListParser.Parse(path));
		}

		static object Convert(NSObject o)
		{
			var dict = o as NSDictionary;
			if (dict != null)
			{
				var d = new Dictionary<string, object>();
				foreach (var kv in dict) d[kv.Key] = Convert(kv.Value);
				return d;
			}
			var arr = o as NSArray;
			if (arr != null)
			{
				var l = new List<object>();
				foreach (var e in arr) l.Add(Convert(e));
				return l;
			}
			var set = o as NSSet;
			if (set != null)
			{
				var l = new List<object>();
				foreach (NSObject e in set) l.Add(Convert(e));
				return l;
			}
			var num = o as NSNumber;
			if (num != null)
			{
				if (num.isBoolean()) return num.ToBool();
				if (num.isInteger()) { long v = num.ToLong(); return v >= int.MinValue && v <= int.MaxValue ? (object)(int)v : v; }
				return (float)num.ToDouble();
			}
			var str = o as NSString;
			if (str != null) return str.Content;
			var date = o as NSDate;
			if (date != null) return date.Date;
			var data = o as NSData;
			if (data != null) return data.Bytes;
			return o == null ? null : o.ToString();
		}
	}
}
