using UnityEngine;

/// <summary>
/// The animator that the intro logo's scripts extend; all of its behaviour is DTFlashAnimator's.
/// </summary>
[System.Serializable]
public class DTFlashAnimator2 : DTFlashAnimator
{
}
