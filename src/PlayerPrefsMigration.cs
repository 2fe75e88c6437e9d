/*
 * On Awake, reads the platform's raw PlayerPrefs store straight from disk, logs every key with its
 * typed value, then logs the keys again. GetAllKeys picks the store by platform: on Android it
 * parses the shared_prefs XML file named after the bundle identifier, and on iOS it reads the
 * preferences plist through PlistCS. Any other platform yields an empty array. Each branch hands
 * its parsed dictionary to ShowAllPlayerPrefs before returning that dictionary's keys. Nothing is
 * written back to the store.
 */
using PlistCS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

public class PlayerPrefsMigration : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        Debug.Log("[PlayerPrefsMigration] Awake");
        String[] keys = GetAllKeys();

        // Runs from the end, so the keys print in reverse of the dictionary's enumeration order.
        for (int i = keys.Length - 1; i >= 0; i--)
        {
            Debug.Log(keys[i]);
        }
    }

    String[] GetAllKeys()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("[PlayerPrefsMigration]: android " + Application.bundleIdentifier);
            // For a bundle identifier b the path is /data/data/b/shared_prefs/b.xml; Load throws
            // if that file is absent or unreadable.
            String filePath = String.Format("/data/data/{0}/shared_prefs/{1}.xml", Application.bundleIdentifier, Application.bundleIdentifier);
            String[] keys = { };

            FileInfo info = new FileInfo(filePath);

            Debug.Log("[PlayerPrefsMigration]: fileInfo " + info.ToString());

            XmlDocument doc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(filePath);

            foreach (XmlNode node in doc.ChildNodes)
            {
                Debug.Log("[PlayerPrefsMigration] node: " + node.ToString());
            }

            Debug.Log("*****************************************");

            // The file is a <map> of <int>, <float> and <string> entries, each named by its key.
            Dictionary<string, object> pref = new Dictionary<string, object>();
            foreach (XmlElement entry in doc.DocumentElement.SelectNodes("*"))
            {
                String value = entry.GetAttribute("value");
                // int and float elements are parsed with the invariant culture, so "1.5" reads the
                // same on any device locale; any other element, such as string, keeps its inner
                // text. A repeated name overwrites the earlier entry.
                pref[entry.GetAttribute("name")] = entry.Name == "int" ? (object)Int32.Parse(value, CultureInfo.InvariantCulture)
                    : entry.Name == "float" ? (object)Single.Parse(value, CultureInfo.InvariantCulture) : entry.InnerText;
            }
            keys = new string[pref.Count];
            pref.Keys.CopyTo(keys, 0);

            ShowAllPlayerPrefs(pref);

            return keys;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS keeps PlayerPrefs in a plist named after the bundle identifier under
            // Library/Preferences, in the app's container beside the Documents folder that
            // persistentDataPath names.
            String filePath = String.Format("{0}/../Library/Preferences/{1}.plist", Application.persistentDataPath, Application.bundleIdentifier);
            String[] keys = { };

            if (!String.IsNullOrEmpty(filePath))
            {
                FileInfo info = new FileInfo(filePath);

                // The cast throws if the plist root is not a dictionary.
                Dictionary<string, object> pref = (Dictionary<string, object>)Plist.readPlist(info.FullName);
                keys = new string[pref.Count];
                pref.Keys.CopyTo(keys, 0);

                ShowAllPlayerPrefs(pref);
            }

            return keys;
        }

        return new String[] { };
    }

    void ShowAllPlayerPrefs(Dictionary<string, object> keys)
    {
        foreach (KeyValuePair<string, object> entry in keys)
        {
            String key = entry.Key;
            System.Object value = entry.Value;

            // Values of any other type, such as plist booleans or nested collections, are skipped
            // without being logged.
            if (value is String)
            {
                Debug.Log(String.Format("[PLayerPrefsMigration]: {0} : {1}", key, (String)value));
            }
            else if (value is Int32)
            {
                Debug.Log(String.Format("[PLayerPrefsMigration]: {0} : {1}", key, (int)value));
            }
            else if (value is float)
            {
                Debug.Log(String.Format("[PLayerPrefsMigration]: {0} : {1}", key, (float)value));
            }
        }
    }
}
