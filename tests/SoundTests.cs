/*
 * Checks the sound handler from the main menu: five sounds competing for four channels, stopping
 * one channel by clip name and reusing it, and the SFX off and on messages, whose mute must
 * survive a scene restart. The steps run as one sequence, so each relies on the channel and mute
 * state left by the one before.
 */
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void PlaysOnFreeChannelsStopsByNameAndKeepsMute()
	{
		StartAt("MainMenu");
		SFXHandler sfx = SFXHandler.sfx;
		sfx.StopAll();
		// StopAll first clears every channel, so the four sounds fill audio1 to audio4 in order
		// and the fifth is left unplayed.
		foreach (string sound in new[] { "ready", "set", "bought", "spray", "busted" }) sfx.Play(sound);
		Assert.Equal(new[] { "ready", "set", "bought", "spray" }, new[] { sfx.audio1.clip.name, sfx.audio2.clip.name, sfx.audio3.clip.name, sfx.audio4.clip.name });
		Assert.False(sfx.IsPlaying("busted"));
		// With these extra arguments the call puts busted on audio4 even though all four channels
		// are busy.
		sfx.Play("busted", 0, false, true);
		Assert.Equal("busted", sfx.audio4.clip.name);

		sfx.StopChannel("set");
		Assert.False(sfx.audio2.isPlaying);
		Assert.True(sfx.audio1.isPlaying);
		sfx.Play("tires");
		Assert.Equal("tires", sfx.audio2.clip.name);
		Assert.True(sfx.IsPlaying("tires"));

		Host.Send(UIManager.manager.gameObject, "SFXOff");
		Assert.True(UIManager.manager.sfxOff.activeSelf);
		Assert.Equal(0, AudioListener.volume);
		sfx.StopAll();
		sfx.Play("ready");
		Assert.False(sfx.audio1.isPlaying);

		// After the reload, the asserts expect the mute, the zero listener volume and the off icon
		// to come back rather than reset.
		Restart("MainMenu");
		Assert.True(SFXHandler.sfx.isGameMute());
		Assert.Equal(0, AudioListener.volume);
		Assert.True(UIManager.manager.sfxOff.activeSelf);
		Assert.False(UIManager.manager.sfxOn.activeSelf);
		Host.Send(UIManager.manager.gameObject, "SFXOn");
		SFXHandler.sfx.Play("ready");
		Assert.True(SFXHandler.sfx.IsPlaying("ready"));
		Assert.Equal(1, AudioListener.volume);
		NoErrors();
	}
}
