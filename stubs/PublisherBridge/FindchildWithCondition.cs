// Stand-in for the publisher's helper FindchildWithCondition: sets the text of the Text found at a path under a parent.
using UnityEngine;
using UnityEngine.UI;

public class FindchildWithCondition
{
    public static FindchildWithCondition Instance { get; } = new FindchildWithCondition();

    public void SetText(Transform parent, string path, string text)
    {
        parent.Find(path).GetComponent<Text>().text = text;
    }
}
