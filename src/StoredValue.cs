/*
 * Base for values kept under storeKey, where load takes an optional default and clear does nothing
 * unless overridden.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class StoredValue : MonoBehaviour {

	public ObscuredString storeKey;
	
	public abstract void save();
	public abstract void load(object val=null);
	public abstract object getValue();
	public abstract void setValue(object obj);
	public virtual void clear() { }
}
