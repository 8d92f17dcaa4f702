/*
 * Records each descendant's local position and rotation on wake and writes them back whenever the
 * object is disabled. The Animator is switched off during the write so the restored pose stays.
 */
using UnityEngine;

public class AnimatorReseter : MonoBehaviour {

    Transform[] spriteChildTrans;
    Vector3[] posReset;
    Vector3[] rotReset;

    void Awake()
    {
        // Index 0 is this object's own transform, which the loop below skips; inactive children
        // are included because of the true argument.
        Transform[] trans = GetComponentsInChildren<Transform>(true);

        spriteChildTrans = new Transform[trans.Length - 1];
        posReset = new Vector3[spriteChildTrans.Length];
        rotReset = new Vector3[spriteChildTrans.Length];

        for (int i = 0; i < spriteChildTrans.Length; i++)
        {
            spriteChildTrans[i] = trans[i + 1];

            posReset[i] = trans[i + 1].localPosition;
            rotReset[i] = trans[i + 1].localEulerAngles;
        }
    }

    void OnDisable()
    {
        this.GetComponent<Animator>().enabled = false;

        for (int i = 0; i < posReset.Length; i++)
        {
            spriteChildTrans[i].localPosition = posReset[i];
            spriteChildTrans[i].localEulerAngles = rotReset[i];
        }

        this.GetComponent<Animator>().enabled = true;
    }
}
