using UnityEngine;

/// <summary>
/// This also runs in the editor, so the line follows the points while editing.
/// </summary>
[ExecuteInEditMode]
public class LineBetweenPoint : MonoBehaviour

{
    public GameObject[] Point;
    private LineRenderer ligne;

    // Start is called before the first frame update
    void Start()
    {
        ligne = GetComponent<LineRenderer>();
        // The count is set only here, so Update expects Point to keep this length.
        ligne.positionCount = Point.Length;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Point.Length; i++)
        {
            ligne.SetPosition(i, Point[i].transform.position);
        }
    }
}
