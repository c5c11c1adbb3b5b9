using UnityEngine;

public class jetPlane : MonoBehaviour
{
    public static jetPlane instance;
    const float shakeTime = 0.5f;
    float shakeAmount;
    float shakeLeft;
    Vector3 offset;

    void Awake()
    {
        instance = this;
    }

    public void ShakeCamera(float amount)
    {
        shakeAmount = amount;
        shakeLeft = shakeTime;
    }

    void Update()
    {
        // take back last frame's shake, so the camera's follower starts from where it put the camera
        if (offset == Vector3.zero) return;
        Camera.main.transform.position -= offset;
        offset = Vector3.zero;
    }

    void LateUpdate()
    {
        if (shakeLeft <= 0) return;
        shakeLeft -= Time.deltaTime;
        // the shake dies down over shakeTime
        float size = shakeAmount * Mathf.Max(shakeLeft, 0) / shakeTime;
        offset = new Vector3(Random.Range(-size, size), Random.Range(-size, size), Random.Range(-size, size));
        Camera.main.transform.position += offset;
    }
}
