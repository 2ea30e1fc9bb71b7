/*
 * Each frame moves to targetObj's position plus offset when a target is set, then points its
 * forward axis away from the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
public class BillBoardSprite : MonoBehaviour
{
    [SerializeField]
    private GameObject targetObj;
    public Vector3 offset;
    void Update()
    {
        if (targetObj != null)
        {
            transform.position = targetObj.transform.position + offset;
        }
        transform.forward = transform.position - Camera.main.transform.position;
    }
}
