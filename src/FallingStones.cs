/*
 * Frees a named stone so it falls. The stone is held still and without gravity until then. The
 * search covers this object's own children, inactive ones included, and then switches the stone's
 * Rigidbody to non-kinematic with gravity.
 */
using UnityEngine;

public class FallingStones : MonoBehaviour
{
    public static FallingStones instance;

    void Awake()
    {
        instance = this;
    }

    // leaving trigger StonColliderN drops the stone StoneN
    public void FallingStoneCollider(string colliderName)
    {
        drop(colliderName.Replace("StonCollider", "Stone"));
    }

    public void IronBallStart()
    {
        drop("SuddenIronBall");
    }

    void drop(string objectName)
    {
        GameObject obj = GameObject.Find(objectName);
        // A child with that name overrides the scene-wide match, and the last such child found
        // wins.
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child.name == objectName)
                obj = child.gameObject;
        }
        Rigidbody body = obj.GetComponent<Rigidbody>();
        body.isKinematic = false;
        body.useGravity = true;
    }
}
