/*
 * Holds one long in ObscuredPrefs under storeKey and saves it on every setValue; load uses val as
 * the default when it is not null.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoredLong : StoredValue
{
	protected ObscuredLong value;

	public StoredLong(){
	}
	
	public override void save()
	{
		ObscuredPrefs.SetLong(storeKey, value);
	}
		
	public override void load(object val = null)
	{
		if(val == null)
		{
			value = ObscuredPrefs.GetLong(storeKey);
		}
		else
		{
			value = ObscuredPrefs.GetLong(storeKey, (long)val);
		}
	}
	
	public override object getValue ()
	{
		return value;
	}

	public override void setValue (object obj)
	{
		value = (long)obj;
		save();
	}
}
