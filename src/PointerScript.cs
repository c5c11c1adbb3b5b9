/*
 * Keeps this object turned toward the first Transform in a list that it shares by reference with
 * GameController.Static, so removals through RemovePos affect both.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointerScript : MonoBehaviour
{
    public static PointerScript instance = null;
    public List<Transform> _pos;

    // Use this for initialization
    void Start()
    {
        instance = this;
        _pos = GameController.Static._pos;
    }
    // Update is called once per frame
    void Update()
    {
        if (_pos.Count != 0)
        {
            transform.LookAt(_pos[0]);
        }
    }

    public void RemovePos(Transform hitPOS)
    {
        _pos.Remove(hitPOS);
    }
}
