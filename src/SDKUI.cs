using UnityEngine;

/// <summary>
/// Sits on a button that offers a sponsored ad. Click shows that kind of ad; when it closes, the answer
/// (true when watched to the end) is dispatched under the button's code.
/// </summary>
public class SDKUI : MonoBehaviour
{
    public ButtonType m_BtnType;
    public AdvertisingType m_AdsType;

    public void Click()
    {
        ButtonManager.Instance.TypeButtonChange(m_BtnType);
        ButtonManager.Instance.m_AdsType = m_AdsType;
        AdSdk.Show(m_AdsType.ToString(), (bool watched) => {
            SDKEventDispatcher.Instance.Dispatch((ushort)m_BtnType, watched);
        });
    }
}
