/*
 * Empty component. Its Start and Update methods do nothing.
 */
using UnityEngine;

public class HouseIndside : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
