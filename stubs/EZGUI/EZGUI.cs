// Stand-in for the EZGUI plug-in's text components: a label's or a text field's text, kept
// for the host to show; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

/// <summary>
/// A text field shows its text on its sprite text.
/// </summary>
public class UITextField : MonoBehaviour
{
	public SpriteText spriteText;
	string m_szText = "";

	public string Text
	{
		get { return m_szText; }
		set
		{
			m_szText = value;
			if (spriteText != null)
				spriteText.Text = value;
		}
	}
}

/// <summary>
/// Places objects by screen position: a position relative to the alignment point, in pixels,
/// turned into the world by the camera that draws the interface.
/// </summary>
public class EZScreenPlacement : MonoBehaviour
{
	public enum HORIZONTAL_ALIGN { SCREEN_CENTER }
	public enum VERTICAL_ALIGN { SCREEN_CENTER }

	public class RelativeTo
	{
		public HORIZONTAL_ALIGN horizontal;
		public VERTICAL_ALIGN vertical;
	}

	public RelativeTo relativeTo = new RelativeTo();
	public Camera renderCamera;

	public Vector3 ScreenPosToWorldPos(Vector3 vScreenPos)
	{
		return renderCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2f + vScreenPos.x, Screen.height / 2f + vScreenPos.y, vScreenPos.z));
	}
}
