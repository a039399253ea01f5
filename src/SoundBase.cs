using UnityEngine;

/// <summary>
/// Holds the game's clips. One-shot sounds play on the first AudioSource; the menu and match music loop on
/// musicSource, and only while the music setting is on. Kept across scenes; copies destroy themselves.
/// </summary>
public class SoundBase : MonoBehaviour
{
	public static SoundBase Instance;
	public AudioClip Purchasecomplete, Error, ready, Warning, warninglop, Vs1, VS2, Searching;
	public AudioClip Panda_celeb, Panda_lose, win_pop, gameOver_pop, click_ok;
	public AudioClip[] popup;
	public AudioClip[] Chatsound;
	public AudioClip musicMenu, musicGame;
	public AudioSource musicSource;

	void Awake()
	{
		if (Instance && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void playmusicmenu() { PlayMusic(musicMenu); }
	public void stopmusicmenu() { StopMusic(musicMenu); }
	public void playmusic() { PlayMusic(musicGame); }
	public void stopmusic() { StopMusic(musicGame); }

	void PlayMusic(AudioClip clip)
	{
		if (!game_controller.current.music)
			return;
		musicSource.clip = clip;
		musicSource.loop = true;
		musicSource.Play();
	}

	void StopMusic(AudioClip clip)
	{
		if (musicSource.clip == clip)
			musicSource.Stop();
	}
}
