// Stand-in for the GBNHZshow ad SDK: showing an ad only prints it and counts it. Written for this project; not Unity's code.
using UnityEngine;

public class GBNHZshow
{
    static GBNHZshow instance;
    public static GBNHZshow Instance => instance ?? (instance = new GBNHZshow());

    public int shown;

    public void ShowNow()
    {
        shown++;
        Debug.Log("Ad shown");
    }
}
