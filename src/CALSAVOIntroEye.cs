using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CALSAVOIntroEye : DTFlashAnimator2
{
    public override void Awake()
    {
        base.Awake();
        // The array is the duration in frames followed by one string per track, and each track
        // holds "|"-separated keyframes. LoadData reads a keyframe's first field as its time and
        // takes fields 2 to 8 as object name, X, Y, rotation, scale X, scale Y and alpha, only if
        // the keyframe has more than seven fields. Key times run up to 98, which is the duration
        // given here.
        AddAnimation("anim", new Array(new object[] { 98, "0,calsavo_intro_11,0,0,1.75,-9.85,0,1,1,100,100,1|24,calsavo_intro_11,0,0,1.75,16.15,0,1,1,100,100,1|35,calsavo_intro_11,0,0,-18.25,22.15,0,1,1,100,100,1|46,calsavo_intro_11,0,0,21.75,36.15,0,1,1,100,100,1|50,calsavo_intro_11,0,0,-18.25,36.15,0,1,1,100,100,1|57,calsavo_intro_11,0,0,-34.25,34.15,0,1,1,100,100,1|64,calsavo_intro_11,0,0,25.75,34.15,0,1,1,100,100,1|68,calsavo_intro_11,0,0,21.75,20.15,0,1,1,100,100,1|71,calsavo_intro_11,0,0,-22.25,26.15,0,1,1,100,100,1|74,calsavo_intro_11,0,0,25.75,18.15,0,1,1,100,100,1|76,calsavo_intro_11,0,0,-8.25,20.15,0,1,1,100,100,1|78,calsavo_intro_11,0,0,1.75,18.15,0,1,1,100,100,1|80,calsavo_intro_11,0,0,-6.25,18.15,0,1,1,100,100,1|82,calsavo_intro_11,0,0,1.75,20.15,0,1,1,100,100,1|84,calsavo_intro_11,0,0,-6.25,18.15,0,1,1,100,100,1|86,calsavo_intro_11,0,0,21.75,18.15,0,1,1,100,100,1|88,calsavo_intro_11,0,0,-26.25,16.15,0,1,1,100,100,1|90,calsavo_intro_11,0,0,21.75,12.15,0,1,1,100,100,1|92,calsavo_intro_11,0,0,-26.25,18.15,0,1,1,100,100,1|94,calsavo_intro_11,0,0,21.75,20.15,0,1,1,100,100,1|96,calsavo_intro_11,0,0,-26.25,18.15,0,1,1,100,100,1|98,calsavo_intro_11,0,0,1.75,20.15,0,1,1,100,100,1",
							"0,calsavo_intro_10,0,0,-0.9,9.3,0,0.486,0.486,100,100,1|24,calsavo_intro_10,0,0,-0.9,9.3,0,0.486,0.486,100,100,1|36,calsavo_intro_10,0,0,-2.9,9.3,0,0.486,0.486,100,100,1|43,calsavo_intro_10,0,0,-0.9,11.3,0,0.486,0.486,100,100,1|47,calsavo_intro_10,0,0,-0.9,9.3,0,0.486,0.486,100,100,1|50,calsavo_intro_10,0,0,1.1,11.3,0,0.486,0.486,100,100,1|53,calsavo_intro_10,0,0,-0.9,11.3,0,0.486,0.486,100,100,1|55,calsavo_intro_10,0,0,1.1,9.3,0,0.486,0.486,100,100,1|57,calsavo_intro_10,0,0,3.1,11.3,0,0.486,0.486,100,100,1|60,calsavo_intro_10,0,0,-2.9,9.3,0,0.486,0.486,100,100,1|63,calsavo_intro_10,0,0,1.1,7.3,0,0.486,0.486,100,100,1|66,calsavo_intro_10,0,0,-0.9,11.3,0,0.486,0.486,100,100,1|68,calsavo_intro_10,0,0,3.1,11.3,0,0.486,0.486,100,100,1|70,calsavo_intro_10,0,0,-2.9,11.3,0,0.486,0.486,100,100,1|72,calsavo_intro_10,0,0,3.1,11.3,0,0.486,0.486,100,100,1|74,calsavo_intro_10,0,0,-2.9,11.3,0,0.486,0.486,100,100,1|76,calsavo_intro_10,0,0,-1.55,13.95,0,0.486,0.486,100,100,1|77,calsavo_intro_9,0,0,-0.9,15.3,0,0.486,0.486,100,100,1|79,calsavo_intro_9,0,0,-2.9,11.3,0,0.486,0.486,100,100,1|81,calsavo_intro_9,0,0,3.1,11.3,0,0.486,0.486,100,100,1|83,calsavo_intro_9,0,0,-4.9,11.3,0,0.486,0.486,100,100,1|85,calsavo_intro_9,0,0,3.1,11.3,0,0.486,0.486,100,100,1|87,calsavo_intro_9,0,0,-2.9,11.3,0,0.486,0.486,100,100,1|90,calsavo_intro_9,0,0,3.1,11.3,0,0.486,0.486,100,100,1|92,calsavo_intro_9,0,0,-2.9,11.3,0,0.486,0.486,100,100,1|94,calsavo_intro_9,0,0,3.1,11.3,0,0.486,0.486,100,100,1|96,calsavo_intro_9,0,0,-4.9,11.3,0,0.486,0.486,100,100,1|98,calsavo_intro_9,0,0,-0.9,11.3,0,0.486,0.486,100,100,1" }));
    }
}
