using UnityEngine;

/// <summary>
/// Sends a score to the online highscores server at m_szPostScoreURL; m_www is the request.
/// </summary>
[System.Serializable]
public class HSController : MonoBehaviour
{
	public string m_szPostScoreURL;
	public WWW m_www;

	public virtual void postScore(string szName, int iScore, int iMode)
	{
		m_www = new WWW(m_szPostScoreURL + "?name=" + WWW.EscapeURL(szName) + "&score=" + iScore + "&mode=" + iMode);
	}
}
