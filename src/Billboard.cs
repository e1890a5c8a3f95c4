/*
 * Turns the object each frame toward the main camera, on the horizontal plane only.
 */
using UnityEngine;

[System.Serializable]
public class Billboard : MonoBehaviour
{
    public virtual void Update()
    {
        var cameraPos = Camera.main.transform.position;
        cameraPos.y = transform.position.y;
        transform.LookAt(cameraPos);
    }
}
