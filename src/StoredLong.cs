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
			// The default is cast to int before widening, so a boxed long passed here throws an
			// InvalidCastException.
			value = ObscuredPrefs.GetLong(storeKey, (int)val);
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
