/*
 * Holds one bool in ObscuredPrefs under storeKey and saves it on every setValue; load uses val as
 * the default when it is not null.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoredBool : StoredValue
{
	protected ObscuredBool value;

	public StoredBool(){
	}
	
	public override void save()
	{
		ObscuredPrefs.SetBool(storeKey, value);
	}
		
	public override void load(object val = null)
	{
		if(val == null)
		{
			value = ObscuredPrefs.GetBool(storeKey);
		}
		else
		{
			value = ObscuredPrefs.GetBool(storeKey, (bool)val);
		}
	}
	
	public override object getValue ()
	{
		return value;
	}

	public override void setValue (object obj)
	{
		value = (bool)obj;
		save();
	}
}
