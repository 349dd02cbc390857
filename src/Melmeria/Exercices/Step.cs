using TMPro;
using UnityEngine;

namespace Melmeria.Exercices
{
    /// <summary>
    ///  Classe abstraite Step, gère une étape dans un exercice
    /// </summary>
    public abstract class Step : MonoBehaviour
    {
        [Header("Exercice")] 
        public Exercice ReferingExercice;
        ///<summary>
        /// TextMeshPro de l'interface mécanique.
        /// </summary>
        [Header("Consigne")] 
        public TextMeshPro Consigne_TextMeshPro;

        ///<summary>
        /// Représentation du texte de l'interface mécanique.
        /// </summary>
        [TextArea] public string Consigne_Text;

        /// <summary>
        /// Contient la valeur de la réussite de l'étape
        /// </summary>
        private bool succes;

        /// <summary>
        ///  Case à cocher associé à l'étape.
        /// </summary>
        public Checkbox Checkbox;

        /// <summary>
        /// Titre
        /// </summary>
        public GameObject Title; 

        /// <summary>
        /// Completed means the step was done, whatever its result; Succes holds whether it was
        /// right.
        /// </summary>
        public bool Completed { get; set; }

        public bool Succes => succes;

        public void SetSucces(bool value, bool end = false)
        {
            succes = value;
            // With end set, the step closes itself and asks the exercise for the next step.
            if (end)
            {
                End();
                ReferingExercice.NextStep();
            }
        }

        public virtual void Begin() {
            Consigne_TextMeshPro.text = Consigne_Text;
            if(Title != null)
                Title.SetActive(true);
        }
        public virtual void End() {
            if(Title != null)
                Title.SetActive(false);
            // Subclasses that override End must call the base method so the exercise can move on.
            Completed = true;
        }

        public abstract bool CheckSucces(params object[] objects);
    }
}
