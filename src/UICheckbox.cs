/*
 * Wraps UIToggle: Set writes value, and isDisabled is simply its inverse.
 */
using UnityEngine;

public class UICheckbox : UIToggle
{
    public void Set(bool a)
    {
        this.value = a;
    }
    public bool isDisabled
    {
        get { return !value; }
    }
}
