using UnityEngine;

/// <summary>
/// AHFollower
/// Date : 2021/04
/// Version 1.0.0 : Création
/// Script pour faire bouger la représentation de l'angle
/// </summary>

public class AHFollower : MonoBehaviour
{
    public GameObject m_pointO;
    public GameObject m_pointA;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Takes X from point A and Y and Z from point O, all in local coordinates, so it sits
        // level with O under A.
        transform.localPosition = new Vector3(m_pointA.transform.localPosition.x, m_pointO.transform.localPosition.y, m_pointO.transform.localPosition.z);
    }
}
