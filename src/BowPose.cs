using UnityEngine;

[System.Serializable]
public class BowPose : MonoBehaviour
{
    /// <summary>
    /// Only holds references to the bones and points that make up the pose, and has no behaviour of
    /// its own.
    /// </summary>
    public Transform m_HoldingHand;    //the hand that holds the bow
    public Transform m_Arrow;           //the arrow
    public Transform m_ShaftBottom;     //the position of the arrow shaft
    public Transform m_ShaftTop;        //the position of the arrow shaft
    public Transform m_StringBottom;    //the position of the bow string
    public Transform m_StringTop;       //the position of the bow string
}
