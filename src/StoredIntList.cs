/*
 * Persists a list of ints in ObscuredPrefs as one "|"-joined string, so [4, 0, 9] is stored as
 * "4|0|9". load ignores its argument, and a missing or empty string gives an empty list. setValue
 * keeps the passed list and saves it at once.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;

public class StoredIntList : StoredValue
{
	protected List<int> data;
	protected string sep = "|";

	public StoredIntList(){
	}
	
	public override void load(object val)
	{
		string strData = ObscuredPrefs.GetString(storeKey);
		
		data = new List<int>();

		if(strData != null && strData != string.Empty)
		{
			string [] itemsStr = strData.Split(sep.ToCharArray());
			for(int i=0; i<itemsStr.Length; i++)
			{
				int itemVal = int.Parse(itemsStr[i]);
				data.Add(itemVal);
			}
		}
	}

	public override object getValue ()
	{
		return data;
	}

	public override void setValue (object obj)
	{
		data = (List<int>)obj;
		save();
	}

	public override void save()
	{
		StringBuilder str = new StringBuilder();

		for(int i=0; i<data.Count; i++)
		{
			str.Append(data[i].ToString());
			
			if(i<data.Count-1)
			{
				str.Append(sep);
			}
		}
		
		ObscuredPrefs.SetString(storeKey, str.ToString());
		
		ObscuredPrefs.Save();
	}
}
