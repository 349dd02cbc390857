/*
 * Holds one quiz answer read from XML: its text, an optional justification, its order number and
 * whether it is correct. It also carries a selection flag that Quiz toggles through Select and
 * Unselect.
 */
using UnityEngine;

namespace Melmeria.Exercices.Quiz
{
    public class Answer : MonoBehaviour
    {
        public Answer(string content, string justification, int num, bool goodAnswer)
        {
            Content = content;
            Justification = justification;
            Num = num;
            IsGoodAnswer = goodAnswer;
            // Every answer starts unselected.
            IsSelected = false;
        }

        /********************/
        /* Public propreies */
        /********************/

        public string Content { get; private set; }
        public string Justification { get; private set; }
        public int Num { get; private set; }
        public bool IsGoodAnswer { get; private set; }
        public bool IsSelected { get; private set; }

        public void Select()
        {
            IsSelected = true;
        }

        public void Unselect()
        {
            IsSelected = false;
        }
    }
}
