/*
 * A coroutine that waits the given seconds of scaled game time, then runs callback.
 */
using System;
using System.Collections;
using UnityEngine;

public static class AceHelper
{
    public static IEnumerator waitThenCallback(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }
}
