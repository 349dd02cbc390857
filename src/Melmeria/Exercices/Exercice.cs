/*
 * Runs an exercise as a list of Steps, in order or at random, then an optional Quiz, then
 * completion. Each Step calls NextStep; once every step is Completed, the quiz starts or Complete
 * is called directly. The quiz reports back through EndQuiz. Complete leads to onCompletion, which
 * marks the locking face as valid or failed, hides Face and FaceBackend, and rotates the parent
 * cube 90° about world Z over two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Melmeria.Exercices
{
    public class Exercice : MonoBehaviour
    {
        /*************************/
        /* Inspector Exposed Var */
        /*************************/

        [Header("Steps")] public bool RandomStep;
        public List<Step> Steps;

        [Header("Face")] public GameObject Face;
        public GameObject FaceBackend;
        public FaceUnlock LockingFace;

        ///<summary>
        /// [Optionnel] Quiz utilisé pour à la fin de l'exercice.
        /// </summary>
        [Tooltip("[Optionnel] Quiz utilisé pour à la fin de l'exercice.")]
        public Melmeria.Exercices.Quiz.Quiz Quiz;

        [Header("Quiz")] public bool UseQuiz = true;

        [Header("Private fields")] [SerializeField]
        private int currentStep;

        private bool isComplete;

        //////////////////////


        /*****************/
        /* Public method */
        /*****************/

        public bool IsComplete => isComplete;

        public void Complete()
        {
            isComplete = true;
            onCompletion();
        }

        public void CheckCurrentStep(params object[] objects)
        {
            // Forwards the arguments to the current step; that step's CheckSucces decides itself
            // whether it ends.
            Steps[currentStep].CheckSucces(objects);
        }

        /// <summary>
        /// Either result completes the exercise. Whether it succeeded is read later from
        /// Quiz.Succes in checkSucces.
        /// </summary>
        public void EndQuiz(bool succes)
        {
            if (succes)
            {
                Complete();
            }
            else
            {
                Complete();
            }
        }

        ///<summary>
        /// Appeler par l'objet Step lors de la fin d'une étape.
        /// </summary>
        public void NextStep()
        {
            bool goQuiz = true;

            // Moves on to the quiz only when every step is Completed. An empty Steps list goes
            // straight there.
            foreach (Step step in Steps)
            {
                if (!step.Completed)
                {
                    goQuiz = false;
                    break;
                }
            }


            if (goQuiz)
            {
                if (UseQuiz && Quiz != null)
                {
                    quiz();
                }
                else
                {
                    Complete();
                }
            }
            else
            {
                if (RandomStep)
                {
                    // Draws among the indices of uncompleted steps. The list is never empty here,
                    // because goQuiz being false proves one step is left.
                    System.Random rand = new System.Random();
                    List<int> possibleIndex = new List<int>();
                    for (int i = 0; i < Steps.Count; i++)
                        if (!Steps[i].Completed)
                            possibleIndex.Add(i);

                    // Change the step
                    currentStep = possibleIndex[rand.Next(possibleIndex.Count)];
                }
                else
                {
                    currentStep++;
                }

                Steps[currentStep].Begin();
            }
        }
       


        //////////////////////


        /*******************/
        /* Private methods */
        /*******************/

        private void onCompletion()
        {
            // Success needs every step Completed and, when the quiz is in use, a succeeded quiz.
            if (checkSucces())
                LockingFace.ValideFace();
            else
                LockingFace.FailedFace();

            Face.SetActive(false);
            FaceBackend.SetActive(false);
            StartCoroutine(RotateCube());
        }

        IEnumerator RotateCube()
        {
            Transform cube = Face.transform.parent;
            Quaternion qStart = cube.rotation;
            float startRotation = 0.0f;
            float endRotation = 90.0f;
            float t = 0.0f;
            float duration = 2f;
            while (t < duration)
            {
                t += Time.deltaTime;
                float yRotation = Mathf.Lerp(startRotation, endRotation, t / duration);
                // Resets to the start rotation each frame, then applies the absolute lerped angle,
                // so no error builds up. The last frame overshoots t, but Lerp clamps the angle to
                // 90.
                cube.rotation = qStart;
                cube.Rotate(Vector3.forward, yRotation, Space.World);
                yield return null;
            }

            yield return null;
        }

        private bool checkSucces()
        {
            foreach (Step step in Steps)
            {
                if (!step.Completed)
                {
                    return false;
                }
            }

            if (UseQuiz && Quiz != null && !Quiz.Succes)
            {
                return false;
            }

            return true;
        }

        private void quiz()
        {
            if (!UseQuiz || Quiz != null)
                Quiz.StartQuiz();
        }

        //////////////////////

        private void Start()
        {
            // In random mode, calling NextStep with no step completed picks the first step at
            // random; with an empty Steps list it goes straight to the quiz or completion.
            if (RandomStep)
            {
                NextStep();
            }
            else
            {
                Steps[currentStep].Begin();
            }
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
