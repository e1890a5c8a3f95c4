/*
 * Moves a particle in a thrown arc: Start picks a random launch velocity, spin rate and starting Z
 * angle, and Update applies gravity, spin and a countdown that destroys the object when its
 * lifetime runs out.
 */
using UnityEngine;

[System.Serializable]
public class Blood : DTMonoBehaviour
{
    public float m_fRandomX;
    public float m_fMaxRandomY;
    public float m_fMinRandomY;
    public float m_fGravity;
    public float m_fRandomRot;
    public float m_fLifeTime = 2;

    Vector3 m_vVelocity;
    float m_fAngle;
    float m_fRotSpeed;

    #region Initialize
    public virtual void Start()
    {
        
        m_vVelocity.x = Random.Range(-m_fRandomX, m_fRandomX);
        m_vVelocity.y = Random.Range(m_fMinRandomY, m_fMaxRandomY);
        m_fRotSpeed = Random.Range(-m_fRandomRot, m_fRandomRot);
        m_fAngle = Random.value * 360;

        var rotation = transform.localRotation;
        rotation.eulerAngles = new Vector3(0, 0, m_fAngle);
        transform.localRotation = rotation;
    }
    #endregion

    #region Update
    public virtual void Update()
    {
        // Gravity only lowers the vertical speed, so the horizontal speed stays as Start picked
        // it; the movement is applied in local space.
        m_vVelocity.y -= m_fGravity * Time.deltaTime;
        transform.localPosition += m_vVelocity * Time.deltaTime;

        m_fAngle += m_fRotSpeed * Time.deltaTime;
        var rotation = transform.localRotation;
        rotation.eulerAngles = new Vector3(0, 0, m_fAngle);
        transform.localRotation = rotation;

        m_fLifeTime -= Time.deltaTime;
        // With the default lifetime of 2, the object is destroyed about two seconds after its
        // first Update.
        if (m_fLifeTime < 0)
            Destroy(gameObject);
    }
    #endregion
}
