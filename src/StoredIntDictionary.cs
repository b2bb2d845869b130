/*
 * Persists an int-to-int dictionary in ObscuredPrefs as one string of key:value pairs joined by
 * "|", so {2:10, 5:0} is stored as "2:10|5:0". setValue keeps the passed dictionary itself and
 * saves at once.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

public class StoredIntDictionary : StoredValue
{
	protected Dictionary<int,int> data;
	protected string sep = "|";
	protected string sep2 = ":";

	public StoredIntDictionary(){
	}
	
	/// <summary>
	/// The val argument is ignored, and a missing or empty string gives an empty dictionary.
	/// </summary>
	public override void load(object val)
	{
		string strData = ObscuredPrefs.GetString(storeKey);
		
		data = new Dictionary<int, int>();
		
		char [] sep2arr = sep2.ToCharArray();
		if(strData != null && strData != string.Empty)
		{
			string [] itemsStr = strData.Split(sep.ToCharArray());
			for(int i=0; i<itemsStr.Length; i++)
			{
				string [] keyval = itemsStr[i].Split(sep2arr);
				
				int key = int.Parse(keyval[0]);
				int itemVal = int.Parse(keyval[1]);
				data.Add(key, itemVal);
			}
		}
	}

	public override object getValue ()
	{
		return data;
	}

	public override void setValue (object obj)
	{
		data = (Dictionary<int,int>)obj;
		save();
	}

	public override void save()
	{
		Dictionary<int, int>.Enumerator it = data.GetEnumerator();

		StringBuilder str = new StringBuilder();

		int c = 0;
		while(it.MoveNext())
		{
			str.Append(it.Current.Key.ToString());
			str.Append(sep2);
			str.Append(it.Current.Value.ToString());
			
			// A bar follows every entry but the last, so n entries give n-1 bars.
			if(c<data.Keys.Count-1)
			{
				c++;
				str.Append(sep);
			}
		}
		
		ObscuredPrefs.SetString(storeKey, str.ToString());
		
		ObscuredPrefs.Save();
	}
}
