using UnityEngine;

/// <summary>
/// RevealCrank
/// Date : 2022/02
/// Version 1 :
///  Grace au shader et en modifiant ses valeurs,
///  ce script permet de réaliser une animation faisant apparaitre la manivelle de la bielle-Manivelle
/// </summary>

public class apparitionCrankRod : MonoBehaviour
{
    public Material CrankRodSTD;
    public bool isApparring;
    public int speed = 5;
    // Start is called before the first frame update
    void Start()
    {
            init();
    }

    /// <summary>
    /// Restarts the reveal each time the object is enabled, not only on the first start.
    /// </summary>
    private void OnEnable()
    {
        init();
    }
    private void init()
    {
        // Writes to the material itself, so every renderer that uses it reveals at the same time.
        CrankRodSTD.SetFloat("_SliceAmount" , 0.5f);
        isApparring = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isApparring)
        {
            float slice = CrankRodSTD.GetFloat("_SliceAmount");
            // With speed 5, the slice drops by 0.5 per second, so going from 0.5 to 0 takes one
            // second.
            slice -= Time.deltaTime / 10 * speed;

            if (slice < 0)
            {
                slice = 0;
                isApparring = false;
            }
            CrankRodSTD.SetFloat("_SliceAmount", slice);
        }
    }
}
