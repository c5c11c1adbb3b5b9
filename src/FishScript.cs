/*
 * Moves the fish each frame toward one target, in priority order: the food while
 * moveTowardsTheObject is set, else the player while attackPlayer is set, else each child of
 * wayPointMainObj in turn. Setting stopAttacking starts a three-second timer; when it runs out,
 * the attack ends and the path is reactivated.
 */
using UnityEngine;

public class FishScript : MonoBehaviour
{
    public GameObject wayPointMainObj;
    public bool attackPlayer;
    public bool moveTowardsTheObject;
    public bool stopAttacking;
    public float speed = 5f;
    int wayPoint;

    void Update()
    {
        if (stopAttacking)
        {
            // an attack lasts a few seconds, then the fish goes back to its patrol
            stopAttacking = false;
            // Cancelling first restarts the timer, so repeated requests lengthen the attack rather
            // than stacking several endings.
            CancelInvoke("endAttack");
            Invoke("endAttack", 3f);
        }
        if (moveTowardsTheObject)
        {
            swimTo(IngameUiManager.instance.Food.transform.position);
        }
        else if (attackPlayer)
        {
            swimTo(IngameUiManager.instance.player.transform.position);
        }
        else if (wayPointMainObj && wayPointMainObj.activeSelf && wayPointMainObj.transform.childCount > 0)
        {
            Transform point = wayPointMainObj.transform.GetChild(wayPoint % wayPointMainObj.transform.childCount);
            swimTo(point.position);
            // Exact equality works here because MoveTowards lands exactly on the target once it is
            // within one step.
            if (transform.position == point.position)
                wayPoint = (wayPoint + 1) % wayPointMainObj.transform.childCount;
        }
    }

    void endAttack()
    {
        attackPlayer = false;
        wayPointMainObj.SetActive(true);
    }

    void swimTo(Vector3 target)
    {
        if (transform.position == target) return;
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }
}
