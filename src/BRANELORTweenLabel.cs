/*
 * Shows a number in a Unity UI Text or, failing that, an NGUI UILabel on the same object,
 * formatted with the format string, and can animate it with iTween. tweenValue starts from
 * oldValue, and each tween step calls OnTweenUpdate. OnTweenUpdate plays the optional sound and
 * calls setValue, so oldValue follows the animation.
 */
using UnityEngine;

public class BRANELORTweenLabel : MonoBehaviour
{
    public string format = "{0:#,0}";

    UILabel lblLabel;
    UnityEngine.UI.Text txtLabel;
    double oldValue;
    private string sfx_click;

    void Awake()
    {
        if (GetComponent<UnityEngine.UI.Text>() != null)
        {
            txtLabel = GetComponent<UnityEngine.UI.Text>();
        }
        else
        {
            lblLabel = GetComponent<UILabel>();
        }
    }

    public void setValue(double val)
    {
        if (lblLabel != null)
        {
            lblLabel.text = string.Format(format, val);
        }

        if (txtLabel != null)
        {
            txtLabel.text = string.Format(format, val);
        }

        oldValue = val;
    }

    public void tweenValue(double val, float duration = 0.8f, string sfx_click = null)
    {
        setValue(oldValue,val, duration, sfx_click);
    }

    public void setValue(double fromVal, double toVal, float duration, string sfx_click)
    {
        this.sfx_click = sfx_click;
        // Stopping tweens on this object first keeps an older tween from writing over the new one.
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash(
            "from", fromVal, "to", toVal, "time", duration,
            "onupdate", "OnTweenUpdate"));
    }

    void OnTweenUpdate(double val)
    {
        if (!string.IsNullOrEmpty(sfx_click))
        {
            AudioController.Play(sfx_click);
        }

        setValue(val);
    }

}
