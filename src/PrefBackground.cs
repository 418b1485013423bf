using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A background picture in the RawImage beside it.
/// </summary>
public class PrefBackground : MonoBehaviour
{
    /// <summary>
    /// Null loads the splash background.
    /// </summary>
    public void ReloadBackgroundImage(string sName)
    {
        Helper.LoadBackgroundImage(sName ?? AppSettings.SPLASH_NAME, GetComponent<RawImage>());
    }
}
