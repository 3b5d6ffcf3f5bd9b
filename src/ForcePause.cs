using UnityEngine;

public class ForcePause : MonoBehaviour
{
    public bool paused;

    private void OnApplicationPause(bool pauseState)
    {
        this.paused = pauseState;

        // Opens the menu only while the level runs (Play), so a pause while it already shows leaves
        // it alone.
        if (this.paused && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            NGameMenu.Instance.OnPauseButton_Click();
        }
    }

    private void OnApplicationFocus(bool focusStatus)
    {
        this.paused = !focusStatus;

        if (this.paused && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Play)
        {
            NGameMenu.Instance.OnPauseButton_Click();
        }
    }
}
