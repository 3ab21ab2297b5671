/*
 * Shows a happiness value as a coloured fill bar and a looping Spine animation on the character,
 * and plays a one-off "chi" animation whenever a global player-die event arrives.
 */
using Assets.Code.Core;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class HappinessController : MonoBehaviour
{
    public int CurrentHappiness;
    public string CurrentAnimateName = "1";
    public SkeletonGraphic People;
    public Image HappinessImage;

    // Use this for initialization
    void Start()
    {
        HappinessImage.color = Color.green;
        GlobalEvent.Instance.OnEvent += OnPlayerDieEvent;
    }

    private void OnDestroy()
    {
        GlobalEvent.Instance.OnEvent -= OnPlayerDieEvent;
    }

    public void OnHappinessChanged(int happiness)
    {
        var name = "1";
        CurrentHappiness = happiness;
        // Three bands: above 70 is green with animation "1", 31 to 70 is yellow with "2", 30 or
        // below is red with "3". For example, 45 gives yellow, "2" and a fill of 0.45.
        if (happiness > 70)
        {
            name = "1";
            HappinessImage.color = Color.green;
        }
        else if (happiness > 30 &&happiness <= 70)
        {
            name = "2";
            HappinessImage.color = Color.yellow;
        }
        else if (happiness <= 30)
        {
            name = "3";
            HappinessImage.color = Color.red;
        }
        // The track is only reset when the band changes, so repeated updates inside one band don't
        // restart the loop.
        if (CurrentAnimateName != name)
        {
            CurrentAnimateName = name;
            People.AnimationState.ClearTracks();
            People.AnimationState.SetAnimation(0, CurrentAnimateName, true);
        }
        HappinessImage.fillAmount = (float)(happiness)/ 100;

    }

    public void OnPlayerDieEvent(string eventId, object sender, GlobalEventArgs args)
    {
        if (eventId == GlobalEventId.PlayerDie)
        {
            People.AnimationState.ClearTracks();
            People.AnimationState.SetAnimation(0, "chi", false);
            // The current band's loop is queued with zero delay, so it resumes right after "chi"
            // ends.
            People.AnimationState.AddAnimation(0, CurrentAnimateName, true,0);
        }
    }
}
