/*
 * Parses string animation data into tracks of keyframe objects. LoadData first destroys any
 * existing tracks and keyframes. It then reads the duration from element 0 and builds one track
 * from each later element, splitting it on "|" into keyframes and each keyframe on "," into
 * fields.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DTFlashAnimation : ScriptableObject
{
    public float m_fDuration;
    public Array m_Tracks;

    public DTFlashAnimation()
    {
        m_Tracks = new Array();
    }

    public virtual void LoadData(Array trackDatas)
    {
        var i = 0;
        var j = 0;
        DTFlashAnimationTrack track = null;
        DTFlashAnimationKeyFrame keyFrame = null;

        // Old tracks and keyframes are ScriptableObjects, so they are destroyed here rather than
        // just dropped when the list is cleared.
        for (i = 0; i < m_Tracks.length; i++)
        {
            track = m_Tracks[i] as DTFlashAnimationTrack;
            for (j = 0; j < track.m_KeyFrames.length; j++)
            {
                keyFrame = (DTFlashAnimationKeyFrame)track.m_KeyFrames[j];
                Destroy(keyFrame);
            }
            Destroy(track);
        }
        m_Tracks.Clear();

        // Element 0 is the duration, for example the boxed int 269 in CALSAVOIntroMain's data.
        m_fDuration = System.Convert.ToSingle(trackDatas[0]);
        for (i = 1; i < trackDatas.length; i++)
        {
            track = (DTFlashAnimationTrack)ScriptableObject.CreateInstance("DTFlashAnimationTrack");

            var keyFramesData = System.Convert.ToString(trackDatas[i]);
            // An empty track string still gives one keyframe, because Split returns a single empty
            // field.
            var keyFrames = keyFramesData.Split(char.Parse("|"));
            for (j = 0; j < keyFrames.Length; j++)
            {
                keyFrame = (DTFlashAnimationKeyFrame)ScriptableObject.CreateInstance("DTFlashAnimationKeyFrame");

                var keyFrameData = keyFrames[j];
                var data = keyFrameData.Split(char.Parse(","));

                var length = data.Length;
                var index = 0;
                // The time is always parsed, so a bare entry such as "229" ends here with only a
                // time.
                keyFrame.m_fTime = UnityBuiltins.parseFloat(data[index++]);
				
				// A keyframe with more than seven fields gets an object name and six numbers. Any
				// fields after that become event names. A keyframe with only a time keeps its
				// defaults.
				if ( index < length )
				{
	                // The name is read from index 1 and the six numbers from indices 2 to 7. For
	                // "0,calsavo_intro_11,0,0,1.75,-9.85,0,1,1,100,100,1" that gives X 0, Y 0,
	                // rotation 1.75, scale -9.85 and 0, and alpha 1, and "1","100","100","1" fall
	                // through to the events below.
	                if ( length > 7 )
	                {
	                    keyFrame.m_szObjectName = data[index++];
	
						// The order matters: "zzz_head" becomes "zombie_head", but replacing "z_"
						// first would give "zzzombie_head".
						keyFrame.m_szObjectName = keyFrame.m_szObjectName.Replace("zzz_", "zombie_");
						keyFrame.m_szObjectName = keyFrame.m_szObjectName.Replace("z_", "zombie_");
						
	                    keyFrame.m_fPosX = UnityBuiltins.parseFloat(data[index++]);
	                    keyFrame.m_fPosY = UnityBuiltins.parseFloat(data[index++]);
	                    keyFrame.m_fRot = UnityBuiltins.parseFloat(data[index++]);
	                    keyFrame.m_fScaleX = UnityBuiltins.parseFloat(data[index++]);
	                    keyFrame.m_fScaleY = UnityBuiltins.parseFloat(data[index++]);
	                    keyFrame.m_fAlpha = UnityBuiltins.parseFloat(data[index++]);
	                }
	                // Any fields left after the numbers become event names, and m_Events is only
	                // created when such fields exist.
	                if (index < length)
	                {
	                    keyFrame.m_Events = new Array();
	                    while (index < length)
	                        keyFrame.m_Events.Add(data[index++]);
	                }
					
				}

                track.m_KeyFrames.Add(keyFrame);
            }
            m_Tracks.Add(track);
        }
    }
}
