/// <summary>
/// One mode's ranges for one weapon, set in the editor; ZGGame.SetGameplayParams copies them
/// into its fields of the same names.
/// </summary>
[System.Serializable]
public class ZGGameplayParams
{
	public float m_fMinSpawnDistance;
	public float m_fMaxSpawnDistance;
	public float m_fMinWindStrength;
	public float m_fMaxWindStrength;
	public float m_fMinVaryingWindAngleSpeed;
	public float m_fMaxVaryingWindAngleSpeed;
	public float m_fMinVaryingWindStrengthSpeed;
	public float m_fMaxVaryingWindStrengthSpeed;
	public float m_fGravity;
	public float m_fInfluence;
}
