/*
 * Creates one shared AppInstance the first time sharedInstance is called and returns that same
 * object on every later call.
 */
using UnityEngine;

public class AppInstance
{
	
	private static AppInstance instance_;

	public AppInstance ()
	{

	}

	// Retrive shared instance
	public static AppInstance sharedInstance ()
	{
		if (instance_ == null) 
		{
			instance_ = new AppInstance ();
		}
		return instance_;
	}
	
}
