using System.Collections.Generic;
using Melmeria.Exercices;
using UnityEngine;

namespace Melmeria
{
    /// <summary>
    /// Holds the list of exercises in the scene; it has no behaviour of its own.
    /// </summary>
    public class ExercicesManager : MonoBehaviour
    {
        /*************************/
        /* Inspector exposed var */
        /*************************/

        public List<Exercices.Exercice> Exercices;

        /////////////////////

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
