using UnityEngine;

/// <summary>
/// Talks to the online highscores server at m_szServerURL: posts a score (m_www is that request)
/// and reads a mode's table, one "name<TAB>score" line a score, best first.
/// </summary>
[System.Serializable]
public class HSController : MonoBehaviour
{
	public string m_szServerURL;
	public WWW m_www;

	public virtual void postScore(string szName, int iScore, int iMode)
	{
		m_www = new WWW(m_szServerURL + "/post?name=" + WWW.EscapeURL(szName) + "&score=" + iScore + "&mode=" + iMode);
	}

	public virtual WWW getScores(int iMode)
	{
		return new WWW(m_szServerURL + "/scores?mode=" + iMode);
	}
}
