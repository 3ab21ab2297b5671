/*
 * Shows the end-of-battle countdown. The label stays hidden until the first new value arrives;
 * after that each distinct count updates the text, plays the "Countdown" effect and punch-scales
 * the label. At zero it shows a fixed end text and stops whatever effect is playing first.
 */
#region

using UnityEngine;
using UnityEngine.UI;

#endregion

public class BattleEndTimeCounter : MonoBehaviour
{
    #region Public Fields

    public Text Counter;

    #endregion

    private bool _startFlag;

    private void Start()
    {
        Counter.enabled = false;
        _startFlag = false;
    }

    private void StartCountDown()
    {
        _startFlag = true;
        Counter.enabled = true;
    }

    #region Public Methods and Operators

    public void OnValueChanged(int count)
    {
        // Repeated counts are ignored; _prevCount starts at -1, so the first value, including 0,
        // is always shown.
        if (_prevCount != count)
        {
            _prevCount = count;

            if (_startFlag == false)
            {
                StartCountDown();
            }

            if (count == 0)
            {
                Counter.text = "游戏结束";
                // Stops the current effect before the "Countdown" sound below is played for the
                // final time.
                SoundManager.Instance.EffectSource.Stop();
            }
            else
            {
                Counter.text = count.ToString();
            }

            SoundManager.Instance.PlayEffect("Countdown");
            iTween.PunchScale(Counter.gameObject, Vector3.one * 2f, 0.5f);
        }
    }

    #endregion

    #region Fields

    private int _prevCount = -1;

    #endregion
}
