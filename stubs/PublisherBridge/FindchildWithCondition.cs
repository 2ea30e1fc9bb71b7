// Stand-in for the publisher's helper FindchildWithCondition: sets the text of the Text found at a path under a parent.
using UnityEngine;
using UnityEngine.UI;

public class FindchildWithCondition
{
    static FindchildWithCondition instance;

    public static FindchildWithCondition Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FindchildWithCondition();
            }
            return instance;
        }
    }

    public void SetText(Transform parent, string path, string text)
    {
        Transform child = parent == null ? null : parent.Find(path);
        Text found = child == null ? null : child.GetComponent<Text>();
        if (found == null)
        {
            Debug.Log("FindchildWithCondition.SetText: no Text at " + path);
            return;
        }
        found.text = text;
    }
}
