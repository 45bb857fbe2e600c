/*
 * Stores the current button and advertising types on one shared instance.
 */
using UnityEngine;

public class ButtonManager : Singleton<ButtonManager>
{
    public ButtonType m_BtnType;
    public AdvertisingType m_AdsType;

    public void TypeButtonChange(ButtonType Type)
    {
        m_BtnType = Type;
    }
}
