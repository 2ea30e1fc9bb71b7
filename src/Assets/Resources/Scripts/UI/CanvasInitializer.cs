/*
 * During Awake, finds every IInitializableUI under this object, including inactive ones, and calls
 * InitializeUI on each in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanvasInitializer : MonoBehaviour
{
    void Awake()
    {
        var initializables = new List<IInitializableUI>();
        GetComponentsInChildren(true, initializables);

        foreach (var initializable in initializables)
        {
            initializable.InitializeUI();
        }
    }
}
