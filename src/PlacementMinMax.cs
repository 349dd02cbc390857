/*
 * Each frame, takes the rod length minus and plus the crank length as the shortest and longest
 * reach. It shows their difference times 1000 with a " mm" label, and moves the Min and Max
 * markers to those distances along local x, each shifted back by 0.003.
 */
using UnityEngine;
using TMPro;
using Melmeria.Crankrod;

public class PlacementMinMax : MonoBehaviour
{
    public GameObject Max;
    public GameObject Min;
    public TextMeshPro GapSize;
    public CrankRod BielleManivelle;
    float min;
    float max;

    // Update is called once per frame
    void Update()
    {
        min = BielleManivelle.RodLength - BielleManivelle.CrankLength;
        max = BielleManivelle.RodLength + BielleManivelle.CrankLength;
        GapSize.text = ((max - min)*1000).ToString() + " mm";
        Max.transform.localPosition = new Vector3(max - 0.003f, 0, 0);
        Min.transform.localPosition = new Vector3(min - 0.003f   , 0, 0);
    }
}
