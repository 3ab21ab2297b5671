/*
 * Fills the Mask image over time for timed buffs: each frame adds the elapsed time and sets
 * fillAmount to elapsed/BuffTime clamped to 0..1, so 1.5 s into a 3 s buff gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffController : MonoBehaviour
{
    #region Public Fields

    public Image BuffIcon;
    public float BuffTime;
    public bool IsTimeBuff;
    public Image Mask;

    #endregion

    private float _passTime;

    private void Start()
    {
    }

    private void Update()
    {
        if (IsTimeBuff && BuffTime > 0)
        {
            _passTime += Time.deltaTime;

            Mask.fillAmount = Mathf.Clamp01(_passTime / (BuffTime));
        }
    }
}
