/*
 * Converts XML property-list files to and from Hashtables through plist-cil's PropertyListParser.
 * Loading merges the root dictionary's keys into the given table, so keys already there and absent
 * from the file stay as they were. An empty path, a missing file or a root that is not a
 * dictionary leaves the table untouched. Nested dictionaries become Hashtables, and numbers become
 * bool, int or float. Saving walks the table back into a dictionary and writes it as XML, skipping
 * null values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Claunia.PropertyList;

// XML plist <-> Hashtable, through plist-cil
public static class PListSerializer {
	
	public static void LoadPlistFromFile(string path, Hashtable into){
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
		NSDictionary root = PropertyListParser.Parse(new FileInfo(path)) as NSDictionary;
		if (root != null) Fill(root, into);
	}
	
	public static void SavePlistToFile(string path, Hashtable h){
		if (!string.IsNullOrEmpty(path)) PropertyListParser.SaveAsXml(ToPlist(h), new FileInfo(path));
	}
	
	static void Fill(NSDictionary dict, Hashtable into){
		foreach (KeyValuePair<string, NSObject> e in dict) { into[e.Key] = ToValue(e.Value); }
	}
	
	static object ToValue(NSObject o){
		NSDictionary dict = o as NSDictionary;
		if (dict != null) {
			Hashtable h = new Hashtable();
			Fill(dict, h);
			return h;
		}
		NSNumber n = o as NSNumber;
		// Anything that is neither a dictionary nor a number, such as a string, is turned into a
		// plain .NET object by plist-cil.
		if (n == null) return o.ToObject();
		if (n.isBoolean()) return n.ToBool();
		// Integer plist numbers come back boxed as int, and reals as float. Readers such as
		// O_Level.L_Level rely on this when they cast with (int) or (float).
		if (n.isInteger()) return n.ToInt();
		return n.floatValue();
	}
	
	static NSObject ToPlist(object v){
		Hashtable h = v as Hashtable;
		if (h != null) {
			NSDictionary dict = new NSDictionary();
			// Keys must be strings, or the cast throws.
			foreach (DictionaryEntry e in h) { if (e.Value != null) dict.Add((string)e.Key, ToPlist(e.Value)); }
			return dict;
		}
		// shortest form: "0.7", not 0.699999988
		if (v is float) return new NSNumber(double.Parse(((float)v).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
		return NSObject.Wrap(v);
	}
}
