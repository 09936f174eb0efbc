/*
 * Wraps Unity's scene loading by name in one static call.
 */
using UnityEngine;

public static class LoadLevel
{
	public static void Load(string name)
	{
		Application.LoadLevel(name);
	}
}
