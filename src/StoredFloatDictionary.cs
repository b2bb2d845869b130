/*
 * Persists an int-to-float dictionary in ObscuredPrefs as one string of key:value pairs joined by
 * "|", so {3:1.5, 7:2} is stored as "3:1.5|7:2". setValue keeps the passed dictionary itself and
 * saves at once.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

public class StoredFloatDictionary : StoredValue
{
	protected Dictionary<int,float> data;
	protected string sep = "|";
	protected string sep2 = ":";

	public StoredFloatDictionary(){
	}
	
	/// <summary>
	/// The val argument is ignored, and a missing or empty string gives an empty dictionary.
	/// </summary>
	public override void load(object val)
	{
		string strData = ObscuredPrefs.GetString(storeKey);
		
		data = new Dictionary<int, float>();
		
		char [] sep2arr = sep2.ToCharArray();
		if(strData != null && strData != string.Empty)
		{
			string [] itemsStr = strData.Split(sep.ToCharArray());
			for(int i=0; i<itemsStr.Length; i++)
			{
				string [] keyval = itemsStr[i].Split(sep2arr);
				
				int key = int.Parse(keyval[0]);
				float itemVal = float.Parse(keyval[1]);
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
		data = (Dictionary<int,float>)obj;
		save();
	}

	public override void save()
	{
		Dictionary<int, float>.Enumerator it = data.GetEnumerator();
		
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
