/*
 * Animates a face by swapping textures on the eye and mouth objects, picking entries by fixed
 * index. Eye entry 0 is set first, and the reset methods put back eye entry 1 and mouth entry 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExpressionLogic : MonoBehaviour
{
    public GameObject LeftEye;
    public GameObject RightEye;
    public GameObject Mouth;

    public List<Texture> Tex4MouthLst;
    public List<Texture> Tex4EyeLst;

    public void RandomChangeMouth()
    {
        // The int Range excludes its max, so this yields 0, 1 or 2, and Tex4MouthLst needs at
        // least three entries.
        int _index = Random.Range(0, 3);
        Mouth.ChangeTex(Tex4MouthLst[_index]);
    }

    public void Nictation()
    {
        // Yields 0 or 1. On 1 only the left eye changes; otherwise both change. Either way a reset
        // runs 0.2 seconds later, invoked by method name.
        int isBlink = Random.Range(0, 2);
        if (isBlink == 1)
        {
            LeftEye.ChangeTex(Tex4EyeLst[0]);
            Invoke("nictationLeftReset", 0.2f);
        }
        else
        {
            LeftEye.ChangeTex(Tex4EyeLst[0]);
            RightEye.ChangeTex(Tex4EyeLst[0]);
            Invoke("nictationReset", 0.2f);
        }
    }

    private void nictationLeftReset()
    {
        LeftEye.ChangeTex(Tex4EyeLst[1]);
    }

    private void nictationReset()
    {
        LeftEye.ChangeTex(Tex4EyeLst[1]);
        RightEye.ChangeTex(Tex4EyeLst[1]);
    }

    public void MadeAFace()
    {
        LeftEye.ChangeTex(Tex4EyeLst[0]);
        RightEye.ChangeTex(Tex4EyeLst[0]);
        // Only mouth entries 0 or 1 here; entry 2 is kept for MadeAFaceReset.
        int _index = Random.Range(0, 2);
        Mouth.ChangeTex(Tex4MouthLst[_index]);
    }

    public void MadeAFaceReset()
    {
        LeftEye.ChangeTex(Tex4EyeLst[1]);
        RightEye.ChangeTex(Tex4EyeLst[1]);
        Mouth.ChangeTex(Tex4MouthLst[2]);
    }
}
