/*
 * Binds a progress bar to the stored volume settings and shows the level as a percent label and
 * on/off indicators. Start seeds the bar from the sound volume, OnValueChange copies the bar into
 * both music and sound volumes, and Update redraws everything each frame.
 */
using UnityEngine;

public class SoundMusicBar : MonoBehaviour {

    public UIWidget on;
    public UIWidget off;
    public UILabel label;
    UIProgressBar bar;
    /// <summary>
    /// Level to restore when a muted channel is re-enabled; both handlers share it, and it starts
    /// at half volume.
    /// </summary>
    private float prevValue = 0.5f;
    // Use this for initialization
    void Start() {
        bar = GetComponent<UIProgressBar>();
        bar.foregroundWidget.enabled = true;
        bar.foregroundWidget.ResetAndUpdateAnchors();
        bar.value = UserSettings.SoundVolume;
    }

    private void HandleMusicChanged() {
        if (UserSettings.MusicEnabled) {
            if (bar.value == 0) {
                UserSettings.SetMusicVolume(prevValue);
                bar.value = UserSettings.MusicVolume;
            }
            return;
        }
        if (bar.value > 0) {
            prevValue = bar.value;
            UserSettings.SetMusicVolume(0);
            bar.value = UserSettings.MusicVolume;
        }
    }

    /// <summary>
    /// Example: with the bar at 0.7, disabling sound stores 0.7 and sets the volume to 0;
    /// re-enabling while the bar reads 0 restores 0.7.
    /// </summary>
    private void HandleSoundChanged() {
        if (UserSettings.SoundEnabled) {
            if (bar.value == 0) {
                UserSettings.SetSoundVolume(prevValue);
                bar.value = UserSettings.SoundVolume;
            }
            return;
        }
        if (bar.value > 0) {
            prevValue = bar.value;
            UserSettings.SetSoundVolume(0);
            bar.value = UserSettings.SoundVolume;
        }
    }

    // Update is called once per frame
    void Update() {
        //by default,in unity,progressbar only force update when someone send OnChanged event.
        bar.ForceUpdate();
        if (label)
            label.text = bar.value.ToString("0%");
        // The indicators follow the sound volume only: exactly zero shows off, anything above
        // shows on.
        if (on)
            on.alpha = UserSettings.SoundVolume > 0 ? 1 : 0;
        if (off)
            off.alpha = UserSettings.SoundVolume == 0 ? 1 : 0;
    }

    public void OnValueChange() {
        UserSettings.SetMusicVolume(bar.value);
        UserSettings.SetSoundVolume(bar.value);
    }
}
