/*
 * Wraps an int held by MMGuard.CSecureVar and notifies subscribed callbacks whenever Value is set.
 */
using UnityEngine;

public class MGint : MMGuard.CSecureVar<int> {
	private string name;
	public ValueCallback<int> callbacks;

	public MGint(){}

	public string Name{
		get{return name;}
		set{name = value;}
	}
	public int Value {
		get { return Get (); }
		set {
			Set(value);
			if(callbacks!=null)callbacks(value);
		}
	}


	public void AddCallback(ValueCallback<int> callback)
	{
		if(callbacks==null)
			callbacks = callback;
		else
			callbacks += callback;

		// Invokes every registered callback, not only the new one, with the current value.
		callbacks (Get ());
	}
	
	public void RemoveCallback(ValueCallback<int> callback)
	{
		if(callbacks == null)
			return ;
		callbacks -= callback;
	}
}
