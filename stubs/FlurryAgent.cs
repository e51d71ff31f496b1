// Stand-in for the Flurry analytics SDK: records the session start and end, sends nothing.
public class FlurryAgent
{
	static FlurryAgent instance;

	public static FlurryAgent Instance { get { return instance ?? (instance = new FlurryAgent()); } }

	public string apiKey;
	public bool inSession;
	public int sessionsStarted;

	public void onStartSession(string key)
	{
		apiKey = key;
		inSession = true;
		sessionsStarted++;
	}

	public void onEndSession() { inSession = false; }
}
