/*
 * Caches a GameObject together with its Transform, MeshRenderer, Animation and a component of type
 * T, so callers avoid repeated lookups. mAssign fills all fields at once, and any missing
 * component leaves its field null.
 */
using UnityEngine;

/*--------------------------------------------------------------------------*/
public class clGenericHolder<T> where T : MonoBehaviour
{
    public GameObject pObject;
    public Transform pTransform;
    public MeshRenderer pMeshRender;
    public Animation pAnimation;
    public T pScript;

    //---
    public void mAssign(ref GameObject aGameObject)
    {
        pObject = aGameObject;
        pTransform = aGameObject.transform;
        pMeshRender = aGameObject.GetComponent<MeshRenderer>();
        pAnimation = aGameObject.GetComponent<Animation>();
        pScript = aGameObject.GetComponent<T>();
    }
}
