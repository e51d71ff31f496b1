// Stand-in for the Flurry analytics SDK: the sessions that the game opens and closes are sent nowhere.
public class FlurryAgent
{
	static FlurryAgent instance;

	public static FlurryAgent Instance { get { return instance ?? (instance = new FlurryAgent()); } }

	public void onStartSession(string key) { }

	public void onEndSession() { }
}
