/*
 * Moves the object sideways on a sine wave while speed is nonzero, and predicts its position a
 * given time ahead using the same clock.
 */
using UnityEngine;

public class Cgreen : MonoBehaviour {
    public float targetScale;
    float myTime;
    public float speed;
    // Use this for initialization
    void Start () {
        myTime = 0;
    }
    
    // Update is called once per frame
    void Update () {
        myTime += Time.deltaTime;
        if (speed != 0) {
            Vector3 pos = transform.position;
            pos.x = 2.140f * Mathf.Sin(myTime * speed);
            transform.position = pos;
        }
    }
    
    public Vector3 getGreenPos(float _time) {
        Vector3 pos = transform.position;
        if (speed != 0) {
            // This is the same formula as Update, shifted forward by _time seconds; y and z keep
            // their current values.
            pos.x = 2.140f * Mathf.Sin((myTime + _time) * speed);
        }
        return pos;
    }
}
