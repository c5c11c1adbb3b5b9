using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Static;
    // the targets PointerScript points at, first one first
    public List<Transform> _pos = new List<Transform>();

    void Awake()
    {
        Static = this;
    }
}
