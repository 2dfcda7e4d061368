// Stand-in for the Apsalar analytics plug-in: an event is recorded for the host to print and sent
// nowhere.
public static class Apsalar
{
	public static void SendEvent(string name)
	{
		UnityEngine.Engine.Log.Add("analytics " + name);
	}
}
