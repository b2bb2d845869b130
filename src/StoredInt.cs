/*
 * Holds one int in ObscuredPrefs under storeKey and saves it on every setValue; load uses val as
 * the default when it is not null.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoredInt : StoredValue
{
	protected ObscuredInt value;

	public StoredInt(){
	}
	
	public override void save()
	{
		ObscuredPrefs.SetInt(storeKey, value);
	}
		
	public override void load(object val = null)
	{
		if(val == null)
		{
			value = ObscuredPrefs.GetInt(storeKey);
		}
		else
		{
			value = ObscuredPrefs.GetInt(storeKey, (int)val);
		}
	}
	
	public override object getValue ()
	{
		return value;
	}

	public override void setValue (object obj)
	{
		value = (int)obj;
		save();
	}
}
