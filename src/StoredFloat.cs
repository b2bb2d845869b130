/*
 * Holds one float in ObscuredPrefs under storeKey and saves it on every setValue; load uses val as
 * the default when it is not null.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoredFloat : StoredValue
{
	protected ObscuredFloat value;

	public StoredFloat(){
	}
	
	public override void save()
	{
		ObscuredPrefs.SetFloat(storeKey, value);
	}
		
	public override void load(object val = null)
	{
		if(val == null)
		{
			value = ObscuredPrefs.GetFloat(storeKey);
		}
		else
		{
			value = ObscuredPrefs.GetFloat(storeKey, (float)val);
		}
	}
	
	public override object getValue ()
	{
		return value;
	}

	public override void setValue (object obj)
	{
		value = (float)obj;
		save();
	}
}
