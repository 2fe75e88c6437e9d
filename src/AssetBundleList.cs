/*
 * Serializable data types describe downloadable bundles: BundleItem holds a name, description and
 * integer price, AssetBundleList gathers items under a version starting at 1, and BundleDescriptor
 * keeps an MD5 hash string with a completed-download flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;

[System.Serializable]
public class BundleDescriptor
{
    public string Md5Hash;
    public bool DownloadedCompletely = false;
    
    public BundleDescriptor() { }

    public BundleDescriptor(string md5)
    {
        Md5Hash = md5;
    }

    /// <summary>
    /// A null or empty hash counts as empty, so a descriptor built without arguments reports true.
    /// </summary>
    public bool IsEmpty()
    {
        return string.IsNullOrEmpty(Md5Hash);
    }

    public override string ToString()
    {
        return "Hash: " + Md5Hash + ", downloaded completely? " + DownloadedCompletely;
    }
}

[System.Serializable]
public class BundleItem
{
	public string name;
	public string descName;
	public int price;
	
	public BundleItem(){}
	
	public BundleItem(string bundleName, string description, int p)
	{
		name = bundleName;
		descName = description;
		price = p;
	}
	
	public override string ToString()
	{
		return "Name: [" + name + "],  desc [" + descName + "], price: [" + price + "]";
	}
}

[System.Serializable]
public class AssetBundleList
{
	public List<BundleItem> bundles = new List<BundleItem>();
	public int version = 1;
	
	public override string ToString()
	{
		// With no bundles the result is just "Bundles:"; each item appends a newline and its own
		// text.
		string res = "Bundles:";
		foreach( BundleItem item in bundles)
		{
			res += "\n" + item.ToString();
		}
		return res;
	}
}
