/*
 * Keeps one music object alive across level loads and, every frame, fades its child audio sources
 * toward a volume set from the user settings while the menu level is loaded, or toward silence
 * otherwise.
 */
using UnityEngine;

public class MenuMusic : MonoBehaviour {
    public static MenuMusic Instance;

    public float musicMaxVolume;

    AudioSource[] sources;
    float[] defaultVolumes;
    int menuLevel;

    private void Awake()
    {
        // A later copy destroys its own object, so the first instance stays the one that Instance
        // refers to.
        if (Instance)
            Destroy(gameObject);
        else
            Instance = this;
    
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start () {
        sources = GetComponentsInChildren<AudioSource>();
        defaultVolumes = new float[sources.Length];
        for (int i = 0; i < sources.Length; i++)
        {
            defaultVolumes[i] = sources[i].volume;
        }
	}
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < defaultVolumes.Length; i++)
        {
            // The target is recomputed every frame as SoundVolume times musicMaxVolume, replacing
            // the volumes read in Start; for example, 0.8 × 0.5 gives 0.4.
            defaultVolumes[i] = UserSettings.SoundVolume * musicMaxVolume;
        }

        // menuLevel is not set in this class, so it compares against level index 0.
        if (Application.loadedLevel != menuLevel)
        {
            foreach (AudioSource source in sources)
            {
                // With deltaTime 0.02, the factor is 0.01, so each frame removes 1% of the
                // remaining volume; the volume approaches zero without reaching it exactly.
                source.volume = Mathf.Lerp(source.volume, 0f, RealTime.deltaTime * 0.5f);
            }
        }
        else
        {
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i].volume = Mathf.Lerp(sources[i].volume, defaultVolumes[i], RealTime.deltaTime * 0.5f);
            }
        }
	}
}
