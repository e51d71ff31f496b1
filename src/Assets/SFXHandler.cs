/*
 * Plays short sound effects on four shared AudioSource channels and keeps the game's mute state.
 * Start keeps the first instance in the static sfx field, applies the saved mute flag through
 * UIManager, and preloads the coin clip. UIManager.SFXOn and SFXOff call back into ResumeSFX and
 * PauseSFX. Play then skips work while muted and otherwise puts the clip on the first idle
 * channel. Other methods find, stop or check channels by clip name.
 */
using UnityEngine;

public class SFXHandler : MonoBehaviour {
	public static SFXHandler sfx;
	
	public AudioSource audio1;
	public AudioSource audio2;
	public AudioSource audio3;
	public AudioSource audio4;
	public float audioVolume;
	
	private AudioClip coinSFX;
	
	private bool isMute;
	
	// Use this for initialization
	void Start () {
		// The first instance becomes the shared handler and later instances destroy their own
		// GameObject.
		if(sfx == null)
		{
			sfx = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
		
		// Outside the loading level, apply the saved mute state and pre-load pooled sounds
		if(Application.loadedLevelName != "Loading")
		{
			// Routing through UIManager.SFXOff/SFXOn updates the sound icons and also calls
			// PauseSFX/ResumeSFX here. This needs UIManager.manager, which its Awake sets before
			// this Start runs.
			if(PlayerPrefs.GetInt("isMute") == 1)
			{
				UIManager.manager.SFXOff();
			}
			else
			{
				UIManager.manager.SFXOn();
			}
			
			// Loaded once here and returned by CheckForPooledSound, so coin pickups skip
			// Resources.Load on every play.
			coinSFX = Resources.Load("CoinCollect") as AudioClip;
		}
	}
	
	/// <summary>
	/// Check if game is muted
	/// </summary>
	public bool isGameMute()
	{
		// Only a stored value of exactly 1 counts as muted; a missing key reads as 0.
		int mute = PlayerPrefs.GetInt("isMute");
		if(mute == 1)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Main Play sound function call
	/// </summary>
	public void Play(string SoundFileName,float vol=0,bool isLoop = false, bool forcePlay = false)
	{
		AudioClip audioClip = CheckForPooledSound(SoundFileName);
		
		
		// A volume of 0 means "use the default", so Play("x") plays at 0.5 and Play("x", 0.8f) at
		// 0.8.
		if(vol == 0)
		{
			audioVolume = 0.5f;
		}
		else
		{
			audioVolume = vol;
		}
		
		// While muted the sound is dropped, not queued.
		if(isMute)
		{
			audioVolume = 0;
			return;
		}
		
		// Channels are tried in order 1 to 4 and the first idle one is used. When all four are
		// busy, the sound plays only with forcePlay, which cuts off whatever audio4 is playing;
		// otherwise it is silently skipped.
		if(!audio1.isPlaying)
		{
			if(audioClip != null)
			{
				audio1.clip = audioClip;
			}
			else
			{
				// Sounds that are not pooled are loaded from Resources on every call.
				audio1.clip = Resources.Load(SoundFileName) as AudioClip;
			}
			
			audio1.loop = isLoop;
			audio1.volume = audioVolume;
			audio1.Play();
		}
		else if(!audio2.isPlaying)
		{
			if(audioClip != null)
			{
				audio2.clip = audioClip;
			}
			else
			{
				audio2.clip = Resources.Load(SoundFileName) as AudioClip;
			}
			
			audio2.loop = isLoop;
			audio2.volume = audioVolume;
			audio2.Play();
		}
		else if(!audio3.isPlaying)
		{
			if(audioClip != null)
			{
				audio3.clip = audioClip;
			}
			else
			{
				audio3.clip = Resources.Load(SoundFileName) as AudioClip;
			}
			
			audio3.loop = isLoop;
			audio3.volume = audioVolume;
			audio3.Play();
		}
		else if(!audio4.isPlaying || forcePlay)
		{
			if(audioClip != null)
			{
				audio4.clip = audioClip;
			}
			else
			{
				audio4.clip = Resources.Load(SoundFileName) as AudioClip;
			}
			
			audio4.loop = isLoop;	
			audio4.volume = audioVolume;
			audio4.Play();
		}
	}
	
	/// <summary>
	/// If necessary, returns the static, memory resource loaded sounds
	/// </summary>
	public AudioClip CheckForPooledSound(string SoundFileName)
	{
		if(SoundFileName == "CoinCollect")
		{
			return coinSFX;
		}
		else
		{
			return null;	
		}	
	}
	
	/// <summary>
	/// Pause all sounds
	/// </summary>
	public void PauseSFX()
	{
		// The flag is saved, so the next session's Start restores it. AudioListener.volume 0
		// silences all audio, including music, and isMute blocks new Play calls.
		PlayerPrefs.SetInt("isMute",1);
		AudioListener.volume = 0;
		isMute = true;
	}
	
	/// <summary>
	/// Resume to activate sound playing
	/// </summary>
	public void ResumeSFX()
	{
		isMute = false;
		AudioListener.volume = 1;
		PlayerPrefs.SetInt("isMute",0);
	}
	
	/// <summary>
	/// Stop sound channel
	/// </summary>
	public void StopChannel(string filename)
	{
		// Every channel whose clip has this name is stopped, so a sound playing on two channels
		// stops on both.
		if(audio1.clip != null)
		{
			if(filename == audio1.clip.name)
				audio1.Stop();
		}

		if(audio2.clip != null)
		{
			if(filename == audio2.clip.name)
				audio2.Stop();
		}
		
		if(audio3.clip != null)
		{
			if(filename == audio3.clip.name)
				audio3.Stop();
		}
		
		if(audio4.clip != null)
		{
			if(filename == audio4.clip.name)
				audio4.Stop();
		}
	}
	
	/// <summary>
	/// Find if a sound channel has the given sound assigned
	/// </summary>
	public bool IsPlaying(string filename)
	{
		// Stopping or finishing does not clear a channel's clip, so this stays true until the
		// channel is reused for another sound.
		if(audio1.clip != null)
		{
			if(filename == audio1.clip.name)
			{
				return true;
			}
		}
		
		if(audio2.clip != null)
		{
			if(filename == audio2.clip.name)
			{
				return true;
			}
		}
		
		if(audio3.clip != null)
		{
			if(filename == audio3.clip.name)
			{
				return true;
			}
		}
		
		if(audio4.clip != null)
		{
			if(filename == audio4.clip.name)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Stop all channels
	/// </summary>
	public void StopAll()
	{
		if(audio1.isPlaying)
		{
			audio1.Stop();
		}
		
		if(audio2.isPlaying)
		{
			audio2.Stop();
		}
		
		if(audio3.isPlaying)
		{
			audio3.Stop();
		}
		
		if(audio4.isPlaying)
		{
			audio4.Stop();
		}
	}
}
