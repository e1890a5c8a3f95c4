// Stand-in for the EZGUI plug-in's text components: a label's or a text field's text, kept
// for the host to show; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

public class UITextField : MonoBehaviour
{
	public string Text = "";
}
